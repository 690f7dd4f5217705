using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using Infragistics.Controls.Charts.Util;

namespace Infragistics.Controls.Charts
{
    /// <summary>
    /// A layer that highlights the category item under the cursor.
    /// It works with category and financial series.
    /// </summary>
	public class CategoryItemHighlightLayer : AnnotationLayer
	{
		#region Members
		
		/// <summary>
		/// Cached copy of SingleItemHighlightWidth that PrepareSeries reads.
		/// PropertyUpdatedOverride keeps it in sync, and its 10 matches the property's default.
		/// </summary>
		private double _mode0HighlightWidth = 10;
		
		#endregion

        #region Construction
		
		/// <summary>
		/// Creates the <see cref="CategoryItemHighlightLayer"/> instance.
		/// </summary>
		public CategoryItemHighlightLayer()
		{
            // Three frames are used. Previous and Current are the endpoints of an animation, and
            // Transition receives the values interpolated between them.
            CategoryItemHighlightLayerFrame fm0 = new CategoryItemHighlightLayerFrame();
            CategoryItemHighlightLayerFrame fm1 = new CategoryItemHighlightLayerFrame();
            CategoryItemHighlightLayerFrame fm2 = new CategoryItemHighlightLayerFrame();
			this.PreviousFrame = fm0;
			this.CurrentFrame = fm1;
			this.TransitionFrame = fm2;
			
			this.DefaultStyleKey = typeof(CategoryItemHighlightLayer);
		}
		
		/// <summary>
		/// Creates a new view instance for this series.
		/// </summary>
		/// <returns></returns>
		protected override SeriesView CreateView()
		{
			return new CategoryItemHighlightLayerView(this);
		}
		
		/// <summary>
		/// Provides handling for the event when a <see cref="SeriesView"/> instance is created for the particular decoration layer.
		/// </summary>
        /// <remarks>
        /// Typically, this is after the decoration layer has been added to the SeriesViewer.Series collection and a view must be created to most the collection's order.
        /// </remarks>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
            // PreparePoint, PrepareRect and RenderFrame use ItemView for lightened brushes and the
            // visual pools, so it has to be set before any frame is prepared or rendered.
            ItemView = (CategoryItemHighlightLayerView)view;
		}
		
		/// <summary>
		/// Returns the view used for this layer.
		/// </summary>
		protected CategoryItemHighlightLayerView ItemView { get; set; }
		
        #endregion

        #region Public Properties
		/// <summary>
        /// Returns or sets the <see cref="Series"/> that is being highlighted by this layer.
		/// </summary>
		/// <value>
        /// A <see cref="Series"/> to be highlighted.
		/// </value>
        /// <remarks>
        /// When not assigned the layer highlights every other series in the chart.
        /// When assigned the highlight will only be drawn for the assigned <see cref="Series"/> instance.
        /// </remarks>
		public Series TargetSeries
		{
            get { return (Series)this.GetValue(TargetSeriesProperty); }
            set { this.SetValue(TargetSeriesProperty, value); }
		}
		
        /// <summary>
        /// Gets an object that represents a registered dependency property to control which series is highlighted.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Use dependency properties when binding UI Elements to OLAP cubes, services, or other custom data sources.
        /// Dependency properties also support animating changes, styling, and more. 
        /// In order to support dependency properties, UI objects have to be DependencyObjects. 
        /// Dependency properties are registered per 'owner' type and represent well-known properties 
        /// that are build-in as dependency properties to the UI classes.
        /// Each dependency property also has corresponding helper methods to get/set its value especially 
        /// it is useful when doing styling or animating. Also, dependency properties are different as 
        /// they only take up memory when they are set to a non base value and, in addition, they have built in 
        /// mechanism to report value changes.
        /// </para>
        /// </remarks>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.UseInterpolationProperty"/>
		public static readonly DependencyProperty TargetSeriesProperty = DependencyProperty.Register("TargetSeries",
			typeof(Series), typeof(CategoryItemHighlightLayer),
			new PropertyMetadata(null, (sender, e) =>
				{
					(sender as CategoryItemHighlightLayer).RaisePropertyChanged("TargetSeries", e.OldValue, e.NewValue);
				}));
		
		internal const string TargetSeriesPropertyName = "TargetSeries";

        /// <summary>
        /// Returns or sets a value to indicate whether indicator values are estimated when an exact match is not found.
        /// </summary>
        /// <value>
        /// A value to indicate whether indicator values are estimated when an exact match is not found. The default value is false.
        /// </value>
        /// <remarks>
        /// By default, indicator values are only shown when an exact match of the item is found.
        /// When this property is true, indicator values are estimated when an exact match is not found.
        /// </remarks>
		public bool UseInterpolation
		{
            get { return (bool)this.GetValue(UseInterpolationProperty); }
            set { this.SetValue(UseInterpolationProperty, value); }
		}
		
        /// <summary>
        /// Gets an object that represents a registered dependency property to control whether cursor values are estimated when an exact match is not found.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Use dependency properties when binding UI Elements to OLAP cubes, services, or other custom data sources.
        /// Dependency properties also support animating changes, styling, and more. 
        /// In order to support dependency properties, UI objects have to be DependencyObjects. 
        /// Dependency properties are registered per 'owner' type and represent well-known properties 
        /// that are build-in as dependency properties to the UI classes.
        /// Each dependency property also has corresponding helper methods to get/set its value especially 
        /// it is useful when doing styling or animating. Also, dependency properties are different as 
        /// they only take up memory when they are set to a non base value and, in addition, they have built in 
        /// mechanism to report value changes.
        /// </para>
        /// </remarks>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.TargetSeriesProperty"/>
		public static readonly DependencyProperty UseInterpolationProperty = DependencyProperty.Register("UseInterpolation",
			typeof(bool), typeof(CategoryItemHighlightLayer),
			new PropertyMetadata(false, (sender, e) =>
				{
					(sender as CategoryItemHighlightLayer).RaisePropertyChanged("UseInterpolation", e.OldValue, e.NewValue);
				}));
		
		internal const string UseInterpolationPropertyName = "UseInterpolation";
		
        /// <summary>
        /// Returns or sets what how to highlight the data under the cursor.
        /// </summary>
        /// <value>
        /// The <see cref="CategoryItemHighlightType"/>. The default is Auto.
        /// </value>
        /// <remarks>
        /// <para class="body">
        /// The default <see cref="CategoryItemHighlightType"/> is <c>Auto</c>, which allows the layer to pick. 
        /// If the source <see cref="Series"/> of the highlight is in Mode0 the layer will choose a Shape highlight type
        /// by default. If the source <see cref="Series"/> of the highlight is in Mode1 or Mode2, the layer will choose a
        /// Bounds highlight type by default. You may also set the <see cref="CategoryItemHighlightType"/> to Bounds
        /// or Shape to force a particular highlighttype.
        /// </para>
        /// </remarks>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.MarkerTemplateProperty"/>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.SingleItemHighlightWidthProperty"/>
		public CategoryItemHighlightType HighlightType
		{
            get { return (CategoryItemHighlightType)this.GetValue(HighlightTypeProperty); }
            set { this.SetValue(HighlightTypeProperty, value); }
		}
		
        /// <summary>
        /// Gets an object that represents a registered dependency property to control how to highlight the data under the cursor.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Use dependency properties when binding UI Elements to OLAP cubes, services, or other custom data sources.
        /// Dependency properties also support animating changes, styling, and more. 
        /// </para>
        /// <para class="body">
        /// In order to support dependency properties, UI objects have to be DependencyObjects. 
        /// Dependency properties are registered per 'owner' type and represent well-known properties 
        /// that are build-in as dependency properties to the UI classes.
        /// </para>
        /// <para class="body">
        /// Each dependency property also has corresponding helper methods to get/set its value especially 
        /// it is useful when doing styling or animating. Also, dependency properties are different as 
        /// they only take up memory when they are set to a non base value and, in addition, they have built in 
        /// mechanism to report value changes.
        /// </para>
        /// </remarks>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.MarkerTemplateProperty"/>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.SingleItemHighlightWidthProperty"/>
		public static readonly DependencyProperty HighlightTypeProperty = DependencyProperty.Register("HighlightType",
			typeof(CategoryItemHighlightType), typeof(CategoryItemHighlightLayer),
			new PropertyMetadata(CategoryItemHighlightType.Auto, (sender, e) =>
				{
					(sender as CategoryItemHighlightLayer).RaisePropertyChanged("HighlightType", e.OldValue, e.NewValue);
				}));
		
		internal const string HighlightTypePropertyName = "HighlightType";

        /// <summary>
        /// Returns or sets the <see cref="DataTemplate"/> used by the secondary items.
        /// </summary>
        /// <value>
        /// A <see cref="DataTemplate"/> which determines how the item is shown.
        /// </value>
        /// <remarks>
        /// <para class="body">
        /// If this is null, each layer will simply use the corresponding <see cref="Series.MarkerTemplate"/> 
        /// from the Series that it is highlighting. If it isn't null, all highlighted items will use this DataTemplate instead.
        /// </para>
        /// </remarks>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.HighlightTypeProperty"/>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.SingleItemHighlightWidthProperty"/>
		public DataTemplate MarkerTemplate
		{
			get { return (DataTemplate)this.GetValue(MarkerTemplateProperty); }
			set { this.SetValue(MarkerTemplateProperty, value); }
		}
		
        /// <summary>
        /// Gets an object that represents a registered dependency property to control the <see cref="DataTemplate"/> used by the secondary items.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Use dependency properties when binding UI Elements to OLAP cubes, services, or other custom data sources.
        /// Dependency properties also support animating changes, styling, and more. 
        /// </para>
        /// <para class="body">
        /// In order to support dependency properties, UI objects have to be DependencyObjects. 
        /// Dependency properties are registered per 'owner' type and represent well-known properties 
        /// that are build-in as dependency properties to the UI classes.
        /// </para>
        /// <para class="body">
        /// Each dependency property also has corresponding helper methods to get/set its value especially 
        /// it is useful when doing styling or animating. Also, dependency properties are different as 
        /// they only take up memory when they are set to a non base value and, in addition, they have built in 
        /// mechanism to report value changes.
        /// </para>
        /// </remarks>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.HighlightTypeProperty"/>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.SingleItemHighlightWidthProperty"/>
		public static readonly DependencyProperty MarkerTemplateProperty = DependencyProperty.Register("MarkerTemplate",
			typeof(DataTemplate), typeof(CategoryItemHighlightLayer),
			new PropertyMetadata(null, (sender, e) =>
				{
					(sender as CategoryItemHighlightLayer).RaisePropertyChanged("MarkerTemplate", e.OldValue, e.NewValue);
				}));
		
		internal const string MarkerTemplatePropertyName = "MarkerTemplate";

        /// <summary>
        /// Returns or sets the width of the highlight in a Mode0 Category.
        /// </summary>
        /// <value>
        /// A double indicating the highlight width in pixels
        /// </value>
        public double SingleItemHighlightWidth
        {
            get { return (double)this.GetValue(SingleItemHighlightWidthProperty); }
            set { this.SetValue(SingleItemHighlightWidthProperty, value); }
        }

        /// <summary>
        /// Gets an object that represents a registered dependency property to control the width of the highlight in a Mode0 Category.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Use dependency properties when binding UI Elements to OLAP cubes, services, or other custom data sources.
        /// Dependency properties also support animating changes, styling, and more. 
        /// </para>
        /// <para class="body">
        /// In order to support dependency properties, UI objects have to be DependencyObjects. 
        /// Dependency properties are registered per 'owner' type and represent well-known properties 
        /// that are build-in as dependency properties to the UI classes.
        /// </para>
        /// <para class="body">
        /// Each dependency property also has corresponding helper methods to get/set its value especially 
        /// it is useful when doing styling or animating. Also, dependency properties are different as 
        /// they only take up memory when they are set to a non base value and, in addition, they have built in 
        /// mechanism to report value changes.
        /// </para>
        /// </remarks>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.HighlightTypeProperty"/>
        /// <seealso cref="Infragistics.Controls.Charts.CategoryItemHighlightLayer.MarkerTemplateProperty"/>
		public static readonly DependencyProperty SingleItemHighlightWidthProperty = DependencyProperty.Register("SingleItemHighlightWidth",
			typeof(double), typeof(CategoryItemHighlightLayer),
			new PropertyMetadata(10.0, (sender, e) =>
				{
					(sender as CategoryItemHighlightLayer).RaisePropertyChanged("SingleItemHighlightWidth", e.OldValue, e.NewValue);
				}));
		
		internal const string SingleItemHighlightWidthPropertyName = "SingleItemHighlightWidth";

		#endregion

        #region Overrides
		
		/// <summary>
        /// Prepares the highlight layer for rendering the highlight.
		/// </summary>
        /// <param name="series">The <see cref="Series"/> that simulating a MouseMove</param>
		protected override void OnDependentSeriesRender(Series series, bool animate)
		{
            // With no TargetSeries, a render of any series refreshes the highlight. With a
            // TargetSeries set, only a render of that series does.
            if (this.TargetSeries == null || this.TargetSeries == series) //we want to sumulate on a mousemove if it was our target type.
            {
                // A dirty ContentInfo means a render of this layer is already pending, so skipping
                // here keeps a series render from re-entering this layer's render.
                if (!this.ContentInfo.IsDirty) //prevent recursion
                    this.RenderSeries(animate);
            }
		}
		
		/// <summary>
		/// During RenderSeries of each frame, this method is called, so we can pre-calculate the rectangle to show the highlight.
		/// </summary>
        /// <param name="frame">The <see cref="Frame"/> to prepare.</param>
		/// <param name="view">The <see cref="SeriesView"/> instance. Use this to call methods.</param>
		/// <remarks>
		/// <see cref="SeriesView"/> instance is passed in Silverlight and WPF4 versions, but not WPF3. This is to avoid requiring a cast in Silverlight and WPF4.
		/// </remarks>
		protected override void PrepareFrame(Frame frame, SeriesView view)
		{
			base.PrepareFrame(frame, view); //Window, current, min, max, etc position

            CategoryItemHighlightLayerFrame fm = (CategoryItemHighlightLayerFrame)frame;
            bool useInterpolation = this.UseInterpolation;
            // Clearing happens before the NaN check, so a cursor outside the chart leaves an empty
            // frame and the highlight is hidden.
            fm.Rects.Clear();

            if ((double.IsNaN(this.CurrentPosition.X))
                ||
                (double.IsNaN(this.CurrentPosition.Y)))
                return;

			if(this.TargetSeries != null)
			{
				this.PrepareSeries(this.TargetSeries, fm, useInterpolation);
			}
			else
			{
                //Every series other than this layer is included
				foreach (var item in this.SeriesViewer.Series)
				{
                    // The layer is itself in the Series collection and has to be skipped.
                    if (item != this)
                        this.PrepareSeries(item, fm, useInterpolation);
				}
			}
		}

        /// <summary>
        /// Handles when a property on the animator has changed.
        /// </summary>
        /// <param name="sender">The object instance raising the event.</param>
        /// <param name="propertyName">The name of the property that changed.</param>
        /// <param name="oldValue">The previous value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
            switch (propertyName)
            {
                // Any change that alters which series or what shape is highlighted re-renders with
                // animation, so the highlight moves smoothly to its new state.
                case TargetSeriesPropertyName:
                case UseInterpolationPropertyName:
                case HighlightTypePropertyName:
                    this.RenderSeries(true);
                    break;
                case SingleItemHighlightWidthPropertyName:
                    // Refresh the cached width before rendering, because PrepareSeries reads the
                    // cached field rather than the property.
                    this._mode0HighlightWidth = this.SingleItemHighlightWidth;
                    this.RenderSeries(true);
                    break;
            }
        }
		
        /// <summary>
		/// Computes the highlight rectangle in FrameOfXXX for this particular series and cursor position. This help function is used from OnPrepareFrame
		/// </summary>
		/// <param name="series">The <see cref="Series"/> that we are preparing. We can potentially show highlights for all items we are hovering over</param>
        /// <param name="useInterpolation"><c>true</c> if we want to prepare an interpolated result.</param>
		/// <param name="f">The <see cref="Frame"/> that is being prepared.</param>
		private void PrepareSeries(Series series, CategoryItemHighlightLayerFrame f, bool useInterpolation)
		{
            if (this.View == null)
                return;

            Rect windowRect = this.View.WindowRect;
            // An empty window or viewport leaves no space to place the highlight, so this series
            // adds nothing to the frame.
            if ((windowRect.IsEmpty)
                ||
                (this.View.Viewport.IsEmpty))
                return;

			// Only category and financial series are highlighted. Other series in the chart
			// contribute no entry.
			if (!(series.IsCategory || series.IsFinancial))
				return;

			var s = series as IHasCategoryAxis;	
			if (s.CategoryAxis == null)
				return;  //has no area created from the series, return
			
			double x = this.CurrentPosition.X;
			x = this.View.Viewport.Left + this.View.Viewport.Width * (x - this.View.WindowRect.Left) / this.View.WindowRect.Width;

			double y = this.CurrentPosition.Y;
			y = this.View.Viewport.Top + this.View.Viewport.Height * (y - this.View.WindowRect.Top) / this.View.WindowRect.Height;
			
            bool isIndexed = true;
			var pref = series as IHasCategoryModePreference;
            var mode = CategoryMode.Mode0;
            if (pref != null)
            {
                // The series picks its mode for this axis. Mode2 items are not tied to a single
                // index, so they get a band instead of a marker.
                mode = pref.PreferredCategoryMode(s.CategoryAxis);
                if (mode == CategoryMode.Mode2)
                    isIndexed = false;
            }

            // A marker at the value point is drawn only when the series is indexed and
            // HighlightType is not Shape. Mode2 or Shape gives a band across the category slot.
            bool forcePoint = true;
			if (!isIndexed || this.HighlightType == CategoryItemHighlightType.Shape)
				forcePoint = false;
			
			if (forcePoint)
			{
                // Point in pixels of the series value nearest the cursor, estimated between items
                // when UseInterpolation is true.
                Point pt = series.GetSeriesValuePosition(this.CurrentPosition, this.UseInterpolation);
                this.PreparePoint(pt, f, series);
			}
			else
			{
                Point pt = series.GetSeriesValuePosition(this.CurrentPosition, this.UseInterpolation);

				Rect r;
                if (this.IsVertical)
                {
                    double value = pt.Y;
                    var cat = s.CategoryAxis;
                    // Mode0 uses the fixed configured width. The other modes use the axis group
                    // size in pixels, so the band fills the category slot.
                    double highlightRectWidth = this._mode0HighlightWidth;
                    if (mode != CategoryMode.Mode0)
                    {
                        highlightRectWidth = cat.GetGroupSize(this.View.WindowRect, this.View.Viewport);
                    }
                    //prepwork - doing it here cause we bail early
                    if (double.IsNaN(highlightRectWidth) || double.IsInfinity(highlightRectWidth))
                        return;
                    // The band is centred on the value and spans the whole viewport width. For
                    // example, value 200 and width 10 give a band from 195 to 205.
                    r = new Rect(this.Viewport.Left, value - highlightRectWidth / 2, this.Viewport.Width, highlightRectWidth); 
                }
                else
                {
                    double value = pt.X;
                    var cat = s.CategoryAxis;
                    double highlightRectWidth = this._mode0HighlightWidth;
                    if (mode != CategoryMode.Mode0)
                    {
                        highlightRectWidth = cat.GetGroupSize(this.View.WindowRect, this.View.Viewport);
                    }
                    //prepwork - doing it here cause we bail early
                    if (double.IsNaN(highlightRectWidth) || double.IsInfinity(highlightRectWidth))
                        return;
                    // The band is centred on the value and spans the whole viewport height. For
                    // example, value 300 and width 40 give a band from 280 to 320.
                    r = new Rect(value - highlightRectWidth / 2, this.Viewport.Top, highlightRectWidth, this.Viewport.Height); 
                }

			    //clip the highlight to the viewport
                r.Intersect(this.View.Viewport);

			    this.PrepareRect(r, f, series);
			}
		}
		
        /// <summary>
        /// Builds a marker entry. Its Right and Bottom stay NaN, so if it has no marker template,
        /// RenderRect collapses it instead of drawing it.
        /// </summary>
        internal virtual void PreparePoint(Point pt, CategoryItemHighlightLayerFrame frame, Series target)
		{
			ItemHighlightFrameRect r = new ItemHighlightFrameRect(); //the highlight element is the full bounds of the chart, though, our view path will clip it 
			var markerSeries = target as MarkerSeries;
            r.Left = pt.X; r.Top = pt.Y; // only the position is needed for a point.
			// An explicit layer brush or outline wins. Only when it is null does the series
			// colour, lightened, take its place.
			r.Brush = this.GetBrush();
			r.Outline = this.GetOutline();
            if (r.Brush == null)
            {
                if (markerSeries != null)
                    //This is a lightened version of MarkerSeries default brush
                    r.Brush = this.ItemView.GetLightenedBrush(markerSeries.ActualMarkerBrush); //use the lighter version if the series is a markerseries
                else
                    r.Brush = this.ItemView.GetLightenedBrush(target.ActualBrush); //lightened version of the brush for the series
            }
            if (r.Outline == null)
            {
                if (markerSeries != null)
                    //This is a lightened version of MarkerSeries default brush
                    r.Outline = this.ItemView.GetLightenedBrush(markerSeries.ActualMarkerOutline); //use the lighter version if the series is a markerseries
                else
                    r.Outline = this.ItemView.GetLightenedBrush(target.ActualOutline); //lightened version of the outline for the series
            }

            r.StrokeThickness = this.Thickness;
            // The key is the series hash, giving one entry per series per frame. The interpolator
            // pairs entries across frames by this key, so each series' highlight animates from its
            // own previous position.
            r.TimeStamp = target.GetHashCode();
            r.DataItem = GetDataItem(target, pt);

            DataTemplate markerTemplate = (null != target as MarkerSeries) ? ((MarkerSeries)target).ActualMarkerTemplate : null;
            r.MarkerTemplate = (null != this.MarkerTemplate) ? this.MarkerTemplate : markerTemplate;
			// A NaN position means no value was found, so no entry is added. Dictionary.Add throws
			// on a duplicate key, so each series may be prepared only once per frame.
			if (!double.IsNaN(r.Left) && !double.IsNaN(r.Top))
                frame.Rects.Add(r.TimeStamp, r);   
		}

        private DataContext GetDataItem(Series target, Point pt)
        {
            object i = target.GetItem(pt);
            double fit = target.GetExactItemIndex(pt);
            if (this.UseInterpolation)
            {
                // A fractional index, such as 3.4, lies between two items and matches no single
                // item, so no item is reported. An index of 3.0 keeps the item.
                if (fit != Math.Floor(fit))
                {
                    i = null;
                }
            }
            return new DataContext()
            {
                Series = target,
                Item = i
            };
        }
		
        /// <summary>
        /// Builds a band entry. All four edges are set, so RenderRect can draw it.
        /// </summary>
        internal virtual void PrepareRect(Rect rect, CategoryItemHighlightLayerFrame frame, Series target)
		{
			ItemHighlightFrameRect r = new ItemHighlightFrameRect(); //the highlight element is the full bounds of the chart, though, our view path will clip it 
            r.Left = rect.Left;
            r.Top = rect.Top;
            r.Right = rect.Right;
            r.Bottom = rect.Bottom;
            r.Brush = this.GetBrush();
			r.Outline = this.GetOutline();
            if (r.Brush == null && target != null)
            {
                r.Brush = this.ItemView.GetLightenedTranslucentBrush(target.ActualBrush); //Lighter than the shape but more transparent.
            }
            if (r.Outline == null && target != null)
            {
                r.Outline = this.ItemView.GetLightenedTranslucentBrush(target.ActualOutline); //Lighter than the shape but more transparent.
            }

            r.StrokeThickness = this.Thickness;
            r.TimeStamp = target.GetHashCode();
            // Empty rectangles, such as bands clipped fully away, are left out of the frame.
            if (!rect.IsEmpty)
                frame.Rects.Add(r.TimeStamp, r);
        }
		
        /// <summary>
        /// Renders the current frame data to the given view.
        /// </summary>
        /// <param name="frame">The <see cref="Frame"/> from which to render.</param>
        /// <param name="view">The <see cref="SeriesView"/> to which to render data.</param>
        /// <remarks>
        /// <see cref="SeriesView"/> instance is passed in Silverlight and WPF4 versions, but not WPF3. This is to avoid requiring a cast in Silverlight and WPF4.
        /// </remarks>
		protected override void RenderFrame(Frame frame, SeriesView view)
		{
			base.RenderFrame(frame, view);
			
            // Pool indexers hand out visuals by position and create more as needed. Setting Count
            // afterwards deactivates any visual left over from a frame that had more entries.
            var rp = this.ItemView.RectPool;
            var ip = this.ItemView.MarkerPool;
            int rc = 0;
            int ic = 0;
            CategoryItemHighlightLayerFrame fm = (CategoryItemHighlightLayerFrame)frame;
            foreach (ItemHighlightFrameRect r in fm.Rects.Values)
            {
                // Entries with a marker template become ContentControls, and all others become
                // Rectangles. Each kind uses its own running index into its own pool.
                if (r.MarkerTemplate != null)
                {
                    ContentControl icontent = ip[ic];
                    this.RenderPoint(r, icontent);
                    ic++;
                }
                else
                {
                    Rectangle rect = rp[rc];
                    this.RenderRect(r, rect);
                    rc++;
                }
            }
            //deactivate leftovers
            rp.Count = rc;
            ip.Count = ic;
		}

        internal virtual void RenderPoint(ItemHighlightFrameRect rect, ContentControl markerVisual)
        {
            if (double.IsNaN(rect.Left)
                ||
                double.IsNaN(rect.Top)
                ||
                double.IsNaN(rect.StrokeThickness))
            {
                markerVisual.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (rect.DataItem != null)
            {
                // The item's brush is passed into the DataContext so the marker template can bind
                // to ItemBrush.
                DataContext context = (DataContext)rect.DataItem;
                context.ItemBrush = rect.Brush;
            }

            ItemView.PositionMarker(markerVisual, rect.Left, rect.Top);
            markerVisual.ContentTemplate = rect.MarkerTemplate;
            markerVisual.Content = rect.DataItem;

        }

        internal virtual void RenderRect(ItemHighlightFrameRect rect, Rectangle rectVisual)
        {
            if ((double.IsNaN(rect.Left))
                ||
                double.IsNaN(rect.Top)
                ||
                double.IsNaN(rect.Bottom)
                ||
                double.IsNaN(rect.Right)
                ||
                double.IsNaN(rect.StrokeThickness))
            {
                rectVisual.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
            // Width and height come from the edge differences. An entry with NaN edges never gets
            // here because of the check above.
            ItemView.PositionRectangle(rectVisual, rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
            rectVisual.Fill = rect.Brush;
            rectVisual.Stroke = rect.Outline;
            rectVisual.StrokeThickness = rect.StrokeThickness;
        }
        
		#endregion
	}
}
