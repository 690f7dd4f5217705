/*
 * Lays out the row header area of the pivot grid, where header columns sit side by side and data
 * rows scroll vertically. It mirrors the columns panel on the other axis, giving
 * PivotHeaderPanel's measure and arrange passes the vertical scrollbar, the row header cell
 * provider, height-based sizing, and the grid layout's vertical scroll maximum and visible height.
 * In arrange, column offsets are built first, then offsets for the visible rows only, then extra
 * width is given to the first column and the vertical scroll fraction is applied. Rows of cells
 * outside the visible window are collapsed to zero height so their cells still have a place.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Infragistics.Controls.Grids.Primitives;
using System.ComponentModel;
using Infragistics.DragDrop;
using System.Windows.Controls.Primitives;
using Infragistics.Controls;

namespace Infragistics.Controls.Grids
{
    #region PivotRows
    /// <summary>
    /// Represents field header panels visible for drag and drop operations.
    /// </summary>
    public class PivotRowsPanel : PivotHeaderPanel
    {
        /// <summary>
        /// Constructs a panel and initializes it's properties.
        /// </summary>
        public PivotRowsPanel()
        {
            // Sets up the same drop target as the columns panel, accepting measure list, rows,
            // columns and filters drops with a green marker.
            DropTarget d = new DropTarget();
            d.IsDropTarget = true;
            d.DropTargetMarkerBrush = new SolidColorBrush(Colors.Green);

            d.DropChannels.Add("MeasureList");
            d.DropChannels.Add("Rows");
            d.DropChannels.Add("Columns");
            d.DropChannels.Add("Filters");
         
            DragDropManager.SetDropTarget(this, d);

            // Marks the panel as the Rows part of the pivot grid.
            XamPivotGrid.SetPivotPartType(this, PivotPartType.Rows);
        }

        /// <summary>
        /// For non paginated panel returns IsReverseRowsMeasure
        /// </summary>
        protected override bool IsReverseMeasure
        {
            get
            {
                // Lets the base measure fill backward from ReverseRowStartIndex instead of forward
                // from the scroll position; the base clears it after arranging.
                return IsReverseRowsMeasure;
            }
            set
            {
                IsReverseRowsMeasure = value;
            }
        }

        /// <summary>
        /// For non paginated panel returns ReverseRowStartIndex.
        /// </summary>
        protected override int ReverseAxisStartInxed
        {
            get
            {
                return ReverseRowStartIndex;
            }
            set
            {
                ReverseRowStartIndex = value;
            }
        }

        /// <summary>
        /// Returns vertical panel scrollbar.
        /// </summary>
        protected override ScrollBar PanelScrollBar
        {
            get
            {
                // The value is a fractional row index; for example 12.4 means row 12 is first and
                // 40 percent of it is scrolled out of view.
                return ScrollInfo.VerticalScrollBar;
            }
        }

        /// <summary>
        /// Returns necessary axis provider.
        /// </summary>
        protected override AxisProvider AxisHeaderCellProvider
        {
            get
            {
                // Supplies the count of row positions and the header cell at each index for the
                // base measure loops.
                return GridLayout.RowHeaderCellsProvider;
            }
        }

        /// <summary>
        /// Gets or sets maximum calculated scroll value.
        /// </summary>
        protected override double OverrideScrollMax
        {
            get
            {
                // Reset to -1 by the base when the available height changes, then refilled with
                // the row index where the last page begins plus the fraction of that row hidden
                // above it.
                return GridLayout.OverrideVerticalMax;
            }
            set
            {
                GridLayout.OverrideVerticalMax = value;
            }
        }

        /// <summary>
        /// Calculated panel height.
        /// </summary>
        protected override double VisibleHeaderDemension
        {
            get
            {
                return GridLayout.VisibleRowsHeight;
            }
            set
            {
                // Receives the available height once the scroll maximum is known, or the desired
                // height otherwise.
                GridLayout.VisibleRowsHeight = value;
            }
        }

        private PivotRowBaseCollection _rows;
        /// <summary>
        /// Internal collection of rows.
        /// </summary>
        protected override PivotRowBaseCollection PrivateRows
        {
            get
            {
                // Wraps the grid layout's rows on first access and keeps that wrapper for later
                // passes.
                return _rows ?? (_rows = new PivotRowBaseCollection(GridLayout.Rows));
            }
        }

        private PivotColumnBaseCollection _columns;
        /// <summary>
        /// Internal collection of columns.
        /// </summary>
        protected override PivotColumnBaseCollection PrivateColumns
        {
            get
            {
                return _columns ?? (_columns = new PivotColumnBaseCollection(GridLayout.PrivateColumnsForRowPanel));
            }
        }

        /// <summary>
        /// Estimates and sets cell's height, returns cell width.
        /// </summary>
        protected override double SetCellAxisAndMeasure(PivotHeaderCell cell, int currentLastAxisIndex, Size cellSize, out INotifyPropertyChanged axis)
        {
            // The returned row is the object the base subscribes to for property changes while
            // computing the scroll maximum.
            axis = PrivateRows[currentLastAxisIndex];
            // The larger of the stored row height and the measured cell height is what the base
            // sums from the last row upward; the row height itself is not changed here.
            return Math.Max(PrivateRows[currentLastAxisIndex].Height, cellSize.Height);
        }

        /// <summary>
        /// Creates column offsets.
        /// </summary>
        protected override void CreateColumnOffset()
        {
            ColumnOffset.Clear();
            VisibleColumns.Clear();
            double offset = 0;
            // All header columns are laid out left to right. Example: widths 100 and 60 give
            // offsets 0 and 100. Each entry is cast to PivotHeaderColumn.
            foreach (PivotHeaderColumn column in PrivateColumns)
            {
                ColumnOffset[column] = offset;
                offset += column.ColumnWidth;
                VisibleColumns.Add(column);
            }
        }

        /// <summary>
        /// Created rows offset.
        /// </summary>
        protected override void CreateRowOffset()
        {
            RowOffset.Clear();
            VisibleRows.Clear();
            double offset = 0;
            // Only rows from VisibleRowStartIndex up to but not including start plus count receive
            // offsets. Example: start 10 and count 4 cover rows 10 to 13, with offsets starting at
            // 0.
            int nextRowIndex = GridLayout.VisibleRowStartIndex + GridLayout.VisibleRowsCount;
            for (int i = GridLayout.VisibleRowStartIndex; i < nextRowIndex; i++)
            {
                PivotDataRow dataRow = (PivotDataRow)PrivateRows[i];
                RowOffset[dataRow] = offset;
                VisibleRows.Add(dataRow);
                offset += dataRow.Height;
            }
        }

        /// <summary>
        /// Returns visible header cells collection.
        /// </summary>
        protected override Collection<PivotHeaderCell> GetVisibleHeaderCells(int startIndex, int visibleCount)
        {
            // Called by the base with the first scrolled row index and the number of rows it
            // rendered.
            return GridLayout.GetVisibleRowsHeaderCells(startIndex, visibleCount);
        }

        /// <summary>
        /// Resizes first axis columns.
        /// </summary>
        protected override void CorrectFirstAxis(Size finalSize)
        {
            if (finalSize.Width > this.DesiredSize.Width)
            {
                // Width the parent grants beyond the desired width goes to the first header
                // column. Example: desired 150 and final 200 widen column 0 by 50, and offsets are
                // rebuilt so later columns shift right.
                PrivateColumns[0].ColumnWidth += finalSize.Width - this.DesiredSize.Width;
                CreateColumnOffset();
            }
        }

        /// <summary>
        /// Estimates left and top offsets.
        /// </summary>
        protected override void EstimateOffsets(out double leftOffset, out double topOffset)
        {
            leftOffset = 0;
            topOffset = 0;
            if (PanelScrollBar != null)
            {
                double relativeScroll = PanelScrollBar.Value;
                // Example: scroll value 2.5 with a first nonzero-height visible row 30 tall gives
                // a top offset of 15, so cells move up by half a row.
                double fractionScrollPathInCell = relativeScroll - (int)relativeScroll;
                for (int i = 0; i < VisibleRows.Count; i++)
                {
                    // Zero-height rows, such as rows collapsed by ResetInvisibleAxis, are skipped
                    // when picking the row that sets the offset.
                    if (VisibleRows[i].Height > 0)
                    {
                        topOffset = VisibleRows[i].Height * fractionScrollPathInCell;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Correctly estimates and returns available panel dimenssion
        /// </summary>
        protected override double DeterminateAvailableDimension(Size availableSize)
        {
            // A zero height makes the base measure return an empty size.
            return availableSize.Height;
        }

        /// <summary>
        /// Returns the biggest cell dimension.
        /// </summary>
        protected override double GetBiggerDimension(int currentIndex, Size cellSize)
        {
            // Ensures the base viewport fill counts each row at no less than its stored height.
            return Math.Max(PrivateRows[currentIndex].Height, cellSize.Height);
        }

        /// <summary>
        /// Returns panel desired size.
        /// </summary>
        protected override Size EstimatePanelDesireSize()
        {
            // The width sums every header column, but the height sums only the visible row window;
            // the base clamps the result to the available size.
            double totalColWidth = 0;
            double totalRowHeight = 0;
            foreach (PivotHeaderColumn col in PrivateColumns)
            {
                totalColWidth += col.ColumnWidth;
            }
            int nextRowIndex = GridLayout.VisibleRowStartIndex + GridLayout.VisibleRowsCount;
            for (int i = GridLayout.VisibleRowStartIndex; i < nextRowIndex; i++)
            {
                PivotDataRow dataRow = (PivotDataRow)PrivateRows[i];
                totalRowHeight += dataRow.Height;
            }
            return new Size(totalColWidth, totalRowHeight);
        }

        /// <summary>
        /// Sets invisible rows height to zero.
        /// </summary>
        protected override void ResetInvisibleAxis()
        {
            // Runs only when the grid's ParentInFront flag is set.
            if (GridLayout.Grid.ParentInFront)
            {
                foreach (PivotHeaderCell cell in HeaderCells)
                {
                    PivotDataRow row = (PivotDataRow)cell.Row;
                    int index = PrivateRows.IndexOf(row);
                    double offset;
                    // A cell whose row has no offset belongs to a row outside the visible window;
                    // that row is set to height zero and offset zero so ArrangeCell places the
                    // cell instead of hiding it off-screen.
                    if (!RowOffset.TryGetValue(row, out offset))
                    {
                        row.Height = 0;
                        RowOffset[row] = 0;
                        // The row goes before the first visible row with a higher index; a row
                        // after all visible rows gets an offset but is not inserted.
                        for (int k = 0; k < VisibleRows.Count; k++)
                        {
                            int visibleInd = PrivateRows.IndexOf(VisibleRows[k]);
                            if (index < visibleInd)
                            {
                                VisibleRows.Insert(k, row);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
}
