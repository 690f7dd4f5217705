// Stands in for the Models.Data event and action managers (DataEventManager, DataAction,
// DataActionManager, IActionInvoker, ICustomEventHandler<T>) that no file of the first commit holds;
// written for real from their callers.
using System;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// Keeps the handlers of model events on each object (an array of event/handler pairs) and raises
	/// them. Commands set on events are stored the same way.
	/// </summary>
	internal static class DataEventManager
	{
		public static void Subscribe(DataObject obj, DataEvent evnt, object handler)
		{
			if (handler == null)
				return;

			lock (obj)
			{
				var handlers = obj._eventHandlers;
				int count = handlers == null ? 0 : handlers.Length;
				var newHandlers = new DataEventHandler[count + 1];
				if (count > 0)
					Array.Copy(handlers, newHandlers, count);
				newHandlers[count] = new DataEventHandler(evnt, handler);
				obj._eventHandlers = newHandlers;
			}

			// Observers of the event name (action bindings waiting for a handler) are updated.
			obj.UpdateDependencies(evnt.Name);
		}

		/// <summary>Removes the last subscription of the handler, whatever its event.</summary>
		public static void Unsubscribe(DataObject obj, object handler)
		{
			Unsubscribe(obj, null, handler);
		}

		/// <summary>Removes the last subscription of the handler to the event, or to any event when it is null.</summary>
		public static void Unsubscribe(DataObject obj, DataEvent evnt, object handler)
		{
			if (handler == null)
				return;

			lock (obj)
			{
				var handlers = obj._eventHandlers;
				if (handlers == null)
					return;
				for (int i = handlers.Length - 1; i >= 0; i--)
				{
					if (Equals(handlers[i].Handler, handler) && (evnt == null || handlers[i].Event == evnt))
					{
						obj._eventHandlers = Remove(handlers, i);
						return;
					}
				}
			}
		}

		public static bool HasHandler(DataObject obj, DataEvent evnt)
		{
			var handlers = obj._eventHandlers;
			if (handlers != null)
			{
				for (int i = 0; i < handlers.Length; i++)
				{
					if (handlers[i].Event == evnt)
						return true;
				}
			}
			return false;
		}

		public static bool HasCommand(DataObject obj, DataEvent evnt)
		{
			return GetCommand(obj, evnt) != null;
		}

		public static DataEventCommand GetCommand(DataObject obj, DataEvent evnt)
		{
			var handlers = obj._eventHandlers;
			if (handlers != null)
			{
				for (int i = 0; i < handlers.Length; i++)
				{
					var command = handlers[i].Handler as DataEventCommand;
					if (command != null && handlers[i].Event == evnt)
						return command;
				}
			}
			return null;
		}

		/// <summary>Replaces the command of the event; a null command clears it.</summary>
		public static void SetCommand(DataObject obj, DataEventCommandProperty property, DataEventCommand command)
		{
			DataEventCommand oldCommand = GetCommand(obj, property.Event);
			if (ReferenceEquals(oldCommand, command))
				return;

			if (oldCommand != null)
			{
				lock (obj)
				{
					var handlers = obj._eventHandlers;
					for (int i = 0; i < handlers.Length; i++)
					{
						if (ReferenceEquals(handlers[i].Handler, oldCommand))
						{
							obj._eventHandlers = Remove(handlers, i);
							break;
						}
					}
				}
			}

			if (command != null)
				Subscribe(obj, property.Event, command);

			DataObjectImpl.SetObjectParent(obj, oldCommand, command, property);
			DataObjectImpl.NotifyValueSet<object>(obj, property, oldCommand, command, null);
		}

		public static void WriteCommandValues(DataEventHandler[] handlers, IDataPropertyWriter writer)
		{
			for (int i = 0; i < handlers.Length; i++)
			{
				var command = handlers[i].Handler as DataEventCommand;
				if (command != null)
					writer.WriteDataObject(handlers[i].Event.CommandProperty, command);
			}
		}

		/// <summary>Takes the handler snapshot to raise; subscriptions made while raising do not change it.</summary>
		public static DataEventHandler[] BeginRaiseEvent(DataObject obj)
		{
			return obj._eventHandlers;
		}

		public static void EndRaiseEvent(DataEventHandler[] handlers)
		{
		}

		public static void Raise<TEventArgs>(DataEventHandler[] handlers, DataObject obj, DataEvent evnt, TEventArgs args)
		{
			if (handlers == null)
				return;

			for (int i = 0; i < handlers.Length; i++)
			{
				if (handlers[i].Event == evnt)
					evnt.InvokeHandler(handlers[i].Handler, obj, args);
			}
		}

		private static DataEventHandler[] Remove(DataEventHandler[] handlers, int index)
		{
			if (handlers.Length == 1)
				return null;
			var newHandlers = new DataEventHandler[handlers.Length - 1];
			Array.Copy(handlers, 0, newHandlers, 0, index);
			Array.Copy(handlers, index + 1, newHandlers, index, handlers.Length - index - 1);
			return newHandlers;
		}
	}

	/// <summary>An action member of a data type: a method that bindings can invoke, tied to an optional event.</summary>
	public class DataAction : DataMember
	{
		private readonly DataEvent _associatedEvent;
		private readonly Action<DataObject, object[]> _handler;

		public DataAction(DataType ownerDataType, string name, DataEvent associatedEvent, Action<DataObject, object[]> handler)
			: base(ownerDataType, name)
		{
			_associatedEvent = associatedEvent;
			_handler = handler;
		}

		public DataEvent AssociatedEvent { get { return _associatedEvent; } }

		public override DataMemberType MemberType { get { return DataMemberType.Action; } }

		public void Invoke(DataObject obj, object[] args)
		{
			DataObjectImpl.InvokeWithArgumentArray(obj, this, _handler, args);
		}
	}

	/// <summary>Tells listeners when model actions start and end.</summary>
	public static class DataActionManager
	{
		public static event Action<DataObject, DataAction, object[]> BeginInvoke;
		public static event Action<DataObject, DataAction, object[]> EndInvoke;

		public static bool HasListeners { get { return BeginInvoke != null || EndInvoke != null; } }

		public static void NotifyBeginInvoke(DataObject obj, DataAction action, object[] args)
		{
			var handler = BeginInvoke;
			if (handler != null)
				handler(obj, action, args);
		}

		public static void NotifyEndInvoke(DataObject obj, DataAction action, object[] args)
		{
			var handler = EndInvoke;
			if (handler != null)
				handler(obj, action, args);
		}
	}

	/// <summary>What an action binding hands to the target so it can invoke the source action.</summary>
	public interface IActionInvoker
	{
		void Invoke(params object[] args);
		void Raise(object sender, object args);
	}

	/// <summary>A subscription made on a target by a stateful action binding.</summary>
	public interface ICustomEventHandler<T>
	{
		void Unsubscribe(T target);
	}
}
