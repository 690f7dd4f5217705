/*
 * Shows data rows virtually, building panels only for rows that fit the available height.
 * MeasureOverride starts at the row given by the integer part of the vertical scroll value and
 * adds rows until the height is filled. It attaches a recycled PivotCellsPanel to each row through
 * RecyclingManager, then releases rows that left the visible set. ArrangeOverride stacks the rows
 * that MeasureOverride collected, shifted up by the scrolled-off part of the first row. When no
 * measure is selected, only the empty cell is measured and arranged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Collections.ObjectModel;
using Infragistics.DragDrop;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// This is the default panel to hold all data rows.
    /// </summary>
    public class PivotDataRowsPanel : PivotScrollPanel
    {
        #region Members

        /// <summary>
        /// Rows collected by the last MeasureOverride in display order; ArrangeOverride relies on
        /// this list, so measure must run first.
        /// </summary>
        private readonly IList<PivotDataRow> _visibleRows;
        /// <summary>
        /// Rows whose release the recycling manager refused; the next arrange moves their controls
        /// off screen once and then empties the list.
        /// </summary>
        private readonly Collection<PivotDataRow> _nonReleasedRows;
        /// <summary>
        /// Reset to the panel bounds on every arrange, so the partly scrolled first row and the
        /// overflowing last row are cut off.
        /// </summary>
        private readonly RectangleGeometry _clipRg;

        #endregion //Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PivotDataRowsPanel class.
        /// </summary>
        public PivotDataRowsPanel()
        {
			// Accepts drops only on the "Measures" channel and marks the drop area with a light
			// gray brush.
			DropTarget dropTarget = new DropTarget() { IsDropTarget = true, DropTargetMarkerBrush = new SolidColorBrush(Colors.LightGray)};
			dropTarget.DropChannels.Add("Measures");
			DragDropManager.SetDropTarget(this, dropTarget);

            XamPivotGrid.SetPivotPartType(this, PivotPartType.Measures);
            this._visibleRows = new List<PivotDataRow>();
            this._nonReleasedRows = new Collection<PivotDataRow>();
            this._clipRg = new RectangleGeometry();
            this.Clip = this._clipRg;
        }

        #endregion //Constructors

        #region Properties

        protected virtual PivotCell EmptyPivotCell
        {
            get 
			{
				return this.GridLayout.EmptyPivotCell;
			}
        }

        #endregion //Properties

        #region Base class overrides

        protected override Size ArrangeOverride(Size finalSize)
        {
            base.ArrangeOverride(finalSize);

            this._clipRg.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);

            // With no measure selected, only the empty cell is shown, and no rows are arranged.
            if (!this.Grid.GridLayout.IsMeasureSelected)
                return this.ArrangeEmptyCell(finalSize);

            // A zero-size rectangle far outside the clip hides the empty cell's control while rows
            // are shown.
            if (this.EmptyPivotCell.Control != null)
                this.EmptyPivotCell.Control.Arrange(new Rect(-1000, -1000, 0, 0));

            foreach (PivotDataRow row in this._nonReleasedRows)
            {
                if (row.Control != null)
                    row.Control.Arrange(new Rect(-1000, -1000, 0, 0));
            }

            this._nonReleasedRows.Clear();

            ScrollBar verticalScrollBar = this.ScrollInfo.VerticalScrollBar;

            double offYShift = 0;

            // Scroll value 3.4 with row 3 of height 20 gives offYShift 8, so the first row is
            // drawn at y = -8.
            if (verticalScrollBar != null && verticalScrollBar.Visibility == System.Windows.Visibility.Visible)
            {
                double scrollValue = verticalScrollBar.Value;
                double scrollValueDiff = scrollValue - (int)scrollValue;
                offYShift = this.Grid.DataRows[(int)scrollValue].Height * scrollValueDiff;
            }

            double tempOffY = -offYShift;

            foreach (PivotDataRow row in this._visibleRows)
            {
                if (row.Control != null)
                {
                    row.Control.Arrange(new Rect(0, tempOffY, finalSize.Width, row.Height));
                    Panel.SetZIndex(row.Control, -1);
                }
                tempOffY += row.Height;
            }

            return finalSize;
        }

		protected override Size MeasureOverride(Size availableSize)
        {
            Size measureSize;

            if (!this.GridLayout.IsMeasureSelected)
            {
                measureSize = this.RenderEmptyCell();
            }
            else
            {
                List<PivotDataRow> previousVisibleRows = new List<PivotDataRow>(this._visibleRows);

                this._visibleRows.Clear();

                ScrollBar verticalScrollBar = this.ScrollInfo.VerticalScrollBar;

                // The integer part of the scroll value is the first row index, so scrolling moves
                // in whole-row units plus a fraction.
                double scrollValue = verticalScrollBar != null ? verticalScrollBar.Value : 0;
                int index = (int)scrollValue;
                double availableSpace = 0;

                double summaryWidth = 0;

                // Stops once the height is filled or rows run out, so the last row may extend past
                // the bottom.
                while (availableSpace < availableSize.Height && index < this.Grid.DataRows.Count)
                {
                    PivotDataRow row = this.Grid.DataRows[index];

                    // The reported width is the widest desired width among the rendered rows.
                    summaryWidth = Math.Max(this.RenderRow(row, availableSize).Width, summaryWidth);

                    // Only the first row counts just its visible part: scroll value 3.4 and height
                    // 20 add 20 × 0.6 = 12.
                    if (availableSpace == 0 && verticalScrollBar != null)
                    {
                        double heightPart = verticalScrollBar.Value - (int)verticalScrollBar.Value;
                        if (heightPart == 0)
                        {
                            availableSpace += row.Height;
                        }
                        else
                        {
                            double height = row.Height * (1 - heightPart);
                            availableSpace += height;
                        }
                    }
                    else
                    {
                        availableSpace += row.Height;
                    }

                    index++;
                    this._visibleRows.Add(row);
                }

                // Runs after the new visible list is built, so rows still visible keep their
                // controls.
                this.ThrowoutUnusedRows(previousVisibleRows);

                measureSize = new Size(summaryWidth, availableSpace);
            }

            return measureSize;
        }

        #endregion //Base class overrides

        #region Methods

        /// <summary>
        /// Releases all rows in current <see cref="PivotDataRowsPanel"/> instance.
        /// </summary>
        public virtual void ReleaseRows()
        {
            // Releases every visible row and the empty cell, then empties the list; rows that
            // cannot be released go to _nonReleasedRows.
            foreach (PivotDataRow row in this._visibleRows)
            {
                this.ReleaseRow(row);
            }

            this.ReleaseCell(this.EmptyPivotCell);

            this._visibleRows.Clear();
        }

        protected virtual Size RenderRow(PivotDataRow row, Size availableSize)
        {
            if (row == null)
                return Size.Empty;

            // Rows without a control get a recycled or new PivotCellsPanel from the manager.
            if (row.Control == null)
                RecyclingManager.Manager.AttachElement(row, this);

            if (row.Control != null)
            {
                // Invalidating first forces a fresh measure even when availableSize has not
                // changed.
                row.Control.InvalidateMeasure();
                row.Control.Measure(availableSize);

                return row.Control.DesiredSize;
            }

            // If no control could be attached, the whole available size is returned.
            return availableSize;
        }

        private Size RenderEmptyCell()
        {
            Size newSize = this.RenderCell(this.EmptyPivotCell, Double.PositiveInfinity);

            // Row height and column width only grow to fit the empty cell; they never shrink here.
            if (this.EmptyPivotCell.Row.Height < newSize.Height)
                this.EmptyPivotCell.Row.Height = newSize.Height;

            if (this.EmptyPivotCell.Column.ColumnWidth < newSize.Width)
                this.EmptyPivotCell.Column.ColumnWidth = newSize.Width;

            return newSize;
        }

        private Size ArrangeEmptyCell(Size finalSize)
        {
            // Uses the visible rows' height and columns' width, falling back to the cell's desired
            // size when either is zero.
            Rect rect = new Rect { Height = this.Grid.GridLayout.VisibleRowsHeight == 0 ? this.EmptyPivotCell.Control.DesiredSize.Height : this.Grid.GridLayout.VisibleRowsHeight, Width = this.Grid.GridLayout.VisibleColumnsWidth == 0 ? this.EmptyPivotCell.Control.DesiredSize.Width : this.Grid.GridLayout.VisibleColumnsWidth };
            this.EmptyPivotCell.Control.Arrange(rect);

            return finalSize;
        }

        private void ThrowoutUnusedRows(IEnumerable<PivotDataRow> previousVisibleRows)
        {
            foreach (PivotDataRow row in previousVisibleRows)
            {
                if (!this._visibleRows.Contains(row) && row.Control != null)
                {
                    this.ReleaseRow(row);
                }
            }
        }

        private void ReleaseRow(PivotDataRow row)
        {
            // A refused release keeps the row so the next arrange can hide its control.
            if (!RecyclingManager.Manager.ReleaseElement(row, this))
                this._nonReleasedRows.Add(row);
        }

        #endregion //Methods
    }
}
