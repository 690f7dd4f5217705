/*
 * Lays out the pivot grid as an optional top-left corner control at the origin, the column header
 * panel to its right, the row header panel below it and the data cells panel in the remaining
 * area, all clipped to the panel's bounds. MeasureOverride repeats MeasureInternal until no header
 * panel raises ScrollValueChanged during a pass; each pass measures the data, row and column
 * panels using one another's desired sizes. ArrangeOverride derives the split point x (row header
 * width) and y (column header height), writes x into SharedSizeColumn and refreshes the scroll
 * bars from the layout's override maxima and visible counts. ScrollCellIntoView and header size
 * changes move scroll values or set reverse-measure flags, then invalidate measure.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace Infragistics.Controls.Grids
{
    public class PivotGridPanel : Panel
    {
        /// <summary>
        /// Its rectangle is reset to the panel's size on every arrange, so children never draw
        /// outside the panel.
        /// </summary>
        private readonly RectangleGeometry _clipRg;
        private readonly PivotDataRowsPanel _dataCellsPanel;
        private readonly PivotRowsPanel _rowsPanel;
        private readonly PivotColumnsPanel _columnsPanel;

        private XamPivotGrid _grid;

        public PivotGridPanel()
        {
            _clipRg = new RectangleGeometry();
            this.Clip = _clipRg;

            _dataCellsPanel = new PivotDataRowsPanel();
            _rowsPanel = new PivotRowsPanel();
            // Both header panels report scroll changes, which mark the current measure as invalid
            // and make MeasureOverride run another pass.
            _rowsPanel.ScrollValueChanged += HeaderPanelScrollValueChanged;
            _columnsPanel = new PivotColumnsPanel();
            _columnsPanel.ScrollValueChanged += HeaderPanelScrollValueChanged;

            this.Children.Add(_dataCellsPanel);
            this.Children.Add(_rowsPanel);
            this.Children.Add(_columnsPanel);

            // Data cells sit lowest, then the headers; a corner control added later keeps the
            // default z-index of 0 and so draws on top.
            Panel.SetZIndex(_dataCellsPanel, -2);
            Panel.SetZIndex(_columnsPanel, -1);
            Panel.SetZIndex(_rowsPanel, -1);
        }

        public FrameworkElement TopLeftCornerControl
        {
            get { return (FrameworkElement)GetValue(TopLeftCornerControlProperty); }
            set { SetValue(TopLeftCornerControlProperty, value); }
        }
        public static readonly DependencyProperty TopLeftCornerControlProperty =
            DependencyProperty.Register("TopLeftCornerControl",
            typeof(FrameworkElement),
            typeof(PivotGridPanel),
            new PropertyMetadata(TopLeftCornerControlChanged));

        /// <summary>
        /// A new non-null corner control rebuilds Children with the three fixed panels first and
        /// the corner last; setting null leaves Children unchanged.
        /// </summary>
        private static void TopLeftCornerControlChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            PivotGridPanel panel = obj as PivotGridPanel;
            FrameworkElement child = e.NewValue as FrameworkElement;
            if (panel != null && child != null)
            {
                panel.Children.Clear();
                panel.Children.Add(panel._dataCellsPanel);
                panel.Children.Add(panel._rowsPanel);
                panel.Children.Add(panel._columnsPanel);
                panel.Children.Add(child);
            }
        }

        public XamPivotGrid Grid
        {
            get
            {
                return _grid;
            }

            // Also hands the grid to the three child panels and uses it as the scroll-bar source.
            internal set
            {
                _grid = value;
                this.ScrollInfo = _grid;
                _dataCellsPanel.Grid = Grid;
                _rowsPanel.Grid = Grid;
                _columnsPanel.Grid = Grid;
            }
        }

        public PivotGridLayout GridLayout { get { return this.Grid.GridLayout; } }

        public ColumnDefinition SharedSizeColumn
        {
            get { return (ColumnDefinition)GetValue(SharedSizeColumnProperty); }
            set { SetValue(SharedSizeColumnProperty, value); }
        }
        public static readonly DependencyProperty SharedSizeColumnProperty =
            DependencyProperty.Register("SharedSizeColumn", typeof(ColumnDefinition), typeof(PivotGridPanel), new PropertyMetadata(null));
        
        /// <summary>
        /// Set outside this class; ArrangeOverride consumes it once, taking the row panel's width
        /// and clearing it.
        /// </summary>
        internal bool ColumnResized { get; set; }
        internal PivotDataRowsPanel DataRowsPanel { get { return _dataCellsPanel; } }
        internal PivotRowsPanel RowsHeaderPanel { get { return _rowsPanel; } }
        internal PivotColumnsPanel ColumnsHeaderPanel{ get { return _columnsPanel; } }
        /// <summary>
        /// Set by ScrollCellIntoView when the target row is at or past the bottom of the visible
        /// window, with that row's index in ReverseRowStartIndex; the cell pair below does the same
        /// for columns.
        /// </summary>
        internal bool IsReverseRowsMeasure { get; set; }
        internal int ReverseRowStartIndex { get; set;}
        internal int ReverseCellStartIndex { get; set; }
        internal bool IsReverseCellMeasure { get; set; }
        protected IPivotScrollInfo ScrollInfo { get; private set; }

        /// <summary>
        /// While a column is being resized, just after a resize, or in compact layout, x is the row
        /// panel's width. Otherwise x is the widest of the corner control, the shared column's
        /// actual width and the row panel, clamped to finalSize. The shared column only widens in
        /// that branch: corner 120, shared 100, rows 150 gives x = 150 and sets the column to 150;
        /// with shared at 180, x = 180 and the column stays.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double x;

            if ((this.Grid.IsColumnResizing || (this.ColumnResized)) && _rowsPanel.DesiredSize.Width > 0)
            {
                x = _rowsPanel.DesiredSize.Width;
                this.SharedSizeColumn.Width = new GridLength(x);
                ColumnResized = false;
            }
            else if (this.Grid.AllowCompactLayout && _rowsPanel.DesiredSize.Width > 0)
            {
                x = _rowsPanel.DesiredSize.Width;
                this.SharedSizeColumn.Width = new GridLength(x);
            }
            else
            {
                x = Math.Max(GetTopLeftCornerControlWidth(), _rowsPanel.DesiredSize.Width);
                if (x > finalSize.Width)
                {
                    x = finalSize.Width;
                    this.SharedSizeColumn.Width = new GridLength(x);
                }
                else
                {
                    double width = GetSharedColumnDefinitionActualWidth();
                    if (width < x)
                    {
                        this.SharedSizeColumn.Width = new GridLength(x);
                    }
                    x = Math.Max(width, x);
                }
            }

            // Column headers start below the taller of the corner control and the column panel.
            double y = Math.Max(GetTopLeftCornerControlHeight(), _columnsPanel.DesiredSize.Height);

            if (TopLeftCornerControl != null)
            {
                TopLeftCornerControl.Arrange(new Rect(0, 0, x, y));
            }

            this._clipRg.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
            // Runs before the children are arranged, using the visible counts from the last
            // measure.
            UpdateScrollInfo();
            
            Point headerLocation = new Point(0.0, 0.0);
            Size headerSize = new Size(0.0, 0.0);

            headerLocation.X = x;
            headerLocation.Y = 0.0;
            // Column strip width is the space right of x, capped by the wider of the column and
            // data panels: final 800, x 150, columns 400, data 500 gives min(650, 500) = 500; it
            // is 0 when x exceeds the width.
            headerSize.Width = (x > finalSize.Width) ? 0.0 : Math.Min(finalSize.Width - x, Math.Max(_columnsPanel.DesiredSize.Width, _dataCellsPanel.DesiredSize.Width));
            headerSize.Height = y;
            _columnsPanel.Arrange(new Rect(headerLocation, headerSize));
            headerLocation.Y = y;
            headerLocation.X = x;
            headerSize.Width = (x > finalSize.Width) ? 0.0 : Math.Min(finalSize.Width - x, Math.Max(_columnsPanel.DesiredSize.Width, _dataCellsPanel.DesiredSize.Width));
            // Height is the space below y, capped by the taller of the row and data panels, or 0
            // when y exceeds the final height.
            headerSize.Height = (headerLocation.Y > finalSize.Height) ? 0.0 : Math.Min(finalSize.Height - headerLocation.Y,
                Math.Max(_rowsPanel.DesiredSize.Height, _dataCellsPanel.DesiredSize.Height));
            _dataCellsPanel.Arrange(new Rect(headerLocation, headerSize));


            // Row headers fill the left strip of width x below the column headers, with the same
            // height as the data area.
            headerLocation.X = 0;
            headerLocation.Y = y;
            headerSize.Width = x;
            headerSize.Height = (headerLocation.Y > finalSize.Height) ? 0.0 : Math.Min(finalSize.Height - headerLocation.Y,
                Math.Max(_rowsPanel.DesiredSize.Height, _dataCellsPanel.DesiredSize.Height));
            _rowsPanel.Arrange(new Rect(headerLocation, headerSize));
            return (finalSize);
        }

        /// <summary>
        /// Each pass sets the flag true first; a scroll change during the pass sets it false and
        /// forces another pass. It is reset to false afterwards so the next layout measures at
        /// least once. Desired size is row-panel width plus the wider of columns or data, and
        /// column-panel height plus the taller of rows or data, each clamped to the available size.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            while (!_isMeasureValid)
            {
                _isMeasureValid = true;
                this.MeasureInternal(availableSize);
            }
            _isMeasureValid = false;

            double width;
            double height;

            width = _rowsPanel.DesiredSize.Width + Math.Max(_columnsPanel.DesiredSize.Width, _dataCellsPanel.DesiredSize.Width);

            if (width > availableSize.Width)
            {
                width = availableSize.Width;
            }

            height = _columnsPanel.DesiredSize.Height + Math.Max(_rowsPanel.DesiredSize.Height, _dataCellsPanel.DesiredSize.Height);

            if (height > availableSize.Height)
            {
                height = availableSize.Height;
            }
            return (new Size(width, height));
        }

        /// <summary>
        /// Vertical handling runs only while a vertical override maximum is active. Top scrolls so
        /// the row is first, or to the maximum when the row is out of range. Bottom compares the
        /// row index with the visible row count alone. Otherwise a row above the scroll value
        /// scrolls to it, and one at or past the last visible row sets the reverse flag: value 10
        /// with 5 visible rows flags row 14, while row 8 sets the value to 8.
        /// </summary>
        internal void ScrollCellIntoView(PivotCellBase cell, PivotCellAlignment pivotCellAlignment)
        {
            int rowIndex = Grid.DataRows.IndexOf(cell.Row as PivotDataRow);
            int columnIndex = Grid.DataColumns.IndexOf(cell.Column as PivotDataColumn);

            if (GridLayout.OverrideVerticalMax != -1)
            {
                if (pivotCellAlignment == PivotCellAlignment.Top)
                {
                    if (rowIndex >= 0 && rowIndex < GridLayout.OverrideVerticalMax)
                        ScrollInfo.VerticalScrollBar.Value = rowIndex;
                    else
                        ScrollInfo.VerticalScrollBar.Value = GridLayout.OverrideVerticalMax;
                }
                else if (pivotCellAlignment == PivotCellAlignment.Bottom)
                {
                    if (rowIndex >= GridLayout.VisibleRowsCount)
                    {
                        IsReverseRowsMeasure = true;
                        ReverseRowStartIndex = rowIndex;
                    }
                }
                else
                {
                    int tmpBottomIndex = (int)ScrollInfo.VerticalScrollBar.Value + GridLayout.VisibleRowsCount;
                    if (rowIndex < ScrollInfo.VerticalScrollBar.Value)
                        ScrollInfo.VerticalScrollBar.Value = rowIndex;
                    else if (rowIndex + 1 >= tmpBottomIndex)
                    {
                        IsReverseRowsMeasure = true;
                        ReverseRowStartIndex = rowIndex;
                    }
                }
            }
            // Columns follow the same rule whatever the alignment, against the horizontal scroll
            // value and the visible column count.
            if (GridLayout.OverrideHorizontalMax != -1)
            {
                int tmpBottomIndex = (int)ScrollInfo.HorizontalScrollBar.Value + GridLayout.VisibleColumnsCount;
                if (columnIndex < ScrollInfo.HorizontalScrollBar.Value)
                    ScrollInfo.HorizontalScrollBar.Value = columnIndex;
                else if (columnIndex + 1 >= tmpBottomIndex)
                {
                    IsReverseCellMeasure = true;
                    ReverseCellStartIndex = columnIndex;
                }
            }
            // Forces a new measure so the new scroll values or reverse flags are applied.
            this.InvalidateMeasure();
        }

        internal void UnregisterCells()
        {
            _dataCellsPanel.ReleaseRows();
            _rowsPanel.ReleaseCells();
            _columnsPanel.ReleaseCells();
        }

        /// <summary>
        /// A negative override maximum collapses the bar and zeroes all its values. Otherwise
        /// Maximum is set to the override, and ViewportSize is taken from the visible count only
        /// when the maximum actually changed, so an unchanged maximum keeps the earlier viewport.
        /// LargeChange equals the viewport and SmallChange is 0.5.
        /// </summary>
        protected virtual void UpdateScrollInfo()
        {
            IPivotScrollInfo scrollInfo = this.ScrollInfo;

            System.Windows.Controls.Primitives.ScrollBar v = scrollInfo.VerticalScrollBar;
            if (v != null)
            {
                if (GridLayout.OverrideVerticalMax < 0)
                {
                    v.Visibility = Visibility.Collapsed;
                    v.Value = 0;
                    v.Maximum = 0;
                    v.ViewportSize = 0;
                    v.LargeChange = 0;
                    v.SmallChange = 0;
                }
                else
                {
                    double temp = v.Maximum;
                    v.Maximum = GridLayout.OverrideVerticalMax;
                    if (temp != GridLayout.OverrideVerticalMax)
                    {
                        v.ViewportSize = (double)GridLayout.VisibleRowsCount;
                    }
                    v.LargeChange = v.ViewportSize;
                    v.SmallChange = 0.5D;
                    v.Visibility = Visibility.Visible;
                }
            }

            System.Windows.Controls.Primitives.ScrollBar h = scrollInfo.HorizontalScrollBar;
            if (h != null)
            {
                if (GridLayout.OverrideHorizontalMax < 0)
                {
                    h.Visibility = Visibility.Collapsed;
                    h.Value = 0;
                    h.Maximum = 0;
                    h.ViewportSize = 0;
                    h.LargeChange = 0;
                    h.SmallChange = 0;
                }
                else if(GridLayout.OverrideHorizontalMax > 0)
                {
                    double temp = h.Maximum;
                    h.Maximum = GridLayout.OverrideHorizontalMax;
                    if (temp != GridLayout.OverrideHorizontalMax)
                    {
                        h.ViewportSize = (double)GridLayout.VisibleColumnsCount;
                    }
                    h.LargeChange = h.ViewportSize;
                    h.SmallChange = 0.5D;
                    h.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// A width change hides the horizontal bar by resetting its maximum to -1, and a height
        /// change does the same for the vertical bar; both then request a new measure.
        /// </summary>
        internal void HeaderCellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ColumnWidth")
            {
                GridLayout.OverrideHorizontalMax = -1;
                this.InvalidateMeasure();
            }
            if (e.PropertyName == "Height")
            {
                GridLayout.OverrideVerticalMax = -1;
                this.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Measure-loop flag: true once a pass has started, set false by
        /// HeaderPanelScrollValueChanged to request another pass.
        /// </summary>
        private bool _isMeasureValid;

        private void HeaderPanelScrollValueChanged(object sender, EventArgs e)
        {           
            _isMeasureValid = false;
        }

        /// <summary>
        /// If any header column has a fixed width, the sum of all header column widths limits the
        /// corner control and is subtracted from the data width; otherwise the wider of the corner
        /// control and the row panel is subtracted. The data panel is measured first with the other
        /// panels' previous desired sizes, then the row panel, then the column panel, and the row
        /// panel again if the column header height changed.
        /// </summary>
        private void MeasureInternal(Size availableSize)
        {
            _dataCellsPanel.InvalidateMeasure();
            _columnsPanel.InvalidateMeasure();
            _rowsPanel.InvalidateMeasure();

            double columnsContainerWidth = 0;
            bool isColumnWidthSetFrom = false;
            foreach (PivotHeaderColumn col in GridLayout.PrivateColumnsForRowPanel)
            {
                columnsContainerWidth += col.ColumnWidth;
                if (col.IsColumnWidthSetFrom)
                {
                    isColumnWidthSetFrom = true;
                }
            }

            if (TopLeftCornerControl != null)
            {
                TopLeftCornerControl.Measure(isColumnWidthSetFrom ? new Size(columnsContainerWidth, availableSize.Height) : availableSize);
            }

            double rowHeight = 0;

            Size rowControlAvailableSize = availableSize;

            Size columnControlAvailableSize = availableSize;

            Size dataControlAvailableSize = availableSize;

            double dataAvaliableWidth = availableSize.Width;

            double rowsAvailableHeight = availableSize.Height;

            // An infinite height stays infinite, so the row and data panels then measure
            // unbounded.
            if (!double.IsPositiveInfinity(availableSize.Height))
            {
                rowsAvailableHeight = availableSize.Height - (Math.Max(GetTopLeftCornerControlHeight(), _columnsPanel.DesiredSize.Height));
            }

            if (!double.IsPositiveInfinity(availableSize.Width))
            {
                dataAvaliableWidth = availableSize.Width - (isColumnWidthSetFrom ? columnsContainerWidth : (Math.Max(GetTopLeftCornerControlWidth(), _rowsPanel.DesiredSize.Width)));
            }
            
            // When either dimension has no room left, the data panel is not measured and keeps its
            // previous desired size.
            if (rowsAvailableHeight > 0 && dataAvaliableWidth > 0)
            {
                dataControlAvailableSize.Height = rowsAvailableHeight;
                dataControlAvailableSize.Width = dataAvaliableWidth;
                _dataCellsPanel.InvalidateMeasure();
                _dataCellsPanel.Measure(dataControlAvailableSize);
            }

            rowsAvailableHeight = availableSize.Height;

            if (!double.IsPositiveInfinity(availableSize.Height))
            {
                rowsAvailableHeight = availableSize.Height - (Math.Max(GetTopLeftCornerControlHeight(), _columnsPanel.DesiredSize.Height));
            }

            if (rowsAvailableHeight > 0)
            {
                rowControlAvailableSize.Height = rowsAvailableHeight;
                rowHeight = rowsAvailableHeight;
                _rowsPanel.InvalidateMeasure();
                _rowsPanel.Measure(rowControlAvailableSize);
            }

            dataAvaliableWidth = availableSize.Width;

            if (!double.IsPositiveInfinity(availableSize.Width))
            {
                dataAvaliableWidth = availableSize.Width - (isColumnWidthSetFrom ? columnsContainerWidth : (Math.Max(GetTopLeftCornerControlWidth(), _rowsPanel.DesiredSize.Width)));
            }

            if (dataAvaliableWidth > 0)
            {
                columnControlAvailableSize.Width = dataAvaliableWidth;
                _columnsPanel.InvalidateMeasure();
                _columnsPanel.Measure(columnControlAvailableSize);
            }

            // Column headers were measured just above, so the space left for rows is recomputed;
            // the row panel is measured again only when it differs from the height used before and
            // is still positive.
            if (!double.IsPositiveInfinity(availableSize.Height))
            {
                double tmpRowsAvailableHeight = availableSize.Height - Math.Max(GetTopLeftCornerControlHeight(), _columnsPanel.DesiredSize.Height);

                if (tmpRowsAvailableHeight != rowHeight && tmpRowsAvailableHeight > 0)
                {
                    rowControlAvailableSize.Height = tmpRowsAvailableHeight;
                    _rowsPanel.InvalidateMeasure();
                    _rowsPanel.Measure(new Size(availableSize.Width, tmpRowsAvailableHeight));
                }
            }

            // In compact layout the corner control is re-measured to the row panel's width so it
            // matches the row header column.
            if (this.Grid.AllowCompactLayout)
            {
                if (_rowsPanel.DesiredSize.Width > 0)
                {
                    if (TopLeftCornerControl != null)
                    {
                        TopLeftCornerControl.InvalidateMeasure();
                        TopLeftCornerControl.Measure(new Size(_rowsPanel.DesiredSize.Width, availableSize.Height));

                    }
                }
            }
        }

        private double GetTopLeftCornerControlHeight()
        {
            if (TopLeftCornerControl != null)
                return TopLeftCornerControl.DesiredSize.Height;
            return 0;
        }

        /// <summary>
        /// In compact layout with a measured row panel, that panel's width wins; otherwise the
        /// wider of the shared column's actual width and the corner control's desired width.
        /// </summary>
        private double GetTopLeftCornerControlWidth()
        {
            if (this.Grid.AllowCompactLayout)
            {
                if (_rowsPanel.DesiredSize.Width > 0)
                {
                    return _rowsPanel.DesiredSize.Width;
                }
            }

            double columnDefinitionWidth = 0;
            double width = GetSharedColumnDefinitionActualWidth();
            if (TopLeftCornerControl != null)
                columnDefinitionWidth = TopLeftCornerControl.DesiredSize.Width;
            return Math.Max(width, columnDefinitionWidth);
        }

        /// <summary>
        /// Returns 0 when no shared column is set or its actual width is infinite.
        /// </summary>
        private double GetSharedColumnDefinitionActualWidth()
        {
            if (this.SharedSizeColumn != null && this.SharedSizeColumn.ActualWidth != double.PositiveInfinity)
                return this.SharedSizeColumn.ActualWidth;
            return 0;
        }
    }
}
