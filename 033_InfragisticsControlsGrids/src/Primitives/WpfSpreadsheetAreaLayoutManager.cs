/*
 * Implements the spreadsheet area layout manager for WPF. It creates, measures, arranges and
 * removes the visual pieces of the sheet area as children of one SpreadsheetLayoutPanel: header
 * and pane layer containers, scroll bars, pane splitters and their previews, the select-all
 * button, the tab area parts, the input message, and the in-place cell editor with its background.
 * The base class calls the Create, Measure, Arrange and Remove overrides. Each override works on
 * an element held in a field, so a Measure or Arrange call expects the matching Create to have
 * run. The shared _resourceProvider is pushed to elements when they are created and again whenever
 * it changes. Z-index values decide which elements draw on top of others. A mouse drag is tracked
 * through a transparent capture rectangle. A pending zoom-to-selection is deferred until the
 * panel's next LayoutUpdated.
 */
using Infragistics.AutomationPeers;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Primitives;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Infragistics.Controls.Grids.Primitives
{
    /// <summary>
    /// Every element goes into the panel passed to the constructor. Most are taken out through
    /// RemoveElement, which clears the field and detaches the resource provider, so a field that is
    /// not null means its element is currently in the panel.
    /// </summary>
    internal class WpfSpreadsheetAreaLayoutManager : SpreadsheetAreaLayoutManager
    {
        /// <summary>
        /// The panel must not be null, because every Create method and both invalidation overrides
        /// use it without a check.
        /// </summary>
        internal WpfSpreadsheetAreaLayoutManager(SpreadsheetLayoutPanel panel)
        {
            _panel = panel;
        }

        public override Size Arrange(Size finalSize)
        {
            // The base layout pass runs first, and its size is returned unchanged. The two
            // optional elements below are arranged after it.
            Size returnValue = base.Arrange(finalSize);

            if (_automationPeerPaneCanvas != null)
            {
                // The automation canvas exists only after the AutomationPeerPaneCanvas property
                // has been read. It is laid over the area inside the sheet tabs and scroll bars.
                _automationPeerPaneCanvas.Arrange(this.RectWithinTabsAndScrollbars);
            }

            if (_dragCaptureElement != null)
            {
                // The capture rectangle only has to be in the visual tree to hold mouse capture
                // during a drag. Arranging it at zero size gives it no area to draw or cover.
                _dragCaptureElement.Arrange(new Rect(0, 0, 0, 0));
            }

            return returnValue;
        }

        protected override void CancelElementDragOverride()
        {
            // The field is cleared first, so a second call does nothing. The handlers are removed
            // before ReleaseMouseCapture, so releasing capture does not raise
            // OnElementDragLostCapture and re-enter the cancel.
            Rectangle element = _dragCaptureElement;
            if (element != null)
            {
                _dragCaptureElement = null;

                element.MouseUp -= OnElementDragMouseUp;
                element.LostMouseCapture -= OnElementDragLostCapture;
                element.MouseMove -= OnElementDragMouseMove;
                element.ReleaseMouseCapture();
                _panel.Children.Remove(element);
            }
        }

        /// <summary>
        /// The cast requires PixelConverter to be an ElementPixelConverter. Only the X part of the
        /// converted point is used, so 0 is passed for Y. The Y variant below mirrors this.
        /// </summary>
        protected override double GetRelativeWindowDpiOffsetX(double x)
        {
            return ((ElementPixelConverter)PixelConverter).GetRelativeLastWindowOffset(new Point(x, 0)).X;
        }

        protected override double GetRelativeWindowDpiOffsetY(double y)
        {
            return ((ElementPixelConverter)PixelConverter).GetRelativeLastWindowOffset(new Point(0, y)).Y;
        }

        /// <summary>
        /// Either splitter may not exist. Each one that does exist gets the same intersection
        /// rectangle.
        /// </summary>
        protected override void InitializeSplitterIntersectionRect(Rect intersectionRect)
        {
            if (_colSplitter != null)
                _colSplitter.IntersectionRect = intersectionRect;

            if (_rowSplitter != null)
                _rowSplitter.IntersectionRect = intersectionRect;
        }

        /// <summary>
        /// The editor is wrapped in a Grid so that ArrangeInPlaceEditor can set the zoom transform
        /// and clip on the container rather than on the editor. A Transparent background, unlike a
        /// null one, makes the whole container area hit-testable in WPF.
        /// </summary>
        protected override void CreateInPlaceEditor()
        {
            _editorContainer = new System.Windows.Controls.Grid();
            System.Windows.Controls.Panel.SetZIndex(_editorContainer, ZIndex_InPlaceEditor);

            _editorContainer.Background = System.Windows.Media.Brushes.Transparent;

            _panel.Children.Add(_editorContainer);

            SpreadsheetCellEditor editor = new SpreadsheetCellEditor();
            editor.BorderThickness = new Thickness(0);
            editor.Background = System.Windows.Media.Brushes.Transparent;
            editor.Margin = new Thickness(0);
            editor.Padding = new Thickness(0);
            // The edit manager is notified first, then the panel is asked to remeasure. That lets
            // GetPreferredInPlaceEditorHeight report the container's new desired height as the
            // text grows or shrinks.
            editor.TextChanged += (o, e) =>
                {
                    if (this.Spreadsheet != null)
                        this.Spreadsheet.CellEditManager.OnEditorTextChanged();

                    _panel.InvalidateMeasure();
                };

            // A key press is forwarded only when it comes from the current _editor. Events from an
            // editor that has already been replaced are ignored.
            editor.KeyDown += (o, e) =>
                {
                    if (o == _editor)
                    {
                        System.Windows.Input.Key k = PresentationUtilities.GetKey(e);

                        _editor.Spreadsheet.ProcessKeyDown(e);
                    }
                };
            // Spreadsheet is dereferenced here without the null check used in the TextChanged
            // handler, so it must be set before the editor is created.
            editor.Spreadsheet = this.Spreadsheet.ToPublic();

            _editor = editor;
            // Once the editor is in the container, the container is handed to the WPF cell edit
            // manager through its InplaceEditorContainer property.
            _editorContainer.Children.Add(editor);

            ((WpfSpreadsheetCellEditManager)Spreadsheet.CellEditManager).InplaceEditorContainer = _editorContainer;
        }

        /// <summary>
        /// _editor is cleared as well. The queued focus callback in ArrangeInPlaceEditor checks
        /// this field and skips raising the automation event once the editor is gone.
        /// </summary>
        protected override void RemoveInPlaceEditor()
        {
            RemoveElement(ref _editorContainer);

            _editor = null;
        }

        protected override void MeasureInPlaceEditor(Size size)
        {
            _editorContainer.Measure(size);
        }

        /// <summary>
        /// The container gets the row region's zoom transform, and rect is scaled to the zoomed
        /// on-screen size. If the pane clip does not fully contain it, the overlap is moved into
        /// container coordinates and divided by the zoom. For example, rect (100,50,80,20) at zoom
        /// 2 becomes (100,50,160,40). A clip ending at x=200 gives the overlap (100,50,100,40),
        /// then (0,0,100,40), then the clip (0,0,50,20).
        /// </summary>
        protected override void ArrangeInPlaceEditor(Rect rect, Rect paneAreaClipRect)
        {
            Infragistics.Controls.Grids.Core.SpreadsheetPane inplaceEditorPane = this.GetInPlaceEditorPane();
            if (inplaceEditorPane != null)
            {
                _editorContainer.RenderTransform = inplaceEditorPane.RowScrollRegion.ZoomTransform;
                double zoomLevel = inplaceEditorPane.RowScrollRegion.ZoomLevel;
                Rect rectZoomed = rect;
                rectZoomed.Width *= zoomLevel;
                rectZoomed.Height *= zoomLevel;

                if (paneAreaClipRect.Contains(rectZoomed))
                    _editorContainer.Clip = null;
                else
                {
                    Rect clipRect = Rect.Intersect(rectZoomed, paneAreaClipRect);
                    // A WPF Rect that is Empty cannot have its members modified, so the overlap is
                    // only adjusted when it is not empty. An empty overlap becomes an empty clip
                    // geometry, which hides the editor.
                    if (!clipRect.IsEmpty)
                    {
                        clipRect.X -= rect.X;
                        clipRect.Y -= rect.Y;
                        clipRect.X /= zoomLevel;
                        clipRect.Y /= zoomLevel;
                        clipRect.Width /= zoomLevel;
                        clipRect.Height /= zoomLevel;
                    }

                    _editorContainer.Clip = new RectangleGeometry(clipRect);
                }
            }

            // The container is always arranged at the unzoomed rect, even when no pane is found.
            // The render transform handles the zoom.
            _editorContainer.Arrange(rect);

            // The automation focus change is raised only when the arranged rect changes, for
            // example when editing moves to another cell. At most one dispatcher operation is
            // queued at a time, and the callback clears the field so the next move can queue
            // another.
            if (rect != _lastEditorArrangeRect)
            {
                _lastEditorArrangeRect = rect;

                if (_editorFocusChangeOperation == null)
                {
                    AutomationPeer peer = UIElementAutomationPeer.FromElement(_editor);

                    if (peer != null)
                        _editorFocusChangeOperation =
                            _panel.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                _editorFocusChangeOperation = null;

                                // The peer is looked up again inside the callback because the
                                // editor may have been removed between queuing and running.
                                AutomationPeer peer2 = _editor != null ? UIElementAutomationPeer.FromElement(_editor) : null;

                                if (peer2 != null)
                                    peer2.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
                            }));
                }
            }
        }

        /// <summary>
        /// Returns the height from the container's last Measure, which includes the editor's
        /// current text.
        /// </summary>
        protected override double GetPreferredInPlaceEditorHeight()
        {
            return _editorContainer.DesiredSize.Height;
        }

        /// <summary>
        /// The clip geometry is kept in a field so ArrangeInPlaceEditorBackground can update its
        /// Rect in place. The fill is set later in OnSubObjectPropertyChanged when edit mode
        /// changes.
        /// </summary>
        protected override void CreateInPlaceEditorBackground()
        {
            _inplaceEditorClip = new RectangleGeometry();
            _inplaceEditorBackground = new Rectangle();
            _inplaceEditorBackground.IsHitTestVisible = false;
            _inplaceEditorBackground.Clip = _inplaceEditorClip;
            _inplaceEditorBackground.SnapsToDevicePixels = false;
            System.Windows.Controls.Panel.SetZIndex(_inplaceEditorBackground, ZIndex_InPlaceEditorBackground);

            _panel.Children.Add(_inplaceEditorBackground);
        }

        protected override void RemoveInPlaceEditorBackground()
        {
            RemoveElement(ref _inplaceEditorBackground);
        }

        protected override void MeasureInPlaceEditorBackground(Size size)
        {
            _inplaceEditorBackground.Measure(size);
        }

        /// <summary>
        /// The clip is the overlap of the background with the pane area, moved so it is relative to
        /// the background's own origin. For example, background (10,10,50,20) with pane clip
        /// (0,0,40,100) gives the overlap (10,10,30,20), then the clip (0,0,30,20). An empty
        /// overlap is left as is, which cannot be offset, and hides the background.
        /// </summary>
        protected override void ArrangeInPlaceEditorBackground(Rect backgroundRect, Rect paneAreaClipRect)
        {
            Rect clip = Rect.Intersect(backgroundRect, paneAreaClipRect);
            if (!clip.IsEmpty)
            {
                clip.Offset(-backgroundRect.X, -backgroundRect.Y);
            }

            _inplaceEditorClip.Rect = clip;
            _inplaceEditorBackground.Arrange(backgroundRect);
        }

        /// <summary>
        /// The provider in effect at creation is attached here. Later changes reach the control
        /// through the ResourceProvider setter.
        /// </summary>
        protected override void CreateInputMessageControl()
        {
            _inputMessageControl = new SpreadsheetInputMessageControl();
            System.Windows.Controls.Panel.SetZIndex(_inputMessageControl, ZIndex_InputMessage);
            _panel.Children.Add(_inputMessageControl);

            Infragistics.Controls.Primitives.ResourceProvider.SetResourceProvider(_inputMessageControl, _resourceProvider);
        }

        protected override void RemoveInputMessageControl()
        {
            RemoveElement(ref _inputMessageControl);
        }

        protected override void MeasureInputMessageControl(Size size)
        {
            _inputMessageControl.Measure(size);
        }

        protected override void ArrangeInputMessageControl(Rect rect)
        {
            _inputMessageControl.Arrange(rect);
        }

        protected override double PreferredInputMessageControlHeight
        {
            get
            {
                return _inputMessageControl.DesiredSize.Height;
            }
        }

        protected override double PreferredInputMessageControlWidth
        {
            get
            {
                return _inputMessageControl.DesiredSize.Width;
            }
        }

        protected override void HideInputMessageControl()
        {
            _inputMessageControl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The control is made visible before its title and message are set.
        /// HideInputMessageControl only collapses it and keeps the text.
        /// </summary>
        protected override void ShowInputMessageControl(string message, string title)
        {
            _inputMessageControl.Visibility = Visibility.Visible;

            _inputMessageControl.Title = title;
            _inputMessageControl.Message = message;
        }

        protected override void InvalidateArrange()
        {
            _panel.InvalidateArrange();
        }

        protected override void InvalidateMeasure()
        {
            _panel.InvalidateMeasure();
        }

        /// <summary>
        /// The layout slot is the rectangle the panel gave the layer in its last arrange, so it is
        /// relative to the panel.
        /// </summary>
        protected override Rect GetRelativeLayerBounds<T>(ElementLayerContainer<T> layer)
        {
            return LayoutInformation.GetLayoutSlot(layer);
        }

        protected override void MeasureLayerContainer<T>(ElementLayerContainer<T> layer, Size size)
        {
            layer.Measure(size);
        }

        protected override void ArrangeLayerContainer<T>(ElementLayerContainer<T> layer, Rect rect)
        {
            layer.Arrange(rect);
        }

        /// <summary>
        /// Header layers get z-index 200. Pane layers from CreatePaneLayer keep the default of 0,
        /// so headers draw above pane content.
        /// </summary>
        protected override ElementLayerContainer<Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion> CreateHeaderLayer(Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion scrollRegion)
        {
            SpreadsheetScrollRegionPanel container = new SpreadsheetScrollRegionPanel(scrollRegion);
            System.Windows.Controls.Panel.SetZIndex(container, 200);

            _panel.Children.Add(container);

            return container;
        }

        protected override ElementLayerContainer<Infragistics.Controls.Grids.Core.SpreadsheetPane> CreatePaneLayer(Infragistics.Controls.Grids.Core.SpreadsheetPane pane)
        {
            SpreadsheetPanePanel container = new SpreadsheetPanePanel(pane);

            _panel.Children.Add(container);

            return container;
        }

        /// <summary>
        /// Only the container is taken out of the panel. Its resource provider is not cleared,
        /// unlike elements removed through RemoveElement.
        /// </summary>
        protected override void OnLayerContainerRemoved<T>(ElementLayerContainer<T> layer)
        {
            _panel.Children.Remove(layer);
        }

        /// <summary>
        /// The base measure runs first. The automation canvas and the drag rectangle are then
        /// measured with infinite size, so neither constrains the result.
        /// </summary>
        public override Size Measure(Size availableSize)
        {
            Size returnValue = base.Measure(availableSize);
            if (_automationPeerPaneCanvas != null)
                _automationPeerPaneCanvas.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            if (_dragCaptureElement != null)
                _dragCaptureElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            // Removing before adding keeps a single LayoutUpdated subscription, however many
            // measure passes see the pending zoom.
            if (this.SheetPaneManager != null && this.SheetPaneManager.HasPendingZoomToSelection)
            {
                _panel.LayoutUpdated -= OnLayoutUpdated;
                _panel.LayoutUpdated += OnLayoutUpdated;
            }

            return returnValue;
        }

        /// <summary>
        /// The panel is remeasured for the new pane manager. The panel's automation peer is updated
        /// only if one already exists, because FromElement does not create one.
        /// </summary>
        protected override void OnSheetPaneManagerChanged(ExcelSheetPaneManager oldValue, ExcelSheetPaneManager newValue)
        {
            _panel.InvalidateMeasure();
            SpreadsheetLayoutPanelAutomationPeer automationPeer = UIElementAutomationPeer.FromElement(_panel) as SpreadsheetLayoutPanelAutomationPeer;
            if (automationPeer != null)
                automationPeer.SheetPaneManager = newValue;
        }

        /// <summary>
        /// Only the Spreadsheet's IsInEditMode change is handled here, and only when the editor
        /// background exists. A null edit cell fill gives a transparent background.
        /// </summary>
        protected override void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            base.OnSubObjectPropertyChanged(sender, property, extraInfo);
            if (sender is Infragistics.Controls.Grids.Core.Spreadsheet)
            {
                switch (property)
                {
                    case "IsInEditMode":
                        if (_inplaceEditorBackground != null)
                        {
                            Infragistics.Documents.Excel.CellFill fill = this.Spreadsheet.CellEditManager.EditCellFill;
                            _inplaceEditorBackground.Fill = (fill != null ? SpreadsheetUtilities.CreateCellFillBrush(fill) : Brushes.Transparent);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The new tab manager goes to the tab item area, if one exists, and to an existing
        /// automation peer of the panel.
        /// </summary>
        protected override void OnTabManagerChanged(SpreadsheetTabManager oldValue, SpreadsheetTabManager newValue)
        {
            if (_tabItemArea != null)
                _tabItemArea.TabManager = newValue;

            SpreadsheetLayoutPanelAutomationPeer automationPeer = UIElementAutomationPeer.FromElement(_panel) as SpreadsheetLayoutPanelAutomationPeer;
            if (automationPeer != null)
                automationPeer.TabManager = newValue;
        }

        /// <summary>
        /// The scroll info attached property is cleared after removal, so the removed bar no longer
        /// refers to the sheet's scroll data.
        /// </summary>
        protected override void RemoveScrollBar(IPlatformScrollBarAdapter scrollBar)
        {
            System.Windows.Controls.Primitives.ScrollBar sb = scrollBar.ToScrollBar();

            _panel.Children.Remove(sb);

            SpreadsheetLayoutPanel.SetScrollInfo(sb, null);
        }

        /// <summary>
        /// With a null scrollInfo the bar is disabled and given an empty range of 0 to 0. The
        /// method then returns without touching the attached scroll info.
        /// </summary>
        protected override void InitializeScrollBar(IPlatformScrollBarAdapter scrollBar, SpreadsheetScrollInfo scrollInfo)
        {
            System.Windows.Controls.Primitives.ScrollBar sb = scrollBar.ToScrollBar();

            if (scrollInfo == null)
            {
                sb.IsEnabled = false;
                sb.Minimum = sb.Maximum = 0;
                return;
            }

            SpreadsheetLayoutPanel.SetScrollInfo(sb, scrollInfo);
        }

        protected override void MeasureScrollBar(IPlatformScrollBarAdapter scrollBar, Size size)
        {
            System.Windows.Controls.Primitives.ScrollBar sb = scrollBar.ToScrollBar();

            sb.Measure(size);
        }

        protected override double GetPreferredScrollBarHeight(IPlatformScrollBarAdapter scrollBar)
        {
            System.Windows.Controls.Primitives.ScrollBar sb = scrollBar.ToScrollBar();

            return sb.DesiredSize.Height;
        }

        protected override double GetPreferredScrollBarWidth(IPlatformScrollBarAdapter scrollBar)
        {
            System.Windows.Controls.Primitives.ScrollBar sb = scrollBar.ToScrollBar();

            return sb.DesiredSize.Width;
        }

        /// <summary>
        /// Only VerticalScrollBar maps to a vertical bar, and every other value gives a horizontal
        /// one. The bar is returned wrapped in an adapter, which the other scroll bar overrides
        /// unwrap with ToScrollBar.
        /// </summary>
        protected override IPlatformScrollBarAdapter CreateScrollBar(ScrollInfoOrientation orientation)
        {
            System.Windows.Controls.Primitives.ScrollBar scrollBar = new System.Windows.Controls.Primitives.ScrollBar();
            scrollBar.Orientation = (orientation == ScrollInfoOrientation.VerticalScrollBar) ? Orientation.Vertical : Orientation.Horizontal;
            System.Windows.Controls.Panel.SetZIndex(scrollBar, ZIndex_ScrollBars);

            _panel.Children.Add(scrollBar);

            return XamlScrollBarAdapter.Create(scrollBar);
        }

        protected override void ArrangeScrollBar(IPlatformScrollBarAdapter scrollBar, Rect rect)
        {
            System.Windows.Controls.Primitives.ScrollBar sb = scrollBar.ToScrollBar();

            sb.Arrange(rect);
        }

        protected override void ArrangeSelectAllButton(Rect rect)
        {
            _headerIntersection.Arrange(rect);
        }

        /// <summary>
        /// The button gets z-index 100. That puts it above pane layers at the default 0 and below
        /// header layers at 200.
        /// </summary>
        protected override void CreateSelectAllButton()
        {
            _headerIntersection = new SpreadsheetSelectAllButton();
            Infragistics.Controls.Primitives.ResourceProvider.SetResourceProvider(_headerIntersection, this.ResourceProvider);
            System.Windows.Controls.Panel.SetZIndex(_headerIntersection, 100);
            _panel.Children.Add(_headerIntersection);
        }

        protected override void RemoveSelectAllButton()
        {
            RemoveElement(ref _headerIntersection);
        }

        /// <summary>
        /// The all-selected state is refreshed just before measuring, so the button is measured in
        /// its current visual state.
        /// </summary>
        protected override void MeasureSelectAllButton(Size size)
        {
            InitializeHeaderIntersection();

            _headerIntersection.Measure(size);
        }

        protected override void InvalidateSelectAllButton()
        {
            InitializeHeaderIntersection();
        }

        /// <summary>
        /// isRow selects the row splitter. There is no null check, so the splitter must have been
        /// created with CreateSplitter.
        /// </summary>
        protected override void ArrangeSplitter(bool isRow, Rect rect)
        {
            SpreadsheetPaneSplitter splitter = isRow ? _rowSplitter : _colSplitter;

            splitter.Arrange(rect);
        }

        protected override void MeasureSplitter(bool isRow, Size size)
        {
            SpreadsheetPaneSplitter splitter = isRow ? _rowSplitter : _colSplitter;

            splitter.Measure(size);
        }

        /// <summary>
        /// A row splitter divides rows, so it is a horizontal bar, and a column splitter is
        /// vertical. LayoutManager gives the splitter a reference back to this manager.
        /// </summary>
        protected override void CreateSplitter(bool isRow)
        {
            Orientation orientation = isRow ? Orientation.Horizontal : Orientation.Vertical;

            SpreadsheetPaneSplitter splitter = new SpreadsheetPaneSplitter()
            {
                Orientation = orientation,
                LayoutManager = this
            };
            System.Windows.Controls.Panel.SetZIndex(splitter, ZIndex_Splitter);

            Infragistics.Controls.Primitives.ResourceProvider.SetResourceProvider(splitter, _resourceProvider);

            if (isRow)
                _rowSplitter = splitter;
            else
                _colSplitter = splitter;

            _panel.Children.Add(splitter);
        }

        protected override void RemoveSplitter(bool isRow)
        {
            if (isRow)
                RemoveElement(ref _rowSplitter);
            else
                RemoveElement(ref _colSplitter);
        }

        /// <summary>
        /// The splitter must already exist. The enabled flag and both neighbouring scroll regions,
        /// converted with ToPublic, are pushed to it.
        /// </summary>
        protected override void InitializeSplitter(bool isRow, bool isEnabled, Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion regionBefore, Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion regionAfter)
        {
            SpreadsheetPaneSplitter splitter = isRow ? _rowSplitter : _colSplitter;

            splitter.IsEnabled = isEnabled;
            splitter.PaneBefore = regionBefore.ToPublic();
            splitter.PaneAfter = regionAfter.ToPublic();
        }

        /// <summary>
        /// A row splitter's thickness is its desired height, because it is horizontal. A column
        /// splitter's thickness is its width. The result is 0 if the splitter has not been created.
        /// </summary>
        protected override double GetPreferredSplitterThickness(bool isRow)
        {
            SpreadsheetPaneSplitter splitter = isRow ? _rowSplitter : _colSplitter;

            return splitter != null
                ? isRow
                 ? splitter.DesiredSize.Height
                 : splitter.DesiredSize.Width
                : 0;
        }

        protected override void ArrangeSplitterIntersection(Rect rect)
        {
            _splitterIntersection.Arrange(rect);
        }

        protected override void MeasureSplitterIntersection(Size size)
        {
            _splitterIntersection.Measure(size);
        }

        protected override void RemoveSplitterIntersection()
        {
            RemoveElement(ref _splitterIntersection);
        }

        /// <summary>
        /// The intersection is not hit-testable, so mouse input passes through to the elements
        /// beneath it.
        /// </summary>
        protected override void CreateSplitterIntersection()
        {
            _splitterIntersection = new SpreadsheetPaneSplitterIntersection();
            _splitterIntersection.IsHitTestVisible = false;
            Infragistics.Controls.Primitives.ResourceProvider.SetResourceProvider(_splitterIntersection, _resourceProvider);
            System.Windows.Controls.Panel.SetZIndex(_splitterIntersection, ZIndex_SplitterIntersection);
            _panel.Children.Add(_splitterIntersection);
        }

        /// <summary>
        /// The fill is bound to the provider's SheetPaneSplitterPreview entry only if a provider
        /// exists at creation. The ResourceProvider setter does not rebind previews.
        /// </summary>
        protected override void CreateSplitterPreview(bool isRow)
        {
            Rectangle element = new Rectangle();
            System.Windows.Controls.Panel.SetZIndex(element, ZIndex_SplitterPreview);

            if (_resourceProvider != null)
                element.SetBinding(Shape.FillProperty, new Binding("[SheetPaneSplitterPreview]") { Source = _resourceProvider });

            if (isRow)
                _rowSplitterPreview = element;
            else
                _colSplitterPreview = element;

            _panel.Children.Add(element);
        }

        protected override void ArrangeSplitterPreview(bool isRow, Rect rect)
        {
            Rectangle element = isRow ? _rowSplitterPreview : _colSplitterPreview;

            element.Arrange(rect);
        }

        protected override void RemoveSplitterPreview(bool isRow)
        {
            if (isRow)
                RemoveElement(ref _rowSplitterPreview);
            else
                RemoveElement(ref _colSplitterPreview);
        }

        protected override void MeasureSplitterPreview(bool isRow, Size size)
        {
            Rectangle element = isRow ? _rowSplitterPreview : _colSplitterPreview;

            element.Measure(size);
        }

        /// <summary>
        /// A transparent fill, unlike none, makes the rectangle hit-testable. The cursor helper is
        /// kept in Tag. The element is added before its handlers are attached, and the result is
        /// whether CaptureMouse succeeded.
        /// </summary>
        protected override bool StartDragOverride(SpreadsheetCursor cursor)
        {
            _dragCaptureElement = new Rectangle();
            _dragCaptureElement.Fill = Brushes.Transparent;

            CustomCursorHelper cursorHelper = new CustomCursorHelper(_dragCaptureElement, true);
            SpreadsheetCursorManager.InitializeCursorHelper(cursor, cursorHelper);

            _dragCaptureElement.Tag = cursorHelper;

            _panel.Children.Add(_dragCaptureElement);
            _dragCaptureElement.MouseUp += OnElementDragMouseUp;
            _dragCaptureElement.LostMouseCapture += OnElementDragLostCapture;
            _dragCaptureElement.MouseMove += OnElementDragMouseMove;

            return _dragCaptureElement.CaptureMouse();
        }

        protected override void ArrangeTabAreaBackground(Rect rect)
        {
            _tabAreaBackground.Arrange(rect);
        }

        protected override void RemoveTabAreaBackground()
        {
            RemoveElement(ref _tabAreaBackground);
        }

        /// <summary>
        /// Layout rounding keeps the background on whole pixels. It gets z-index 225, below the tab
        /// area border at 250, and its fill is bound through BindTabAreaBackground.
        /// </summary>
        protected override void CreateTabAreaBackground()
        {
            _tabAreaBackground = new Rectangle();

            _tabAreaBackground.UseLayoutRounding = true;

            System.Windows.Controls.Panel.SetZIndex(_tabAreaBackground, 225);
            _panel.Children.Add(_tabAreaBackground);

            BindTabAreaBackground();
        }

        protected override void MeasureTabAreaBackground(Size size)
        {
            _tabAreaBackground.Measure(size);
        }

        protected override void ArrangeTabAreaBorder(Rect rect)
        {
            _tabAreaBorder.Arrange(rect);
        }

        protected override void MeasureTabAreaBorder(Size size)
        {
            _tabAreaBorder.Measure(size);
        }

        protected override void RemoveTabAreaBorder()
        {
            RemoveElement(ref _tabAreaBorder);
        }

        /// <summary>
        /// The height comes from the pixel converter's logical-to-device factor.
        /// PreferredTabAreaBorderHeight reports StrokeThickness instead of this Height.
        /// </summary>
        protected override void CreateTabAreaBorder()
        {
            _tabAreaBorder = new Rectangle();
            _tabAreaBorder.UseLayoutRounding = true;
            _tabAreaBorder.Height = PixelConverter.LogicalToDevicePixelFactor;

            System.Windows.Controls.Panel.SetZIndex(_tabAreaBorder, 250);
            _panel.Children.Add(_tabAreaBorder);

            BindTabAreaBorder();
        }

        protected override double PreferredTabAreaBorderHeight
        {
            get { return _tabAreaBorder.StrokeThickness; }
        }

        protected override void ArrangeTabItemArea(Rect rect)
        {
            _tabItemArea.Arrange(rect);
        }

        protected override void MeasureTabItemArea(Size size)
        {
            _tabItemArea.Measure(size);
        }

        protected override double PreferredTabItemAreaWidth
        {
            get
            {
                return _tabItemArea == null
                    ? 0
                    : _tabItemArea.DesiredSize.Width;
            }
        }

        protected override double PreferredTabItemAreaHeight
        {
            get
            {
                return _tabItemArea == null
                    ? 0
                    : _tabItemArea.DesiredSize.Height;
            }
        }

        /// <summary>
        /// A reference is kept before RemoveElement clears the field, so the removed area can still
        /// have its TabManager and ResourceProvider detached. The area must exist when this is
        /// called.
        /// </summary>
        protected override void RemoveTabItemArea()
        {
            var temp = _tabItemArea;
            RemoveElement(ref _tabItemArea);
            temp.TabManager = null;
            temp.ResourceProvider = null;
        }

        /// <summary>
        /// The area starts with the current TabManager and provider. Later changes arrive through
        /// OnTabManagerChanged and the ResourceProvider setter.
        /// </summary>
        protected override void CreateTabItemArea()
        {
            _tabItemArea = new SpreadsheetTabItemArea();
            _tabItemArea.UseLayoutRounding = true;

            _tabItemArea.TabManager = TabManager;
            _tabItemArea.ResourceProvider = _resourceProvider;

            System.Windows.Controls.Panel.SetZIndex(_tabItemArea, ZIndex_TabArea);
            _panel.Children.Add(_tabItemArea);
        }

        protected override void ArrangeTabItemAreaSplitter(Rect rect)
        {
            _tabItemAreaSplitter.Arrange(rect);
        }

        protected override void RemoveTabItemAreaSplitter()
        {
            RemoveElement(ref _tabItemAreaSplitter);
        }

        protected override void CreateTabItemAreaSplitter()
        {
            _tabItemAreaSplitter = new SpreadsheetTabItemAreaSplitter();
            Infragistics.Controls.Primitives.ResourceProvider.SetResourceProvider(_tabItemAreaSplitter, _resourceProvider);

            System.Windows.Controls.Panel.SetZIndex(_tabItemAreaSplitter, ZIndex_TabAreaSplitter);
            _panel.Children.Add(_tabItemAreaSplitter);
        }

        protected override void MeasureTabItemAreaSplitter(Size size)
        {
            _tabItemAreaSplitter.Measure(size);
        }

        protected override double PreferredTabItemAreaSplitterHeight
        {
            get
            {
                return _tabItemAreaSplitter == null
                    ? 0
                    : _tabItemAreaSplitter.DesiredSize.Height;
            }
        }

        protected override double PreferredTabItemAreaSplitterWidth
        {
            get
            {
                return _tabItemAreaSplitter == null
                    ? 0
                    : _tabItemAreaSplitter.DesiredSize.Width;
            }
        }

        /// <summary>
        /// Converts a panel point into the pane layer's own coordinates. This requires the layer
        /// container to be a descendant of the panel.
        /// </summary>
        protected override Point TransformPointFromPanel(SheetLayerInfo<Infragistics.Controls.Grids.Core.SpreadsheetPane> paneLayer, Point panelPoint)
        {
            return _panel.TransformToDescendant(paneLayer.LayerContainer).Transform(panelPoint);
        }

        /// <summary>
        /// Converts a point from the public control's coordinates into panel coordinates. If the
        /// transform throws, for example because the panel is not a descendant of the control, the
        /// point is returned unchanged.
        /// </summary>
        protected override Point TransformPointFromControl(Point controlPoint)
        {
            XamSpreadsheet spreadsheet = Spreadsheet.ToPublic();
            try
            {
                return spreadsheet.TransformToDescendant(_panel).Transform(controlPoint);
            }
            catch 
            {
                return controlPoint;
            }
        }

        protected override Point TransformPointFromPanel(SheetLayerInfo<Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion> paneLayer, Point panelPoint)
        {
            return _panel.TransformToDescendant(paneLayer.LayerContainer).Transform(panelPoint);
        }

        /// <summary>
        /// Maps bounds in the pane layer's coordinates back to panel coordinates, the reverse of
        /// TransformPointFromPanel.
        /// </summary>
        protected override Rect TransformBoundsToPanel(SheetLayerInfo<Infragistics.Controls.Grids.Core.SpreadsheetPane> paneLayer, Rect panelPanelBounds)
        {
            return paneLayer.LayerContainer.TransformToAncestor(_panel).TransformBounds(panelPanelBounds);
        }

        protected override Point TransformPointToPanel(SheetLayerInfo<Infragistics.Controls.Grids.Core.SpreadsheetPane> paneLayer, Point panelPanelPoint)
        {
            return paneLayer.LayerContainer.TransformToAncestor(_panel).Transform(panelPanelPoint);
        }

        #region Public interface related

        /// <summary>
        /// The canvas is created on first read. It is invisible and not hit-testable, has z-index
        /// 0, and is added to the panel. From then on Measure and Arrange include it.
        /// </summary>
        internal FrameworkElement AutomationPeerPaneCanvas
        {
            get
            {
                if (_automationPeerPaneCanvas == null)
                {
                    _automationPeerPaneCanvas = new System.Windows.Controls.Canvas();
                    _automationPeerPaneCanvas.IsHitTestVisible = false;
                    _automationPeerPaneCanvas.Opacity = 0d;
                    System.Windows.Controls.Panel.SetZIndex(_automationPeerPaneCanvas, 0);
                    _panel.Children.Add(_automationPeerPaneCanvas);
                }

                return _automationPeerPaneCanvas;
            }
        }

        /// <summary>
        /// Setting the same provider again does nothing. Otherwise the provider is applied to the
        /// panel and to each existing element, and the tab area fills are rebound. Elements created
        /// later read the field when they are created.
        /// </summary>
        internal SpreadsheetResourceProvider ResourceProvider
        {
            get { return _resourceProvider; }
            set
            {
                if (value != _resourceProvider)
                {
                    _resourceProvider = value;

                    Infragistics.Controls.Primitives.ResourceProvider.SetResourceProvider(_panel, value);

                    if (_tabItemArea != null)
                        _tabItemArea.ResourceProvider = value;

                    SetResourceProvider(_tabItemAreaSplitter);

                    SetResourceProvider(_headerIntersection);
                    SetResourceProvider(_splitterIntersection);
                    SetResourceProvider(_rowSplitter);
                    SetResourceProvider(_colSplitter);
                    SetResourceProvider(_inputMessageControl);

                    BindTabAreaBorder();
                    BindTabAreaBackground();
                }
            }
        }

        /// <summary>
        /// The fill is bound to the provider's TabAreaBackground entry. With no provider, the local
        /// value is cleared instead.
        /// </summary>
        private void BindTabAreaBackground()
        {
            if (_tabAreaBackground != null)
            {
                if (_resourceProvider != null)
                    _tabAreaBackground.SetBinding(Shape.FillProperty, new Binding("[TabAreaBackground]") { Source = _resourceProvider });
                else
                    _tabAreaBackground.ClearValue(Shape.FillProperty);
            }
        }

        /// <summary>
        /// The fill is bound to the provider's TabAreaBorder entry, or the local value is cleared
        /// when there is no provider.
        /// </summary>
        private void BindTabAreaBorder()
        {
            if (_tabAreaBorder != null)
            {
                if (_resourceProvider != null)
                    _tabAreaBorder.SetBinding(Shape.FillProperty, new Binding("[TabAreaBorder]") { Source = _resourceProvider });
                else
                    _tabAreaBorder.ClearValue(Shape.FillProperty);
            }
        }

        /// <summary>
        /// Row scroll regions are searched in RowInfo's header layers and all other regions in
        /// ColumnInfo's. The result is the header layer container whose view object is the region's
        /// implementation, or null if none matches.
        /// </summary>
        internal System.Windows.Controls.Panel GetPanel(SpreadsheetScrollRegion scrollRegion)
        {
            Infragistics.Controls.Grids.Core.SpreadsheetAreaLayoutManager.RowColumnInfo rowColumnInfo = scrollRegion is SpreadsheetRowScrollRegion ? RowInfo : ColumnInfo;
            return rowColumnInfo.HeaderLayerInfos.Where(p => p.ViewObject == scrollRegion.Implementation).Select(i => i.LayerContainer).FirstOrDefault();
        }

        /// <summary>
        /// A null pane is searched as a null implementation. The result is null when no pane layer
        /// matches.
        /// </summary>
        internal System.Windows.Controls.Panel GetPanel(SpreadsheetPane pane)
        {
            Infragistics.Controls.Grids.Core.SpreadsheetPane internalPane = pane != null ? pane.Implementation : null;
            return this.PaneInfos.Where(p => p.ViewObject == internalPane).Select(i => i.LayerContainer).FirstOrDefault();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Does nothing until both the select-all button and a pane manager exist.
        /// </summary>
        private void InitializeHeaderIntersection()
        {
            if (_headerIntersection != null && this.SheetPaneManager != null)
                _headerIntersection.AreAllRowsAndColumnsSelected = this.SheetPaneManager.HasSingleSelectionWithAllRowsAndColumns;
        }

        /// <summary>
        /// Losing mouse capture, for example to another window, ends the element drag through the
        /// base class.
        /// </summary>
        private void OnElementDragLostCapture(object sender, MouseEventArgs e)
        {
            this.CancelElementDrag();
        }

        /// <summary>
        /// The mouse position is taken relative to the panel before it is passed to the base drag
        /// handling.
        /// </summary>
        private void OnElementDragMouseMove(object sender, MouseEventArgs e)
        {
            OnElementDragMouseMove(e.GetPosition(_panel));
        }

        private void OnElementDragMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.OnElementDragMouseUp();
        }

        /// <summary>
        /// Runs once per subscription because it detaches itself first. The pending flag is checked
        /// again, because the pane manager may have changed or already processed the zoom.
        /// </summary>
        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            _panel.LayoutUpdated -= OnLayoutUpdated;

            if (this.SheetPaneManager != null && this.SheetPaneManager.HasPendingZoomToSelection)
                this.SheetPaneManager.ProcessPendingZoomToSelection();
        }


        /// <summary>
        /// Clears the caller's field through ref before removing the element, so the field is null
        /// as soon as the element leaves the panel. The resource provider is detached from the
        /// element first.
        /// </summary>
        private void RemoveElement<T>(ref T child) where T : FrameworkElement
        {
            T element = child;
            child = null;
            Infragistics.Controls.Primitives.ResourceProvider.SetResourceProvider(element, null);
            _panel.Children.Remove(element);
        }

        /// <summary>
        /// Skips elements that have not been created.
        /// </summary>
        private void SetResourceProvider(FrameworkElement element)
        {
            if (element != null)
                Infragistics.Controls.Primitives.ResourceProvider.SetResourceProvider(element, _resourceProvider);
        }
        #endregion

        #region Private variables

        /// <summary>
        /// Host panel for every element this manager creates.
        /// </summary>
        private SpreadsheetLayoutPanel _panel;
        private Canvas _automationPeerPaneCanvas;

        /// <summary>
        /// Not null only while an element drag is in progress.
        /// </summary>
        private Rectangle _dragCaptureElement;
        private SpreadsheetSelectAllButton _headerIntersection;
        private SpreadsheetPaneSplitter _rowSplitter;
        private SpreadsheetPaneSplitter _colSplitter;
        private SpreadsheetPaneSplitterIntersection _splitterIntersection;
        private Rectangle _rowSplitterPreview;
        private Rectangle _colSplitterPreview;

        private System.Windows.Controls.Grid _editorContainer;
        private SpreadsheetCellEditorBase _editor;
        /// <summary>
        /// Last rect the editor container was arranged at. A change triggers the automation focus
        /// event.
        /// </summary>
        private Rect _lastEditorArrangeRect;
        /// <summary>
        /// The queued focus-event callback, or null when none is pending.
        /// </summary>
        private System.Windows.Threading.DispatcherOperation _editorFocusChangeOperation;

        private Rectangle _inplaceEditorBackground;
        /// <summary>
        /// Shared with the background rectangle's Clip and updated in place on each arrange.
        /// </summary>
        private RectangleGeometry _inplaceEditorClip;

        /// <summary>
        /// Provider applied to new elements and pushed to existing ones by the ResourceProvider
        /// setter.
        /// </summary>
        private SpreadsheetResourceProvider _resourceProvider;
        private SpreadsheetTabItemAreaSplitter _tabItemAreaSplitter;
        private SpreadsheetTabItemArea _tabItemArea;

        private Rectangle _tabAreaBorder;
        private Rectangle _tabAreaBackground;
        private SpreadsheetInputMessageControl _inputMessageControl;

        #endregion
    }
}
