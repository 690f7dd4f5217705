namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Represents the DisplayType of a FinancialPriceSeriesView.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal enum FinancialPriceSeriesDisplayType {
        
        /// <summary>
        /// Represents HighLowOpenClose display for FinancialPriceSeriesView.
        /// </summary>
        Candlestick,
        
        /// <summary>
        /// Represents sideline display for FinancialPriceSeriesView.
        /// </summary>
        OHLC,
    }
}
