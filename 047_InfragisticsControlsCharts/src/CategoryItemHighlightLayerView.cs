using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Infragistics.Controls.Charts.Util;
using System;

namespace Infragistics.Controls.Charts
{
	/// <summary>
    /// The <see cref="SeriesView"/> used for <see cref="CategoryItemHighlightLayer"/>.
	/// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class CategoryItemHighlightLayerView : AnnotationLayerView
	{
        #region Members

        /// <summary>
        /// Layout rounding is turned off so that bands moving by fractions of a pixel during
        /// animation aren't snapped to whole pixels.
        /// </summary>
        private Canvas _rectCanvas = new Canvas { UseLayoutRounding = false };
        private Canvas _markerCanvas = new Canvas();

        #endregion
        #region Constructor

        /// <summary>
        /// Constructs an instance of the <see cref="CategoryItemHighlightLayerView"/> class.
        /// </summary>
        /// <param name="model">The <see cref="CategoryItemHighlightLayer"/> associated with this view.</param>
        public CategoryItemHighlightLayerView(CategoryItemHighlightLayer model) : base(model)
        {
            this.ItemModel = model;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Returns the model instance.
        /// </summary>
        protected CategoryItemHighlightLayer ItemModel { get; set; }

        /// <summary>
        /// Returns the pool of rectangles available.
        /// </summary>
        protected internal Pool<Rectangle> RectPool { get; set; }

        /// <summary>
        /// Returns the pool of contents to be available.
        /// </summary>
        protected internal Pool<ContentControl> MarkerPool { get; set; }
		#endregion

        #region Methods

        #region Overrides

        /// <summary>
        /// Called upon the virtual method initializing the object.
        /// </summary>
        /// <remarks>
        /// This is effectively this class's constructor. Call the 'base.OnInit()' method
        /// in the constructor to enable this functionality. This reason for this was to allow
        /// initialization of data structures that would otherwise not be initialized until after
        /// the constructor had completed.
        /// This might be subject to change in the future.
        /// </remarks>
        public override void OnInit()
        {
            base.OnInit();
            // Create adds each new visual to its canvas and Destroy removes it. Activate and
            // Disactivate only toggle Visibility, so visuals are reused rather than rebuilt each
            // frame.
            this.RectPool = new Pool<Rectangle>()
            {
                Create = RectCreate,
                Activate = RectActivate,
                Disactivate = RectDisactivate,
                Destroy = RectDestroy
            };
            this.MarkerPool = new Pool<ContentControl>()
            {
                Create = MarkerCreate,
                Activate = MarkerActivate,
                Disactivate = MarkerDisactivate,
                Destroy = MarkerDestroy
            };
        }

        /// <summary>
        /// Overridden to handle creating our canvases when the template is bound.
        /// </summary>
        protected internal override void OnTemplateProvided()
        {
            base.OnTemplateProvided();
            // Markers are added after rectangles, so markers draw on top of bands.
            this.RootCanvas.Children.Add(_rectCanvas);
            this.RootCanvas.Children.Add(_markerCanvas);
        }

		#endregion

        #region Pool Creation

        private Rectangle RectCreate()
        {
            var rect = new Rectangle();
            this._rectCanvas.Children.Add(rect);
            return rect;
        }

        private void RectActivate(Rectangle rect)
        {
            rect.Visibility = System.Windows.Visibility.Visible;
        }

        private void RectDisactivate(Rectangle rect)
        {
            rect.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void RectDestroy(Rectangle rect)
        {
            this._rectCanvas.Children.Remove(rect);
        }
        private ContentControl MarkerCreate()
        {
            var markerVisual = new ContentControl();
            this._markerCanvas.Children.Add(markerVisual);
            return markerVisual;
        }

        private void MarkerActivate(ContentControl marker)
        {
            marker.Visibility = System.Windows.Visibility.Visible;
        }

        private void MarkerDisactivate(ContentControl marker)
        {
            marker.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void MarkerDestroy(ContentControl marker)
        {
            this._markerCanvas.Children.Remove(marker);
        }
		#endregion
		/// <summary>
		/// Returns a lightened version of the given brush.
		/// </summary>
		/// <param name="brush"></param>
		/// <returns></returns>
		public Brush GetLightenedBrush(Brush brush)
		{
            if (brush != null)
            {
                // Lightens the brush by a factor of 0.3. A null brush gives null, so the frame
                // entry stays without a colour.
                return BrushUtil.GetLightened(brush, .3);
            }
            return null;
		}

		/// <summary>
		/// Returns a lightened stroke of the given brush with partial opacity.
		/// </summary>
		/// <param name="brush"></param>
		/// <returns></returns>
		public Brush GetLightenedTranslucentBrush(Brush brush)
		{
            if (brush != null)
            {
                // Same lightening as GetLightenedBrush, plus 0.3 opacity, so the band over the
                // series stays see-through.
                Brush newBrush = BrushUtil.GetLightened(brush, .30);
                newBrush.Opacity = .3;
                return newBrush;
            }
            return null;
		}

        internal void PositionRectangle(Rectangle rectVisual, double left, double top, double width, double height)
        {
            // Visibility is set here because a NaN frame may have collapsed this pooled rectangle
            // earlier.
            rectVisual.Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(rectVisual, left);
            Canvas.SetTop(rectVisual, top);
            rectVisual.Width = width;
            rectVisual.Height = height;
        }

		internal void PositionMarker(ContentControl markerVisual, double x, double y)
		{
            // Measuring with unbounded space gives the template's natural size. Half of it is then
            // subtracted to centre the marker on the point. For example, a 12×12 marker at (100,
            // 50) is placed at (94, 44).
            markerVisual.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
			double markerOffsetX = 0d - .5d * markerVisual.DesiredSize.Width;
			double markerOffsetY = 0d - .5d * markerVisual.DesiredSize.Height;
            Canvas.SetLeft(markerVisual, x + markerOffsetX);
            Canvas.SetTop(markerVisual, y + markerOffsetY);
		}
		#endregion
	}
}
