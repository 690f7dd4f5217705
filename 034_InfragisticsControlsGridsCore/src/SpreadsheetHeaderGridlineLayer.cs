/*
 * Draws thin gridlines at every boundary between row or column headers, plus a closing line along
 * the far edge of the band: the bottom for column headers and the right for row headers. Render
 * first assigns a resource to each boundary from the neighbouring header states. It then draws
 * each boundary line, doubling it where an item is hidden, and finishes with the closing line in
 * the normal resource. Like the background layer, it listens to the scroll region, calls
 * InvalidateRender for relevant changes, detaches on unload, and reuses that layer's clip helper.
 */
namespace Infragistics.Controls.Grids.Core
{
    #region Using Directives

    using System.Windows;
    using System.Collections.Specialized;
    using Infragistics.Controls.Primitives;
    using Infragistics.Documents.Excel;
    #endregion // Using Directives

    internal class SpreadsheetHeaderGridlineLayer : SpreadsheetRendererElementLayer<SpreadsheetScrollRegion>
    {
        #region Member Variables

        IPropertyChangeListener _listener;

        #endregion // Member Variables

        #region Constructor

        public SpreadsheetHeaderGridlineLayer(SpreadsheetScrollRegion pane, IRendererElementLayerView<SpreadsheetScrollRegion, ISpreadsheetGraphics> view)
            : base(pane, view, PredefinedSpreadsheetLayers.Gridlines)
        {
            _listener = new PropertyChangeListener<SpreadsheetHeaderGridlineLayer>(this, OnSubObjectPropertyChanged);
            SpreadsheetUtilities.AddListener(pane, _listener);
        }

        #endregion // Constructor

        #region Base class overrides

        #region AdjustRectForClip

        /// <summary>
        /// Same widening as the background layer, so both layers clip alike.
        /// </summary>
        internal override Rect AdjustRectForClip(Rect elementRect)
        {
            return SpreadsheetHeaderBackgroundLayer.AdjustRectForClipHelper(elementRect, this.ViewModel);
        }

        #endregion // AdjustRectForClip

        #region LayerType

        internal override RenderLayerType LayerType
        {
            get { return RenderLayerType.Borders; }
        }

        #endregion // LayerType

        #region OnUnloadedOverride

        protected override void OnUnloadedOverride()
        {
            base.OnUnloadedOverride();

            if (null != this.ViewModel)
                SpreadsheetUtilities.RemoveListener(this.ViewModel, _listener);
        }

        #endregion // OnUnloadedOverride

        #region Render

        internal override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect renderRect, Point elementDpiOffset)
        {
            SpreadsheetScrollRegion scrollRegion = this.ViewModel;

            // All entries are boundaries here, so one line is drawn per entry, one more than the
            // number of headers filled.
            double[] positions = scrollRegion.GetRelativeItemPositions(true, true);
            int count = positions.Length;
            bool rowHeader = scrollRegion.IsRowHeader;
            var resourceProvider = scrollRegion.ResourceProvider;
            var renderCache = scrollRegion.SheetPaneOwner.RenderCache;

            // PixelSizeX serves as the pen pixel size for both orientations.
            double pixelSize = scrollRegion.PixelSizeX;

            CellBorderPen thinGridLines = CellBorderPen.Thin;
            SpreadsheetResourceId normalId = rowHeader ? SpreadsheetResourceId.RowHeaderGridlines : SpreadsheetResourceId.ColumnHeaderGridlines;
            SpreadsheetResourceId selectedId = rowHeader ? SpreadsheetResourceId.RowHeaderSelectedGridlines : SpreadsheetResourceId.ColumnHeaderSelectedGridlines;
            SpreadsheetResourceId hasCellWithSelectedId = rowHeader ? SpreadsheetResourceId.RowHeaderSelectedCellsGridlines : SpreadsheetResourceId.ColumnHeaderSelectedCellsGridlines;
            SpreadsheetResourceId hotTrackId = rowHeader ? SpreadsheetResourceId.RowHeaderHotTrackGridlines : SpreadsheetResourceId.ColumnHeaderHotTrackGridlines;

            int? hotTrackedIndex = scrollRegion.HotTrackedIndex;

            // Half the thin pen's thickness, used to shift each line relative to its snapped
            // position.
            double borderOffset = SpreadsheetUtilities.GetPenThickness(CellBorderPen.Thin, scrollRegion.PixelSizeX) / 2;

            if (count > 0)
            {
                // Get all the gridlines' colors first.
                bool isColumnHeader = !scrollRegion.IsRowHeader;

                bool hasAnySelection = scrollRegion.HasAnyVisibleSelection();
                var itemPositions = scrollRegion.ActualItemPositions;
                var itemCount = itemPositions.Count;

                var offsetX = elementDpiOffset.X;
                var offsetY = elementDpiOffset.Y;
                // Two device pixels expressed in logical units; it sets the spacing of the doubled
                // line at a hidden item.
                var lineOffset = dpi.LogicalToDevicePixelFactor * 2;

                SpreadsheetResourceId[] gridlineIds = new SpreadsheetResourceId[count];
                SpreadsheetHeaderState prevState = SpreadsheetHeaderState.Normal;
                for (int i = 0; i < count - 1; i++)
                {
                    SpreadsheetHeaderState state = scrollRegion.GetHeaderState(itemPositions[i].Index);
                    // A boundary takes the higher of its own header's state and the previous
                    // header's, by enum order. For example, a Normal header after an IsSelected
                    // one still gets the selected line between them.
                    SpreadsheetHeaderState effectiveState = state < prevState ? prevState : state;

                    SpreadsheetResourceId id;
                    switch (effectiveState)
                    {
                        case SpreadsheetHeaderState.HasCellsWithSelection:
                            id = hasCellWithSelectedId;
                            break;
                        case SpreadsheetHeaderState.IsSelected:
                            id = selectedId;
                            break;
                        case SpreadsheetHeaderState.IsHotTrackedSelected:
                        case SpreadsheetHeaderState.IsHotTracked:
                            id = hotTrackId;
                            break;
                        default:
                            id = normalId;
                            break;
                    }

                    gridlineIds[i] = id;
                    // The raw state is stored rather than the effective one, so a raised state
                    // carries across only one boundary.
                    prevState = state;
                }

                // Simply repeat the second to last gridline for the last gridline.
                if (count > 0)
                {
                    // This needs count to be at least 2. With a single boundary the normal brush
                    // is used.
                    gridlineIds[count - 1] = count > 1 ? gridlineIds[count - 2] : normalId;
                }

                if (isColumnHeader)
                {
                    // Column headers get vertical lines at each boundary, running from the top of
                    // renderRect down to verticalLinesTop.
                    double vertLineX = borderOffset - offsetX;
                    double y = renderRect.Y + offsetY;
                    double verticalLinesTop = dpi.SnapUp(renderRect.Bottom - borderOffset) + offsetY;
                    for (int i = 0; i < count; i++)
                    {
                        double pos;
                        // When a hidden item sits before boundary i, or after the last visible
                        // item at the end boundary, two lines are drawn at the boundary plus and
                        // minus lineOffset instead of one.
                        if ((i < itemCount && scrollRegion.IsPreviousItemHidden(i, true))
                            || (i == itemCount && scrollRegion.IsNextItemHidden(i - 1, true)))
                        {
                            // For example, with a factor of 1 the lineOffset is 2, so a boundary
                            // at 50 draws at 48 and 52 before snapping and offsetting.
                            pos = dpi.SnapUp(renderRect.X + positions[i] - lineOffset) - vertLineX;
                            g.DrawLine(thinGridLines, gridlineIds[i], pixelSize, pos, y, pos, verticalLinesTop);

                            pos = dpi.SnapUp(renderRect.X + positions[i] + lineOffset) - vertLineX;
                        }
                        else
                        {
                            pos = dpi.SnapUp(renderRect.X + positions[i]) - vertLineX;
                        }

                        g.DrawLine(thinGridLines, gridlineIds[i], pixelSize, pos, y, pos, verticalLinesTop);
                    }

                    // The closing horizontal line always uses the normal resource and runs from
                    // the band's left edge to the last boundary, extended by borderOffset.
                    double horzLineY = dpi.SnapUp(renderRect.Bottom) - (borderOffset - offsetY);
                    g.DrawLine(thinGridLines, normalId, pixelSize, 
                               dpi.SnapUp(renderRect.X) - (borderOffset - offsetX), horzLineY,
                               dpi.SnapUp(renderRect.X + positions[count - 1]) - offsetX + borderOffset, horzLineY);
                }
                else
                {
                    // Row headers mirror the column case: horizontal lines at each boundary across
                    // to horzLineRight, then a closing vertical line at the right edge.
                    double horzLineY = borderOffset - offsetY;
                    double y = renderRect.X + offsetX;
                    double horzLineRight = dpi.SnapUp(renderRect.Right - borderOffset) + offsetX;
                    for (int i = 0; i < count; i++)
                    {
                        double pos;
                        if ((i < itemCount && scrollRegion.IsPreviousItemHidden(i, true))
                            || (i == itemCount && scrollRegion.IsNextItemHidden(i - 1, true)))
                        {
                            pos = dpi.SnapUp(renderRect.Y + positions[i] - lineOffset) - horzLineY;
                            g.DrawLine(thinGridLines, gridlineIds[i], pixelSize, y, pos, horzLineRight, pos);

                            pos = dpi.SnapUp(renderRect.Y + positions[i] + lineOffset) - horzLineY;
                        }
                        else
                        {
                            pos = dpi.SnapUp(renderRect.Y + positions[i]) - horzLineY;
                        }

                        g.DrawLine(thinGridLines, gridlineIds[i], pixelSize, y, pos, horzLineRight, pos);
                    }

                    double vertLineX = dpi.Snap(renderRect.Right) - (borderOffset - offsetX);
                    g.DrawLine(thinGridLines, normalId, pixelSize, vertLineX, dpi.SnapUp(renderRect.Y) - (borderOffset - offsetY), vertLineX, dpi.SnapUp(renderRect.Y + positions[count - 1]) - offsetY + borderOffset);
                }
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

        /// <summary>
        /// Redraw triggers are collection changes on the item positions or any range list, a
        /// scroll-info change named Offset, and resource version changes. Scroll-region changes to
        /// the neighbouring visible item indexes, hot tracking, item positions, selection mode or
        /// resource provider also count. An unnamed scroll-info change does not count here, unlike
        /// in the background layer.
        /// </summary>
        void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
		var dirty = false;

            if (extraInfo is NotifyCollectionChangedEventArgs)
            {
                if (sender == this.ViewModel.ActualItemPositions || sender is System.Collections.Generic.IList<Range<int>>)
                    dirty = true;
            }
            else if (sender is SpreadsheetScrollInfo)
            {
                if (property == "Offset")
                    dirty = true;
            }
            else if (sender is SpreadsheetScrollRegion)
            {
                if (property == "PreviousVisibleItemIndex" ||
                    property == "NextVisibleItemIndex" ||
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
        /// Static forwarder taking the layer first, matching the callback shape given to
        /// PropertyChangeListener.
        /// </summary>
        static void OnSubObjectPropertyChanged(SpreadsheetHeaderGridlineLayer panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }
        #endregion // Methods
    }
}
