/*
 * Builds a linear graph frame, hidden from editor browsing, whose constructor fills the overridden
 * ScaleFrame auto-property with a bullet-graph scale frame.
 */
using System.ComponentModel;
using System.Windows;

namespace Infragistics.Controls.Gauges
{
    /// <summary>
    /// BulletGraphFrame class
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BulletGraphFrame : LinearGraphFrame
    {
        #region Constructors
        public BulletGraphFrame()
        {
            // The bullet scale frame's Interpolate casts both of its neighbours to its own type,
            // so frames blended together must hold this subtype.
            ScaleFrame = new BulletGraphScaleFrame();
        }
        #endregion Constructors

        // Properties

        #region ScaleFrame

        /// <summary>
        /// Gets/sets BulletGraphScaleFrame
        /// </summary>
        public override LinearGraphScaleFrame ScaleFrame { get; set; }

        #endregion ScaleFrame
    }
}
