using System.ComponentModel;
using Infragistics.Controls.Gauges;



namespace Infragistics.Controls.Gauges
{
    //// Infragistics.Controls.Gauges.BulletGraphScaleFrame
	/// <summary>
	/// Alternate implementations of Gauge types that have been overridden to provide extended functionality within the Infragistics WPF environment. The methods in this class should not be called directly.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public class BulletGraphScaleFrame : LinearGraphScaleFrame
    {
        #region Constructor

        /// <summary>
        /// Class constructor.
        /// </summary>
        public BulletGraphScaleFrame()
        {
            // Starts with a non-null bar frame, so a new frame can be passed as previous or next
            // before anything assigns one.
            this.ActualValue = new LinearGraphRectFrame();

        }
        #endregion

        #region Overrides

        /// <summary>
        /// For internal and implementation use: Use this method to perform additional interpolation operations
        /// </summary>
        public override void Interpolate(double p, LinearGraphScaleFrame previous, LinearGraphScaleFrame next)
        {
            // The base class blends the inherited scale state first, so this override only adds
            // the actual-value bar.
            base.Interpolate(p, previous, next);

            // Both frames must be BulletGraphScaleFrame, or the cast throws InvalidCastException.
            // The blend receives p and its complement 1.0 - p, and the result replaces ActualValue
            // rather than changing it in place.
            this.ActualValue = LinearGraphRectFrame.Interpolate(p, 1.0 - p,
                                                                ((BulletGraphScaleFrame)previous).ActualValue,
                                                                ((BulletGraphScaleFrame)next).ActualValue);
        }

        #endregion

        #region Properties

        /// <summary>
        /// For internal and implementation use: Use this property to specify an alternate LinearGraphRectFrame to use for this scale state
        /// </summary>
        public LinearGraphRectFrame ActualValue { get; set; }

        #endregion
    }
}
