/*
 * Lays out the column header area of the pivot grid, where header rows stack top to bottom and
 * data columns scroll horizontally. It supplies the column-axis pieces that PivotHeaderPanel's
 * measure and arrange passes call: the horizontal scrollbar, the column header cell provider,
 * width-based sizing, and the grid layout's horizontal scroll maximum and visible width. During
 * arrange the base calls CreateColumnOffset, CreateRowOffset, CorrectFirstAxis, EstimateOffsets
 * and ResetInvisibleAxis in that order, so offsets exist before the scroll fraction is applied and
 * before out-of-range cells get zero-width slots. Every header row gets an offset, but only
 * columns in GridLayout's visible range do.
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
using Infragistics.Controls;
using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents field header panels visible for drag and drop operations.
    /// </summary>
    public class PivotColumnsPanel : PivotHeaderPanel
    {
        /// <summary>
        /// Constructs a panel and initializes its properties.
        /// </summary>
        public PivotColumnsPanel()
        {
            // Registers the panel as a drag-and-drop target with a green marker that accepts items
            // from the measure list, rows, columns and filters channels.
            DropTarget d = new DropTarget();
            d.IsDropTarget = true;
            d.DropTargetMarkerBrush = new SolidColorBrush(Colors.Green);

            d.DropChannels.Add("MeasureList");
            d.DropChannels.Add("Rows");
            d.DropChannels.Add("Columns");
            d.DropChannels.Add("Filters");

            DragDropManager.SetDropTarget(this, d);

            // Tags the panel as the Columns part so grid-level code can tell it apart from the
            // rows panel.
            XamPivotGrid.SetPivotPartType(this, PivotPartType.Columns);
        }

        /// <summary>
        /// For non paginated panel returns IsReverseCellsMeasure.
        /// </summary>
        protected override bool IsReverseMeasure
        {
            get
            {
                // When true, the base measure skips the forward fill from the scroll position and
                // fills backward from ReverseAxisStartInxed; the base arrange resets it to false
                // after each pass.
                return IsReverseCellsMeasure;
            }
            set
            {
                IsReverseCellsMeasure = value;
            }
        }

        /// <summary>
        /// For non paginated panel returns ReverseCellStartIndex.
        /// </summary>
        protected override int ReverseAxisStartInxed
        {
            get
            {
                return ReverseCellStartIndex;
            }
            set
            {
                ReverseCellStartIndex = value;
            }
        }

        /// <summary>
        /// Returns horizontal panel scrollbar.
        /// </summary>
        protected override ScrollBar PanelScrollBar
        {
            get
            {
                // The scrollbar value is a fractional column index: the integer part is the first
                // column shown and the fraction is how much of it is scrolled past. The base code
                // checks this for null before use.
                return ScrollInfo.HorizontalScrollBar;
            }
        }

        /// <summary>
        /// Gets or sets maximum calculated scroll value.
        /// </summary>
        protected override double OverrideScrollMax
        {
            get
            {
                // The base sets this to -1 whenever the available width changes, which forces a
                // recount of the last page, and then stores the start index of that page plus a
                // fraction. Example: if the last page starts halfway into column 17, the value is
                // 17.5.
                return GridLayout.OverrideHorizontalMax;
            }
            set
            {
                GridLayout.OverrideHorizontalMax = value;
            }
        }

        /// <summary>
        /// Calculated panel width.
        /// </summary>
        protected override double VisibleHeaderDemension
        {
            get
            {
                return GridLayout.VisibleColumnsWidth;
            }
            set
            {
                // Holds the available width after the scroll maximum is computed, or the desired
                // width when no override applies.
                GridLayout.VisibleColumnsWidth = value;
            }
        }

        /// <summary>
        /// Returns necessary AxisProvider.
        /// </summary>
        protected override AxisProvider AxisHeaderCellProvider
        {
            get
            {
                // The base reads the number of column positions and each position's header cell
                // from this provider.
                return GridLayout.ColumnHeaderCellsProvider;
            }
        }

        private PivotRowBaseCollection _rows;
        /// <summary>
        /// Gets an internal collection of rows that should be used for estimations.
        /// </summary>
        protected override PivotRowBaseCollection PrivateRows
        {
            get
            {
                // Built on first access and reused afterwards, so the same wrapper serves every
                // later measure and arrange.
                return _rows ?? (_rows = new PivotRowBaseCollection(GridLayout.PrivateRowsForColumnPanel));
            }
        }

        private PivotColumnBaseCollection _columns;
        /// <summary>
        /// Gets an internal collection of columns that should be used for estimations.
        /// </summary>
        protected override PivotColumnBaseCollection PrivateColumns
        {
            get
            {
                return _columns ?? (_columns = new PivotColumnBaseCollection(GridLayout.Columns));
            }
        }

        /// <summary>
        /// Creates rows offset.
        /// </summary>
        protected override void CreateRowOffset()
        {
            RowOffset.Clear();
            VisibleRows.Clear();
            // Header rows stack from zero, so each row's offset is the sum of the heights above
            // it.
            double offset = 0;
            foreach (PivotHeaderRow row in PrivateRows)
            {
                RowOffset[row] = offset;
                offset += row.Height;
                VisibleRows.Add(row);
            }
        }

        /// <summary>
        /// Creates columns offset.
        /// </summary>
        protected override void CreateColumnOffset()
        {
            ColumnOffset.Clear();
            VisibleColumns.Clear();
            double offset = 0;
            // Only the visible window gets offsets. Example: start index 5 and count 3 give
            // columns 5, 6 and 7 offsets 0, w5 and w5+w6. Each entry is cast to PivotDataColumn,
            // so a column of another type in this range throws.
            int nextColumnStartIndex = GridLayout.VisibleColumnStartIndex + GridLayout.VisibleColumnsCount;
            for (int col = GridLayout.VisibleColumnStartIndex; col < nextColumnStartIndex; col++)
            {
                PivotDataColumn column = (PivotDataColumn)PrivateColumns[col];
                ColumnOffset[column] = offset;
                VisibleColumns.Add(column);
                offset += column.ColumnWidth;
            }
        }

        /// <summary>
        /// Returns visible header cells collection.
        /// </summary>
        protected override Collection<PivotHeaderCell> GetVisibleHeaderCells(int startIndex, int visibleCount)
        {
            // The base passes the integer part of the scroll value and the number of positions it
            // rendered.
            return GridLayout.GetVisibleColumnsHeaderCells(startIndex, visibleCount);
        }

        /// <summary>
        /// Estimates and set cell column's width then returns cell height.
        /// </summary>
        protected override double SetCellAxisAndMeasure(PivotHeaderCell cell, int currentLastAxisIndex, Size cellSize, out INotifyPropertyChanged axis)
        {
            // The base subscribes to PropertyChanged on the returned column so later changes can
            // be handled, and unsubscribes on the next recount.
            axis = PrivateColumns[currentLastAxisIndex];
            // Returns the wider of the stored column width and the measured cell width; the column
            // width itself is left unchanged.
            return Math.Max(PrivateColumns[currentLastAxisIndex].ColumnWidth, cellSize.Width);
        }

        /// <summary>
        /// Resizes reflect rows.
        /// </summary>
        protected override void CorrectFirstAxis(Size finalSize)
        {
            if (finalSize.Height > this.DesiredSize.Height)
            {
                // Any extra height the parent grants beyond the desired height goes to the first
                // header row. Example: desired 60 and final 80 add 20 to row 0, and the offsets
                // are rebuilt so lower rows move down.
                PrivateRows[0].Height += finalSize.Height - this.DesiredSize.Height;
                CreateRowOffset();
            }
        }

        /// <summary>
        /// Estimates left and top offsets of internal cells.
        /// </summary>
        protected override void EstimateOffsets(out double leftOffset, out double topOffset)
        {
            topOffset = 0;
            leftOffset = 0;
            if (PanelScrollBar != null)
            {
                double relativeScroll = PanelScrollBar.Value;
                // Only the fractional part of the scroll value matters here. Example: value 3.25
                // with a first nonzero-width visible column 80 wide gives a left offset of 20,
                // which shifts every cell left.
                double fractionScrollPathInCell = relativeScroll - (int)relativeScroll;
                for (int i = 0; i < VisibleColumns.Count; i++)
                {
                    // Zero-width columns are skipped so a collapsed leading column does not
                    // produce a zero offset.
                    if (VisibleColumns[i].ColumnWidth > 0)
                    {
                        leftOffset = VisibleColumns[i].ColumnWidth * fractionScrollPathInCell;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Correctly estimates and returns available dimension.
        /// </summary>
        protected override double DeterminateAvailableDimension(Size availableSize)
        {
            // A zero width makes the base measure return an empty size.
            return availableSize.Width;
        }

        /// <summary>
        /// Returns the biggest cell dimension.
        /// </summary>
        protected override double GetBiggerDimension(int currentIndex, Size cellSize)
        {
            // The base adds this to its running width while filling the viewport, so each column
            // counts at no less than its stored width.
            return Math.Max(PrivateColumns[currentIndex].ColumnWidth, cellSize.Width);
        }

        /// <summary>
        /// Returns panel desired size.
        /// </summary>
        protected override Size EstimatePanelDesireSize()
        {
            // The height is the sum of every header row, while the width covers only the visible
            // column window; the base then clamps both to the available size.
            double totalRowsHeight = 0;
            foreach (PivotHeaderRow row in PrivateRows)
            {
                totalRowsHeight += row.Height;
            }
            double totalColWidth = 0;
            int nextColumnStartIndex = GridLayout.VisibleColumnStartIndex + GridLayout.VisibleColumnsCount;
            for (int col = GridLayout.VisibleColumnStartIndex; col < nextColumnStartIndex; col++)
            {
                PivotDataColumn column = (PivotDataColumn)PrivateColumns[col];
                totalColWidth += column.ColumnWidth;
            }
            return new Size(totalColWidth, totalRowsHeight);
        }

        /// <summary>
        /// Sets invisible columns width to zero.
        /// </summary>
        protected override void ResetInvisibleAxis()
        {
            // Only applies when the grid's ParentInFront flag is set.
            if (GridLayout.Grid.ParentInFront)
            {
                foreach (PivotHeaderCell cell in HeaderCells)
                {
                    PivotColumnBase column = cell.Column;
                    int index = PrivateColumns.IndexOf(column);
                    double offset;
                    // A cell whose column has no offset is outside the visible window; without an
                    // entry ArrangeCell would hide it off-screen, so the column is collapsed to
                    // width zero at offset zero.
                    if (!ColumnOffset.TryGetValue(column, out offset))
                    {
                        column.ColumnWidth = 0;
                        ColumnOffset[column] = 0;
                        // The column is inserted before the first visible column with a higher
                        // index in PrivateColumns; if none is higher, it is not added to
                        // VisibleColumns at all.
                        for (int k = 0; k < VisibleColumns.Count; k++)
                        {
                            int visibleInd = PrivateColumns.IndexOf(VisibleColumns[k]);
                            if (index < visibleInd)
                            {
                                VisibleColumns.Insert(k, column);
                                break;
                            }
                        }
                    }
                }
            }
        }
   }
}
