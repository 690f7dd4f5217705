using System;
namespace Infragistics.Olap
{
    /// <summary>
    /// Represents an event data class with a boolean cancellation property.
    /// </summary>
    public class CancellableEventArgs : EventArgs
    {
        #region Properties

        #region Public

        /// <summary>
        /// If the event can be cancelled, causes the event to cancel.
        /// </summary>
        public bool Cancel { get; set; }

        #endregion // Public
        #endregion // Properties
    }
}
