namespace Infragistics.Controls.Charts {
    using System.Collections.Generic;
    using System.Windows.Media;


    /// <summary> 
    /// This class provides the data structures used to represent properties that need to interpolate for animations.  
    /// </summary> 
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class ItemTooltipLayerFrame : Frame {
		/// <summary>
        ///  Lists the Y coordinates of item tooltips in pixels 
        /// </summary>
        public List<double> TooltipYCoords { get; set; }

        /// <summary>
        ///  Lists the X coordinates of item tooltips in pixels 
        /// </summary>
        public List<double> TooltipXCoords { get; set; }

        /// <summary>
        ///  Lists the Y coordinates of item tooltips in optimized pixel space (after overlap reduction processing) 
        /// </summary>
        public List<double> ActualTooltipYCoords { get; set; }

        /// <summary>
        ///  Lists the X coordinates of item tooltips in optimized pixel space (after overlap reduction processing) 
        /// </summary>
        public List<double> ActualTooltipXCoords { get; set; }

        /// <summary>
        ///  Lists the closest data item as objects used to form the content of tooltips 
        /// </summary>
        public List<object> TooltipObjects { get; set; }

        /// <summary>
        ///  Lists the closest data item as DataContext instances used to form the content of tooltips 
        /// </summary>
        public List<object> TooltipDataContexts { get; set; }

        /// <summary>
        ///  Lists the tooltip containers used to visualize item tooltips 
        /// </summary>
        public List<object> TooltipContainers { get; set; }

        /// <summary>
        ///  Lists the optimized width of tooltip containers in pixels 
        /// </summary>
        public List<double> TooltipWidths { get; set; }

        /// <summary>
        ///  Lists the optimized height of tooltip containers in pixels 
        /// </summary>
        public List<double> TooltipHeights { get; set; }

        /// <summary>
        ///  Lists the brushes used to stroke the leader line from the actual data item to the item tooltip 
        /// </summary>
        public List<Brush> LeaderBrushes { get; set; }

        public ItemTooltipLayerFrame() {
            TooltipYCoords = new List<double>();
            TooltipXCoords = new List<double>();
            ActualTooltipYCoords = new List<double>();
            ActualTooltipXCoords = new List<double>();
            TooltipObjects = new List<object>();
            TooltipDataContexts = new List<object>();
            TooltipContainers = new List<object>();
            TooltipWidths = new List<double>();
            TooltipHeights = new List<double>();
            LeaderBrushes = new List<Brush>();
        } 
        
        /// <summary> 
        /// Interpolates each of the properties for the in-between frame. 
        /// </summary> 
        public override void Interpolate(float p, Frame min, Frame max) {
			ItemTooltipLayerFrame f = (ItemTooltipLayerFrame)min; 
			ItemTooltipLayerFrame t = (ItemTooltipLayerFrame)max; 
			// Numeric lists are blended between the two frames, so tooltips slide from the old
			// position to the new one.
			Frame.Interpolate(TooltipYCoords, p, f.TooltipYCoords, t.TooltipYCoords);
					Frame.Interpolate(TooltipXCoords, p, f.TooltipXCoords, t.TooltipXCoords);
					Frame.Interpolate(ActualTooltipYCoords, p, f.ActualTooltipYCoords, t.ActualTooltipYCoords);
					Frame.Interpolate(ActualTooltipXCoords, p, f.ActualTooltipXCoords, t.ActualTooltipXCoords);
						// Objects, data contexts and containers cannot be blended, so the target
						// frame's value is always used at any progress.
						InterpolationUtil.InterpolateValues(TooltipObjects, p, f.TooltipObjects, t.TooltipObjects, () => { return default(object); }, (ip, iq, minVal, maxVal) => (object)(maxVal));
					InterpolationUtil.InterpolateValues(TooltipDataContexts, p, f.TooltipDataContexts, t.TooltipDataContexts, () => { return default(object); }, (ip, iq, minVal, maxVal) => (object)(maxVal));
					InterpolationUtil.InterpolateValues(TooltipContainers, p, f.TooltipContainers, t.TooltipContainers, () => { return default(object); }, (ip, iq, minVal, maxVal) => (object)(maxVal));
					Frame.Interpolate(TooltipWidths, p, f.TooltipWidths, t.TooltipWidths);
					Frame.Interpolate(TooltipHeights, p, f.TooltipHeights, t.TooltipHeights);
					// Leader brushes are interpolated like the numeric lists, by index between the
					// two frames.
					Frame.Interpolate(LeaderBrushes, p, f.LeaderBrushes, t.LeaderBrushes);
				} 
	}
}
