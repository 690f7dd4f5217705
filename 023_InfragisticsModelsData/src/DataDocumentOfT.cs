namespace Infragistics.Models.Data
{
    using System.Diagnostics;

    /// <summary>
    /// A data document centered around a specified type of object.
    /// </summary>
    /// <typeparam name="T">The type of the root object.</typeparam>
#if DEBUG
    [DebuggerDisplay("DataDocument Root={Root}")]
#endif
    public class DataDocument<T> : DataDocument where T : DataObject
    {
        /// <summary>
        /// Initializes a document with the given root object.
        /// </summary>
        /// <param name="root">The documents root data object.</param>
        public DataDocument(T root)
            : base(root)
        { }

        /// <summary>
        /// Initializes a document with the given root object.
        /// </summary>
        /// <param name="root">The documents root data object.</param>
        /// <param name="generateUuids">
        /// If true then all DataObjects that passes thought document has their UUID generated.
        /// </param>
        public DataDocument(T root, bool generateUuids)
            : base(root, generateUuids)
        { }

        /// <summary>
        /// Gets the documents root object.
        /// </summary>
        public T Root
        {
            get { return (T)base.RootObject; }
        }
    }
}
