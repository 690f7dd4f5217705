using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Grids.Primitives;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Grids
{
    #region PivotColumns
    /// <summary>
    /// Represents header panels visible for drag and drop operations.
    /// </summary>
    public abstract class PivotHeaderPanel : PivotScrollPanel
    {
        #region regions
        #region Construction and Destruction
        /// <summary>
        /// Initializes a new instance of the <see cref="PivotHeaderPanel"/> class.
        /// </summary>
        protected PivotHeaderPanel()
        {
            // All bookkeeping collections exist from construction, so measure and arrange never
            // see them null.
            HeaderCells = new Collection<PivotHeaderCell>();
            RowOffset = new Dictionary<PivotRowBase, double>();
            ColumnOffset = new Dictionary<PivotColumnBase, double>();
            VisibleRows = new Collection<PivotRowBase>();
            VisibleColumns = new List<PivotColumnBase>();
            this._lastMeasureHeader = new List<INotifyPropertyChanged>();
        }
        #endregion
        #region Public
        #region Properties
        /// <summary>
        /// Axis objects whose PropertyChanged is hooked during the last total-size estimate; kept
        /// so they can be unhooked before the next one.
        /// </summary>
        private readonly List<INotifyPropertyChanged> _lastMeasureHeader;
        /// <summary>
        /// Available size from the previous measure; a change invalidates the computed scroll
        /// maximum.
        /// </summary>
        private double _previousDimension;
        #region HeaderCells
        /// <summary>
        /// Holds cells which are displayed now.
        /// </summary>
        public Collection<PivotHeaderCell> HeaderCells
        {
            get;
            private set;
        }
        #endregion HeaderCells
        #endregion Properties
        #region Methods

        #region ReleaseCells
        /// <summary>
        /// Deferences all cells.
        /// </summary>
        public override void ReleaseCells()
        {
            if (HeaderCells != null)
            {
                foreach (PivotHeaderCell cell in HeaderCells)
                {
                    // Each displayed cell is released before the list is cleared so no control
                    // stays owned by this panel.
                    ReleaseCell(cell);
                }
                HeaderCells.Clear();
            }
        }

        #endregion //ReleaseCells
        #endregion //Methods
        #endregion Public
        #region Internal
        #region Properties
        #region VisibleRows
        /// <summary>
        /// Gets or sets the visible rows.
        /// </summary>
        /// <value>The visible rows.</value>
        protected Collection<PivotRowBase> VisibleRows
        {
            get;
            set;
        }
        #endregion VisibleRows
        #region VisibleColumns
        /// <summary>
        /// Gets or sets the visible columns.
        /// </summary>
        /// <value>The visible columns.</value>
        protected List<PivotColumnBase> VisibleColumns
        {
            get;
            set;
        }
        #endregion VisibleColumns
        #region RowOffset
        /// <summary>
        /// Gets or sets the row offset.
        /// </summary>
        /// <value>The row offset.</value>
        protected Dictionary<PivotRowBase, double> RowOffset
        {
            get;
            set;
        }
        #endregion RowOffset
        #region ColumnOffset
        /// <summary>
        /// Gets or sets the column offset.
        /// </summary>
        /// <value>The column offset.</value>
        protected Dictionary<PivotColumnBase, double> ColumnOffset
        {
            get;
            private set;
        }
        #endregion ColumnOffset
        #endregion // Properties
        #region Methods
        #region IsReverseMeasure
        /// <summary>
        /// Gets or sets a value indicating whether this instance is reverse measure.
        /// </summary>
        /// <value><c>true</c> if this instance is reverse measure; otherwise, <c>false</c>.</value>
        protected abstract bool IsReverseMeasure { get; set; }
        #endregion IsReverseMeasure
        #region ReverseAxisStartInxed
        /// <summary>
        /// Gets or sets the reverse axis start inxed.
        /// </summary>
        /// <value>The reverse axis start inxed.</value>
        protected abstract int ReverseAxisStartInxed { get; set; }
        #endregion ReverseAxisStartInxed
        #region PanelScrollBar
        /// <summary>
        /// Gets the panel scroll bar.
        /// </summary>
        /// <value>The panel scroll bar.</value>
        protected abstract ScrollBar PanelScrollBar
        {
            get;
        }
        #endregion // PanelScrollBar
        #region AxisHeaderCellProvider
        /// <summary>
        /// Gets the axis header cell provider.
        /// </summary>
        /// <value>The axis header cell provider.</value>
        protected abstract AxisProvider AxisHeaderCellProvider
        {
            get;
        }
        #endregion // AxisHeaderCellProvider
        #region OverrideScrollMax
        /// <summary>
        /// Gets or sets the override scroll max.
        /// </summary>
        /// <value>The override scroll max.</value>
        protected abstract double OverrideScrollMax
        {
            get;
            set;
        }
        #endregion //OverrideScrollMax
        #region VisibleHeaderDemension
        /// <summary>
        /// Gets or sets the visible header demension.
        /// </summary>
        /// <value>The visible header demension.</value>
        protected abstract double VisibleHeaderDemension
        {
            get;
            set;
        }
        #endregion VisibleHeaderDemension
        #region PrivateRows
        /// <summary>
        /// Gets the private rows.
        /// </summary>
        /// <value>The private rows.</value>
        protected abstract PivotRowBaseCollection PrivateRows
        {
            get;
        }
        #endregion PrivateRows
        #region PrivateColumns
        /// <summary>
        /// Gets the private columns.
        /// </summary>
        /// <value>The private columns.</value>
        protected abstract PivotColumnBaseCollection PrivateColumns
        {
            get;
        }
        #endregion PrivateColumns
        #region DeterminateAvailableDimension
        /// <summary>
        /// Determinates the available dimension.
        /// </summary>
        /// <param name="availableSize">Size of the available.</param>
        /// <returns></returns>
        protected abstract double DeterminateAvailableDimension(Size availableSize);
        #endregion DeterminateAvailableDimension
        #region GetBiggerDimension
        /// <summary>
        /// Gets the bigger dimension.
        /// </summary>
        /// <param name="currentIndex">Index of the current.</param>
        /// <param name="cellSize">Size of the cell.</param>
        /// <returns></returns>
        protected abstract double GetBiggerDimension(int currentIndex, Size cellSize);
        #endregion GetBiggerDimension
        #region EstimatePanelDesireSize
        /// <summary>
        /// Estimates the size of the panel desire.
        /// </summary>
        /// <returns></returns>
        protected abstract Size EstimatePanelDesireSize();
        #endregion EstimatePanelDesireSize
        #region ResetInvisibleAxis
        /// <summary>
        /// Resets the invisible axis.
        /// </summary>
        protected abstract void ResetInvisibleAxis();
        #endregion ResetInvisibleAxis
        #region CreateRowOffset
        /// <summary>
        /// Creates the row offset.
        /// </summary>
        protected abstract void CreateRowOffset();
        #endregion CreateRowOffset
        #region CreateColumnOffset
        /// <summary>
        /// Creates the column offset.
        /// </summary>
        protected abstract void CreateColumnOffset();
        #endregion CreateColumnOffset
        #region SetCellAxisAndMeasure
        /// <summary>
        /// Aggregates axis by cell and returns new dimension.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="currentLastAxisIndex">Index of the current last axis.</param>
        /// <param name="cellSize">Size of the cell.</param>
        /// <param name="axis">The axis.</param>
        /// <returns></returns>
        protected abstract double SetCellAxisAndMeasure(PivotHeaderCell cell, int currentLastAxisIndex,
            Size cellSize, out INotifyPropertyChanged axis);
        #endregion SetCellAxisAndMeasure
        #region GetVisibleHeaderCells
        /// <summary>
        /// Gets the visible header cells.
        /// </summary>
        /// <param name="startIndex">Index of the start.</param>
        /// <param name="visibleCount">The visible count.</param>
        /// <returns></returns>
        protected abstract Collection<PivotHeaderCell> GetVisibleHeaderCells(int startIndex, int visibleCount);
        #endregion GetVisibleHeaderCells
        #region EstimateOffsets
        /// <summary>
        /// Estimates the offsets.
        /// </summary>
        /// <param name="leftOffset">The left offset.</param>
        /// <param name="topOffset">The top offset.</param>
        protected abstract void EstimateOffsets(out double leftOffset, out double topOffset);
        #endregion EstimateOffsets
        #region CorrectFirstAxis
        /// <summary>
        /// Corrects the first axis.
        /// </summary>
        protected abstract void CorrectFirstAxis(Size finalSize);
        #endregion CorrectFirstAxis
        #endregion Methods
        #endregion Internal
        #region Protected and Private
        #region Properties
        #region AlreadyRendered
        /// <summary>
        /// Cells already rendered in the current measure pass, so RenderFakeCells does not render
        /// them a second time.
        /// </summary>
        private readonly List<PivotHeaderCell> _alreadyRendered = new List<PivotHeaderCell>();
        #endregion AlreadyRendered
        #endregion Properties
        #region Methods

        #region RenderCell
        /// <summary>
        /// Renders and measures the specified header cell.
        /// </summary>
        /// <param name="headerCell">The header cell.</param>
        /// <returns></returns>
        protected Size RenderCell(PivotHeaderCell headerCell)
        {
            // Column header cells carry a real span that can differ from ColumnSpan; other cells
            // use ColumnSpan.
            int realSpan = headerCell is PivotColumnHeaderCell ?
                ((PivotColumnHeaderCell)headerCell).RealColumnSpan : headerCell.ColumnSpan;
            Size measureSize;
            // A single-span cell whose column width is already set is measured at that width and
            // only row heights may grow.
            if (headerCell.Column.IsColumnWidthSetFrom && realSpan == 1)
            {
                measureSize = base.RenderCell(headerCell, headerCell.Column.ColumnWidth);
                EstimateHeights(headerCell, measureSize);
                return measureSize;
            }
            // Other cells are measured with unlimited width so their natural width can widen the
            // spanned columns.
            measureSize = base.RenderCell(headerCell, double.PositiveInfinity);

            EstimateWidths(headerCell, measureSize);
            EstimateHeights(headerCell, measureSize);

            // The control's desired size is returned because EstimateWidths may have re-rendered
            // the cell at a fixed width.
            measureSize = headerCell.Control.DesiredSize;

            return measureSize;
        }

        #endregion // RenderCell

        #region ArrangeOverride

        /// <summary>
        /// Arranges the overriden.
        /// </summary>
        /// <param name="finalSize">Final size.</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            base.ArrangeOverride(finalSize);
            // With no cells there is nothing to place; the offset builders would otherwise run on
            // empty data.
            if (HeaderCells == null || HeaderCells.Count == 0)
                return finalSize;
            // Order matters: offsets must exist before CorrectFirstAxis grows the first axis and
            // rebuilds them, and before ResetInvisibleAxis looks cells up in them.
            CreateColumnOffset();
            CreateRowOffset();
            CorrectFirstAxis(finalSize);
            double leftOffset;
            double topOffset;
            EstimateOffsets(out leftOffset, out topOffset);
            ResetInvisibleAxis();
            foreach (PivotHeaderCell cell in HeaderCells)
            {
                ArrangeCell(cell, leftOffset, topOffset);
                if (cell.IsFake)
                {
                    // Fake cells go behind real ones, and a cell spanning more rows goes further
                    // back, e.g. RowSpan 3 gets z-index -3.
                    Panel.SetZIndex(cell.Control, -cell.RowSpan);
                }
                else
                {
                    Panel.SetZIndex(cell.Control, 0);
                }
            }
            // Reverse measuring lasts for one layout pass only; the next measure starts forward
            // again.
            this.IsReverseMeasure = false;
            return finalSize;
        }

        #endregion

        #region MeasureOverride Regioon
        /// <summary>
        /// When overridden in a derived class, measures the size in layout required for child elements and determines a size for the <see cref="T:System.Windows.FrameworkElement"></see>-derived class.
        /// </summary>
        /// <param name="availableSize">The available size that parent can give to the child. May be infinity (when scrolling on that dimension).</param>
        /// <returns>
        /// The size that this element determines it needs during layout, based on its calculations of child element sizes.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            #region determinate available demension and return zero size
            int axisDemension = AxisHeaderCellProvider.GetAxisDemension();

            double demension = DeterminateAvailableDimension(availableSize);
            // With no header items or no room along this axis the panel takes no space.
            if (axisDemension == 0 || demension == 0)
                return new Size(0, 0);
            #endregion
            #region reset override demensions
            if (_previousDimension != demension)
            {
                // A new available size means the scroll maximum computed from the old size is
                // stale; -1 makes the estimate below run again.
                OverrideScrollMax = -1;
            }
            _previousDimension = demension;
            #endregion
            // after measure max value of scroll might be overridden!!
            double val = PanelScrollBar != null ? PanelScrollBar.Value : 0;
            int currentIndex;
            int firstIndex = (int)val;
            double estimatedDimension = 0;
            int rendredCount = 0;
            _alreadyRendered.Clear();

            // Clamps a scroll value past the end to the last item so at least one item is
            // measured.
            if (firstIndex >= axisDemension)
            {
                firstIndex = axisDemension - 1;
            }
            double measureDemension;
            PivotHeaderCell measureCell;
            Size measureSize;
            #region measure
            if (!IsReverseMeasure)
            {
                currentIndex = firstIndex;
                // Measures items forward from the scroll position until the available size is
                // filled or items run out.
                while (estimatedDimension < demension && currentIndex < axisDemension)
                {
                    measureCell = AxisHeaderCellProvider.GetCell(currentIndex);
                    if (measureCell == null)
                    {
                        // A missing cell aborts the whole measure with zero size.
                        return new Size(0, 0);
                    }
                    measureSize = RenderCell(measureCell);
                    measureDemension = GetBiggerDimension(currentIndex, measureSize);
                    if (rendredCount == 0 && PanelScrollBar != null)
                    {
                        // Only the part of the first item still on screen counts, e.g. scroll 4.25
                        // and width 80 adds 60.
                        double previousCellPart = val - (int)PanelScrollBar.Value; //reduces error occurs when scrollvalue is changed it may be like 5.979999999999
                        if (previousCellPart == 0)
                        {
                            estimatedDimension += measureDemension;
                        }
                        else
                        {
                            var rightEstimatedDemension = measureDemension * (1 - previousCellPart);
                            estimatedDimension += rightEstimatedDemension;
                        }
                    }
                    else
                    {
                        estimatedDimension += measureDemension;
                    }
                    _alreadyRendered.Add(measureCell);
                    currentIndex++;
                    rendredCount++;
                }
                // Moves to the item before the first measured one, where the backward fill starts.
                firstIndex--;
            }
            else
            {
                // In reverse mode measuring starts from the stored index and goes backward only.
                firstIndex = ReverseAxisStartInxed;
            }
            #endregion
            #region measure rest part
            PivotHeaderCell headerCell;
            Size size;
            // Rounded to 3 decimals so floating noise alone does not start a backward fill.
            if ((double)System.Math.Round(estimatedDimension, 3) < (double)System.Math.Round(demension, 3))
            {
                measureDemension = 0;
                currentIndex = firstIndex;
                // When the tail does not fill the space, items before the start are measured until
                // it is filled or index 0 is passed.
                while (estimatedDimension < demension && currentIndex > -1)
                {
                    headerCell = AxisHeaderCellProvider.GetCell(currentIndex);
                    size = RenderCell(headerCell);
                    measureDemension = GetBiggerDimension(currentIndex, size);
                    estimatedDimension += measureDemension;
                    _alreadyRendered.Add(headerCell);
                    rendredCount++;
                    currentIndex--;
                }
                double reverseDemension = estimatedDimension - demension;
                if (reverseDemension >= 0 && measureDemension > 0 && PanelScrollBar != null)
                {
                    // Moves the scroll value so the last item ends at the edge; the overflow as a
                    // fraction of the last measured item is added to its index, e.g. 30 over on a
                    // 120 item at index 2 gives 2.25.
                    val = reverseDemension / measureDemension + (currentIndex + 1);
                    // The maximum is raised first so setting the new value is not clamped.
                    if (PanelScrollBar.Maximum < val)
                    {
                        PanelScrollBar.Maximum = val;
                    }
                    // Left alone while a column is being resized so the view does not jump under
                    // the pointer.
                    if (PanelScrollBar.Value != val && !Grid.IsColumnResizing)
                    {
                        PanelScrollBar.Value = val;
                        if (ScrollValueChanged != null) ScrollValueChanged(this, null);
                    }
                }
                else if (reverseDemension < 0 && PanelScrollBar != null && PanelScrollBar.Visibility == Visibility.Visible)
                {
                    // Everything fits even from index 0, so a visible scrollbar is reset to the
                    // start.
                    val = 0;
                    if (PanelScrollBar.Value != val && !Grid.IsColumnResizing)
                    {
                        PanelScrollBar.Value = val;
                        if (ScrollValueChanged != null) ScrollValueChanged(this, null);
                    }
                }
            }
            #endregion
            List<PivotHeaderCell> previousVisibleCells = new List<PivotHeaderCell>(HeaderCells);
            // The visible cells are taken from the possibly corrected scroll value, with its
            // fraction dropped.
            HeaderCells = GetVisibleHeaderCells((int)val, rendredCount);
            RenderFakeCells(HeaderCells);
            // Cells shown before but not now are released after the new set is known, so reused
            // cells are kept.
            ThrowOutUnusedCells(previousVisibleCells);
            #region totalSizeEstimation
            // Runs only when no maximum is known and the available size is finite.
            if (OverrideScrollMax < 0 && !double.IsPositiveInfinity(demension))
            {
                double specifedDemension = 0;
                double firthDemension = 0;
                int currEndIndex = axisDemension - 1;
                foreach (INotifyPropertyChanged cell in this._lastMeasureHeader)
                {
                    // Handlers from the previous estimate are removed first so no axis gets a
                    // second subscription.
                    cell.PropertyChanged -= Grid.GridPanel.HeaderCellPropertyChanged;
                }
                _lastMeasureHeader.Clear();
                // Measures items backward from the end until they fill the available size; that
                // gives the last scroll position that shows the end.
                while (specifedDemension < demension && currEndIndex >= 0)
                {
                    PivotHeaderCell cell = AxisHeaderCellProvider.GetCell(currEndIndex);
                    Size cellSize = RenderCell(cell);
                    INotifyPropertyChanged axis;
                    firthDemension = SetCellAxisAndMeasure(cell, currEndIndex, cellSize, out axis);
                    // Size changes on these trailing axes must reach the grid, since they decide
                    // the scroll maximum.
                    axis.PropertyChanged += Grid.GridPanel.HeaderCellPropertyChanged;
                    _lastMeasureHeader.Add(axis);
                    specifedDemension += firthDemension;
                    currEndIndex--;
                    if (!HeaderCells.Contains(cell))
                    {
                        // Cells measured only for this estimate are released at once; visible ones
                        // are kept.
                        ReleaseCell(cell);
                    }
                }
                currEndIndex++;
                {
                    double left = 0;
                    if (firthDemension != 0)
                    {
                        // The part of the first fitted item hidden at the maximum, e.g. 250
                        // measured in 200 space with a first item of 100 gives 0.5.
                        left = (specifedDemension - demension) / firthDemension;
                    }
                    // Index of the first fitted item plus the hidden fraction gives the largest
                    // useful scroll value.
                    OverrideScrollMax = currEndIndex + left;
                    VisibleHeaderDemension = demension;
                }
            }
            #endregion
            #region estimate panel final size
            Size estimatedSize = EstimatePanelDesireSize();
            // If no maximum could be computed, the panel's own desired size along this axis
            // becomes the visible dimension.
            if (OverrideScrollMax < 0)
            {
                OverrideScrollMax = -1;
                VisibleHeaderDemension = DeterminateAvailableDimension(estimatedSize);
            }
            // The desired size is clipped to what the parent offers.
            if (estimatedSize.Width > availableSize.Width)
            {
                estimatedSize.Width = availableSize.Width;
            }
            if (estimatedSize.Height > availableSize.Height)
            {
                estimatedSize.Height = availableSize.Height;
            }
            return estimatedSize;
            #endregion
        }
        #region RenderFakeCells
        /// <summary>
        /// Renders the fake cells.
        /// </summary>
        /// <param name="cells">The cells.</param>
        protected virtual void RenderFakeCells(IEnumerable<PivotHeaderCell> cells)
        {
            foreach (PivotHeaderCell cell in cells)
            {
                // Skips cells measured in the forward or backward fill, leaving only the extra
                // cells of the visible set.
                if (!_alreadyRendered.Contains(cell))
                {
                    RenderCell(cell);
                }
            }
        }
        #endregion RenderFakeCells
        #region EstimateWidths
        /// <summary>
        /// Estimates cell width.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="cellSize">Size of the cell.</param>
        protected virtual void EstimateWidths(PivotHeaderCell cell, Size cellSize)
        {
            if (cell == null)
                return;
            bool hasToPreventReset = false;
            bool isColumnCell = cell is PivotColumnHeaderCell;
            int realSpan = isColumnCell ?
                ((PivotColumnHeaderCell)cell).RealColumnSpan : cell.ColumnSpan;
            // A spanning cell takes its width from the sum of its columns.
            if (realSpan > 1)
            {
                double myWidth = 0;
                int ind = PrivateColumns.IndexOf(cell.Column);
                // The end uses ColumnSpan while the branch was chosen by the real span.
                int end = ind + cell.ColumnSpan; //same on end and start inds on real part consists 
                //from all part width and one part from right

                double scroll = PanelScrollBar.Value;
                var fractionScrollPathInCell = 1 - (scroll - (int)scroll);
                // A column cell that starts before the scroll position is cut off at the left.
                var isFirstFake = isColumnCell ? scroll - ind > 0 : false;
                if (isFirstFake)
                {
                    ind = (int)scroll;
                    //there is one situation when first column is paginated , it must be estimated separately
                    myWidth += PrivateColumns[ind].ColumnWidth * fractionScrollPathInCell;
                    hasToPreventReset = PrivateColumns[ind].IsColumnWidthSetFrom;
                    ind++;
                }
                for (; ind < end; ind++)
                {
                    myWidth += PrivateColumns[ind].ColumnWidth;
                    hasToPreventReset = hasToPreventReset || PrivateColumns[ind].IsColumnWidthSetFrom;
                }
                if (myWidth == 0) //if from side to side there are IsColumnWidthSetFrom set to false.
                {
                    // Columns with fixed widths, or a cut-off first part, are not changed; the
                    // cell is re-rendered to fit instead.
                    if (hasToPreventReset || isFirstFake)
                    {
                        RenderCell(cell, myWidth);
                        return;
                    }
                    ind = PrivateColumns.IndexOf(cell.Column);
                    var totalWidth = cellSize.Width;
                    var columnsCount = (end - ind);
                    for (; ind < end; ind++)
                    {
                        // Columns with no width share the cell's width equally, e.g. 150 over 3
                        // columns gives 50 each.
                        PrivateColumns[ind].ColumnWidth = totalWidth / columnsCount;
                    }
                }
                else if (myWidth < cellSize.Width)
                {
                    if (hasToPreventReset || isFirstFake)
                    {
                        RenderCell(cell, myWidth);
                        return;
                    }
                    ind = PrivateColumns.IndexOf(cell.Column);
                    var increase = cellSize.Width - myWidth;
                    for (; ind < end; ind++)
                    {
                        var width = PrivateColumns[ind].ColumnWidth;
                        // Extra width is shared in proportion to current widths, e.g. widths 40
                        // and 60 with 50 missing become 60 and 90.
                        PrivateColumns[ind].ColumnWidth = width + (width / myWidth * increase);
                    }
                }
            }
            else
            {
                // A fixed column width wins; the cell is re-rendered to fit it.
                if (cell.Column.IsColumnWidthSetFrom)
                {
                    RenderCell(cell, cell.Column.ColumnWidth);
                }
                else if (cell.Column.ColumnWidth < cellSize.Width)
                {
                    // A single column only ever grows to fit its cell.
                    cell.Column.ColumnWidth = cellSize.Width;
                }
            }
        }
        #endregion // EstimateWidths
        #region EstimateHeights
        /// <summary>
        /// Estimates cell height.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="cellSize">Size of the cell.</param>
        protected virtual void EstimateHeights(PivotHeaderCell cell, Size cellSize)
        {
            double rowHeight = cell.Row.Height;
            if (rowHeight < cellSize.Height)
            {
                //actually for flat rows already measured
                if (cell.RowSpan > 1)
                {
                    rowHeight = 0;
                    int index = PrivateRows.IndexOf(cell.Row);
                    int end = index + cell.RowSpan;
                    for (; index < end; index++)
                    {
                        rowHeight += PrivateRows[index].Height;
                    }
                    // Rows with no height share the cell's height equally.
                    if (rowHeight == 0)
                    {
                        index = PrivateRows.IndexOf(cell.Row);
                        double cellHeight = (double)cellSize.Height;
                        double rowSpan = end - index;
                        for (; index < end; index++)
                        {
                            PrivateRows[index].Height = cellHeight / rowSpan;
                        }
                    }
                    else if (rowHeight < cellSize.Height)
                    {
                        index = PrivateRows.IndexOf(cell.Row);
                        double increase = (double)cellSize.Height - rowHeight;
                        for (; index < end; index++)
                        {
                            double height = PrivateRows[index].Height;
                            // Extra height is shared in proportion to current row heights, as for
                            // widths.
                            PrivateRows[index].Height = height + (height / rowHeight * increase);
                        }
                    }
                }
                else
                {
                    cell.Row.Height = (double)cellSize.Height;
                }
            }
        }
        #endregion // EstimateHeights
        #region ArrangeCell
        /// <summary>
        /// Arranges the cell based on left and top offsets.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="leftOffset">The left offset.</param>
        /// <param name="topOffset">The top offset.</param>
        /// <returns></returns>
        protected Size ArrangeCell(PivotHeaderCell cell, double leftOffset, double topOffset)
        {
            if (cell == null || cell.Control == null)
                return new Size(0, 0);
            double left;
            double top;
                //it happens when start fake part but real cell located at previous axis
            if (!RowOffset.TryGetValue(cell.Row, out top))
                {
                    cell.Control.Arrange(new Rect(-1000, -1000, 0, 0));
                    return new Size(0, 0);
                }
            // The same applies to a cell whose column has no offset.
            if (!ColumnOffset.TryGetValue(cell.Column, out left))
                {
                 cell.Control.Arrange(new Rect(-1000, -1000, 0, 0));
                 return new Size(0, 0);
                }
            bool hasToRemoveTop;
            bool hasToRemoveLeft;
            //if real size of cell more than visible then creates new rect with visible size and doesn't moves further than top left corner(offsets)
            double width = GetCellWidth(VisibleColumns, cell, GridLayout, out hasToRemoveLeft, leftOffset, left);
            double height = GetCellHeight(VisibleRows, cell, GridLayout, out hasToRemoveTop, topOffset, top);

            // Positions are shifted by the scroll offsets; cells clipped at the start are pinned
            // to 0 instead.
            Point p = new Point(left - leftOffset, top - topOffset);
            if (hasToRemoveTop)
                p.Y = 0;
            if (hasToRemoveLeft)
                p.X = 0;

            Rect rect;
            // A negative size cannot be arranged, so the cell is placed off-screen at zero size.
            if(width<0 || height<0)
              rect=  new Rect(-10000, -10000, 0, 0); //weird thing but cell could be arranged with -3000 on x and y
            else
              rect = new Rect(p, new Size(width, height));

          cell.Control.Arrange(rect);
          return new Size(rect.Width, rect.Height);
            
        }
        #endregion // ArrangeCell
        #region GetCellWidth
        /// <summary>
        /// Gets the width of the cell.
        /// </summary>
        /// <param name="columns">The columns.</param>
        /// <param name="cell">The cell.</param>
        /// <param name="gridLayout">The grid layout.</param>
        /// <param name="hasToRemoveLeftOffset">if set to <c>true</c> [has to remove left offset].</param>
        /// <param name="leftOffset">The left offset.</param>
        /// <param name="left">The left.</param>
        /// <returns></returns>
        private static double GetCellWidth(IList<PivotColumnBase> columns,PivotHeaderCell cell, PivotGridLayout gridLayout, out bool hasToRemoveLeftOffset, double leftOffset, double left)
        {
            double width = 0;
            hasToRemoveLeftOffset = false;
            int span = cell is PivotColumnHeaderCell ? ((PivotColumnHeaderCell)cell).RealColumnSpan : cell.ColumnSpan;
            if (span > 1)
            {
                int start = columns.IndexOf(cell.Column);
                int end = start + cell.ColumnSpan; //same on end and start inds on real part consists 
                //from all part width and one part from right
                if (end > columns.Count)
                {
                    end = columns.Count;
                }
                for (; start < end; start++)
                {
                    width += columns[start].ColumnWidth;
                }
  
                if (cell is PivotColumnHeaderCell)
                {
                    if (left - leftOffset < 0)
                    {
                        // A cell that starts before the view and spans past it is clipped to the
                        // visible width.
                        if (width - leftOffset >= gridLayout.VisibleColumnsWidth)
                        {
                            hasToRemoveLeftOffset = true;
                            width = gridLayout.VisibleColumnsWidth;
                        }
                        else if (left - leftOffset < 0)
                        {
                            hasToRemoveLeftOffset = true;
                            // Otherwise the hidden part on the left is removed.
                            width -= leftOffset;
                        }
                    }
                    else if (left - leftOffset + width >= gridLayout.VisibleColumnsWidth)
                    {
                        // A cell that runs past the right edge is cut at it.
                        width = gridLayout.VisibleColumnsWidth - (left - leftOffset);
                    }
                }
            }
            else
            {
                width = cell.Column.ColumnWidth;
            }
            return width;
        }

        #endregion //GetCellWidth
        #region GetCellHeight
        /// <summary>
        /// Gets the height of the cell.
        /// </summary>
        /// <param name="rows">The rows.</param>
        /// <param name="cell">The cell.</param>
        /// <param name="gridLayout">The grid layout.</param>
        /// <param name="hasToRemoveTopOffset">if set to <c>true</c> [has to remove top offset].</param>
        /// <param name="topOffset">The top offset.</param>
        /// <param name="topPos">The top POS.</param>
        /// <returns></returns>
        private static double GetCellHeight(IList<PivotRowBase> rows, PivotHeaderCell cell, PivotGridLayout gridLayout, out bool hasToRemoveTopOffset, double topOffset, double topPos)
        {
            double height = 0;
            hasToRemoveTopOffset = false;
            if (cell.RowSpan > 1)
            {
                int start = rows.IndexOf(cell.Row);
                int end = start + cell.RowSpan; //same on end and start inds on real part consists 
                //from all part height and one part from bottom
                if (end > rows.Count)
                {
                    end = rows.Count;
                }
                for (; start < end; start++)
                {
                    height += rows[start].Height;
                }
                if (cell is PivotRowHeaderCell)
                {
                    if (topPos - topOffset < 0)
                    {
                        // A cell that starts above the view and spans past it is clipped to the
                        // visible height.
                        if (height - topOffset >= gridLayout.VisibleRowsHeight)
                        {
                            hasToRemoveTopOffset = true;
                            height = gridLayout.VisibleRowsHeight;
                        }
                        else if (topPos - topOffset < 0)
                        {
                            hasToRemoveTopOffset = true;
                            height -= topOffset;
                        }
                    }
                    else if (topPos - topOffset + height >= gridLayout.VisibleRowsHeight)
                    {
                        // A cell that runs past the bottom is cut at it.
                        height = gridLayout.VisibleRowsHeight - (topPos - topOffset);
                    }
                }
            }
            else
            {
                height = cell.Row.Height;
            }
            return height;
        }
        #endregion // GetCellHeight
        #region ThrowOutUnusedCells
        /// <summary>
        /// Throw out old HeaderCells from Children panel.
        /// </summary>
        /// <param name="previousVisibleCells">The previous visible cells.</param>
        private void ThrowOutUnusedCells(IEnumerable<PivotHeaderCell> previousVisibleCells)
        {
            foreach (PivotHeaderCell cell in previousVisibleCells)
            {
                if (!HeaderCells.Contains(cell))
                {
                    // Cells with no control are skipped; only cells that still hold a control are
                    // released.
                    if (cell.Control != null)
                    {
                        ReleaseCell(cell);
                    }
                }
            }
        }
        #endregion // ThrowOutUnusedCells
        #endregion // MeasureOverride Regioon

        #endregion // Methods
        #region ScrollValueChanged
        /// <summary>
        /// Occurs when the panel changes the scroll value during measuring.
        /// </summary>
        public event EventHandler<EventArgs> ScrollValueChanged;
        #endregion // ScrollValueChanged
        #endregion Protected and Private
        #endregion regions
    }
    #endregion PivotColumns
}
