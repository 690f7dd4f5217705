using System.Windows;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Represents a single header cell on the column header area.
	/// </summary>
	public class PivotColumnHeaderCell : PivotHeaderCell
	{
        #region Public Properties

        /// <summary>
        /// Cached on first read of RealColumn or RealColumnSpan; the span is filled by the same
        /// lookup, so the two always come from one call.
        /// </summary>
        private PivotDataColumn _realColumn;
        private int _realColumnSpan;

        /// <summary>
        /// Gets a pivot column representing this cell.
        /// </summary>
        public PivotDataColumn RealColumn
        {
            get
            {
                var ret = _realColumn;
                if (ret == null)
                {
                    // A toggle-less cell counts as collapsed for the lookup even when IsExpanded
                    // is true, because the expanded flag passed is IsExpanded && IsToggleVisible.
                    ret = _realColumn = Grid.GridLayout.GetRealColumn(Member, MemberIndex, IsExpanded && IsToggleVisible, out _realColumnSpan);
                }
                return ret;
            }
        }

        /// <summary>
        /// Gets the width of this header cell in 'real' columns.
        /// </summary>
        public int RealColumnSpan
        {
            get
            {
                // The cache is keyed on _realColumn alone, so a lookup that returns null is
                // repeated on every read and the span is refreshed each time.
                if (_realColumn == null)
                {
                    _realColumn = Grid.GridLayout.GetRealColumn(Member, MemberIndex, IsExpanded && IsToggleVisible, out _realColumnSpan);
                }
                return _realColumnSpan;
            }
        }

        /// <summary>
        /// Gets the column of this cell as a <see cref="PivotDataColumn"/>.
        /// </summary>
        internal PivotDataColumn DataColumn
        {
            get { return Column as PivotDataColumn; }
        }
        #endregion //Public Properties

        #region Base Class Overrides
        /// <summary>
        /// Gets the AxisProvider for columns.
        /// </summary>
        protected override AxisProvider AxisProvider
        {
            get { return GridLayout.ColumnHeaderCellsProvider; }
        }

        /// <summary>
        /// Gets the axis span of column.
        /// </summary>
        protected override int AxisSpan
        {
            get { return RowSpan; }
        }

        /// <summary>
        /// Creates the instance of element that can be recycled.
        /// </summary>
        /// <returns>A newly created recylable element.</returns>
        protected override PivotGridCellControlBase CreateInstanceOfRecyclingElement()
        {
            return new PivotColumnHeaderCellControl();
        }

        /// <summary>
        /// Gets the type of the recyclable element.
        /// </summary>
        /// <value>The type of the recyclable element.</value>
        protected override System.Type RecyclingElementType
        {
            // Returns the cell type rather than the control type.
            get { return typeof(PivotColumnHeaderCell); }
        }

        /// <summary>
        /// Ensure states after style of underlyged control is changed.
        /// </summary>
        protected internal override void EnsureCurrentState()
        {
            base.EnsureCurrentState();
            if (Control == null)
            {
                return;
            }
            // Without the sort indicator every header shows NotSorted, whatever the column's sort
            // direction is.
            PivotSortingSettings settings = Grid.SortingSettings;
            if (settings.ShowSortIndicator)
            {
                if (DataColumn.IsSorted == PivotSortDirection.Ascending)
                {
                    Control.GoToState(PivotColumnHeaderCellControl.SortedAscendingState, false);
                }
                else if (DataColumn.IsSorted == PivotSortDirection.Descending)
                {
                    Control.GoToState(PivotColumnHeaderCellControl.SortedDescendingState, false);
                }
                else
                {
                    Control.GoToState(PivotColumnHeaderCellControl.NotSorted, false);
                }
            }
            else
            {
                Control.GoToState(PivotColumnHeaderCellControl.NotSorted, false);
            }
        }

        /// <summary>
        /// Called when the cell is dragging on the grid.
        /// </summary>
        /// <param name="type">The type of the selection.</param>
        protected internal override void OnCellDragging(PivotDragSelectType type)
        {
            base.OnCellDragging(type);
            // Drag-selection follows only when the drag started as a column selection and the cell
            // maps to a real column; the span widens the selection over all real columns under
            // this header.
            if (RealColumn != null && type == PivotDragSelectType.Column)
            {
                Grid.SelectColumn(RealColumn, PivotInvokeAction.MouseMove, RealColumnSpan);
            }
        }

        /// <summary>
        /// Called when the mouse button is pressed on the cell.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected internal override PivotDragSelectType OnCellMouseDown(System.Windows.Input.MouseEventArgs e)
        {
            // Presses on the expansion indicator or the sort toggle start no selection, so those
            // parts keep their own click behaviour.
            var indicator = ((PivotHeaderCellControl)Control).ExpansionIndicator;
            if (IsObjectFromHeadeCell(indicator, e.OriginalSource))
            {
                return PivotDragSelectType.None;
            }
            var toggle = ((PivotColumnHeaderCellControl)Control).SortToggle;
            if (IsObjectFromHeadeCell(toggle, e.OriginalSource))
            {
                return PivotDragSelectType.None;
            }
            if (RealColumn != null)
            {
                // A true result from SelectColumn ends the gesture here, and no drag-selection
                // follows.
                if (Grid.SelectColumn(RealColumn, PivotInvokeAction.Click, RealColumnSpan))
                {
                    return PivotDragSelectType.None;
                }
                return PivotDragSelectType.Column;
            }
            return base.OnCellMouseDown(e);
        }

        /// <summary>
        /// Gets the style that this header cell will be resolved from.
        /// </summary>
        /// <value>The style to resolve.</value>
        protected override Style ResolveStyle
        {
            get 
            {
                if (Style != null)
                {
                    return Style;
                }
                return Grid.ColumnHeaderStyle;
            }
        }
		#endregion //Base Class Overrides
	}

}
