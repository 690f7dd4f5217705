/*
 * Lays out one visual per visible row or column header, centering it in its slot and clipping it
 * when it does not fit, and reports how thick the header band should be. MeasureOverride rebuilds
 * a dictionary of HeaderInfo objects, keyed by worksheet index, to match the scroll region's
 * ActualItemPositions. It recycles visuals from headers that scrolled away and measures a sample
 * header to size the band. ArrangeOverride then places each header and reinitializes one only when
 * its state changed. Derived classes supply the visual type, header initialization, clipping,
 * offsets and invalidation, while OnSubObjectPropertyChanged decides whether a change needs a new
 * layout or only a redraw.
 */
namespace Infragistics.Controls.Grids.Core
{
    #region Using Directives

    using System;
    using System.Windows;
    using System.Collections.Generic;
    using Infragistics.Controls.Primitives;
    using Infragistics.Documents.Excel;
    using System.Collections.Specialized;
    using System.Windows.Media;
    using System.Linq;

    #endregion // Using Directives

    internal abstract class SpreadsheetHeaderContentLayerBase<TVisual> : SpreadsheetRendererElementLayer<SpreadsheetScrollRegion> where TVisual : class
    {
        #region Member Variables

        private IPropertyChangeListener _listener;
        /// <summary>
        /// Live headers keyed by worksheet item index. MeasureOverride rebuilds this so it holds
        /// exactly the indexes in ActualItemPositions, which ArrangeOverride relies on when it
        /// looks each one up.
        /// </summary>
        private Dictionary<int, HeaderInfo> _headers;
        /// <summary>
        /// Last preferred extent pushed to the scroll region; it starts at 0, so a first measured
        /// extent of 0 is never published.
        /// </summary>
        private double _previousDesiredExtent;
        /// <summary>
        /// Sample header measured at index 100 to size the band; resetting it to null forces a
        /// fresh measure.
        /// </summary>
        private HeaderInfo _measureHeaderInfo;
        /// <summary>
        /// When true, the base class measure and arrange also run.
        /// </summary>
        private readonly bool _needsRenderer;

        #endregion // Member Variables

        #region Constructor

        internal SpreadsheetHeaderContentLayerBase(SpreadsheetScrollRegion rowOrColumn, IRendererElementLayerView<SpreadsheetScrollRegion, ISpreadsheetGraphics> view, bool needsRenderer = false)
            : base(rowOrColumn, view, PredefinedSpreadsheetLayers.CellValues)
        {
            _needsRenderer = needsRenderer;
            _headers = new Dictionary<int, HeaderInfo>();
            _listener = new PropertyChangeListener<SpreadsheetHeaderContentLayerBase<TVisual>>(this, OnSubObjectPropertyChanged);
            SpreadsheetUtilities.AddListener(rowOrColumn, _listener);
        }

        #endregion // Constructor

        #region Base class overrides

        #region ArrangeOverride

        protected internal override Rect ArrangeOverride(Size finalSize)
        {
            if (_needsRenderer)
            {
                base.ArrangeOverride(finalSize);
            }

		var bounds = new Rect(0, 0, finalSize.Width, finalSize.Height);

            SpreadsheetScrollRegion scrollRegion = this.ViewModel;
            double zoomLevel = scrollRegion.ZoomLevel;
            bool isRowHeader = scrollRegion.IsRowHeader;

            double x = 0;
            double y = 0;
            // Element size divided by zoom gives unzoomed units, matching the HeaderInfo sizes,
            // which measure multiplies by zoom.
            double width = finalSize.Width / zoomLevel;
            double height = finalSize.Height / zoomLevel;

            // Entries i and i + 1 bound the i-th visible item, so countMinsOne headers are
            // arranged.
            double[] positions = scrollRegion.GetRelativeItemPositions(false, true);
            int countMinsOne = positions.Length - 1;
            var itemPositions = scrollRegion.ActualItemPositions;
            bool hasAnySelection = scrollRegion.HasAnyVisibleSelection();
            var resourceProvider = scrollRegion.ResourceProvider;

            double allHeaderWidth = Math.Max(width - x, 0);    // these are mutable
            // The slot height is one unit less than the gap between boundaries. For example, a row
            // spanning 20 to 40 gets allHeaderHeight 19; column slots use the full gap width.
            double allHeaderHeight = Math.Max(height - y - 1, 0);

            for (int i = 0; i < countMinsOne; ++i)
            {
                double position     = positions[ i      ];
                double nextPosition = positions[ i + 1  ];

			var iPos = itemPositions[i];
                // The indexer throws KeyNotFoundException for a missing index, so MeasureOverride
                // must have rebuilt _headers for the current positions before arrange runs.
                HeaderInfo headerInfo = _headers[iPos.Index];

                if (isRowHeader)
                {
                    y = position;
                    height = nextPosition;

                    allHeaderHeight = Math.Max(height - y - 1, 0);
                }
                else
                {
                    x = position;

                    allHeaderWidth = Math.Max(nextPosition - x, 0);
                }

                var headerState = scrollRegion.GetHeaderState(iPos.Index);

                // If the header for this index has been invalidated, check if its state has changed and then initialize the header
                // only if it has
                if (headerInfo.IsVerified)
                {
                    // An already-arranged header keeps its content until its state differs; then
                    // it is reinitialized with fresh text. A header left unverified by
                    // MeasureOverride was just initialized, so only its state is recorded.
                    if (headerInfo.State != headerState)
                    {
                        headerInfo.IsVerified = false;
                        headerInfo.State = headerState;
                        this.InitializeHeaderInfo(scrollRegion, headerInfo, iPos.Index, scrollRegion.GetHeaderText(iPos.Index));
                    }
                }
                else
                {
                    headerInfo.State = headerState;
                }

                // When the content overflows its slot, the clip has the overlap size and is
                // centered on the content. For example, content 60 wide in a 40-wide slot clips
                // from x 10 with width 40.
                if (headerInfo.Width > allHeaderWidth ||
                    headerInfo.Height > allHeaderHeight)
                {
                    double clipWidth = Math.Min(allHeaderWidth, headerInfo.Width);
                    double clipHeight = Math.Min(allHeaderHeight, headerInfo.Height);
                    headerInfo.InitializeClip(headerInfo.Width / 2 - clipWidth / 2, headerInfo.Height / 2 - clipHeight / 2, clipWidth, clipHeight);
                }
                else
                {
                    headerInfo.RemoveClip();
                }

                // Centers the content in its slot: with slot x 100, width 40 and content 60, the
                // offset is 100 + 20 - 30 = 90, so the clip starting at 10 lands on the slot at
                // 100.
                headerInfo.SetOffset(x + (allHeaderWidth / 2) - (headerInfo.Width / 2),
                                     y + (allHeaderHeight / 2) - (headerInfo.Height / 2));

                // Verified lets later arranges skip reinitialization unless the state changes.
                headerInfo.IsVerified = true;
            }

            return bounds;
        }

        #endregion // ArrangeOverride

        #region MeasureOverride

        protected internal override Size MeasureOverride(Size availableSize)
        {
            if (_needsRenderer)
            {
                base.MeasureOverride(availableSize);
            }

            SpreadsheetScrollRegion scrollRegion = this.ViewModel;
            Size desiredSize = new Size();

            var isRowHeader = scrollRegion.IsRowHeader;
            var zl = scrollRegion.ZoomLevel;

            if (scrollRegion == null || scrollRegion.ActualItemPositions.Count == 0)
            {
                // If there are no headers, make sure to remove all the visuals.
                this.RemoveAllVisuals();
                _headers.Clear();
            }
            else
            {
                // Copy first so headers still visible can move back into the cleared dictionary,
                // while the leftovers stay behind for recycling.
                var originalHeaders = new Dictionary<int, HeaderInfo>(_headers);
                _headers.Clear();

                // Re-add headers to the dictionary based on the visible headers first.
                foreach (WorksheetItemPosition itemPosition in scrollRegion.ActualItemPositions)
                {
                    HeaderInfo headerInfo;
                    if (originalHeaders.TryGetValue(itemPosition.Index, out headerInfo))
                    {
                        _headers.Add(itemPosition.Index, headerInfo);
                        originalHeaders.Remove(itemPosition.Index);
                    }
                }

                // Get all the visible elements that were left in the original header dictionary, and add
                // their visuals to a cache.
                var visuals = originalHeaders.Values.Select(h => h.Visual).ToList();
                originalHeaders.Clear();
                // This is the last index in the recycle list. Visuals are taken from the end so
                // RemoveAt does not shift the list, and -1 means the list is empty.
                var cachedVisualCount = visuals.Count - 1;

                // Create new headers for the leftover header visible elements, taking into account cached visuals.
                foreach (WorksheetItemPosition itemPosition in scrollRegion.ActualItemPositions)
                {
                    HeaderInfo headerInfo;
                    // A header is initialized when its index is new or when the sample header was
                    // reset, so a reset refreshes every visible header.
                    if (!_headers.TryGetValue(itemPosition.Index, out headerInfo) ||
                        _measureHeaderInfo == null)
                    {
                        // headerInfo is null only when the index was missing; an existing header
                        // is reinitialized in place and keeps its own visual.
                        if (headerInfo == null)
                        {
                            _headers[itemPosition.Index] = headerInfo = this.CreateHeaderInfo();
                            if (cachedVisualCount >= 0)
                            {
                                headerInfo.Visual = visuals[cachedVisualCount];
                                visuals.RemoveAt(cachedVisualCount--);
                            }
                            else
                            {
                                headerInfo.Visual = this.CreateVisual();
                            }
                        }

                        int index = itemPosition.Index;
                        // Unverified makes the next ArrangeOverride take the current state as-is
                        // instead of comparing it with a stale one.
                        headerInfo.IsVerified = false;
                        this.InitializeHeaderInfo(scrollRegion, headerInfo, index, scrollRegion.GetHeaderText(index));
                    }

                    // Only the cross-axis size matters: the widest row header sets the band width
                    // and the tallest column header sets its height, both scaled by zoom. For
                    // example, content 24 wide at zoom 1.5 needs 36.
                    if (isRowHeader)
                    {
                        var w = headerInfo.Width * zl;
                        if (w > desiredSize.Width)
                        {
                            desiredSize.Width = w;
                        }
                    }
                    else if (!isRowHeader)
                    {
                        var h = headerInfo.Height * zl;
                        if (h > desiredSize.Height)
                        {
                            desiredSize.Height = h;
                        }
                    }
                }

                // For whatever visuals are still remaining from the cache, remove them from the panel.
                for (int i = 0, count = visuals.Count; i < count; ++i)
                {
                    this.RemoveVisual(visuals[i]);
                }
            }

            // Take into account any headers we may need to measure first.
            if (_measureHeaderInfo == null)
            {
                // Index 100 and its text are measured too, so the band is at least as thick as
                // that header even when only smaller headers are visible.
                _measureHeaderInfo = this.CreateHeaderInfo();
                this.InitializeHeaderInfo(scrollRegion, _measureHeaderInfo, 100, scrollRegion.GetHeaderText(100));
            }

            if (isRowHeader)
            {
                var wm = _measureHeaderInfo.Width * zl;
                if (wm > desiredSize.Width)
                {
                    desiredSize.Width = wm;
                }
            }
            else if (!isRowHeader)
            {
                var hm = _measureHeaderInfo.Height * zl;
                if (hm > desiredSize.Height)
                {
                    desiredSize.Height = hm;
                }
            }

            if (isRowHeader)
            {
                // Adds three pixel sizes of padding here and one more below. For example, a
                // 36-unit row band with PixelSizeX 1 ends at 40.
                desiredSize.Width += 3 * scrollRegion.PixelSizeX;
            }
            else
            {
                desiredSize.Height += 3 * scrollRegion.PixelSizeY;
            }

            if (isRowHeader)
            {
                // For row headers, add additional space so there's room for selection artifacts.
                desiredSize.Width += scrollRegion.PixelSizeX;
            }
            else
            {
                // For column headers, add additional space so there's room for selection artifacts.
                desiredSize.Height += scrollRegion.PixelSizeY;
            }

            // Band thickness is the width for row headers and the height for column headers.
            double prefferedHeaderExtent = isRowHeader ? desiredSize.Width : desiredSize.Height;

            // Only a changed extent is pushed, so spreadsheet layout is not invalidated on every
            // measure.
            if (prefferedHeaderExtent != _previousDesiredExtent)
            {
                _previousDesiredExtent = prefferedHeaderExtent;
                if (scrollRegion != null)
                {
                    scrollRegion.PreferredHeaderExtent = prefferedHeaderExtent;
                }

                this.InvalidateSpreadsheetAreaLayout();
            }

            return desiredSize;
        }

        #endregion // MeasureOverride

        #region OnUnloadedOverride

        protected override void OnUnloadedOverride()
        {
            base.OnUnloadedOverride();

            if (null != this.ViewModel)
                SpreadsheetUtilities.RemoveListener(this.ViewModel, _listener);
        }

        #endregion // OnUnloadedOverride

        #region LayerType

        internal override RenderLayerType LayerType
        {
            get { return RenderLayerType.Foreground; }
        }

        #endregion // LayerType

        #region Render

        /// <summary>
        /// Nothing is painted here; header content lives in the TVisual held by each HeaderInfo.
        /// </summary>
        internal override void Render(ISpreadsheetGraphics g, Infragistics.PixelConverter dpi, Rect renderRect, Point elementDpiOffset)
        {
            // noop
        }

        #endregion // Render

        #region RenderCache

        internal override SpreadsheetRenderCache RenderCache
        {
            get { return this.ViewModel.SheetPaneOwner.RenderCache; }
        }

        #endregion // RenderCache

        #endregion // Base class overrides

        #region Methods

        #region Protected Methods

        /// <summary>
        /// Live headers only; the sample measure header is not included.
        /// </summary>
        protected IEnumerable<HeaderInfo> Headers { get { return _headers.Values; } }

        protected abstract HeaderInfo CreateHeaderInfo();

        protected abstract TVisual CreateVisual();

        /// <summary>
        /// Called for new or reset headers during measure and on state changes during arrange; both
        /// callers read Width and Height right after it returns.
        /// </summary>
        protected abstract void InitializeHeaderInfo(SpreadsheetScrollRegion scrollRegion, HeaderInfo header, int headerIndex, string headerText);

        protected abstract void InvalidateHeaderRender();

        protected abstract void InvalidateHeaderLayout();

        protected abstract void InvalidateSpreadsheetAreaLayout();

        /// <summary>
        /// Called when no items are visible; _headers is cleared right after.
        /// </summary>
        protected abstract void RemoveAllVisuals();

        protected abstract void RemoveVisual(TVisual visual);

        #endregion // Protected Methods

        #region Private Methods

        #region Static Methods

        /// <summary>
        /// Maps a header state to the row or column foreground resource, and Normal or any unlisted
        /// state keeps the default. Unlike the background fill, plain hot tracking and
        /// hot-tracked-selected get distinct resources here.
        /// </summary>
        protected static SpreadsheetResourceId GetForegroundId(bool isRowHeader, SpreadsheetHeaderState state)
        {
            SpreadsheetResourceId foregroundId = (isRowHeader ? SpreadsheetResourceId.RowHeaderForeground : SpreadsheetResourceId.ColumnHeaderForeground);
            switch (state)
            {
                case SpreadsheetHeaderState.IsSelected:
                    foregroundId = (isRowHeader ? SpreadsheetResourceId.RowHeaderSelectedForeground : SpreadsheetResourceId.ColumnHeaderSelectedForeground);
                    break;
                case SpreadsheetHeaderState.IsHotTrackedSelected:
                    foregroundId = (isRowHeader ? SpreadsheetResourceId.RowHeaderHotTrackSelectedForeground : SpreadsheetResourceId.ColumnHeaderHotTrackSelectedForeground);
                    break;
                case SpreadsheetHeaderState.HasCellsWithSelection:
                    foregroundId = (isRowHeader ? SpreadsheetResourceId.RowHeaderWithSelectedCellsForeground : SpreadsheetResourceId.ColumnHeaderWithSelectedCellsForeground);
                    break;
                case SpreadsheetHeaderState.IsHotTracked:
                    foregroundId = (isRowHeader ? SpreadsheetResourceId.RowHeaderHotTrackForeground : SpreadsheetResourceId.ColumnHeaderHotTrackForeground);
                    break;
            }

            return foregroundId;
        }

        #endregion // Static Methods

        /// <summary>
        /// A collection change on ActualItemPositions changes which headers exist, so it needs
        /// layout and render; other range-list changes only need a redraw.
        /// </summary>
        private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            bool invalidateLayout = false;
            bool invalidateRender = false;

            if (extraInfo is NotifyCollectionChangedEventArgs)
            {
                if (sender == this.ViewModel.ActualItemPositions)
                {
                    invalidateRender = invalidateLayout = true;
                }
                else if (sender is System.Collections.Generic.IList<Range<int>>)
                {
                    invalidateRender = true;
                }
            }
            else if (sender is SpreadsheetScrollRegion)
            {
                switch (property)
                {
                    // Zoom scales the band extent, so spreadsheet layout is invalidated at once;
                    // the sample header is dropped only when the render cache asks for a
                    // re-measure.
                    case "ZoomLevel":
                        invalidateRender = invalidateLayout = true;
                        this.InvalidateSpreadsheetAreaLayout();

                        if (this.ViewModel.SheetPaneOwner.RenderCache.ShouldRemeasureAfterZoomLevelChanged)
                        {
                            _measureHeaderInfo = null;
                        }

                        break;
                    // These changes can alter content size, so the sample is dropped, which also
                    // makes the next measure reinitialize every visible header.
                    case "HeaderFont":
                    case "GetHeaderText":
                    case "ResourceProvider":
                        _measureHeaderInfo = null;
                        invalidateRender = invalidateLayout = true;
                        break;
                    case "ActualItemPositions":
                        invalidateRender = invalidateLayout = true;
                        break;
                    case "HotTrackedIndex":
                    case "SelectionMode":
                        invalidateRender = true;
                        break;
                    default:
                        break;
                }
            }
            else if (sender is ISpreadsheetResourceProvider)
            {
                if (property == "ResourceVersion")
                {
                    _measureHeaderInfo = null;
                    invalidateRender = invalidateLayout = true;
                }
            }
            else if (sender is SpreadsheetScrollInfo)
            {
                if (string.IsNullOrEmpty(property) || property == "Offset")
                    invalidateRender = true;
            }

            if (invalidateLayout)
            {
                this.InvalidateHeaderLayout();
            }

            if (invalidateRender)
            {
                this.InvalidateHeaderRender();
            }
        }

        /// <summary>
        /// Static forwarder taking the layer first, matching the callback shape given to
        /// PropertyChangeListener.
        /// </summary>
        static void OnSubObjectPropertyChanged(SpreadsheetHeaderContentLayerBase<TVisual> panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }
        #endregion // Private Methods

        #endregion // Methods

        /// <summary>
        /// Per-header record. Width and Height hold the unzoomed content size read after
        /// InitializeHeaderInfo, and State is the last state seen. IsVerified becomes true once
        /// arrange has placed the header, and MeasureOverride moves Visual between indexes when
        /// recycling.
        /// </summary>
        internal abstract class HeaderInfo
        {
            #region Member Variables

            internal double Width;
            internal double Height;
            internal bool IsVerified;

            internal SpreadsheetHeaderState State;
            internal TVisual Visual;

            #endregion // Member Variables

            #region Constructor

            protected HeaderInfo() { }

            #endregion // Constructor

            #region Methods

            internal abstract void RemoveClip();
            internal abstract void InitializeClip(double x, double y, double width, double height);
            internal abstract void SetOffset(double x, double y);

            #endregion // Methods
        }
    }
}
