/*
 * Holds one animation frame of tooltip layout state in ten lists: target and actual coordinates,
 * widths, heights, leader brushes, tooltip content, data contexts and pooled containers.
 * Interpolate fills this frame from a min and a max frame at progress p. Numeric lists go through
 * Frame.Interpolate, brushes are passed with no interpolation, and the three object lists take the
 * max frame's values.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using Infragistics.Controls.Charts.Util;
using System.Windows.Media.Animation;

namespace Infragistics.Controls.Charts
{
	/// <exclude />
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class ItemTooltipLayerFrame : Frame
	{
		/// <exclude />
		public List<double> TooltipYCoords
		{
			get;
			set;
		}

		/// <exclude />
		public List<double> TooltipXCoords
		{
			get;
			set;
		}

		/// <exclude />
        public List<double> ActualTooltipYCoords
		{
			get;
			set;
		}

		/// <exclude />
        public List<double> ActualTooltipXCoords
		{
			get;
			set;
		}

		/// <exclude />
		public List<object> TooltipObjects
		{
			get;
			set;
		}

		/// <exclude />
		public List<object> TooltipDataContexts
		{
			get;
			set;
		}

		/// <exclude />
		public List<object> TooltipContainers
		{
			get;
			set;
		}

		/// <exclude />
		public List<double> TooltipWidths
		{
			get;
			set;
		}

		/// <exclude />
		public List<double> TooltipHeights
		{
			get;
			set;
		}

		/// <exclude />
		public List<Brush> LeaderBrushes
		{
			get;
			set;
		}

		/// <exclude />
		public ItemTooltipLayerFrame()
		{
            // Every list starts empty rather than null, so Interpolate and callers can use them at
            // once.
            this.TooltipYCoords = new List<double>();
            this.TooltipXCoords = new List<double>();
            this.ActualTooltipYCoords = new List<double>();
            this.ActualTooltipXCoords = new List<double>();
			this.TooltipObjects = new List<object>();
			this.TooltipDataContexts = new List<object>();
			this.TooltipContainers = new List<object>();
			this.TooltipWidths = new List<double>();
			this.TooltipHeights = new List<double>();
			this.LeaderBrushes = new List<Brush>();
		}

		/// <exclude />
		public override void Interpolate(float p, Frame min, Frame max)
		{
			// Both bounding frames must be ItemTooltipLayerFrame; any other Frame type makes these
			// casts throw InvalidCastException.
			ItemTooltipLayerFrame minx = (ItemTooltipLayerFrame)min;
			ItemTooltipLayerFrame maxx = (ItemTooltipLayerFrame)max;

			Frame.Interpolate(this.TooltipYCoords, p, minx.TooltipYCoords, maxx.TooltipYCoords);
			Frame.Interpolate(this.TooltipXCoords, p, minx.TooltipXCoords, maxx.TooltipXCoords);
			Frame.Interpolate(this.ActualTooltipYCoords, p, minx.ActualTooltipYCoords, maxx.ActualTooltipYCoords);
			Frame.Interpolate(this.ActualTooltipXCoords, p, minx.ActualTooltipXCoords, maxx.ActualTooltipXCoords);
			Frame.Interpolate(this.TooltipWidths, p, minx.TooltipWidths, maxx.TooltipWidths);
			Frame.Interpolate(this.TooltipHeights, p, minx.TooltipHeights, maxx.TooltipHeights);
			// Brushes are passed with InterpolationMode.NoInterpolation instead of being blended
			// like the numeric lists.
			Frame.Interpolate(this.LeaderBrushes, p, minx.LeaderBrushes, maxx.LeaderBrushes, InterpolationMode.NoInterpolation);
			// The value delegate ignores the progress values and returns maxVal, so content
			// switches straight to the target frame's entry at any p instead of blending; the
			// factory delegate yields null.
			InterpolationUtil.InterpolateValues<object>(
				this.TooltipObjects, p, 
				minx.TooltipObjects, maxx.TooltipObjects,
				() =>
				{
					return  null;
				},
				delegate(double ip, double iq, object minVal, object maxVal)
				{
					return  maxVal;
				}
			);
			InterpolationUtil.InterpolateValues<object>(
				this.TooltipDataContexts, p, 
				minx.TooltipDataContexts, maxx.TooltipDataContexts,
				() =>
				{
					return  null;
				},
				delegate(double ip, double iq, object minVal, object maxVal)
				{
					return  maxVal;
				}
			);
			// Containers follow the max frame as well, so this frame refers to the same pooled
			// containers as the target frame.
			InterpolationUtil.InterpolateValues<object>(
				this.TooltipContainers, p, 
				minx.TooltipContainers, maxx.TooltipContainers,
				() =>
				{
					return  null;
				},
				delegate(double ip, double iq, object minVal, object maxVal)
				{
					return  maxVal;
				}
			);
		}
	}
}
