namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Specifies the operator to use in the filter expression.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal enum DataOperator {
        
        /// <summary>
        /// The filter expression is used to retain values that are equal to the comparison value.
        /// </summary>
        Equal,
        
        /// <summary>
        /// The filter expression is used to retain values that are covered by the specified wildcard (*) expression. The filter expression is valid on string columns. 
        /// </summary>
        Like,
        
        /// <summary>
        /// The filter expression is used to retain values that are not equal to the comparison value.
        /// </summary>
        NotEqual,
        
        /// <summary>
        /// The filter expression is used to retain values that are greater than the comparison value.
        /// </summary>
        GreaterThan,
        
        /// <summary>
        /// The filter expression is used to retain values that are greater than or equal to the comparison value.
        /// </summary>
        GreaterThanOrEqual,
        
        /// <summary>
        /// The filter expression is used to retain values that are less than the comparison value.
        /// </summary>
        LessThan,
        
        /// <summary>
        /// The filter expression is used to retain values that are less than or equal to the comparison value.
        /// </summary>
        LessThanOrEqual,
        
        /// <summary>
        /// The filter expression is used to retain the sorted top N values.
        /// </summary>
        TopN,
        
        /// <summary>
        /// The filter expression is used to retain the sorted bottom N values.
        /// </summary>
        BottomN,
        
        /// <summary>
        /// The filter expression is used to retain the sorted top N% values.
        /// </summary>
        TopPercent,
        
        /// <summary>
        /// The filter expression is used to retain the sorted bottom N% values.
        /// </summary>
        BottomPercent,
        
        /// <summary>
        /// The filter expression is used to retain values that are equal to any of the values in the list. 
        /// </summary>
        In,
        
        /// <summary>
        /// The filter expression is used to retain value that are in between of the values in the filter expression. 
        /// </summary>
        Between,
    }
}
