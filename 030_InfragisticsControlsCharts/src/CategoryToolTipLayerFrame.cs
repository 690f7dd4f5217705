using System.ComponentModel;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Contains information about the coordinates of the tooltip.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class CategoryToolTipLayerFrame
		: Frame
	{
		#region Members
		// for quick interpolation, we define our own versions of these properties here.

		/// <summary>
		/// Gets or sets the y coordinate of the tooltip.
		/// </summary>
		public double TooltipYCoord { get; set; }

		/// <summary>
		/// Gets or sets the x coordinate of the tooltip.
		/// </summary>
		public double TooltipXCoord { get; set; }

		/// <summary>
		/// Gets or sets the y coordinate of the pointer.
		/// </summary>
		public double PointerPositionYCoord { get; set; }

		/// <summary>
		/// Gets or sets the x coordinate of the pointer.
		/// </summary>
		public double PointerPositionXCoord { get; set; }

		/// <summary>
		/// Gets the width of the tooltip.
		/// </summary>
		/// <value>The width of the tooltip.</value>
		public double TooltipWidth { get; set; }

		/// <summary>
		/// Gets the height of the tooltip.
		/// </summary>
		/// <value>The height of the tooltip.</value>
		public double TooltipHeight { get; set; }
		#endregion //Members

		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryToolTipLayerFrame"/> class.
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
		/// Interpolate the specified values between the two frames.
		/// </summary>
		/// <param name="p">A floating point value between 0.0 and 1.0. 0.0 represents an exact copy of the first frame. 1.0 is an exact copy of the second frame.</param>
		/// <param name="min">The first frame to interpolate.</param>
		/// <param name="max">The second frame to interpolate.</param>
		public override void Interpolate(float p, Frame min, Frame max)
		{
			var lower = (CategoryToolTipLayerFrame)min;
			var upper = (CategoryToolTipLayerFrame)max;

			// When the start frame has no value, the end value is taken directly, so a tooltip
			// appearing jumps into place rather than sliding from NaN.
			if (double.IsNaN(lower.TooltipXCoord))
			{
				this.TooltipXCoord = upper.TooltipXCoord;
			}
			else
			{
				this.TooltipXCoord = lower.TooltipXCoord + ((upper.TooltipXCoord - lower.TooltipXCoord) * p);
			}

			if (double.IsNaN(lower.TooltipYCoord))
			{
				this.TooltipYCoord = upper.TooltipYCoord;
			}
			else
			{
				this.TooltipYCoord = lower.TooltipYCoord + ((upper.TooltipYCoord - lower.TooltipYCoord) * p);
			}

			if (double.IsNaN(lower.PointerPositionXCoord))
			{
				this.PointerPositionXCoord = upper.PointerPositionXCoord;
			}
			else
			{
				this.PointerPositionXCoord = lower.PointerPositionXCoord + ((upper.PointerPositionXCoord - lower.PointerPositionXCoord) * p);
			}

			if (double.IsNaN(lower.PointerPositionYCoord))
			{
				this.PointerPositionYCoord = upper.PointerPositionYCoord;
			}
			else
			{
				this.PointerPositionYCoord = lower.PointerPositionYCoord + ((upper.PointerPositionYCoord - lower.PointerPositionYCoord) * p);
			}

			if (double.IsNaN(lower.TooltipWidth))
			{
				this.TooltipWidth = upper.TooltipWidth;
			}
			else
			{
				this.TooltipWidth = lower.TooltipWidth + ((upper.TooltipWidth - lower.TooltipWidth) * p);
			}

			if (double.IsNaN(lower.TooltipHeight))
			{
				this.TooltipHeight = upper.TooltipHeight;
			}
			else
			{
				this.TooltipHeight = lower.TooltipHeight + ((upper.TooltipHeight - lower.TooltipHeight) * p);
			}
		}
	}
}
