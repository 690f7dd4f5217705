// Animation frames of the linear gauge (base of the bullet graph's frames): a graph frame holds
// a scale frame, and bars are rect frames blended linearly between two snapshots.
using System.ComponentModel;

namespace Infragistics.Controls.Gauges
{
    /// <summary>
    /// One animation snapshot of a linear graph.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LinearGraphFrame
    {
        public virtual LinearGraphScaleFrame ScaleFrame { get; set; }
    }

    /// <summary>
    /// The scale part of a linear graph snapshot; the base holds no state of its own.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LinearGraphScaleFrame
    {
        public virtual void Interpolate(double p, LinearGraphScaleFrame previous, LinearGraphScaleFrame next)
        {
        }
    }

    /// <summary>
    /// A bar of a linear graph: its start and end along the scale and its inner and outer extent
    /// across it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LinearGraphRectFrame
    {
        public double Start { get; set; }
        public double End { get; set; }
        public double InnerExtent { get; set; }
        public double OuterExtent { get; set; }

        /// <summary>
        /// Returns a new rect weighting <paramref name="previous"/> by q and
        /// <paramref name="next"/> by p.
        /// </summary>
        public static LinearGraphRectFrame Interpolate(double p, double q, LinearGraphRectFrame previous, LinearGraphRectFrame next)
        {
            return new LinearGraphRectFrame
            {
                Start = previous.Start * q + next.Start * p,
                End = previous.End * q + next.End * p,
                InnerExtent = previous.InnerExtent * q + next.InnerExtent * p,
                OuterExtent = previous.OuterExtent * q + next.OuterExtent * p,
            };
        }
    }
}
