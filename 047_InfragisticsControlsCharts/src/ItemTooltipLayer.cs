/*
 * Shows, at the current pointer position, one tooltip per plotted series, or one for TargetSeries
 * alone, with a pointer back to the series value. PrepareFrame clears the frame's parallel lists
 * and calls PrepareSeries once per series; PrepareSeries fills a pooled container through the
 * view, measures it, and appends one entry to every list. When all series are shown, AntiCollide
 * then shifts the placed Y coordinates so tooltips stop overlapping. RenderFrame walks the lists
 * by index and moves or hides each container. Changing TargetSeries, UseInterpolation or
 * ToolTipStyle re-renders the layer.
 */
namespace Infragistics.Controls.Charts {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Infragistics.Controls.Charts.Util;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Represents an annotation layer that renders tooltips for one or all series 
    /// aligned with the mouse or user's stylus.
    /// </summary>
    public class ItemToolTipLayer : AnnotationLayer {
        /// <summary>
        /// Identifies the TargetSeries dependency property.
        /// </summary>
        public static readonly DependencyProperty TargetSeriesProperty = DependencyProperty.Register(TargetSeriesPropertyName, typeof(Series), typeof(ItemToolTipLayer),
            new PropertyMetadata(null, (sender, e) => (sender as ItemToolTipLayer).RaisePropertyChanged(TargetSeriesPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Identifies the UseInterpolation dependency property.
        /// </summary>
        public static readonly DependencyProperty UseInterpolationProperty = DependencyProperty.Register(UseInterpolationPropertyName, typeof(bool), typeof(ItemToolTipLayer),
            new PropertyMetadata(false, (sender, e) => (sender as ItemToolTipLayer).RaisePropertyChanged(UseInterpolationPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Identifies the ToolTipStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolTipStyleProperty = DependencyProperty.Register(ToolTipStylePropertyName, typeof(Style), typeof(ItemToolTipLayer),
                                    new PropertyMetadata(null, (sender, e) => (sender as ItemToolTipLayer).RaisePropertyChanged(ToolTipStylePropertyName, e.OldValue, e.NewValue)));


        /// <summary>
        /// These names are used both to register the properties and as the case labels in
        /// PropertyUpdatedOverride, so they must stay identical.
        /// </summary>
        internal const string TargetSeriesPropertyName = "TargetSeries";
        internal const string UseInterpolationPropertyName = "UseInterpolation";
        internal const string ToolTipStylePropertyName = "ToolTipStyle";


        #region Constructor
		/// <summary>
        /// Creates an instance of the ItemToolTipLayer class.
        /// </summary>
        public ItemToolTipLayer() {
			ItemTooltipLayerFrame previousFrame = new ItemTooltipLayerFrame();
			ItemTooltipLayerFrame currentFrame = new ItemTooltipLayerFrame();
			ItemTooltipLayerFrame transitionFrame = new ItemTooltipLayerFrame();
            double d = this.TransitionDuration.TotalSeconds;
			PreviousFrame = previousFrame;
			CurrentFrame = currentFrame;
			TransitionFrame = transitionFrame;

            this.DefaultStyleKey = typeof(ItemToolTipLayer);
        } 
        #endregion Constructor
        

        #region Methods

        #region Protected

        #region AnnotationLayer overrides

        protected override SeriesView CreateView() {
            return new ItemToolTipLayerView(this);
        }

        protected internal override void OnViewCreated(SeriesView view) {
            base.OnViewCreated(view);
            // PrepareFrame and PrepareSeries use this cached view's container pool, so they depend
            // on this override having run.
            this.ItemTooltipView = (ItemToolTipLayerView)view;
        }

        protected ItemToolTipLayerView ItemTooltipView { get; set; }
        #endregion AnnotationLayer overrides

        #endregion Protected

        #endregion Methods


        #region Properties

        #region Public
		#region AnnotationLayer overrides
        


        /// <summary>
        /// Always returns true to disable the default tooltip behavior of inspecting 
        /// hit UIElements for a tooltip
        /// </summary>
        public override bool IsDefaultTooltipBehaviorDisabled {
            get {
                return true;
            }
        }

        #endregion AnnotationLayer overrides
        /// <summary>
        /// Returns or sets the series to bind the tooltip to
        /// </summary>
        public Series TargetSeries {
            get {
                return (Series)GetValue(TargetSeriesProperty);
            }
            set {
                SetValue(TargetSeriesProperty, value);
            }
        }

        /// <summary>
        /// Returns or sets whether we should use interpolation when determining the 
        /// position of the tooltip
        /// </summary>
        public bool UseInterpolation {
            get {
                return (bool)GetValue(UseInterpolationProperty);
            }
            set {
                SetValue(UseInterpolationProperty, value);
            }
        }




        
        /// <summary> 
        /// Gets/sets a Style property for the ItemTooltipLayer. 
        /// </summary>
        [System.Runtime.CompilerServices.SuppressWidgetMember]
        public Style ToolTipStyle {
            get {
                return (Style)GetValue(ToolTipStyleProperty);
            }
            set {
                SetValue(ToolTipStyleProperty, value);
            }
        }
        #endregion

        #endregion

        #region Overrides

        #region Protected
        #region AnnotationLayer Overrides

        /// <summary>
        /// Each of the three layer properties forces a fresh layout, with animation requested.
        /// </summary>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue) {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
            switch (propertyName) {
                case TargetSeriesPropertyName:
                case UseInterpolationPropertyName:
                case ToolTipStylePropertyName:
                    this.RenderSeries(true);
                    break;
            }
        }

        
        /// <summary>
        /// Called when a series that this annotation layer depends on is rendered.
        /// </summary>
        protected override void OnDependentSeriesRender(Series series, bool animate) {
            // A null TargetSeries means every series drives this layer; otherwise only renders of
            // the target series count. The layer re-renders only while ContentInfo is not dirty.
            if (this.TargetSeries == null || this.TargetSeries == series) {
                if (!this.ContentInfo.IsDirty) {
                    base.RenderSeries(animate);
                }
            }
        }

        /// <summary>
        /// All ten lists are cleared together, and PrepareSeries appends exactly one entry to each,
        /// so index i refers to the same tooltip in every list.
        /// </summary>
        protected override void PrepareFrame(Frame frame, SeriesView view) {
            base.PrepareFrame(frame, view);

            ItemTooltipLayerFrame f = (ItemTooltipLayerFrame)frame;


            Pool<object> containerPool = this.ItemTooltipView.ContainerPool;
            bool useInterpolation = this.UseInterpolation;

            f.TooltipYCoords.Clear();
            f.TooltipContainers.Clear();
            f.TooltipXCoords.Clear();
            f.ActualTooltipYCoords.Clear();
            f.ActualTooltipXCoords.Clear();
            f.TooltipObjects.Clear();
            f.TooltipDataContexts.Clear();
            f.TooltipWidths.Clear();
            f.TooltipHeights.Clear();
            f.LeaderBrushes.Clear();

            // With no pointer position, setting the pool count to zero leaves no container in use,
            // and the frame stays empty.
            if (double.IsNaN(this.CurrentPosition.X) || double.IsNaN(this.CurrentPosition.Y)) {
                containerPool.Count = 0;
                return;
            }

            // Counts the tooltips prepared so far; it is also the pool index for the next
            // container.
            int i = 0;


            // A target series yields one tooltip, so the anti-collision pass is skipped.
            if (this.TargetSeries != null) {
                PrepareSeries(this.TargetSeries, f, useInterpolation, 0);
                i++;
            }
            else {
                foreach (Series s in this.SeriesViewer.Series) {
                    // The layer itself and any other annotation layer never get a tooltip.
                    if (!object.ReferenceEquals(s, this) && !s.IsAnnotationLayer) {
                        PrepareSeries(s, f, useInterpolation, i);
                        i++;
                    }
                }

                this.AntiCollide(f);
            }



            // Matches the number of containers in use to the tooltips prepared this frame.
            containerPool.Count = i;


        }

        #region Anti-Collisions Logic
        /// <summary>
        /// Works on copies of the placed positions with Index recording each one's list slot. If
        /// any pair overlaps, the copies are sorted by Y and pushed downward, the last one is
        /// pulled back inside the viewport bottom, and then an upward pass runs. Only Y changes in
        /// the result. Example: three 20 px tall tooltips at Y 10, 15, 18 in a 50 px viewport: down
        /// gives 10, 31, 52; the clamp moves 52 to 30; up gives 30, 9, −12.
        /// </summary>
        private void AntiCollide(ItemTooltipLayerFrame f) {
            // need to do an anti-collision adjustment 
            List<ItemTooltipCollisionInfo> items = new List<ItemTooltipCollisionInfo>();

            for (int j = 0;j < f.ActualTooltipXCoords.Count;j++) {
                ItemTooltipCollisionInfo item = new ItemTooltipCollisionInfo() {
                    Index = j,
                    Position = new Point(f.ActualTooltipXCoords[j], f.ActualTooltipYCoords[j]),
                    Width = f.TooltipWidths[j],
                    Height = f.TooltipHeights[j]
                };

                items.Add(item);
            }


            // If there are no overlaps, the placed coordinates are left exactly as PrepareSeries
            // set them.
            bool collides = this.CollisionsExist(items);

            if (!collides) {
                return;
            }

            // sort list of items by Y
            items.Sort((i1, i2) => {
                if (i1.Position.Y < i2.Position.Y) {
                    return -1;
                }
                if (i1.Position.Y > i2.Position.Y) {
                    return 1;
                }

                return 0;

            });

            // place iteratively by their order, down/right
            for (int index = 0;index < items.Count - 1;index++) {
                ItemTooltipCollisionInfo item1 = items[index];
                ItemTooltipCollisionInfo item2 = items[index+1];
                Rect tooltip1Rect = new Rect(item1.Position.X, item1.Position.Y, item1.Width, item1.Height);
                Rect tooltip2Rect = new Rect(item2.Position.X, item2.Position.Y, item2.Width, item2.Height);
                if (tooltip1Rect.IntersectsWith(tooltip2Rect) || tooltip1Rect.Top > tooltip2Rect.Bottom) {
                    // The 1-pixel gap matters because Rect.IntersectsWith counts shared edges as
                    // intersecting. A tooltip lying wholly above its predecessor, once the
                    // predecessor was pushed down, is moved below it too.
                    item2.Position = new Point(item2.Position.X, tooltip1Rect.Bottom + 1);
                }

                
            }


            // check to see if the last item is overflowing the viewport height - if so push it up
            Point lastPosition = items[items.Count - 1].Position;
            // Moves the last tooltip up by its overflow, so its bottom sits on the viewport's
            // bottom edge.
            if (lastPosition.Y + items[items.Count - 1].Height > this.View.Viewport.Height) {
                items[items.Count - 1].Position = new Point(items[items.Count - 1].Position.X, items[items.Count - 1].Position.Y - ((items[items.Count - 1].Position.Y + items[items.Count - 1].Height) - this.View.Viewport.Height));
            }

            // continue reversely to reconcile bottom down
            for (int index = items.Count - 1; index >= 1; index--) {
                ItemTooltipCollisionInfo item1 = items[index];
                ItemTooltipCollisionInfo item2 = items[index - 1];
                Rect tooltip1Rect = new Rect(item1.Position.X, item1.Position.Y, item1.Width, item1.Height);
                Rect tooltip2Rect = new Rect(item2.Position.X, item2.Position.Y, item2.Width, item2.Height);
                // On the way up, each tooltip is placed 1 pixel above the one below it. Its bottom
                // edge lands at the lower tooltip's Top - 1; this pass does not reach the top edge
                // of the viewport.
                if (tooltip1Rect.IntersectsWith(tooltip2Rect) || tooltip1Rect.Bottom < tooltip2Rect.Top) {
                    item2.Position = new Point(item2.Position.X, tooltip1Rect.Top - item2.Height - 1);
                }
            }

            // reconcile positions in list w/ ItemTooltipCollisionInfo list
            for (int j = 0; j < items.Count;j++) {
                // Writes back through Index, because the sort changed the list order but the frame
                // lists keep series order.
                int tindex = items[j].Index;
                ItemTooltipCollisionInfo item = items[j];
                f.ActualTooltipXCoords[tindex] = item.Position.X;
                f.ActualTooltipYCoords[tindex] = item.Position.Y;
            }

        }

        /// <summary>
        /// Compares every pair, so the sort order does not matter; zero or one item never collides.
        /// </summary>
        private bool CollisionsExist(List<ItemTooltipCollisionInfo> items) {
            if (items.Count <= 1) {
                return false;
            }

            Rect viewport = View.Viewport;

            // not sorted by Y, but collisions will be the same
            for (int index = 0; index < items.Count - 1; index++) {
                for (int other = index + 1; other < items.Count; other++) {
                    ItemTooltipCollisionInfo item1 = items[index];
                    ItemTooltipCollisionInfo item2 = items[other];
                    Rect tooltip1Rect = new Rect(item1.Position.X, item1.Position.Y, item1.Width, item1.Height);
                    Rect tooltip2Rect = new Rect(item2.Position.X, item2.Position.Y, item2.Width, item2.Height);
                    if (tooltip1Rect.IntersectsWith(tooltip2Rect)) {
                        return true;
                    }
                }
                
            }

            return false;
        }
        #endregion Anti-Collisions Logic

        /// <summary>
        /// Appends one tooltip's anchor, placement, size, content and brush to the frame. The
        /// container is configured before it is measured because its size depends on the content
        /// just set.
        /// </summary>
        private void PrepareSeries(Series series, ItemTooltipLayerFrame f, bool useInterpolation, int i) {


            // The anchor is the series value position nearest the pointer, interpolated when
            // UseInterpolation is set.
            Point p = series.GetSeriesValuePosition(this.CurrentPosition, useInterpolation);

            Pool<object> containerPool = this.ItemTooltipView.ContainerPool;

            // get the ToolTip object
            object tooltipObject = this.GetTooltipObject(series);

            DataContext context = new DataContext();
            object item = series.GetItem(this.CurrentPosition);

            object tooltipContainer = containerPool[i];

            Rect viewport = this.View.Viewport;

            context.Item = item;
            context.Series = series;

            this.ItemTooltipView.ConfigureTooltip(series, tooltipContainer, tooltipObject, context);

            Size tooltipSize = this.ItemTooltipView.GetTooltipSize(tooltipContainer, tooltipObject, context);

            f.TooltipContainers.Add(tooltipContainer);
            f.TooltipDataContexts.Add(context);
            f.TooltipObjects.Add(tooltipObject);
            f.TooltipXCoords.Add(p.X);
            f.TooltipYCoords.Add(p.Y);

            

            // for now do default anti-overlap placement
            double tooltipX = p.X + 10;
            if (tooltipX + tooltipSize.Width > viewport.Right) {
                tooltipX = p.X - tooltipSize.Width - 10;
            }

            f.ActualTooltipXCoords.Add(tooltipX);

            // The tooltip sits 10 px above the anchor; in the example Y = 100 − 40 − 10 = 50. If
            // that lands above the viewport top, Y is set to 0.
            double tooltipY = p.Y - tooltipSize.Height - 10;
            if (tooltipY < viewport.Top) {
                tooltipY = 0;
            }
            f.ActualTooltipYCoords.Add(tooltipY);
            f.TooltipWidths.Add(tooltipSize.Width);
            f.TooltipHeights.Add(tooltipSize.Height);



            // The leader brush comes from the layer's ActualBrush, then its Brush, then the
            // series' ActualBrush.
            Brush leaderBrush = this.ActualBrush ?? this.Brush;
            if (leaderBrush == null) {
                leaderBrush = series.ActualBrush;
            }
            f.LeaderBrushes.Add(leaderBrush);        
        }


        /// <summary>
        /// A series with no ToolTip yields null, which makes RenderFrame hide that container.
        /// </summary>
        private object GetTooltipObject(Series series) {
            return series.ToolTip;
        }

        protected override void RenderFrame(Frame frame, SeriesView view) {
            base.RenderFrame(frame, view);

            ItemTooltipLayerFrame f = (ItemTooltipLayerFrame)frame;
            IList<double> tooltipCoordsX = f.TooltipXCoords;
            IList<double> tooltipCoordsY = f.TooltipYCoords;

            int tooltipCount = tooltipCoordsY.Count;

            for (int i = 0; i < tooltipCount; i++) {
                // A NaN coordinate or a missing tooltip object or data context hides that
                // container instead of moving it.
                if (double.IsNaN(f.TooltipXCoords[i]) || double.IsNaN(f.TooltipYCoords[i]) || 
                    double.IsNaN(f.ActualTooltipXCoords[i]) || double.IsNaN(f.ActualTooltipYCoords[i]) || 
                    f.TooltipObjects[i] == null || f.TooltipDataContexts[i] == null) {
                    this.ItemTooltipView.HideContainer(f.TooltipContainers[i]);
                }
                else {
                    // The left edge never goes right of the anchor X; the pointer offset is anchor
                    // minus placed coordinates. Example: anchor (300, 100), placed (310, 50) puts
                    // the container at (300, 50) with pointer (−10, 50); placed (210, 50) gives
                    // (210, 50) and pointer (90, 50).
                    double tooltipX = Math.Min(f.ActualTooltipXCoords[i], f.TooltipXCoords[i]);
                    double tooltipY = f.ActualTooltipYCoords[i];
                    double pointerPosX = f.TooltipXCoords[i] - f.ActualTooltipXCoords[i];
                    double pointerPosY = f.TooltipYCoords[i] - f.ActualTooltipYCoords[i];
                    this.ItemTooltipView.MoveTooltip(f.TooltipContainers[i], tooltipX, tooltipY, pointerPosX, pointerPosY);
                }
            }


        }
        #endregion
        #endregion
		#endregion Overrides
	}

    /// <summary>
    /// Declared as a class so that changes to Position made through the sorted list update the same
    /// objects that are later written back by Index.
    /// </summary>
    internal class ItemTooltipCollisionInfo {
        public Point Position { get; set; }
        public int Index { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }


}
