namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Represents the Type of a Chart.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal enum ChartType {
        
        /// <summary>
        /// Represents a Column Chart.
        /// </summary>
        Column,
        
        /// <summary>
        /// Represents a Area Chart.
        /// </summary>
        Area,
        
        /// <summary>
        /// Represents a Line Chart.
        /// </summary>
        Line,
        
        /// <summary>
        /// Represents a Financial OHLC Chart.
        /// </summary>
        FinancialOHLC,
        
        /// <summary>
        /// Represents a Financial Candlestick Chart.
        /// </summary>
        FinancialCandlestick,
    }
}
