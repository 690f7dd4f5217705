namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Specifies the slant of the typeface.
    /// </summary>
    /// <remarks>
    /// <para>For information about the font face style.</para>
    /// </remarks>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    public enum FontStyle {
        
        /// <summary>
        /// Public. Member order fixes the stored numeric values.
        /// </summary>
        Normal,
        
        Italic,
    }
}
