namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Specifies the axis of the chart
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal enum AxisType {
        
        /// <summary>
        /// Represents the primary X axis of the chart.
        /// </summary>
        PrimaryX,
        
        /// <summary>
        /// Represents the primary Y axis of the chart.
        /// </summary>
        PrimaryY,
        
        /// <summary>
        /// Represents the primary Z axis of the chart.
        /// </summary>
        PrimaryZ,
        
        /// <summary>
        /// Represents the secondary X axis of the chart.
        /// </summary>
        SecondaryX,
        
        /// <summary>
        /// Represents the secondary Y axis of the chart.
        /// </summary>
        SecondaryY,
    }
}
