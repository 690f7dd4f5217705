namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Sets the mode to use to synchronize values between a Binding object and the object referenced by the binding's Name property.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal enum BindingMode {
        
        /// <summary>
        /// Specifies that the target property is updated once only. 
        /// </summary>
        OnlyOnce,
        
        /// <summary>
        /// Specifies that it should propagate changes to the DataSource whenever
        ///             the value of the source node changes.
        /// </summary>
        OneWay,
    }
}
