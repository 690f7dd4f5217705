/*
 * Holds one snapshot of where the category tooltip popup and its pointer go, which
 * CategoryToolTipLayer fills in PrepareFrame and reads back in RenderFrame. Previous, current and
 * transition frames are blended by Interpolate during animated transitions. NaN in a coordinate
 * marks "no tooltip", and RenderFrame hides the popup when any of the four coordinates is NaN.
 */
using System.ComponentModel;
using System.Windows;
using Infragistics.Controls.Charts.Util;

namespace Infragistics.Controls.Charts
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class CategoryToolTipLayerFrame : Frame
	{
		public double TooltipYCoord { get; set; }

		public double TooltipXCoord { get; set; }

		public double PointerPositionYCoord { get; set; }

		public double PointerPositionXCoord { get; set; }

		public double TooltipWidth { get; set; }

		public double TooltipHeight { get; set; }

		/// <summary>
		/// Starting every value at NaN keeps the popup hidden until PrepareFrame has computed a
		/// real placement.
		/// </summary>
		public CategoryToolTipLayerFrame()
		{
			TooltipXCoord = double.NaN;
			TooltipYCoord = double.NaN;
			PointerPositionXCoord = double.NaN;
			PointerPositionYCoord = double.NaN;
			TooltipWidth = double.NaN;
			TooltipHeight = double.NaN;
		}

		/// <summary>
		/// Each value is a linear blend, min + (max - min) * p; for example, min 100, max 200 and p
		/// 0.25 give 125.
		/// </summary>
		public override void Interpolate( float p, Frame min, Frame max )
		{
			CategoryToolTipLayerFrame minFrame = (CategoryToolTipLayerFrame)min;
			CategoryToolTipLayerFrame maxFrame = (CategoryToolTipLayerFrame)max;

			// A NaN start jumps straight to the target instead of blending, since NaN arithmetic
			// would keep the result NaN and the tooltip hidden.
			if ( double.IsNaN(minFrame.TooltipXCoord ) )
				this.TooltipXCoord = maxFrame.TooltipXCoord;
			else
				this.TooltipXCoord = minFrame.TooltipXCoord + ( maxFrame.TooltipXCoord - minFrame.TooltipXCoord ) * p;
			
			if ( double.IsNaN( minFrame.TooltipYCoord ) )
				this.TooltipYCoord = maxFrame.TooltipYCoord;
			else
				this.TooltipYCoord = minFrame.TooltipYCoord + ( maxFrame.TooltipYCoord - minFrame.TooltipYCoord ) * p;

			if ( double.IsNaN( minFrame.PointerPositionXCoord ) )
				this.PointerPositionXCoord = maxFrame.PointerPositionXCoord;
			else
				this.PointerPositionXCoord = minFrame.PointerPositionXCoord + ( maxFrame.PointerPositionXCoord - minFrame.PointerPositionXCoord ) * p;

			if ( double.IsNaN( minFrame.PointerPositionYCoord ) )
				this.PointerPositionYCoord = maxFrame.PointerPositionYCoord;
			else
				this.PointerPositionYCoord = minFrame.PointerPositionYCoord + ( maxFrame.PointerPositionYCoord - minFrame.PointerPositionYCoord ) * p;

			if ( double.IsNaN(minFrame.TooltipWidth ))
				this.TooltipWidth = maxFrame.TooltipWidth;
			else
				this.TooltipWidth = minFrame.TooltipWidth + ( maxFrame.TooltipWidth - minFrame.TooltipWidth ) * p;
			
			if ( double.IsNaN( minFrame.TooltipHeight ) )
				this.TooltipHeight = maxFrame.TooltipHeight;
			else
				this.TooltipHeight = minFrame.TooltipHeight + ( maxFrame.TooltipHeight - minFrame.TooltipHeight ) * p;
		}
	}
}
