using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Represents a templeted control that provide a Header content for a given data cell.
	/// </summary>
    [TemplatePart(Name = "SortToggle", Type = typeof(ToggleButton))]
    public class PivotColumnHeaderCellControl : PivotHeaderCellControl
    {
        #region Static Members

        internal const string SortedAscendingState = "Ascending";
        internal const string SortedDescendingState = "Descending";
        internal const string NotSorted = "NotSorted";
        #endregion //Static Members

        #region Constructor 

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotColumnHeaderCellControl"/> class.
        /// </summary>
        public PivotColumnHeaderCellControl()
        {
            this.DefaultStyleKey = typeof(PivotColumnHeaderCellControl);
        }

        #endregion //Constructor 

        #region Internal Properties

        internal ToggleButton SortToggle { get; private set; }

        #endregion

        #region Overrides

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Null when the template has no SortToggle part; the mouse-enter handling checks for
            // this.
            SortToggle = this.GetTemplateChild("SortToggle") as ToggleButton;
            if (SortToggle != null)
                SortToggle.Click += this.SortToggle_Click;
        }

        /// <summary>
        /// Sorts the cell's data column the other way (ascending when it is not sorted ascending); with
        /// Ctrl down the sort is added to the sorts in place. The ColumnSorting event can cancel it.
        /// </summary>
        private void SortToggle_Click(object sender, RoutedEventArgs e)
        {
            PivotColumnHeaderCell cell = this.Cell as PivotColumnHeaderCell;
            if (cell == null || cell.DataColumn == null || !cell.Grid.SortingSettings.AllowSorting || !cell.DataColumn.IsSortable)
                return;

            PivotDataColumn column = cell.DataColumn;
            PivotSortDirection previous = column.IsSorted;
            PivotSortDirection next = previous == PivotSortDirection.Ascending ? PivotSortDirection.Descending : PivotSortDirection.Ascending;
            bool addColumn = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;

            if (!cell.Grid.OnColumnSorting(column, next))
            {
                cell.Grid.GridLayout.InvalidateSort(column, next, addColumn);
                cell.Grid.OnColumnSorted(column, previous);
            }
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.UIElement.MouseEnter"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            if (Cell != null)
            {
                // Assumes the attached cell is a column header with a data column.
                if (Cell.Grid.SortingSettings.AllowSorting && (this.Cell as PivotColumnHeaderCell).DataColumn.IsSortable)
                {
                    PivotSortDirection sortDirection = (this.Cell as PivotColumnHeaderCell).DataColumn.IsSorted;
                    if (SortToggle != null)
                    {
                        // The toggle is disabled when measures are placed on rows.
                        SortToggle.IsEnabled = (Cell.Grid.DataSource.MeasureListLocation != Olap.MeasureListLocation.Rows);
                        switch (sortDirection)
                        {
                            case PivotSortDirection.Ascending:
                                // Maps the sort direction onto the three-state toggle: ascending
                                // is unchecked, descending is checked, and unsorted is
                                // indeterminate (null).
                                SortToggle.IsChecked = false;
                                break;
                            case PivotSortDirection.Descending:
                                SortToggle.IsChecked = true;
                                break;
                            default:
                                SortToggle.IsChecked = null;
                                break;
                        }
                    }
                    // Near a resize edge the mouse-over state is left to
                    // OnAllowUserResizingChanged, so the two handlers do not fight over the state.
                    if (this.AllowUserResizing == false)
                    {
                        this.GoToState(Cell.MouseOverState, true);
                    }
                }
                else
                {
                    this.GoToState("MouseOverWithoutSort", true);
                }
            }

            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Raises the <see cref="E:MouseLeave"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Input.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (Cell != null)
            {
                this.GoToState(Cell.NormalState, false);
            }
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Called when AllowUserResizing property was changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnAllowUserResizingChanged(bool oldValue, bool newValue)
        {
            if (Cell != null)
            {
                if (Cell.Grid.SortingSettings.AllowSorting == false)
                {
                    this.GoToState("MouseOverWithoutSort", true);
                }
                else
                {
                    // At a resize edge the sort hover look gives way to the MouseOverNotSort
                    // state.
                    this.GoToState(newValue ? "MouseOverNotSort" : Cell.MouseOverState, true);
                }
            }
        }

        /// <summary>
        /// Determines whether this instance support the specified command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>
        /// 	<c>true</c> if supports command, otherwise; <c>false</c>.
        /// </returns>
        protected override bool SupportsCommand(ICommand command)
        {
            return (command is PivotColumnCommandBase);
        }

        /// <summary>
        /// Gets the command parameter.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>The column of the cell for column commands; otherwise <b>null</b>.</returns>
        protected override object GetParameter(CommandSource source)
        {
            if (source.Command is PivotColumnCommandBase)
            {
                // Column commands get the cell's column as parameter; an unrelated command gets
                // null.
                return ((PivotColumnHeaderCell)Cell).Column;
            }

            return null;
        }

        #endregion //Overrides
    }
}
