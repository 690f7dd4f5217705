namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Specifies the location of the axis labels
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal enum AxisLabelsLocation {
        
        /// <summary>
        /// Places the labels outside the chart, on its top.
        /// </summary>
        OutsideTop,
        
        /// <summary>
        /// Places the labels outside the chart, on its bottom.
        /// </summary>
        OutsideBottom,
        
        /// <summary>
        /// Places the labels outside the chart, on its left.
        /// </summary>
        OutsideLeft,
        
        /// <summary>
        /// Places the labels outside the chart, on its right.
        /// </summary>
        OutsideRight,
        
        /// <summary>
        /// Places the labels inside the chart, at its top.
        /// </summary>
        InsideTop,
        
        /// <summary>
        /// Places the labels inside the chart, at its bottom.
        /// </summary>
        InsideBottom,
        
        /// <summary>
        /// Places the labels inside the chart, at its left.
        /// </summary>
        InsideLeft,
        
        /// <summary>
        /// Places the labels inside the chart, at its right.
        /// </summary>
        InsideRight,
    }
}
