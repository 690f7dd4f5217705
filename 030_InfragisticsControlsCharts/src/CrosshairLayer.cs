using Infragistics.Controls.Charts.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Infragistics;

namespace Infragistics.Controls.Charts
{
	#region Frame Class
	/// <summary>
	/// Represents a frame for a target of the <see cref="CrosshairLayer"/> object.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class CrosshairLayerFrame : Frame
	{
		/// <summary>
		/// Returns the heights of the end points of lines.
		/// </summary>
		public List<double> LineHeights { get; set;}
		/// <summary>
		/// Returns the widths of the end points of lines.
		/// </summary>
		public List<double> LineWidths { get; set; }
		/// <summary>
		/// Returns the brushes to use for each line in the frame.
		/// </summary>
		public List<Brush> LineBrushes { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="CrosshairLayerFrame"/> class.
		/// </summary>
        public CrosshairLayerFrame()
		{
			// The three lists run in parallel: index i in each describes the same series line, so
			// they must always be filled and cleared together.
			this.LineHeights = new List<double>();
			this.LineWidths = new List<double>();
			this.LineBrushes = new List<Brush>();
		}

        /// <summary>
        /// Implements interpolation between an older frame and new frame.
        /// </summary>
        /// <param name="p">A linear progress value between 0.0 and 1.0.</param>
        /// <param name="min">The older frame.</param>
        /// <param name="max">The new frame.</param>
        public override void Interpolate(float p, Frame min, Frame max)
		{
			CrosshairLayerFrame minCast = min as CrosshairLayerFrame;
			CrosshairLayerFrame maxCast = max as CrosshairLayerFrame;
			// Each list is interpolated element by element, so frames whose lists differ in length
			// rely on the interpolation helper to handle the mismatch; min and max must both be
			// CrosshairLayerFrame or the casts yield null.
			Interpolate(this.LineHeights, p, minCast.LineHeights, maxCast.LineHeights);
			Interpolate(this.LineWidths, p, minCast.LineWidths, maxCast.LineWidths);
            // Brushes blend in RGB space so a line's colour shifts smoothly while the layer
            // animates between two pointer positions.
            Interpolate(this.LineBrushes, p, minCast.LineBrushes, maxCast.LineBrushes, Infragistics.InterpolationMode.RGB);
		}
	}
	#endregion

	#region View Class

	/// <summary>
	/// Represents a view for displaying a <see cref="CrosshairLayer"/> object.
	/// </summary>
	public class CrosshairLayerView : AnnotationLayerView
	{
		#region Members
		/// <summary>
		/// Layout rounding is off so that lines placed at fractional pixel positions are not
		/// snapped by the layout system.
		/// </summary>
		Canvas _lineCanvas = new Canvas() { UseLayoutRounding = false };
		#endregion // Members

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="CrosshairLayerView"/> class.
		/// </summary>
		public CrosshairLayerView(CrosshairLayer model)
			: base(model)
		{
			this.CrosshairModel = model;
		}
		#endregion // Constructor

		#region Properties
		/// <summary>
		/// Gets or sets a reference to the model which this view contains.
		/// </summary>
		protected CrosshairLayer CrosshairModel { get; set; }
		#endregion // Properties

		#region Methods
		/// <summary>
		/// Called when the control has been initialized.
		/// </summary>
		public override void OnInit()
		{
			base.OnInit();

			// The pool recycles Path elements across frames; lines beyond the active count are
			// collapsed rather than removed, and only destroyed ones leave the canvas.
			this.LinePool = new Pool<Path>
			{
				Create = LineCreate,
				Activate = LineActivate,
				Disactivate = LineDisactivate,
				Destroy = LineDestroy,
			};
		}

		/// <summary>
		/// Called after the template has been applied to the <see cref="CrosshairLayerView"/>.
		/// </summary>
		protected internal override void OnTemplateProvided()
		{
			base.OnTemplateProvided();

			// The line canvas outlives template changes, so it is detached from any previous root
			// before it is added again; adding it while still parented would throw.
			if (this._lineCanvas != null)
				this._lineCanvas.Detach();

			this.RootCanvas.Children.Add(this._lineCanvas);
		}

		Path LineCreate()
		{
			var path = new Path();
			// Lines must not take hit tests, or they would sit under the pointer and intercept the
			// very events that drive the crosshair.
			path.IsHitTestVisible = false;
			path.RenderTransform = new TranslateTransform();

			// A new path joins the canvas as soon as it is created, so every pooled line is
			// already in the visual tree when activated.
			this._lineCanvas.Children.Add(path);
			return path;
		}

		void LineActivate(Path line)
		{
			line.Visibility = Visibility.Visible;
		}

		void LineDisactivate(Path line)
		{
			line.Visibility = Visibility.Collapsed;
		}

		void LineDestroy(Path line)
		{
			_lineCanvas.Children.Remove(line);
		}

		/// <summary>
		/// Returns a lightened version of the brush.
		/// </summary>
		/// <param name="brush"></param>
		public Brush GetLightenedBrush(Brush brush)
		{
			// The lightening amount is fixed at 0.1, so a crosshair drawn with a series' own brush
			// stays distinguishable from that series.
			return BrushUtil.GetLightened(brush, .1);
		}
		#endregion // Methods

		#region Properties
		/// <summary>
		/// Returns the pool of Path objects for the crosshair lines.
		/// </summary>
		protected internal Pool<Path> LinePool { get; set; }
		#endregion // Properties
	}
	#endregion // View Class

	#region Layer Class
	/// <summary>
	/// Represents an annotation layer that contains pointer events and fires pointer attachment events
	/// whenever a mouse point is active. It also exposes various <see cref="Series"/> data values at the
	/// location of the mouse event.
	/// </summary>
	public class CrosshairLayer : AnnotationLayer
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="CrosshairLayer"/> class.
		/// </summary>
		public CrosshairLayer()
		{
			var f1 = new CrosshairLayerFrame();
			var f2 = new CrosshairLayerFrame();
            var f3 = new CrosshairLayerFrame();

			// This local is never read; the frame setup below does not depend on it.
			var transitionDuration = this.TransitionDuration.TotalSeconds;

			// Three frames are needed: previous and current are the interpolation end points and
			// the transition frame receives the blended result.
			this.PreviousFrame = f1;
			this.CurrentFrame = f2;
			this.TransitionFrame = f3;
			this.DefaultStyleKey = typeof(CrosshairLayer);
		}
		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Creates a view object for the control.
		/// </summary>
		protected override SeriesView CreateView()
		{
			return new CrosshairLayerView(this);
		}

		/// <summary>
		/// Called when the view object has been created.
		/// </summary>
		/// <param name="view">The <see cref="SeriesView"/> instance.</param>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			this.CrosshairView = (CrosshairLayerView)view;
		}

		/// <summary>
		/// Gets or sets a reference to the view object associated with this control.
		/// </summary>
		protected CrosshairLayerView CrosshairView { get; set; }
		#endregion // Methods

		#region Properties

		#region DependencyProperties

		#region TargetSeries

		/// <summary>
		/// Identifies the TargetSeries dependency property.
		/// </summary>
		public static readonly DependencyProperty TargetSeriesProperty = DependencyProperty.Register("TargetSeries",
			typeof(Series), typeof(CrosshairLayer), new PropertyMetadata(null, (sender, e) =>
			{
				(sender as CrosshairLayer).RaisePropertyChanged("TargetSeries", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the <see cref="Series"/> to which to attach this crosshair layer to.
		/// </summary>
		public Series TargetSeries
		{
			get
			{
				return (Series)this.GetValue(CrosshairLayer.TargetSeriesProperty);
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
			typeof(bool), typeof(CrosshairLayer), new PropertyMetadata(true, (sender, e) =>
			{
				(sender as CrosshairLayer).RaisePropertyChanged("UseInterpolation", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets whether to use interpolated Category data from the data source.
		/// </summary>
		public bool UseInterpolation
		{
			get
			{
				return (bool)this.GetValue(CrosshairLayer.UseInterpolationProperty);
			}
			set
			{
				this.SetValue(UseInterpolationProperty, value);
			}
		}
		internal const string UseInterpolationPropertyName = "UseInterpolation";
		#endregion // UseInterpolation

		#region VerticalLineVisiblity

		/// <summary>
		/// Identifies the VerticalLineVisiblity dependency property.
		/// </summary>
		public static readonly DependencyProperty VerticalLineVisiblityProperty = DependencyProperty.Register("VerticalLineVisiblity",
			typeof(System.Windows.Visibility), typeof(CrosshairLayer), new PropertyMetadata(Visibility.Visible, (sender, e) =>
			{
				(sender as CrosshairLayer).RaisePropertyChanged("VerticalLineVisiblity", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the visibility for the vertical line.
		/// </summary>
		public Visibility VerticalLineVisiblity
		{
			get
			{
				return (Visibility)this.GetValue(CrosshairLayer.VerticalLineVisiblityProperty);
			}
			set
			{
				this.SetValue(VerticalLineVisiblityProperty, value);
			}
		}
		internal const string VerticalLineVisiblityPropertyName = "VerticalLineVisiblity";
		#endregion // VerticalLineVisiblity

		#region HorizontalLineVisiblity

		/// <summary>
		/// Identifies the HorizontalLineVisiblity dependency property.
		/// </summary>
		public static readonly DependencyProperty HorizontalLineVisiblityProperty = DependencyProperty.Register("HorizontalLineVisiblity",
			typeof(System.Windows.Visibility), typeof(CrosshairLayer), new PropertyMetadata(Visibility.Visible, (sender, e) =>
			{
				(sender as CrosshairLayer).RaisePropertyChanged("HorizontalLineVisiblity", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets the visibility for the horiztonal line.
		/// </summary>
		public Visibility HorizontalLineVisiblity
		{
			get
			{
				return (Visibility)this.GetValue(CrosshairLayer.HorizontalLineVisiblityProperty);
			}
			set
			{
				this.SetValue(HorizontalLineVisiblityProperty, value);
			}
		}
		internal const string HorizontalLineVisiblityPropertyName = "HorizontalLineVisiblity";
		#endregion // HorizontalLineVisiblity

		#region SkipUnknownValues

		/// <summary>
		/// Identifies the SkipUnknownValues dependency property.
		/// </summary>
		public static readonly DependencyProperty SkipUnknownValuesProperty = DependencyProperty.Register("SkipUnknownValues",
			typeof(bool), typeof(CrosshairLayer), new PropertyMetadata(true, (sender, e) =>
			{
				(sender as CrosshairLayer).RaisePropertyChanged("SkipUnknownValues", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// Gets or sets whether to skip unknown values when finding values to show in the overlay.
		/// </summary>
		public bool SkipUnknownValues
		{
			get
			{
				return (bool)this.GetValue(CrosshairLayer.SkipUnknownValuesProperty);
			}
			set
			{
				this.SetValue(SkipUnknownValuesProperty, value);
			}
		}
		internal const string SkipUnknownValuesPropertyName = "SkipUnknownValues";
		#endregion // SkipUnknownValues

		#endregion // DependencyProperties

		#endregion // Properties

		#region Event Handlers

		#region PropertyChanged

		/// <summary>
		/// Called when a property of the layer has been updated; redraws the layer for properties that affect the lines.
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
				case CrosshairLayer.HorizontalLineVisiblityPropertyName:
				case CrosshairLayer.VerticalLineVisiblityPropertyName:
				case CrosshairLayer.TargetSeriesPropertyName:
				case CrosshairLayer.UseInterpolationPropertyName:
					// Visibility, target and interpolation changes alter the lines, so they redraw
					// with animation; SkipUnknownValues is not in this list and takes effect only
					// on the next redraw.
					this.RenderSeries(true);
					break;
			}
		}
		#endregion // PropertyChanged

		#region DependentSeriesPropertyChangedOverride

		/// <summary>
		/// Overridable method which is called when a <see cref="Series"/> property changes.
		/// This method checks to see if the <see cref="Series"/> differs
		/// from the current value of the <see cref="TargetSeries"/> property. The <see cref="CrosshairLayer"/> will
		/// redraw if it uses the <see cref="Series"/> to render.
		/// </summary>
		/// <param name="series">The <see cref="Series"/> to use to render.</param>
		/// <param name="animate">Whether to animate the rendering.</param>
		protected override void OnDependentSeriesRender(Series series, bool animate)
		{
			// With no target series, every series change redraws the layer because all series
			// contribute lines.
			if (this.TargetSeries == null || this.TargetSeries == series)
			{
				// A dirty content state means a full render is already pending, so a second render
				// here would be redundant.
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
			var f = frame as CrosshairLayerFrame;
			var useInterpolation = this.UseInterpolation;
			var skipUnknowns = this.SkipUnknownValues;

			// Lists are cleared first so a frame never keeps lines from an earlier pointer
			// position, and an off-chart pointer leaves an empty frame with no lines.
			f.LineHeights.Clear();
			f.LineWidths.Clear();
			f.LineBrushes.Clear();

            // A NaN pointer coordinate means the pointer is not over the chart; returning leaves
            // the frame empty so RenderFrame hides every line.
            if (double.IsNaN(this.CurrentPosition.X) || double.IsNaN(this.CurrentPosition.Y))
                return;

            // A valid target series limits the crosshair to that one series; otherwise every valid
            // series in the viewer gets its own line.
            if (IsSeriesValid(this.TargetSeries))
            {
                PrepareSeries(this.TargetSeries, f, useInterpolation, skipUnknowns);
            }
            else
            {
                foreach(var s in this.SeriesViewer.Series)
                {
                    if(IsSeriesValid(s))
                    {
                        PrepareSeries(s, f, useInterpolation, skipUnknowns);
                    }
                }

            }
		}

		private void PrepareSeries(Series series, CrosshairLayerFrame f, bool useInterpolation, bool skipUnknowns)
		{
            // The returned position is in view pixels; it can hold NaN when no value is found, and
            // that NaN is carried into the frame unchanged.
            var pos = series.GetSeriesValuePosition(this.CurrentPosition, useInterpolation, skipUnknowns);
			// Brush priority is ActualBrush, then Brush, then a lightened copy of the series
			// brush; if all are null the line gets a null brush and draws nothing.
			Brush brush = this.ActualBrush;
			if(brush == null)
				brush = this.Brush;
			if (brush == null)
			{
                brush = series.ActualBrush;
				if (brush != null)
					brush = this.CrosshairView.GetLightenedBrush(brush);
			}

			f.LineBrushes.Add(brush);

			// Y becomes the horizontal line's height and X the vertical line's offset, both added
			// at the same index as the brush.
			f.LineHeights.Add(pos.Y);
            f.LineWidths.Add(pos.X);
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

			var linePool = this.CrosshairView.LinePool;
			var f = frame as CrosshairLayerFrame;

			int count = f.LineHeights.Count;
			int lineIndex = 0;
			var viewport = view.Viewport;
            var left = viewport.Left;
            var right = viewport.Right;
            var top = viewport.Top;
            var bottom = viewport.Bottom;
			var showVertical = this.VerticalLineVisiblity == Visibility.Visible;
			var showHorizontal = this.HorizontalLineVisiblity == Visibility.Visible;


			for (int i = 0; i < count; ++i)
			{
				// Indexing the pool past its current count creates or activates a line, so the
				// pool grows to match the number of series.
				var line = linePool[lineIndex];
				++lineIndex;

				line.Stroke = f.LineBrushes[i];
				line.StrokeThickness = this.Thickness;
				line.Fill = f.LineBrushes[i];

				// Line properties
				line.StrokeLineJoin = this.LineJoin;
				line.StrokeStartLineCap = this.StartCap;
				line.StrokeEndLineCap = this.EndCap;
				line.StrokeDashCap = this.DashCap;
				line.StrokeMiterLimit = this.MiterLimit;
				if (this.DashArray != null)
					line.StrokeDashArray = this.DashArray.Duplicate();
				else
					line.StrokeDashArray = null;

				// Line Height and Width
				var height = Math.Floor(f.LineHeights[i]);
				var width = Math.Floor(f.LineWidths[i]);

				// Create path
				var geo = new PathGeometry();
				// Both lines of one series share a single path, so they always take the same brush
				// and dash settings.
				if (showVertical)
				{
					var vLine = new PathFigure();
					vLine.StartPoint = new Point(width, top);
					var vSegment = new LineSegment();
					vSegment.Point = new Point(width, bottom);
					vLine.Segments.Add(vSegment);
					geo.Figures.Add(vLine);
				}

				if (showHorizontal)
				{
					var hLine = new PathFigure();
					hLine.StartPoint = new Point(left, height);
					var hSegment = new LineSegment();
					hSegment.Point = new Point(right, height);
					hLine.Segments.Add(hSegment);
					geo.Figures.Add(hLine);
				}

				line.Data = geo;
			}

			// Setting the count deactivates any lines left from a frame that had more series,
			// collapsing them.
			linePool.Count = lineIndex;
		}

		#endregion // RenderFrame
		#endregion // Event Handlers
	}
	#endregion // Layer Class
}
