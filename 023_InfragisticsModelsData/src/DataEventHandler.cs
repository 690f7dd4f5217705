using System.CodeDom.Compiler;
namespace Infragistics.Models.Data
{
    /// <summary>
    /// A non-public struct that represents is used to store an event and an event handler pair.
    /// </summary>
    internal struct DataEventHandler
    {
        #region Private Fields...
        /// <summary>
        /// Readonly, so the event of a pair never changes; only Handler can be replaced.
        /// </summary>
        private readonly DataEvent _event;
        /// <summary>
        /// Holds either an Action&lt;object, object&gt;, an EventHandler of the event's argument
        /// type, or a DataEventCommand, which is the set DataEvent.InvokeHandler handles.
        /// </summary>
        private object _handler;
        #endregion Private Fields...

        #region Public Properties...
        /// <summary>
        /// Gets the event instance that this data event handler pair is for.
        /// </summary>
        public DataEvent Event { get { return this._event; } }
        /// <summary>
        /// Gets or sets the event handler.
        /// </summary>
        public object Handler { get { return this._handler; } set { this._handler = value; } }
        #endregion Public Properties...
        
        #region Public Static Fields...
        /// <summary>
        /// Gets a null (unset) data event handler pair.
        /// </summary>
        public static readonly DataEventHandler Empty = new DataEventHandler(null, null);
        #endregion Public Static Fields...
        
        #region Public...
        /// <summary>
        /// Initializes an instance of the <see cref="DataEventHandler"/> structure.
        /// </summary>
        /// <param name="evnt">The event.</param>
        /// <param name="handler">The handler.</param>
        public DataEventHandler(DataEvent evnt, object handler)
        {
            this._event = evnt;
            this._handler = handler;
        }
        /// <summary>
        /// Returns a readable representation of this data event handler pair.
        /// </summary>
        /// <returns>A string containing the name of the event and event handler.</returns>
        public override string ToString()
        {
            // String concatenation turns a null event or handler into empty text, so Empty renders
            // as ": " rather than throwing.
            return this._event + ": " + this._handler;
        }
        #endregion Public...
    }
}
