namespace Infragistics.Controls.Charts {
    using System.Collections.Generic;
    using System.Windows.Media;


    /// <summary> 
    /// This class provides the data structures used to represent properties that need to interpolate for animations.  
    /// </summary> 
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class CrosshairLayerFrame : Frame {
		/// <summary>
        ///  Lists the heights of individual series value crosshair line elements in pixels 
        /// </summary>
        public List<double> LineHeights { get; set; }

        /// <summary>
        ///  Lists the widths of individual series value crosshair line elements in pixels 
        /// </summary>
        public List<double> LineWidths { get; set; }

        /// <summary>
        ///  Lists the brushes used to stroke individual series value crosshair line elements 
        /// </summary>
        public List<Brush> LineBrushes { get; set; }

        public CrosshairLayerFrame() {
            LineHeights = new List<double>();
            LineWidths = new List<double>();
            LineBrushes = new List<Brush>();
        } 
        
        /// <summary> 
        /// Interpolates each of the properties for the in-between frame. 
        /// </summary> 
        public override void Interpolate(float p, Frame min, Frame max) {
			// Both end frames must be CrosshairLayerFrame instances; a different frame type fails
			// the cast.
			CrosshairLayerFrame f = (CrosshairLayerFrame)min; 
			CrosshairLayerFrame t = (CrosshairLayerFrame)max; 
			// All three lists are interpolated by index, so a given index must refer to the same
			// line element in the from and to frames.
			Frame.Interpolate(LineHeights, p, f.LineHeights, t.LineHeights);
					Frame.Interpolate(LineWidths, p, f.LineWidths, t.LineWidths);
					Frame.Interpolate(LineBrushes, p, f.LineBrushes, t.LineBrushes);
				} 
	}
}
