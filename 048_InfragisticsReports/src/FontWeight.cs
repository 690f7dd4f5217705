namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Specifies the weight of the typeface.
    /// </summary>
    /// <remarks>
    /// <para>For information about the font face weight.</para>
    /// </remarks>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    public enum FontWeight {
        
        /// <summary>
        /// Public. Only normal and bold are supported.
        /// </summary>
        Normal,
        
        Bold,
    }
}
