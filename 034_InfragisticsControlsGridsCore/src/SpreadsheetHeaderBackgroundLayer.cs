/*
 * Paints the background fill of each visible row or column header in a scroll region, picking a
 * resource per header from its selection and hot-track state. The constructor registers a
 * property-change listener on the scroll region. OnSubObjectPropertyChanged filters those
 * notifications and calls InvalidateRender only for changes that can alter the fills. The listener
 * is detached when the layer is unloaded. AdjustRectForClipHelper is static so the gridline layer
 * can share the same clip widening.
 */
namespace Infragistics.Controls.Grids.Core
{
    #region Using Directives

    using System;
    using System.Windows;
    using System.Collections.Specialized;
    using Infragistics.Controls.Primitives;
    using Infragistics.Documents.Excel;
    #endregion // Using Directives

    internal class SpreadsheetHeaderBackgroundLayer : SpreadsheetRendererElementLayer<SpreadsheetScrollRegion>
    {
        #region Member Variables

        /// <summary>
        /// Registered on the scroll region in the constructor and removed in OnUnloadedOverride; it
        /// routes notifications to OnSubObjectPropertyChanged.
        /// </summary>
        IPropertyChangeListener _listener;

        #endregion // Member Variables

        #region Constructor

        public SpreadsheetHeaderBackgroundLayer(SpreadsheetScrollRegion rowOrColumn, IRendererElementLayerView<SpreadsheetScrollRegion, ISpreadsheetGraphics> view)
            : base(rowOrColumn, view, PredefinedSpreadsheetLayers.CellBackgrounds)
        {
            // Subscribes to the scroll region so fills are redrawn when scrolling, selection, hot
            // tracking or resources change.
            _listener = new PropertyChangeListener<SpreadsheetHeaderBackgroundLayer>(this, OnSubObjectPropertyChanged);
            SpreadsheetUtilities.AddListener(rowOrColumn, _listener);
        }

        #endregion // Constructor

        #region Base class overrides

        #region AdjustRectForClip

        /// <summary>
        /// Delegates to the shared static helper, which extends the rectangle one pixel size toward
        /// the leading edge along the header axis.
        /// </summary>
        internal override Rect AdjustRectForClip(Rect elementRect)
        {
            return AdjustRectForClipHelper(elementRect, this.ViewModel);
        }

        #endregion // AdjustRectForClip

        #region LayerType

        internal override RenderLayerType LayerType
        {
            get { return RenderLayerType.Background; }
        }

        #endregion // LayerType

        #region OnUnloadedOverride

        protected override void OnUnloadedOverride()
        {
            base.OnUnloadedOverride();

            // ViewModel can be null by unload time, so the listener is detached only when there is
            // a region to detach it from.
            if (null != this.ViewModel)
            SpreadsheetUtilities.RemoveListener(this.ViewModel, _listener);
        }

        #endregion // OnUnloadedOverride

        #region Render

        internal override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect rect, Point elementDpiOffset)
        {
            SpreadsheetScrollRegion scrollRegion = this.ViewModel;

            // Entries are boundaries between headers, and header i spans positions[i] to
            // positions[i + 1], so five positions give count = 4 fills.
            double[] positions = scrollRegion.GetRelativeItemPositions(true, true);
            int count = positions.Length - 1;
            double zoomLevel = scrollRegion.ZoomLevel;
            var resourceProvider = scrollRegion.ResourceProvider;
            SpreadsheetResourceId normal;
            SpreadsheetResourceId hasCellsWithSelection;
            SpreadsheetResourceId selected;
            SpreadsheetResourceId hotTrackSelected;

            if (scrollRegion.IsRowHeader)
            {
                normal                  = SpreadsheetResourceId.RowHeaderBackground;
                hasCellsWithSelection   = SpreadsheetResourceId.RowHeaderWithSelectedCellsBackground;
                selected                = SpreadsheetResourceId.RowHeaderSelectedBackground;
                hotTrackSelected        = SpreadsheetResourceId.RowHeaderHotTrackBackground;
            }
            else
            {
                normal                  = SpreadsheetResourceId.ColumnHeaderBackground;
                hasCellsWithSelection   = SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBackground;
                selected                = SpreadsheetResourceId.ColumnHeaderSelectedBackground;
                hotTrackSelected        = SpreadsheetResourceId.ColumnHeaderHotTrackBackground;
            }

            // snap is the converter's LogicalToDevicePixelFactor; half of it is taken off the far
            // edges before they are snapped up.
            double snap = dpi.LogicalToDevicePixelFactor;
            double offsetX = -elementDpiOffset.X;
            double offsetY = -elementDpiOffset.Y;
            bool rowHeader = scrollRegion.IsRowHeader;
            double x = rect.Left;
            double y = rect.Top;
            double right = rect.Right - snap * 0.5;
            double bottom = rect.Bottom - snap * 0.5;

            bool hasAnySelection = scrollRegion.HasAnyVisibleSelection();
            var itemPositions = scrollRegion.ActualItemPositions;
            int? hotTracked = scrollRegion.HotTrackedIndex;

            // All four edges start from the whole rect. The loop replaces only the edges along the
            // header axis, so every fill spans the full rect across the band.
            x = (dpi.SnapUp(x) - offsetX);
            right = (dpi.SnapUp(right) - offsetX);
            y = (dpi.SnapUp(y) - offsetY);
            bottom = (dpi.SnapUp(bottom) - offsetY);

            for (int i = 0; i < count; i++)
            {
                double position = positions[i];
                // One snap unit is left free before the next boundary; for example, boundaries 0
                // and 20 with snap 1 fill from 0 to 19 before snapping.
                double nextPosition = positions[i + 1] - snap;

                if (rowHeader)
                {
                    // Positions are relative, so the rect origin on the header axis is added
                    // before snapping and removing the element's DPI offset.
                    position += rect.Y;
                    nextPosition += rect.Y;

                    y = (dpi.SnapUp(position) - offsetY);
                    bottom = (dpi.SnapUp(nextPosition) - offsetY);
                }
                else
                {
                    position += rect.X;
                    nextPosition += rect.X;

                    x = (dpi.SnapUp(position) - offsetX);
                    right = (dpi.SnapUp(nextPosition) - offsetX);
                }

                SpreadsheetResourceId backgroundId = normal;
                // Header state is queried only when a selection or hot-tracked index exists;
                // otherwise every header keeps the normal fill.
                if (hasAnySelection || hotTracked.HasValue)
                {
                    // itemPositions runs in step with positions, so fill i uses the worksheet
                    // index of the i-th visible item. Normal and any unlisted state keep the
                    // normal fill, while plain hot tracking and hot-tracked-selected share one
                    // resource.
                    switch (scrollRegion.GetHeaderState(itemPositions[i].Index))
                    {
                        case SpreadsheetHeaderState.HasCellsWithSelection:
                            backgroundId = hasCellsWithSelection;
                            break;
                        case SpreadsheetHeaderState.IsSelected:
                            backgroundId = selected;
                            break;
                        case SpreadsheetHeaderState.IsHotTracked:
                        case SpreadsheetHeaderState.IsHotTrackedSelected:
                            backgroundId = hotTrackSelected;
                            break;
                    }
                }

                // Clamped at zero so a collapsed header, or one thinner than a snap unit, yields
                // an empty fill rather than a negative size.
                double width = Math.Max(right - x, 0);
                double height = Math.Max(bottom - y, 0);

                g.FillRectangle(backgroundId, x, y, width, height);
            }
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

            #region Static Methods

        /// <summary>
        /// Moves the leading edge back by one pixel size along the header axis, leftward for column
        /// headers and upward for row headers, while keeping the far edge fixed. For example, X 10
        /// and width 50 with PixelSizeX 1 become X 9 and width 51.
        /// </summary>
        internal static Rect AdjustRectForClipHelper(Rect elementRect, SpreadsheetScrollRegion scrollRegion)
        {
            if (scrollRegion.IsRowHeader == false)
            {
                double pixelSizeLeft = scrollRegion.PixelSizeX;
                elementRect.X -= pixelSizeLeft;
                elementRect.Width += pixelSizeLeft;
            }
            else
            {
                double pixelSizeUp = scrollRegion.PixelSizeY;
                elementRect.Y -= pixelSizeUp;
                elementRect.Height += pixelSizeUp;
            }

            return elementRect;
        }

            #endregion // Static Methods

        /// <summary>
        /// Marks the fills dirty for several kinds of change: scroll-info Offset or unnamed
        /// changes; collection changes on the item positions or on any range list; scroll-region
        /// changes to selection, hot tracking, item positions, selection mode or resource provider;
        /// and resource version changes. Anything else is ignored.
        /// </summary>
        void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
		var dirty = false;

            if (sender is SpreadsheetScrollInfo &&
                (string.IsNullOrEmpty(property) || property == "Offset"))
            {
                dirty = true;
            }
            else if (extraInfo is NotifyCollectionChangedEventArgs)
            {
                if (sender == this.ViewModel.ActualItemPositions || sender is System.Collections.Generic.IList<Range<int>>)
                    dirty = true;
            }
            else if (sender is SpreadsheetScrollRegion)
            {
                if (property == "ActiveSelection" ||
                    property == "HotTrackedIndex" ||
                    property == "ActualItemPositions" ||
                    property == "SelectionMode" ||
                    property == "ResourceProvider")
                    dirty = true;
            }
            else if (sender is ISpreadsheetResourceProvider)
            {
                if (property == "ResourceVersion")
                    dirty = true;
            }

            if (dirty)
                this.InvalidateRender();
        }

        /// <summary>
        /// Static forwarder that takes the layer as its first argument, matching the callback shape
        /// handed to PropertyChangeListener.
        /// </summary>
        static void OnSubObjectPropertyChanged(SpreadsheetHeaderBackgroundLayer panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }
        #endregion // Methods
    }
}
