using System.CodeDom.Compiler;
namespace Infragistics.Models.Data
{
    /// <summary>
    /// A property that references a command assigned to an event through
    /// the <see cref="DataEvent.SetCommand"/> method.
    /// </summary>
    /// <remarks>Use the <see cref="DataEvent.CommandProperty"/>'s property functionality to simply wire on a command reference inside another object. The <see cref="DataEventCommand"/> encapsulates the actions taken when invoking an event: simply exposing a command property on the declaring object doesn't take the actions into perspective in an attempt to preserve the integrity of the event definition.</remarks>
    public class DataEventCommandProperty : DataProperty
    {
        #region Private...
        /// <summary>
        /// Fixed at construction; Event always returns the event this property was made for.
        /// </summary>
        private readonly DataEvent _evnt;
        /// <summary>
        /// Private so the only way in is Create. DataEvent.CommandProperty caches the result, so
        /// each event normally ends up with one command property.
        /// </summary>
        private DataEventCommandProperty(DataEvent evnt)
        {
            this._evnt = evnt;
            // The command property takes the owner type and name of its event, so it reads as the
            // same member. Its type is always DataEventCommand and it carries only the
            // EventCommand flag, which makes IsEventCommand true and the default value null.
            this.Initialize(
                evnt.OwnerDataType, 
                evnt.Name, 
                DataEventCommand.DataTypeInstance, 
                null, 
                DataPropertyFlags.EventCommand);
        }
        #endregion Private...
        
        #region Public Properties...
        /// <summary>
        /// Gets a reference to the data event that this <see cref="DataEventCommandProperty"/> is
        /// attached to.
        /// </summary>
        public DataEvent Event { get { return this._evnt; } }
        #endregion Public Properties...
        
        #region Public Static Methods...
        /// <summary>
        /// Creates an instance of the <see cref="DataEventCommandProperty"/> class.
        /// </summary>
        /// <param name="evnt">The event that this property provides access to the assigned command for.</param>
        /// <returns>A new command property attached to <paramref name="evnt"/>.</returns>
        public static DataEventCommandProperty Create(DataEvent evnt)
        {
            return new DataEventCommandProperty(evnt);
        }
        #endregion Public Static Methods...
    }
}
