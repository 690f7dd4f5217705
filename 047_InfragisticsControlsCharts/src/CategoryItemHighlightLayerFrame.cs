using System.Collections.Generic;
using System.Windows;
using System.Linq;
using System.ComponentModel;

namespace Infragistics.Controls.Charts
{
	/// <summary>
    /// The <see cref="Frame"/> associated with a <see cref="CategoryItemHighlightLayer"/>.
	/// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public class CategoryItemHighlightLayerFrame : Frame
	{
        #region Members
        
        /// <summary>
        /// Pairs highlight entries between the previous and current frames by key, so that each
        /// series animates independently.
        /// </summary>
        private DictInterpolator<long, ItemHighlightFrameRect, CategoryItemHighlightLayerFrame> _interpolator;
        
        #endregion

        #region Constructor

		/// <summary>
		/// Creates the instance of this class.
		/// </summary>
        public CategoryItemHighlightLayerFrame() : base()
		{
			this.Rects = new Dictionary<long, ItemHighlightFrameRect>();
			
            // Entries are keyed by TimeStamp, which is the series hash, and every entry is kept.
            // Entries with no counterpart in the other frame are filled from a fresh
            // NaN-initialised rectangle.
            _interpolator = new DictInterpolator<long, ItemHighlightFrameRect, CategoryItemHighlightLayerFrame>(
              this.InterpolateRect,
              r => r.TimeStamp,
              r => true,
              () => { return new ItemHighlightFrameRect(); });
		}
		
		#endregion

        #region Properties

		/// <summary>
		/// Returns or sets the collection of highlight rectangles placed on the frame.
		/// </summary>
		public Dictionary<long, ItemHighlightFrameRect> Rects { get; set; }

        #endregion

		#region Methods

        /// <summary>
        /// Determines how the intermediate values inside of the frame should be computed, given a minimum and a maximum value.
        /// </summary>
        /// <param name="interpolated">The intermediate <see cref="ItemHighlightFrameRect"/> being computed</param>
        /// <param name="p">A float indicating the interpolation factor</param>
        /// <param name="min">The minimum <see cref="ItemHighlightFrameRect"/></param>
        /// <param name="max">The maximum <see cref="ItemHighlightFrameRect"/></param>
        /// <param name="minFrame">The minimum <see cref="Frame"/> from which <paramref name="min"/> came.</param>
        /// <param name="maxFrame">The maximum <see cref="Frame"/> from which <paramref name="max"/> came.</param>
        protected void InterpolateRect(ItemHighlightFrameRect interpolated, float p, ItemHighlightFrameRect min, ItemHighlightFrameRect max,
			CategoryItemHighlightLayerFrame minFrame, CategoryItemHighlightLayerFrame maxFrame)
		{
			// Take max's key first, so the interpolated entry keeps the same key as the frame
			// being animated towards.
			if (max != null)
                interpolated.TimeStamp = max.TimeStamp;
			else if (min != null)
                interpolated.TimeStamp = min.TimeStamp;
			else
                interpolated.TimeStamp = 0;
			
            // If min is missing, the value jumps straight to max. If max is missing, the value
            // becomes NaN, and that hides the visual at render. Otherwise it is a linear blend:
            // with p = 0.25, Top 100 to 200 gives 125.
            if (min == null || double.IsNaN(min.Top))
				interpolated.Top = max != null ? max.Top : double.NaN;
			else if (max == null || double.IsNaN(max.Top))
				interpolated.Top = double.NaN;
			else
				interpolated.Top = min.Top + p * (max.Top - min.Top);
				
            if (min == null || double.IsNaN(min.Left))
				interpolated.Left = max != null ? max.Left : double.NaN;
			else if (max == null || double.IsNaN(max.Left))
				interpolated.Left = double.NaN;
			else
				interpolated.Left = min.Left + p * (max.Left - min.Left);	
				
            if (min == null || double.IsNaN(min.Right))
				interpolated.Right = max != null ? max.Right : double.NaN;
			else if (max == null || double.IsNaN(max.Right))
				interpolated.Right = double.NaN;
			else
				interpolated.Right = min.Right + p * (max.Right - min.Right);	
				
            if (min == null || double.IsNaN(min.Bottom))
				interpolated.Bottom = max != null ? max.Bottom : double.NaN;
			else if (max == null || double.IsNaN(max.Bottom))
				interpolated.Bottom = double.NaN;
			else
				interpolated.Bottom = min.Bottom + p * (max.Bottom - min.Bottom);

            if (min == null || double.IsNaN(min.StrokeThickness))
                interpolated.StrokeThickness = max != null ? max.StrokeThickness : double.NaN;
            else if (max == null || double.IsNaN(max.StrokeThickness))
                interpolated.StrokeThickness = double.NaN;
            else
                interpolated.StrokeThickness = min.StrokeThickness + p * (max.StrokeThickness - min.StrokeThickness);

            // Brushes are blended per RGB channel. A null on either side skips the blend, just as
            // a missing value does above.
            if (min == null || min.Brush == null)
				interpolated.Brush = max != null ? max.Brush : null;
			else if (max == null || max.Brush == null)
				interpolated.Brush = null;
			else
				interpolated.Brush = BrushUtil.GetInterpolation(min.Brush, p, max.Brush, InterpolationMode.RGB);
				
            if (min == null || min.Outline == null)
				interpolated.Outline = max != null ? max.Outline : null;
			else if (max == null || max.Outline == null)
				interpolated.Outline = null;
			else
				interpolated.Outline = BrushUtil.GetInterpolation(min.Outline, p, max.Outline, InterpolationMode.RGB);

            // Templates and data items can't be blended, so the target frame's value is used for
            // every p.
            if (min == null || min.MarkerTemplate == null)
                interpolated.MarkerTemplate = max != null ? max.MarkerTemplate : null;
            else if (max == null || max.MarkerTemplate == null)
                interpolated.MarkerTemplate = null;
            else
                interpolated.MarkerTemplate = max.MarkerTemplate; //We can't interpolate these.

            if (min == null || min.DataItem == null)
                interpolated.DataItem = max != null ? max.DataItem : null;
            else if (max == null || max.DataItem == null)
                interpolated.DataItem = null;
            else
                interpolated.DataItem = max.DataItem; //We can't interpolate these.
		}

		/// <summary>
		/// Determines how a range frame should interpolate between a minimum and maximum frame.
		/// </summary>
		/// <remarks>
		/// This is generally not called by the developer, but is invoked automatically during rendering.
		/// </remarks>
		/// <param name="p">A float indicating the interpolation factor</param>
		/// <param name="min">The minimum frame</param>
		/// <param name="max">The maximum frame</param>
		public override void Interpolate(float p, Frame min, Frame max)
		{
            // Both frames must be CategoryItemHighlightLayerFrame, or the cast throws.
            CategoryItemHighlightLayerFrame min2 = (CategoryItemHighlightLayerFrame)min;
			CategoryItemHighlightLayerFrame max2 = (CategoryItemHighlightLayerFrame)max;	
			this._interpolator.Interpolate(this.Rects, p, min2.Rects, max2.Rects, min2, max2);
		}
		
		#endregion		
	}
	
	/// <summary>
    /// A rectangle associated with a <see cref="CategoryItemHighlightLayerFrame"/>.
	/// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public class ItemHighlightFrameRect
	{
		/// <summary>
		/// Returns or Sets a TimeStamp to allow for multiple items / versions hanging around.
		/// </summary>
		public long TimeStamp { get; set; }
		
		///<summary>
		///Changes the value for top
		///</summary>
		///
		public double Top { get; set; }
		///<summary>
		///Changes the value for left
		///</summary>
		///
		public double Left { get; set; }
		///<summary>
		///Changes the value for Right
		///</summary>
		///
		public double Right { get; set; }
		///<summary>
		///Changes the value for Bottom
		///</summary>
		///
		public double Bottom { get; set; }

		///<summary>
		///Changes the value for brush
		///</summary>
		///
		public System.Windows.Media.Brush Brush {  get; set; }
		///<summary>
		///Changes the value for outline
		///</summary>
		///
		public System.Windows.Media.Brush Outline {  get; set; }

        /// <summary>
        /// Returns or sets the <see cref="DataTemplate"/> to use to display the marker.
        /// </summary>
        public DataTemplate MarkerTemplate { get; set; }

        /// <summary>
        /// A DataContext with Item and ItemBrush properties.
        /// </summary>
        public object DataItem { get; set; }

		/// <summary>
		/// Returns or sets the line width of the outline
		/// </summary>
		public double StrokeThickness { get; set; }

        /// <summary>
        /// Constructs an <see cref="ItemHighlightFrameRect"/> instance.
        /// </summary>
        public ItemHighlightFrameRect()
        {
            // NaN marks a coordinate or thickness as unset. The render methods collapse any visual
            // whose needed values are NaN.
            this.TimeStamp = 0;
            this.Top = double.NaN;
            this.Left = double.NaN;
            this.Right = double.NaN;
            this.Left = double.NaN;
            this.Bottom = double.NaN;
            this.StrokeThickness = double.NaN;
        }
	}
}
