using System;
using Infragistics.Models.Data.Serialization;
using System.CodeDom.Compiler;
namespace Infragistics.Models.Data
{
    /// <summary>
    /// Provides information about a data event changed notification.
    /// </summary>
    public class DataEventChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Stored once at construction and never changed, so every handler of one notification sees
        /// the same on/off state.
        /// </summary>
        readonly bool _isEmpty;
        /// <summary>
        /// Creates a new instance of the <see cref="DataEventChangedEventArgs"/> class that can be passed to handlers of the
        /// <see cref="DataObject.DataEventChanged"/> event.
        /// </summary>
        /// <param name="isEmpty">Value indicating whether the event is empty (doesn't contain any event handlers or commands).</param>
        public DataEventChangedEventArgs(bool isEmpty)
        {
            // True means the event now has neither handlers nor a command attached, so listeners
            // can treat it as switched off.
            this._isEmpty = isEmpty;
        }

        /// <summary>
        /// Indicates whether the event that was changed being on or off.
        /// </summary>
        public bool IsEmpty { get { return this._isEmpty; } }
    }
}
