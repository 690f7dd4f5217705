/*
 * Two values, Attribute (0) and Element (1), in declaration order.
 */
namespace Infragistics.Reports {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal enum DataElementStyle {
        
        Attribute,
        
        Element,
    }
}
