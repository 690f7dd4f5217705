namespace Infragistics.Reports {
    
    
    /// <summary>
    /// Implemented by model objects that hold data bindings.
    /// </summary>
    internal interface IBindable {
        
        /// <summary>
        /// Gets the collection of <see cref="Binding"/> objects for this <see cref="IBindable"/> object.
        /// </summary>
        Infragistics.Models.Data.DataCollection<Binding> Bindings {
            get;
        }
    }
}
