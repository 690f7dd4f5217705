using System.ComponentModel;

namespace Infragistics.Controls.Gauges
{
    /// <summary>
    /// BulletGraphScaleFrame class
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BulletGraphScaleFrame : LinearGraphScaleFrame
    {
        #region Constructors
        public BulletGraphScaleFrame()
        {
            // Starts with an empty rectangle, so a frame used as a snapshot before any assignment
            // still has a bar to interpolate.
            ActualValue = new LinearGraphRectFrame();
        }
        #endregion Constructors

        public LinearGraphRectFrame ActualValue { get; set; }

        /// <summary>
        /// Interpolates between this LinearGraphScaleFrame and the next LinearGraphScaleFrame parameter.
        /// </summary>
        /// <param name="p">Normalized interpolation factor</param>
        /// <param name="previous">Previous LinearGraphScaleFrame</param>
        /// <param name="next">Next LinearGraphScaleFrame</param>
        public override void Interpolate(double p, LinearGraphScaleFrame previous, LinearGraphScaleFrame next)
        {
            // The base state is interpolated first, and then the actual-value bar is replaced with
            // a new blended rectangle.
            base.Interpolate(p, previous, next);

            // Both snapshots must be BulletGraphScaleFrame instances, or the casts throw
            // InvalidCastException. The bar's rectangle is blended separately from the base state.
            ActualValue = LinearGraphRectFrame.Interpolate(p, 1 - p,
                ((BulletGraphScaleFrame)previous).ActualValue,
                ((BulletGraphScaleFrame)next).ActualValue);
        }
    }
}
