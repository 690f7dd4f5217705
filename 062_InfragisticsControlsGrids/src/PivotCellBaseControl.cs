using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a single cell on the pivot grid.
    /// </summary>
    public abstract class PivotCellBaseControl : PivotGridCellControlBase
    {
        #region Fields

        /// <summary>
        /// Width in pixels of the hit zone at a cell edge that shows the sizing cursor and can
        /// start a resize.
        /// </summary>
        private const int ResizingThreshold = 5;
        private Collection<PivotColumnBase> _resizedColumns;
        private PivotColumnBase _resizedColumn;
        private Point _dragStartPoint;
        /// <summary>
        /// _originalWidthValue is the base for the live width; _originalWidth is what Escape
        /// restores. Both take the same width when a drag starts.
        /// </summary>
        private double _originalWidthValue;
        private double _originalWidth;
        private double _currentWidth;
        private bool _isResizing;
        private bool _isOnLeftSide;
        private bool _allowUserResizing;

        #endregion //Fields

        #region Internal Properties

        /// <summary>
        /// Gets or sets a value indicating whether it allows user to resize the columns.
        /// </summary>
        /// <value><c>true</c> if allow user resizing; otherwise, <c>false</c>.</value>
        protected internal bool AllowUserResizing
        {
            get { return _allowUserResizing; }
            set 
            {
                // The handler runs before the field changes, so it sees the old value in the field
                // and both values as arguments.
                OnAllowUserResizingChanged(_allowUserResizing, value);
                _allowUserResizing = value; 
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a column is being resized.
        /// </summary>
        /// <value><c>true</c> if this instance is resizing; otherwise, <c>false</c>.</value>
        protected internal bool IsResizing
        {
            get
            {
                return _isResizing;
            }
            set
            {
                // With no attached cell the assignment is ignored, so IsResizing and the grid's
                // flag never disagree.
                if (Cell != null)
                {
                    _isResizing = value;
                    Cell.Grid.IsColumnResizing = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the resizing arrow should be shown.
        /// </summary>
        /// <value><c>true</c> if resizing arrow should be shown; otherwise, <c>false</c>.</value>
        protected virtual bool ShowResizingArrow
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the <see cref="PivotColumnResizingSettings"/> that defines how the column can be resized.
        /// </summary>
        protected PivotColumnResizingSettings ColumnResizingSettings
        {
            get
            {
                if (this.Cell != null && this.Cell.Grid != null)
                {
                    return this.Cell.Grid.ColumnResizingSettings;
                }
                return null;
            }
        }

        #endregion //Internal Properties

        #region Event Handling

        /// <summary>
        /// Called when content control status should be released.
        /// </summary>
        /// <param name="cell">The cell.</param>
        protected internal override void OnReleased(PivotGridCellBase cell)
        {
            // A control in the middle of a resize must not be recycled while it holds mouse
            // capture; EndDragResize recycles it later.
            if (IsResizing == false)
            {
                this.ReleaseObjectForRecycling(cell);
            }
            else
            {
                DelayRecycling = true;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:MouseMove"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Input.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            this.OnMouseMoveColumnResizing(e);
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Raises the <see cref="E:MouseLeave"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Input.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (this.Cursor != null && this.IsResizing == false)
            {
                this.Cursor = null;
            }
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Raises the <see cref="E:MouseLeftButtonDown"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Input.MouseButtonEventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            this.OnMouseLeftButtonDownColumnResizing(e);
            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Raises the <see cref="E:MouseLeftButtonUp"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Input.MouseButtonEventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            this.OnMouseLeftButtonUpColumnResizing(e);
            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// Called before the <see cref="E:KeyDown"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (this.IsResizing == true)
            {
                if (e.Key == Key.Escape)
                {
                    this.CancelDragResize(true);
                }
                // While resizing, every key is handled so nothing else reacts during the drag;
                // only Escape cancels it.
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Ends the resizing process.
        /// </summary>
        /// <param name="fireEvent">if set to <c>true</c> the Resized event will be fired.</param>
        protected internal virtual void EndDragResize(bool fireEvent)
        {
            if (Cell == null)
            {
                return;
            }
            XamPivotGrid grid = Cell.Grid;
            if (fireEvent)
            {
                // The Resized event is raised before the state is reset, so handlers still see the
                // grid in its resizing state.
                grid.OnColumnResized(_resizedColumns);
            }
            this.IsResizing = false;
            grid.GridPanel.ColumnResized = true;
            _resizedColumn = null;
            if (ColumnResizingSettings != null &&
                ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Indicator)
            {
                PivotDataRowsPanel dataRow = grid.GridPanel.DataRowsPanel;
                Popup popup = ColumnResizingSettings.IndicatorContainer;
                // The indicator popup is shared through the settings, so it is closed and taken
                // out of the data rows panel before another drag can add it again.
                popup.IsOpen = false;
                if (dataRow.Children.Contains(popup))
                {
                    dataRow.Children.Remove(popup);
                }
            }
            this.ReleaseMouseCapture();
            // This completes a recycle that OnReleased put off because a resize was under way.
            if (DelayRecycling)
            {
                this.ReleaseObjectForRecycling(Cell);
                DelayRecycling = false;
            }
            this.Cursor = null;
            _currentWidth = 0;
            Cell.Grid.InvalidateScrollPanel();
        }

        /// <summary>
        /// Processes the left mouse button down in order to support column resizing.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        /// <returns>If the mouse down is performed on the thumb of column then the resize is initialized and <c>true</c>, otherwise <c>false</c>.</returns>
        protected virtual bool OnMouseLeftButtonDownColumnResizing(MouseButtonEventArgs e)
        {
            // The result of InitializeDragResize becomes IsResizing, so a refused or cancelled
            // start leaves the control idle.
            return (this.IsResizing = this.AllowUserResizing ? this.InitializeDragResize(e) : false);
        }

        /// <summary>
        /// Processes the left mouse button up in order to stop the resizing.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        protected virtual void OnMouseLeftButtonUpColumnResizing(MouseButtonEventArgs e)
        {
            if (ColumnResizingSettings != null)
            {
                PivotColumnResizingType resizingType = ColumnResizingSettings.AllowColumnResizing;
                bool multipleResizing = ColumnResizingSettings.AllowMultipleColumnResize;
                if (this.IsResizing)
                {
                    // Compares pointer X in root coordinates with the drag start; a click with no
                    // movement resizes nothing in Indicator mode.
                    var shouldResizeColumn = _dragStartPoint.X != e.GetPosition(null).X;
                    double newWidth = _resizedColumn.ColumnWidth;
                    // Immediate mode has already applied the width to the dragged column on each
                    // move, so it writes again only to spread the width over several selected
                    // columns.
                    if ((resizingType != PivotColumnResizingType.Immediate && newWidth != _originalWidthValue) ||
                        (resizingType == PivotColumnResizingType.Indicator && shouldResizeColumn != false) ||
                        (resizingType == PivotColumnResizingType.Immediate &&
                        _resizedColumns != null && _resizedColumns.Count > 1 &&
                        multipleResizing != false &&
                        shouldResizeColumn != false)
                        )
                    {
                        // Throws if a handler has removed the dragged column from the resized set
                        // during the drag.
                        this.VerifyResizedColumns();
                        this.ResizeColumns(_currentWidth);
                    }
                    this.EndDragResize(true);
                }
                this.ReleaseMouseCapture();
                // Runs after the capture is released, so the cursor reflects the edge hit-test for
                // the present pointer position.
                this.AllowUserResizing = this.DetermineCursor(e);
            }
        }

        /// <summary>
        /// Called when Mouse Move so as to proccess the change of cursor or column width.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected virtual void OnMouseMoveColumnResizing(MouseEventArgs e)
        {
            if (Cell != null)
            {
                // When resizing is off, the cursor is never updated and a drag never continues.
                if (this.ColumnResizingSettings == null ||
                    this.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.None)
                {
                    return;
                }
            }

            if (this.IsResizing == false)
            {
                this.AllowUserResizing = this.DetermineCursor(e);
                return;
            }
            if (Cell != null)
            {
                this.Focus();
                XamPivotGrid grid = Cell.Grid;
                Panel panel = grid.GridPanel.DataRowsPanel;
                Point position = e.GetPosition(null);
                Point rowPosition = e.GetPosition(panel);
                Popup popup = this.ColumnResizingSettings.IndicatorContainer;
                // The width is measured from the start width, not added step by step: starting at
                // 100 with the pointer moved 30 to the right gives 130, and moving left below the
                // minimum is clamped later.
                _currentWidth = _originalWidthValue + (position.X - _dragStartPoint.X);
                if (this.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Immediate)
                {
                    this.ResizeColumn(_currentWidth, _resizedColumn);
                    Cell.Grid.InvalidateScrollPanel();
                }
                if (this.ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Indicator)
                {
                    // The indicator follows the pointer within the data rows panel, and the
                    // columns change only on release.
                    popup.HorizontalOffset = rowPosition.X;
                }
            }
        }

        #endregion //Event Handling

        #region Protected Methods
        /// <summary>
        /// Determines the cursor at the specified position.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="positionX">The position X.</param>
        /// <returns><c>true</c> if the sizing cursor should be shown; otherwise <c>false</c>.</returns>
        protected virtual bool DetermineCursorHelper(PivotColumnBase column, Rect bounds, double positionX)
        {
            // Right edge: the last 5 pixels inside the cell. With Right at 200, X from 195 up to
            // but not including 200 qualifies.
            bool isResizable = (column.IsResizable && positionX > (bounds.Right - ResizingThreshold) && positionX < bounds.Right);
            if (isResizable)
            {
                _isOnLeftSide = false;
                return true;
            }
            // The left edge counts only for compact-layout row headers that have a parent cell;
            // such a drag resizes the parent's column.
            isResizable = column.IsResizable && (positionX < (bounds.Left + ResizingThreshold) && positionX > bounds.Left);
            XamPivotGrid grid = this.Cell.Grid;
            var headerCell = this.Cell as PivotRowHeaderCell;
            if (isResizable && headerCell != null && grid != null && grid.AllowCompactLayout &&
                grid.GridLayout.RowHeaderCellsProvider.GetParentCell(headerCell) != null)
            {
                _isOnLeftSide = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called when AllowUserResizing property was changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnAllowUserResizingChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>
        /// Get the pixel bounds of a given element relative to some other element.
        /// </summary>
        /// <param name="element">The element for which we want the bounds.</param>
        /// <param name="relativeElement">The element to which to compute relative coordinates.</param>
        /// <returns>The bounds.</returns>
        protected internal static Rect GetBoundsOfElement(FrameworkElement element, UIElement relativeElement)
        {
            GeneralTransform transform = element.TransformToVisual(relativeElement);
            MatrixTransform transform2 = transform as MatrixTransform;
            if (transform2 != null)
            {
                Matrix matrix = transform2.Matrix;
                double zoomFactor = GetZoomFactor();
                return new Rect(matrix.OffsetX, matrix.OffsetY, zoomFactor * element.ActualWidth, zoomFactor * element.ActualHeight);
            }
            // Used when the transform is not a plain matrix; it maps the layout slot instead of
            // taking the matrix offset.
            return transform.TransformBounds(LayoutInformation.GetLayoutSlot(element));
        }

        /// <summary>
        /// Initializes the state for resizing process.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        /// <returns><c>true</c> if DragResize can be initiated; otherwise, false.</returns>
        protected virtual bool InitializeDragResize(MouseEventArgs e)
        {
            XamPivotGrid grid = this.Cell.Grid;
            PivotDataRowsPanel panel = grid.GridPanel.DataRowsPanel;
            // Grabbing the left edge resizes the parent header cell's column; _isOnLeftSide comes
            // from the last cursor hit-test.
            _resizedColumn = (_isOnLeftSide ? grid.GridLayout.RowHeaderCellsProvider.GetParentCell(this.Cell as PivotHeaderCell).Column : ((PivotCellBase)this.Cell).Column);
            if (_resizedColumn == null || ShowResizingArrow == false || _resizedColumn.IsResizable == false)
            {
                return false;
            }
            _dragStartPoint = e.GetPosition(null);
            _originalWidthValue = _resizedColumn.ColumnWidth;
            _originalWidth = _resizedColumn.ColumnWidth;
            _resizedColumns = new System.Collections.ObjectModel.Collection<PivotColumnBase>();
            if (ColumnResizingSettings.AllowMultipleColumnResize)
            {
                // A selected data column drags the whole selection along; an unselected one
                // resizes alone even in multi-resize mode.
                if (_resizedColumn is PivotDataColumn &&
                    grid.SelectionSettings.SelectedColumns.Contains(_resizedColumn as PivotDataColumn))
                {
                    foreach (PivotDataColumn selectedColumn in grid.SelectionSettings.SelectedColumns)
                    {
                        _resizedColumns.Add(selectedColumn);
                    }
                }
                else
                {
                    _resizedColumns.Add(_resizedColumn);
                }
            }
            else
            {
                _resizedColumns.Add(_resizedColumn);
            }

            // A true result from the Resizing event cancels the resize before any mouse capture or
            // indicator is set up.
            if (grid.OnColumnResizing(_resizedColumns, _originalWidthValue))
            {
                this.IsResizing = false;
                return false;
            }

            this.VerifyResizedColumns();
            this.CaptureMouse();
            if (ColumnResizingSettings.AllowColumnResizing == PivotColumnResizingType.Indicator)
            {
                Popup popup = ColumnResizingSettings.IndicatorContainer;

                Rect bounds = GetBoundsOfElement(this, panel);
                double zoomFactor = 1;
                if (_isOnLeftSide)
                {
                    popup.HorizontalOffset = bounds.Left + 0;
                }
                else
                {
                    // Places the indicator on the right edge of the cell; the zoom factor is fixed
                    // at 1, so this is Left + Width.
                    popup.HorizontalOffset = bounds.Left + bounds.Width / zoomFactor;
                }
                // For a cell scrolled partly above the panel the popup moves up by the hidden
                // part, and the height below grows by the same amount, so the indicator still
                // covers the panel.
                popup.VerticalOffset = DetermineOffsetHeight(bounds);

                if (panel.Children.Contains(popup) == false)
                {
                    popup.PlacementTarget = panel;
                    popup.Placement = PlacementMode.Relative;
                    panel.Children.Add(popup);
                }

                ColumnResizingSettings.Indicator.Height = DetermineIndicatorHeight(panel, bounds);

                popup.IsOpen = true;
            }

            return true;
            
        }

        /// <summary>
        /// Cancels the resize.
        /// </summary>
        /// <param name="fireEvent">if set to <c>true</c> [fire event].</param>
        protected virtual void CancelDragResize(bool fireEvent)
        {
            if (_resizedColumn != null)
            {
                // Restores the width from the start of the drag, which undoes the live changes of
                // Immediate mode.
                _resizedColumn.ColumnWidth = _originalWidth;
            }
            this.EndDragResize(fireEvent);
        }
        #endregion //Protected Methods

        #region Private Methods
        private static double GetZoomFactor()
        {
            double zoomFactor = 1;
            return zoomFactor;
        }

        private void ResizeColumns(double width)
        {
            foreach (PivotColumnBase column in _resizedColumns)
            {
                // A column in the selection that is not resizable keeps its width.
                if (column.IsResizable)
                {
                    this.ResizeColumn(width, column);
                }
            }
        }

        private void ResizeColumn(double width, PivotColumnBase column)
        {
            width = this.ValidateColumnWidth(column, width);
            // Marks the width as set by the user before it is assigned.
            column.IsColumnWidthSetFrom = true;
            column.ColumnWidth = width;
        }
        
        private bool DetermineCursor(MouseEventArgs e)
        {
            if (Cell != null)
            {
                PivotColumnBase column = ((PivotCellBase)Cell).Column;

                if (column != null && column.IsResizable && 
                    ShowResizingArrow &&
                    (this.ColumnResizingSettings.AllowColumnResizing != PivotColumnResizingType.None))
                {
                    UIElement parent = PlatformProxy.GetRootVisual(this);
                    Rect bounds = GetBoundsOfElement(this, parent);
                    Point mousePoint = e.GetPosition(parent);
                    double positionX = mousePoint.X;

                    if (DetermineCursorHelper(column, bounds, positionX))
                    {
                        this.Cursor = Cursors.SizeWE;
                        return true;
                    }
                }
                this.Cursor = null;
            }
            return false;
        }

        private double ValidateColumnWidth(PivotColumnBase column, double width)
        {
            if (this.ColumnResizingSettings != null)
            {
                // The larger of the column and grid minimums wins: a column minimum of 20 and a
                // grid minimum of 30 clamp 10 to 30. There is no maximum.
                double minWidth = Math.Max(column.MinColumnWidth, this.ColumnResizingSettings.MinColumnWidth);
                if (width < minWidth)
                {
                    return minWidth;
                }
            }

            return width;
        }

        private void VerifyResizedColumns()
        {
            if (this._resizedColumns == null ||
                this._resizedColumns.Count == 0 ||
                this._resizedColumns.Contains(_resizedColumn) == false)
            {
                throw new PivotResizingColumnCannotBeRemovedException();
            }
        }

        private static double DetermineOffsetHeight(Rect bounds)
        {
            if (bounds.Top < 0)
            {
                return bounds.Top;
            }
            return 0;
        }

        private static double DetermineIndicatorHeight(FrameworkElement panel, Rect bounds)
        {
            Geometry clip = LayoutInformation.GetLayoutClip(panel);
            // Uses the clip bounds when the panel is clipped, so the indicator height matches the
            // part that can be seen.
            Rect panelSlot = (clip == null ? LayoutInformation.GetLayoutSlot(panel) : clip.Bounds);

            if (bounds.Top < 0)
            {
                return panelSlot.Height - bounds.Top;
            }
            return panelSlot.Height;
        }
        #endregion //Private Methods
    }
}
