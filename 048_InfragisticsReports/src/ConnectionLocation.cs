/*
 * Three connection location values, None, AppSettings and ResourceFile, numbered 0 to 2 in order.
 */
namespace Infragistics.Reports {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal enum ConnectionLocation {
        
        None,
        
        AppSettings,
        ResourceFile,
    }
}
