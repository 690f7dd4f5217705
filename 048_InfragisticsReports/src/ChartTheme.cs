namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Represents the Theme of a Chart.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal enum ChartTheme {
        
        /// <summary>
        /// Represents the Aquarius theme of a chart.
        /// </summary>
        Aquarius,
        
        /// <summary>
        /// Represents the Lucid Dream theme of a chart.
        /// </summary>
        LucidDream,
        
        /// <summary>
        /// Represents the Luminol theme of a chart.
        /// </summary>
        Luminol,
        
        /// <summary>
        /// Represents the Nautilus theme of a chart.
        /// </summary>
        Nautilus,
        
        /// <summary>
        /// Represents the Neon theme of a chart.
        /// </summary>
        Neon,
        
        /// <summary>
        /// Represents the Peach theme of a chart.
        /// </summary>
        Peach,
        
        /// <summary>
        /// Represents the Pumpkin theme of a chart.
        /// </summary>
        Pumpkin,
        
        /// <summary>
        /// Represents the Red Planet theme of a chart.
        /// </summary>
        RedPlanet,
        
        /// <summary>
        /// Represents the Royale Velvet theme of a chart.
        /// </summary>
        RoyaleVelvet,
        
        /// <summary>
        /// Represents the Theme Park theme of a chart.
        /// </summary>
        ThemePark,
    }
}
