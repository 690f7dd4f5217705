/*
 * Holds a pivot grid cell's placement (row, column and spans) and reacts to user input on it.
 * Double-clicking a cell's resize grip resets its column to fit its content, and can reset every
 * selected column as well. It then ends the drag and asks the grid to refresh its scroll panel.
 * EnsureCurrentState picks the hover visual state from the row's hover setting, and the base class
 * then applies the active or inactive state.
 */
using System;
using System.Linq;
using System.Windows;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// An abstract class that serves as the base for all cell types.
    /// </summary>
    public abstract class PivotCellBase : PivotGridCellBase
    {
        protected PivotCellBase()
        {
            // Spans start at one, so a new cell covers exactly its own row and column.
            this.RowSpan = 1;
            this.ColumnSpan = 1;
        }

        public PivotRowBase Row { get; set; }
        public PivotColumnBase Column { get; set; }
        public int RowSpan { get; set; }
        public int ColumnSpan { get; set; }

        /// <summary>
        /// Determines the cell is the currently active cell.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return (this.Grid.ActiveCell == this);
            }
            set
            {
                // Setting false clears the grid's active cell even when a different cell is the
                // active one.
                this.Grid.ActiveCell = value?this:null;
            }
        }

        #region Cell Events
        /// <summary>
        /// Event to notify that the cell has been double clicked
        /// </summary>
        protected internal override void OnCellDoubleClick()
        {
            if (this.Control != null)
            {
                PivotCellBaseControl cellControl = (PivotCellBaseControl)this.Control;
                PivotColumnResizingSettings resizeSettings = Grid.ColumnResizingSettings;

                // Acts only when the double-click lands while resizing and both the control and
                // the grid settings allow double-click sizing; otherwise only the base handler
                // runs.
                if (cellControl.AllowUserResizing && resizeSettings.AllowDoubleClickToSize && cellControl.IsResizing)
                {
                    // Clearing the flag makes the cells panel measure this column with unbounded
                    // width and widen it to the content's desired width on its next measure.
                    Column.IsColumnWidthSetFrom = false;
                    Column.ColumnWidth = Column.AutoColumnWidth;

                    if (resizeSettings.AllowMultipleColumnResize)
                    {
                        PivotSelectedColumnsCollection selectedColumns = Grid.SelectionSettings.SelectedColumns;

                        if (selectedColumns.Contains(Column as PivotDataColumn))
                        {
                            // Each selected column gets width 0 with the flag cleared, so the next
                            // measure grows it to its content instead of keeping its old width.
                            foreach (PivotDataColumn selectedColumn in selectedColumns)
                            {
                                selectedColumn.IsColumnWidthSetFrom = false;
                                selectedColumn.ColumnWidth = 0;
                            }
                        }
                    }

                    cellControl.IsResizing = false;
                    cellControl.EndDragResize(true);

                    Grid.InvalidateScrollPanel();
                }
            }
            base.OnCellDoubleClick();
        }

        /// <summary>
        /// Determines the correct state to display this cell in
        /// </summary>
        protected internal override void EnsureCurrentState()
        {
            if (this.Control != null && this.Row != null)
            {
                if (this.Row.IsMouseOver && this.Row.ResolveRowHover != PivotRowHoverType.None)
                {

                    // With row-wide hover, every cell of the hovered row shows the mouse-over
                    // state; with cell hover, only the grid's current mouse-over cell does.
                    if (this.Row.ResolveRowHover == PivotRowHoverType.Row || 
                        (this == this.Grid.MouseOverCell))
                    {
                        this.Control.GoToState(MouseOverState, true);
                    }
                    else
                    {
                        this.Control.GoToState(NormalState, false);
                    }
                }
                else
                {
                    this.Control.GoToState(NormalState, false);
                }
            }

            // Runs last, so the Active or InActive state is applied after the hover state.
            base.EnsureCurrentState();
        }
        #endregion // Cell Events
    }
}
