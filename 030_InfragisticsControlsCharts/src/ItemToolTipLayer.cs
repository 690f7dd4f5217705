using Infragistics.Controls.Charts.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Charts
{
	#region Layer Class
    /// <summary>
	/// Represents an annotation layer that contains pointer events and fires pointer attachment events
	/// whenever a mouse point is active. It also exposes various <see cref="Series"/> data values at the
	/// location of the mouse event.
	/// </summary>
	public class ItemToolTipLayer : AnnotationLayer
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ItemToolTipLayer"/> class.
		/// </summary>
		public ItemToolTipLayer()
		{
			// Three frames are needed: previous and current are the interpolation end points and
			// the transition frame receives the blended result.
			var f1 = new ItemTooltipLayerFrame();
			var f2 = new ItemTooltipLayerFrame();
            var f3 = new ItemTooltipLayerFrame();

			// This local is never read; the frame setup below does not depend on it.
			var transitionDuration = this.TransitionDuration.TotalSeconds;

			this.PreviousFrame = f1;
			this.CurrentFrame = f2;
			this.TransitionFrame = f3;
			this.DefaultStyleKey = typeof(ItemToolTipLayer);
		}
		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Creates a view object for the control.
		/// </summary>
		protected override SeriesView CreateView()
		{
			return new ItemToolTipLayerView(this);
		}

		/// <summary>
		/// Called when the view object has been created.
		/// </summary>
		/// <param name="view">The <see cref="SeriesView"/> instance.</param>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			this.ItemTooltipView = (ItemToolTipLayerView)view;
		}

		/// <summary>
		/// Gets or sets a reference to the view object associated with this control.
		/// </summary>
		protected ItemToolTipLayerView ItemTooltipView { get; set; }
		#endregion // Methods

		#region Properties

        #region IsDefaultTooltipBehaviorDisabled

        /// <summary>
        /// Returns whether to disable tooltips
        /// </summary>
        public override bool IsDefaultTooltipBehaviorDisabled
        {
            get
            {
                // Always true, so the series' own tooltips are suppressed and only this layer's
                // tooltips appear.
                return true;
            }
        }

        #endregion

		#region DependencyProperties

		#region TargetSeries

		/// <summary>
		/// Identifies the TargetSeries dependency property.
		/// </summary>
		public static readonly DependencyProperty TargetSeriesProperty = DependencyProperty.Register("TargetSeries",
			typeof(Series), typeof(ItemToolTipLayer), new PropertyMetadata(null, (sender, e) =>
			{
				(sender as ItemToolTipLayer).RaisePropertyChanged("TargetSeries", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the <see cref="Series"/> from which to show item values from.
		/// </summary>
		public Series TargetSeries
		{
			get
			{
				return (Series)this.GetValue(ItemToolTipLayer.TargetSeriesProperty);
			}
			set
			{
				this.SetValue(TargetSeriesProperty, value);
			}
		}
		internal const string TargetSeriesPropertyName = "TargetSeries";
		#endregion // TargetSeries

		#region UseInterpolation

		/// <summary>
		/// Identifies the UseInterpolation dependency property.
		/// </summary>
		public static readonly DependencyProperty UseInterpolationProperty = DependencyProperty.Register("UseInterpolation",
			typeof(bool), typeof(ItemToolTipLayer), new PropertyMetadata(false, (sender, e) =>
			{
				(sender as ItemToolTipLayer).RaisePropertyChanged("UseInterpolation", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets whether to use interpolated Item data from the data source.
		/// </summary>
		public bool UseInterpolation
		{
			get
			{
				return (bool)this.GetValue(ItemToolTipLayer.UseInterpolationProperty);
			}
			set
			{
				this.SetValue(UseInterpolationProperty, value);
			}
		}
		internal const string UseInterpolationPropertyName = "UseInterpolation";
		#endregion // UseInterpolation

		#region SkipUnknownValues

		/// <summary>
		/// Identifies the SkipUnknownValues dependency property.
		/// </summary>
		public static readonly DependencyProperty SkipUnknownValuesProperty = DependencyProperty.Register("SkipUnknownValues",
			typeof(bool), typeof(ItemToolTipLayer), new PropertyMetadata(true, (sender, e) =>
			{
				(sender as ItemToolTipLayer).RaisePropertyChanged("SkipUnknownValues", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets whether to skip unknown values when finding values to show in the overlay.
		/// </summary>
		public bool SkipUnknownValues
		{
			get
			{
				return (bool)this.GetValue(ItemToolTipLayer.SkipUnknownValuesProperty);
			}
			set
			{
				this.SetValue(SkipUnknownValuesProperty, value);
			}
		}
		internal const string SkipUnknownValuesPropertyName = "SkipUnknownValues";
		#endregion // SkipUnknownValues

		#region ToolTipStyle

		/// <summary>
		/// Identifies the ToolTipStyleProperty dependency property.
		/// </summary>
		public static readonly DependencyProperty ToolTipStyleProperty =
			DependencyProperty.Register("ToolTipStyle", typeof(Style),
			typeof(ItemToolTipLayer),
			new PropertyMetadata((Style)null, (d, e) =>
			{
                (d as ItemToolTipLayer).RaisePropertyChanged("ToolTipStyle", (Style)e.OldValue, (Style)e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the style to apply to the <see cref="SeriesToolTip"/> that is used to display Series information.
		/// </summary>
		[SuppressWidgetMemberAttribute]
		public Style ToolTipStyle
		{
			get
			{
				return (Style)this.GetValue(ItemToolTipLayer.ToolTipStyleProperty);
			}
			set
			{
				this.SetValue(ItemToolTipLayer.ToolTipStyleProperty, value);
			}
		}
		internal const string ToolTipStylePropertyName = "ToolTipStyle";

		#endregion // ToolTipStyle

		#region PointerToolTipStyle

		/// <summary>
		/// Identifies the PointerToolTipStyleProperty dependency property.
		/// </summary>
		public static readonly DependencyProperty PointerToolTipStyleProperty =
			DependencyProperty.Register("PointerToolTipStyle", typeof(Style),
			typeof(ItemToolTipLayer),
			new PropertyMetadata((Style)null, (d, e) =>
			{
                (d as ItemToolTipLayer).RaisePropertyChanged("PointerToolTipStyle", (Style)e.OldValue, (Style)e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the style to apply to the tooltip that is used to display pointer information.
		/// </summary>
		[SuppressWidgetMemberAttribute]
		public Style PointerToolTipStyle
		{
			get
			{
				return (Style)this.GetValue(ItemToolTipLayer.PointerToolTipStyleProperty);
			}
			set
			{
				this.SetValue(ItemToolTipLayer.PointerToolTipStyleProperty, value);
			}
		}
		internal const string PointerToolTipStylePropertyName = "PointerToolTipStyle";

		#endregion // PointerToolTipStyle

		#endregion // DependencyProperties
		#endregion // Properties

		#region Event Handlers

		#region PropertyChanged

		/// <summary>
		/// Called when a property of the layer has been updated; redraws the layer for properties that affect the tooltips.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="propertyName"></param>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch (propertyName)
			{
				case ItemToolTipLayer.TargetSeriesPropertyName:
				case ItemToolTipLayer.UseInterpolationPropertyName:
				case ItemToolTipLayer.ToolTipStylePropertyName:
				case ItemToolTipLayer.PointerToolTipStylePropertyName:
				case ItemToolTipLayer.SkipUnknownValuesPropertyName:
					this.RenderSeries(true);
					break;
			}
		}
		#endregion // PropertyChanged

		#region DependentSeriesPropertyChangedOverride

		/// <summary>
		/// Overridable method which is called when a <see cref="Series"/> property changes.
		/// This method checks to see if the <see cref="Series"/> differs
		/// from the current value of the <see cref="TargetSeries"/> property. The <see cref="ItemToolTipLayer"/> will
		/// redraw if it uses the <see cref="Series"/> to render.
		/// </summary>
		/// <param name="series">The <see cref="Series"/> to use to render.</param>
		/// <param name="animate">Whether to animate the rendering.</param>
		protected override void OnDependentSeriesRender(Series series, bool animate)
		{
			if (this.TargetSeries == null || this.TargetSeries == series)
			{
				if (!this.ContentInfo.IsDirty)
					this.RenderSeries(animate);
			}
		}

		#endregion // DependentSeriesPropertyChangedOverride

		#region PrepareFrame

		/// <summary>
		/// Overridable method which is called whenever the control prepares a frame to display
		/// </summary>
		/// <param name="frame">The <see cref="Frame"/> that is currently being prepared to display.</param>
		/// <param name="view">The <see cref="SeriesView"/> object associated with this control.</param>
		protected override void PrepareFrame(Frame frame, SeriesView view)
		{
			base.PrepareFrame(frame, view);
			var f = frame as ItemTooltipLayerFrame;
			var tooltipPool = this.ItemTooltipView.ContainerPool;
			var useInterpolation = this.UseInterpolation;
			var skipUnknowns = this.SkipUnknownValues;

			// All ten lists are parallel by tooltip index and must be cleared together so they
			// stay aligned.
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

            if (double.IsNaN(this.CurrentPosition.X) || double.IsNaN(this.CurrentPosition.Y))
            {
                // With the pointer off the chart, every pooled tooltip is released before
                // returning.
                tooltipPool.Count = 0;
                return;
            }
            int index = 0;
            if (IsSeriesValid(this.TargetSeries))
            {
                // The single target series always takes pool slot 0 and is never put through
                // collision avoidance, since a lone tooltip cannot overlap another.
                this.PrepareSeries(this.TargetSeries, f, useInterpolation, skipUnknowns, 0);
                index++;
            }
            else
            {
                foreach (var s in this.SeriesViewer.Series)
                {
                    if (IsSeriesValid(s))
                    {
                        this.PrepareSeries(s, f, useInterpolation, skipUnknowns, index);
                        index++;
                    }
                }

                // Collision avoidance runs only when several series can each show a tooltip.
                AntiCollide(f);
            }
            
			// The pool count equals the number of series prepared, so containers from a larger
			// earlier frame are deactivated.
			tooltipPool.Count = index;
		}

        private void AntiCollide(ItemTooltipLayerFrame f)
        {
            // Tooltips with NaN positions are left out, so they neither move nor push others;
            // Index maps each entry back to its frame slot.
            List<ItemTooltipCollisionInfo> items = new List<ItemTooltipCollisionInfo>();
            for (int total = 0; total < f.ActualTooltipXCoords.Count; total++)
            {
                var item = new ItemTooltipCollisionInfo();
                item.Index = total;
                item.Position = new Point(f.ActualTooltipXCoords[total], f.ActualTooltipYCoords[total]);
                item.Width = f.TooltipWidths[total];
                item.Height = f.TooltipHeights[total];
                // Order holds the unadjusted anchor Y and breaks ties when two tooltips start at
                // the same top; for example, two at Y 40 sort by their data point heights.
                item.Order = f.TooltipYCoords[total];

                if (!double.IsNaN(item.Position.X) && !double.IsNaN(item.Position.Y))
                    items.Add(item);
            }

            // sort items by order of top/left
            items.Sort(new Comparison<ItemTooltipCollisionInfo>
            (
                (ItemTooltipCollisionInfo i1, ItemTooltipCollisionInfo i2) =>
                {
                    // sort by top/left
                    if (i1.Position.Y < i2.Position.Y)
                        return -1;
                    else if (i1.Position.Y > i2.Position.Y)
                        return 1;
                    else if (i1.Order < i2.Order)
                        return -1;
                    else if (i1.Order > i2.Order)
                        return 1;

                    return 0;
                }
            ));

            // look for collisions
            bool collisions = CollisionsExist(items);

            // no collisions found, so leave
            if (collisions == false)
                return;

            // The top-down pass moves each tooltip just below its upper neighbour, 1 pixel apart,
            // if they overlap or if it sits above that neighbour.
            for (int i = 0; i < items.Count - 1; i++)
            {
                var t1 = items[i];
                var t2 = items[i + 1];

                var tr1 = new Rect(t1.Position.X, t1.Position.Y, t1.Width, t1.Height);
                var tr2 = new Rect(t2.Position.X, t2.Position.Y, t2.Width, t2.Height);

                if (tr1.IntersectsWith(tr2) || tr1.Top > tr2.Bottom)
                {
                    t2.Position = new Point(t2.Position.X, tr1.Bottom + 1);
                }
            }

            // handle shifting tooltips up if they go off the bottom of the viewport
            var last = items[items.Count - 1];
            // Only the lowest tooltip is pulled up to fit the viewport height; for example, Y 380
            // and height 40 in a 400-high viewport moves it to Y 360.
            if (last.Position.Y + items[items.Count - 1].Height > this.View.Viewport.Height)
            {
                items[items.Count - 1].Position = new Point(items[items.Count - 1].Position.X,
                  items[items.Count - 1].Position.Y -
                     (items[items.Count - 1].Position.Y + items[items.Count - 1].Height - this.View.Viewport.Height));
            }

            // go from bottom up.
            for (int i = items.Count - 1; i >= 1; i--)
            {
                var t1 = items[i];
                var t2 = items[i - 1];

                var tr1 = new Rect(t1.Position.X, t1.Position.Y, t1.Width, t1.Height);
                var tr2 = new Rect(t2.Position.X, t2.Position.Y, t2.Width, t2.Height);

                if (tr1.IntersectsWith(tr2) || tr1.Top < tr2.Bottom)
                {
                    t2.Position = new Point(t2.Position.X, tr1.Top - (tr2.Height + 1));
                }
            }

            // save anti-collided results
            for (int i = 0; i < items.Count; i++)
            {
                // Results go back by original index because the list was sorted by position.
                var index = items[i].Index;
                var item = items[i];

                f.ActualTooltipXCoords[index] = item.Position.X;
                f.ActualTooltipYCoords[index] = item.Position.Y;
            }
        }

        private bool CollisionsExist(List<ItemTooltipCollisionInfo> items)
        {
            // Zero or one tooltip cannot collide, which also keeps the index-based access later in
            // AntiCollide from running on an empty list.
            if (items.Count <= 1)
                return false;

            var vr = this.View.Viewport;

            for (int i = 0; i < items.Count - 1; i++)
            for (int j = i + 1; j < items.Count; j++)
            {
                var t1 = items[i];
                var t2 = items[j];

                var tr1 = new Rect(t1.Position.X, t1.Position.Y, t1.Width, t1.Height);
                var tr2 = new Rect(t2.Position.X, t2.Position.Y, t2.Width, t2.Height);

                // Every pair is compared, so an overlap between tooltips that are not adjacent in
                // sort order is detected too.
                if (tr1.IntersectsWith(tr2))
                    return true;

            }

            return false;
        }

		private void PrepareSeries(Series series, ItemTooltipLayerFrame f, bool useInterpolation, bool skipUnknowns, int i)
		{
			var pos = series.GetSeriesValuePosition(this.CurrentPosition, useInterpolation, skipUnknowns);
			var tooltipPool = this.ItemTooltipView.ContainerPool;
            var tooltipObject = this.GetTooltipObject(series);
			var dc = new DataContext();
            var point = this.CurrentPosition;
			// Without interpolation, the item is looked up at the snapped value position rather
			// than at the raw pointer, so the tooltip's item matches the point it is drawn at.
			if(!useInterpolation)
				point = this.ToWorldPosition(pos);

			var item = series.GetItem(point);			
			var container = tooltipPool[i];
			var viewport = this.View.Viewport;

			dc.Item = item;
			dc.Series = series;

			// configure the tooltip UI
            this.ItemTooltipView.ConfigureTooltip(series, container, tooltipObject, dc);

			// get the desired size of tooltip
            var tooltipSize = this.ItemTooltipView.GetTooltipSize(container, tooltipObject, dc);

			f.TooltipContainers.Add(container);
			f.TooltipDataContexts.Add(dc);
			f.TooltipObjects.Add(tooltipObject);

            var originalTooltipPixelX = pos.X;
			f.TooltipXCoords.Add(pos.X);
			f.TooltipYCoords.Add(pos.Y);

			// The tooltip starts 10 pixels right of the value; if it would pass the right edge it
			// flips to 10 pixels left of the value, and it is then clamped to a minimum of 0.
			var ax = pos.X + 10;
			// handle shifting tooltip X position if it goes off the right side of the view rect
            if (ax + tooltipSize.Width > viewport.Right)
            {
                ax = originalTooltipPixelX - tooltipSize.Width - 10;
            }

            if (ax < 0)
                ax = 0;

			f.ActualTooltipXCoords.Add(ax);

            // The tooltip sits 10 pixels above the value; for example, value Y 200 and height 50
            // put its top at 140.
            var ay = pos.Y - tooltipSize.Height - 10;

            if (ay + tooltipSize.Height > viewport.Bottom)
                ay = viewport.Bottom - tooltipSize.Height - 10;

            // This clamps to 0 rather than to the viewport top, which differs only when the
            // viewport does not start at 0.
            if (ay < viewport.Top)
                ay = 0;

			f.ActualTooltipYCoords.Add(ay);			

			f.TooltipWidths.Add(tooltipSize.Width);
			f.TooltipHeights.Add(tooltipSize.Height);

			// Unlike the crosshair, the series brush is used as is, without lightening.
			Brush brush = this.ActualBrush;
			if(brush == null)
				brush = this.Brush;
			if (brush == null)
				brush = series.ActualBrush;

			f.LeaderBrushes.Add(brush);
		}

        private object GetTooltipObject(Series series)
        {
            return series.ToolTip;
        }

		#endregion // PrepareFrame

		#region RenderFrame

		/// <summary>
		/// Overridable method which is called whenever the control renders a frame.
		/// </summary>
		/// <param name="frame">The frame to render.</param>
		/// <param name="view">The view in which to render.</param>
		protected override void RenderFrame(Frame frame, SeriesView view)
		{
			base.RenderFrame(frame, view);

			var f = frame as ItemTooltipLayerFrame;
			var count = f.TooltipYCoords.Count;
			var viewport = view.Viewport;
			var left = viewport.Left;
			var right = viewport.Right;
			var top = viewport.Top;
			var bottom = viewport.Bottom;
			for (int i = 0; i < count; ++i)
			{
				// A NaN coordinate, missing tooltip content or missing context hides the container
				// rather than placing it.
				if (double.IsNaN(f.TooltipXCoords[i]) || double.IsNaN(f.TooltipYCoords[i])
                    || double.IsNaN(f.ActualTooltipXCoords[i]) || double.IsNaN(f.ActualTooltipYCoords[i])
                    || f.TooltipObjects[i] == null || f.TooltipDataContexts[i] == null)
				{
                    this.ItemTooltipView.HideContainer(f.TooltipContainers[i]);
					continue;
				}

                var c = f.TooltipContainers[i];				

				// position each tooltip
                var x = Math.Min(f.ActualTooltipXCoords[i], f.TooltipXCoords[i]);
                var y = Math.Min(f.ActualTooltipYCoords[i], f.TooltipYCoords[i]);
                var x1 = f.TooltipXCoords[i] - f.ActualTooltipXCoords[i];
                var y1 = f.TooltipYCoords[i] - f.ActualTooltipYCoords[i];

                this.ItemTooltipView.MoveTooltip(c, x, y, x1, y1);
			}
		}

		#endregion // RenderFrame
		#endregion // Event Handlers
	}
	#endregion // Layer Class



    /// <summary>
    /// Working copy of one tooltip's placement used while collisions are resolved; Index is the
    /// tooltip's slot in the frame lists.
    /// </summary>
    internal class ItemTooltipCollisionInfo
    {
        public Point Position { get; set; }
        public int Index { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Order { get; set; }
    }
}
