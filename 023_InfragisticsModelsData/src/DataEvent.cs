using System;
using Infragistics.Models.Data.Serialization;
using System.CodeDom.Compiler;
namespace Infragistics.Models.Data
{
    /// <summary>
    /// Represents an event member of a data type.
    /// </summary>
    [GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    public abstract class DataEvent : DataMember
    {
        #region Public Static Fields...
        /// <summary>
        /// Defines the DataType (meta-information) of the DataEvent type.
        /// </summary>
        public static readonly DataType DataTypeInstance = new DataType(
            "Infragistics.Models.Data", 
            "DataEvent", 
            DataTypeKind.CompositeType, 
            typeof(DataEvent),
            typeof(DataMember), 
            (Type[])null, 
            DataObjectImpl.ThrowCreateInstanceNotSupported, 
            (Action<DataType, DataCollection<DataMember>>)null, 
            serializer: null);
        #endregion Public Static Fields...

        #region Private...
        class DataEventWithArgs<TEventArgs> 
            : DataEvent where TEventArgs : EventArgs
        {
            public DataEventWithArgs(DataType ownerDataType, string name) 
                : base(ownerDataType, name) 
            { 
            }
            public override Type ArgumentsType { get { return typeof(TEventArgs); } }
            internal override void Raise(DataObject obj, object args)
            {
                DataEventHandler[] handlers = DataEventManager.BeginRaiseEvent(obj);
                try
                {
                    DataEventManager.Raise(handlers, obj, this, (TEventArgs)args);
                }
                finally
                {
                    DataEventManager.EndRaiseEvent(handlers);
                }
            }
            internal override void InvokeHandler(object handler, object obj, object args)
            {
                Action<object, object> typedHandler1 = handler as Action<object, object>;
                if (typedHandler1 != null)
                {
                    typedHandler1(obj, args);
                    return;
                }
                EventHandler<TEventArgs> typedHandler = handler as EventHandler<TEventArgs>;
                if (typedHandler != null)
                {
                    typedHandler(obj, (TEventArgs)args);
                    return;
                }
                DataEventCommand command = (DataEventCommand)handler;
                command.Invoke(obj, args);
            }
        }
        DataEventCommandProperty _commandProperty;
        #endregion Private...

        #region Protected...
        /// <summary>
        /// Creates a new instance of the <see cref="DataEvent"/> class.
        /// </summary>
        /// <param name="ownerDataType">An instance of the <see cref="DataType"/> that introduces this event on an object.</param>
        /// <param name="name">Name of the member.</param>
        protected DataEvent(DataType ownerDataType, string name) 
            : base(ownerDataType, name) 
        {
        }
        #endregion Protected...

        #region Public Properties...
        /// <summary>
        /// Gets the type of the event arguments field.
        /// </summary>
        /// <value>The type of the event arguments field.</value>
        public abstract Type ArgumentsType { get; }

        /// <summary>
        /// Returns the type for this member.
        /// </summary>
        public override DataMemberType MemberType { get { return DataMemberType.Event; } }
        /// <summary>
        /// Gets the
        /// command property object that can be used to wire a command to the event. 
        /// </summary>
        public DataEventCommandProperty CommandProperty
        {
            get
            {
                if (null == this._commandProperty) { this._commandProperty = DataEventCommandProperty.Create(this); }
                return this._commandProperty;
            }
        }
        #endregion Public Properties...

        #region Public Methods...
        /// <summary>
        /// Creates a new instance of a <see cref="DataEvent"/> derived type specifying event argument type.
        /// </summary>
        /// <typeparam name="TEventArgs">The type of the tevent arguments object.</typeparam>
        /// <param name="ownerDataType">An instance of the <see cref="DataType"/> that introduces this event on an object.</param>
        /// <param name="name">Name of the member.</param>
        public static DataEvent Create<TEventArgs>(DataType ownerDataType, string name) where TEventArgs : EventArgs
        {
            return new DataEventWithArgs<TEventArgs>(ownerDataType, name);
        }
        /// <summary>
        /// Gets the name of this data event.
        /// </summary>
        /// <returns>Name of this data event.</returns>
        public override string ToString()
        {
            return this.Name;
        }
        /// <summary>
        /// Returns whether or not the object has handlers for this event ignoring commands.
        /// </summary>
        /// <param name="obj">Object to check event handlers on.</param>
        /// <returns><c>true</c> if the object has non-command event handlers, <c>false</c> otherwise.</returns>
        public bool HasHandler(DataObject obj)
        {
            return DataEventManager.HasHandler(obj, this);
        }
        /// <summary>
        /// Returns whether or not the object has a command attached to this event.
        /// </summary>
        /// <param name="obj">Object to query command state for.</param>
        /// <returns><c>true</c> if the object has a command associated with this event, <c>false</c> otherwise.</returns>
        public bool HasCommand(DataObject obj)
        {
            return DataEventManager.HasCommand(obj, this);
        }
        /// <summary>
        /// Subscribes the specified handler to this event on an object. 
        /// </summary>
        /// <param name="obj">An object to subscribe the event handler for.</param>
        /// <param name="handler">A handler for the event.</param>
        public void Subscribe(DataObject obj, Action<object, object> handler)
        {
            DataEventManager.Subscribe(obj, this, handler);
        }
        /// <summary>
        /// Unsubscribes the specified handler from this event on an object.
        /// </summary>
        /// <param name="obj">An object to unsubscribe the event handler from.</param>
        /// <param name="handler">A handler to remove from the event subscribers.</param>
        public void Unsubscribe(DataObject obj, Action<object, object> handler)
        {
            DataEventManager.Unsubscribe(obj, this, handler);
        }
        /// <summary>
        /// Sets the command assigned to this event on an object.
        /// </summary>
        /// <param name="obj">An object to which the event command is applied.</param>
        /// <param name="command">A reference to the command to invoke. Specify null to clear the assigned command reference.</param>
        public void SetCommand(DataObject obj, DataEventCommand command)
        {
            DataEventManager.SetCommand(obj, this.CommandProperty, command);
        }
        /// <summary>
        /// Gets the command assigned to this event on an object.
        /// </summary>
        /// <param name="obj">An object to which the event command is applied.</param>
        /// <returns>Assigned command instance or null if the event command has not been set.</returns>
        public DataEventCommand GetCommand(DataObject obj)
        {
            return DataEventManager.GetCommand(obj, this);
        }
        /// <summary>
        /// Clears the command assigned to this event on an object.
        /// </summary>
        /// <param name="obj">An object to which the event command is applied.</param>
        public void ClearCommand(DataObject obj)
        {
            if (null == this._commandProperty)
                return;

            DataEventManager.SetCommand(obj, this.CommandProperty, null);
        }
        #endregion Public Methods...

        #region Internal...
        internal virtual void InvokeHandler(object handler, object obj, object args)
        {
            throw new NotSupportedException();
        }
        internal virtual void Raise(DataObject obj, object args)
        {
            throw new NotSupportedException();
        }
        #endregion Internal...


        /// <summary>
        /// Creates a new instance of the <see cref="DataEvent"/> class.
        /// </summary>
        public DataEvent()
        {
        }
        #region Public...
        /// <summary>
        /// Returns the DataType (meta-information) about the DataEvent type.
        /// </summary>
        /// <returns>The DataEvent type meta-information.</returns>
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }
        #endregion Public...
        
    }
}
