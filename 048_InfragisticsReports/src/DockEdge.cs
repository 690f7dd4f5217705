/*
 * Nine dock positions: four outside edges, four inside edges, then Central. The order differs from
 * AxisLabelsLocation, so equal numbers do not mean equal edges.
 */
namespace Infragistics.Reports {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal enum DockEdge {
        
        OutsideLeft,
        
        OutsideBottom,
        
        OutsideRight,
        
        OutsideTop,
        
        InsideLeft,
        
        InsideBottom,
        
        InsideRight,
        
        InsideTop,
        
        Central,
    }
}
