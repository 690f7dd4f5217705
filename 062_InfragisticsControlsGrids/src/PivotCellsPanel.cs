using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Infragistics;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Collections;

namespace Infragistics.Controls.Grids
{
    ///<summary>
    /// Represents a panel used to represent the individual cells of a <see cref="PivotDataRow"/>.
    ///</summary>
    public class PivotCellsPanel : PivotScrollPanel
    {
        #region Members

        private readonly List<PivotCellBase> _visibleCells;

        #endregion //Members

        #region Constructor

        ///<summary>
        /// Initializes a new instance of the <see cref="PivotCellsPanel"/> class.
        ///</summary>
        public PivotCellsPanel()
        {
            this._visibleCells = new List<PivotCellBase>();
        }
        #endregion //Constructor

        #region Properties

        #region Public

        ///<summary>
        /// Gets the <see cref="PivotDataRow"/> to which the panel is attached.
        /// </summary>
        /// <seealso cref="OnAttached" />
        /// <seealso cref="OnReleased" />
        public PivotDataRow Row { get; private set; }

        #endregion //Public

        #endregion //Properties

        #region Methods

        #region Public

        ///<summary>
        /// Arranges the cells.
        ///</summary>
        /// <seealso cref="ArrangeOverride" />
        /// <param name="finalSize">Final size.</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            base.ArrangeOverride(finalSize);

            if (this.Row == null)
                return new Size(0, 0);

            // Derives the pixel amount the first column is scrolled past. Example: scroll value
            // 3.25 with column 3 at 80 px wide gives 20 px, so drawing starts at x = -20.
            ScrollBar horizontalScrollBar = this.ScrollInfo.HorizontalScrollBar;
            Double finalWidth = 0;
            if (horizontalScrollBar != null &&
                horizontalScrollBar.Visibility == Visibility.Visible)
            {
                var value = horizontalScrollBar.Value;
                var integerPoint = value - ((Int32)value);
                // The integer part of the scroll value is used as a data column index, and the
                // fraction scales that column's width.
                finalWidth = this.Grid.DataColumns[(Int32)value].ColumnWidth * integerPoint;
            }
            // When the scroll bar is hidden or absent the offset stays 0 and cells start at the
            // left edge.
            Double offset = -finalWidth;
            foreach (PivotCellBase visibleCell in this._visibleCells)
            {
                if (visibleCell.Control != null)
                {
                    //Ignore Cell's Margin, Padding. Arrange cells tightly .
                    Point cellLocation = new Point(offset, 0);

                    // Each cell takes exactly its column width and the row height, so neighbouring
                    // cells abut without gaps.
                    Rect cellRect = new Rect(cellLocation, new Size(visibleCell.Column.ColumnWidth, visibleCell.Row.Height));
                    visibleCell.Control.Arrange(cellRect);
                    // A negative z-index keeps the cells behind other children of the panel that
                    // use the default z-index.
                    Panel.SetZIndex(visibleCell.Control, -2);
	                offset += visibleCell.Column.ColumnWidth;
                }
            }
            
            return finalSize;
        }

        ///<summary>
        /// Defines the size of the cells.
        ///</summary>
        /// <seealso cref="MeasureOverride" />
        /// <param name="availableSize">Available space.</param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.Row == null)
                return new Size(0, 0);

            Size res;
            Double availableWidth = 0;
            ScrollBar horizontalScrollBar = this.ScrollInfo.HorizontalScrollBar;
            // The integer part of the scroll value is the index of the first cell to measure; with
            // no scroll bar measuring starts at cell 0.
            Int32 value = horizontalScrollBar != null ? (Int32)horizontalScrollBar.Value : 0;

            // A copy of the previous visible set is taken so cells that scroll out can be released
            // after the new set is built.
            List<PivotCellBase> previousVisibleCells = new List<PivotCellBase>(this._visibleCells);
            this._visibleCells.Clear();

            // Measures cells left to right until the summed width covers the available width or
            // the row runs out of cells.
            while (availableWidth < availableSize.Width && value < this.Row.Cells.Count)
            {
                PivotCellBase cell = this.Row.Cells[value];

                // A column with a width set from resizing measures at that width; otherwise the
                // cell is measured unconstrained so it can report its natural width.
                res = (cell.Column.IsColumnWidthSetFrom) ? this.RenderCell(cell, cell.Column.ColumnWidth) : this.RenderCell(cell, Double.PositiveInfinity);

                // Row height and column width only ever grow here, so the widest and tallest
                // content seen so far decides the size.
                if (this.Row.Height < res.Height)
                    this.Row.Height = res.Height;

                if (cell.Column.ColumnWidth < res.Width)
                    cell.Column.ColumnWidth = res.Width;

                this._visibleCells.Add(cell);
                // Only the first cell counts just its visible part. Example: scroll value 2.4 and
                // width 100 adds 60 px, matching the -40 px offset in the arrange pass.
                if (availableWidth == 0 &&
                    horizontalScrollBar != null)
                {
                    var integerPoint = horizontalScrollBar.Value - (Int32)horizontalScrollBar.Value;
                    if (integerPoint == 0)
                    {
                        availableWidth += cell.Column.ColumnWidth; 
                    }
                    else
                    {
                        var width = cell.Column.ColumnWidth * (1 - integerPoint);
                        availableWidth += width;
                    }
                }
                else
                {
                    availableWidth += cell.Column.ColumnWidth;
                }
                
                value++;
            }
            // Cells no longer visible are released after the loop so cells still in view keep
            // their controls.
            ThrowOutUnusedCells(previousVisibleCells);
            // The reported width is the covered width, which can exceed the available width by
            // part of the last cell.
            return new Size(availableWidth, Row.Height);
        }

        ///<summary>
        /// Releases the visible cells.
        ///</summary>
        public override void ReleaseCells()
        {
            // Every visible cell is cast to PivotCell here, so the list must hold only that type
            // when this runs.
            foreach (PivotCell cell in this._visibleCells)
            {
                this.ReleaseCell(cell);
            }
            this._visibleCells.Clear();
        }
        #endregion //Public

        #region Internal

        ///<summary>
        /// Called when the <see cref="Row"/> is attached.
        ///</summary>
        /// <seealso cref="Row" />
        /// <seealso cref="OnReleased" />
        /// <param name="row">Attached row.</param>
        protected internal virtual void OnAttached(PivotDataRow row)
        {
            if (row != null)
            {
                this.Row = row;
                // Setting Grid also sets ScrollInfo, which measure and arrange read.
                this.Grid = row.GridLayout.Grid;
            }
        }

        ///<summary>
        /// Called when the <see cref="Row"/> is released.
        ///</summary>
        /// <seealso cref="Row" />
        /// <seealso cref="OnAttached" />
        protected internal virtual void OnReleased()
        {
            // Row is cleared first so a layout pass triggered during release returns an empty
            // size.
            Row = null;
            this.ReleaseCells();
        }

        #endregion // Internal

        #region Protected

        /// <summary>
        ///  Called when the mouse leaves a cell.
        /// </summary>
        /// <param name="cell">The cell the mouse has left.</param>
        protected override void OnCellMouseLeave(PivotGridCellBase cell)
        {
            // In whole-row hover mode every visible cell refreshes its state; otherwise only the
            // cell the mouse left is updated.
            if (this.Row.ResolveRowHover == PivotRowHoverType.Row)
            {
                foreach (PivotCell c in this._visibleCells)
                    c.EnsureCurrentState();
            }
            else if (cell != null)
            {
                cell.EnsureCurrentState();
            }
        }

        /// <summary>
        /// Called when user hovers the cell.
        /// </summary>
        protected override void OnCellMouseOver(PivotGridCellBase cell)
        {
            if (this.Row.ResolveRowHover == PivotRowHoverType.Row)
            {
                foreach (PivotCell c in this._visibleCells)
                    c.EnsureCurrentState();
            }
            else if (cell != null)
            {
                cell.EnsureCurrentState();
            }
        }

        /// <summary>
        /// Ensure that cells which are visible throughout the measure loop and
        /// are out of the arrange's ViewPort are releaseable 
        /// </summary>
        /// <param name="previousVisibleCells">Previous visible cells.</param>
        protected void ThrowOutUnusedCells(IEnumerable<PivotCellBase> previousVisibleCells)
        {
            if (previousVisibleCells != null)
            {
                // Only cells that still hold a control are released; cells already released are
                // skipped.
                foreach (PivotCellBase cell in previousVisibleCells.Where(cell => !this._visibleCells.Contains(cell)).Where(cell => cell.Control != null))
                {
                    this.ReleaseCell(cell);
                }
            }
        }
        #endregion //Protected

        #endregion //Methods

    }
}
