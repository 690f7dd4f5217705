using System;
namespace Infragistics.Olap
{
    /// <summary>
    /// Represents an event data class containing a boolean property that specifies whether the event should be handled or not.
    /// </summary>
    public class HandleableEventArgs : EventArgs
    {
        #region Properties

        #region Public

        /// <summary>
        /// Specifies whether the event should be handled or not.
        /// </summary>
        public bool Handled { get; set; }

        #endregion // Public
        #endregion // Properties
    }
}
