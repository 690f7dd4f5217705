using System;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents an event data class containing a boolean property that specifies whether the event should be handled, an object type, and a collection type.
    /// </summary>
    public class HandleableObjectGenerationEventArgs : HandleableEventArgs
    {
        #region Properties

        #region Public

        /// <summary>
        /// Specifies the generated object.
        /// </summary>
        /// <remarks>
        /// Checking the <see cref="HandleableEventArgs.Handled"/> property is required in order to customize the generation of the value of this property.
        /// </remarks>
        public object NewObject { get; set; }

        /// <summary>
        /// Gets the object type. 
        /// </summary>
        /// <seealso cref="NewObject"/>
        public Type ObjectType { get; protected internal set; }

        /// <summary>
        /// Gets the collection type.
        /// </summary>
        /// <seealso cref="NewObject"/>
        public Type CollectionType { get; protected internal set; }
        #endregion // Public
        #endregion // Properties
    }
}
