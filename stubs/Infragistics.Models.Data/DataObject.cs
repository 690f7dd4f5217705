// Stands in for the Models.Data core object class (DataObject) that no file of the first commit holds;
// written for real from its callers: property access by DataProperty, extension values, parent links,
// events, dependencies and the data context that transactions attach.
using System;
using System.Collections.Generic;
using Infragistics.Models.Data.Bindings.Evaluation;
using Infragistics.Models.Data.Serialization;
using Infragistics.Models.Data.Transactions;

namespace Infragistics.Models.Data
{
	public abstract class DataObject : IEvaluationObserver
	{
		#region Static fields

		public static readonly DataType DataTypeInstance = new DataType(
			"Infragistics.Models.Data", "DataObject", DataTypeKind.CompositeType,
			typeof(DataObject), null, null, DataObjectImpl.ThrowCreateInstanceNotSupported, null, null);

		public static readonly DataEvent PropertyChangedEvent = DataEvent.Create<DataPropertyChangedEventArgs>(DataTypeInstance, "PropertyChanged");
		public static readonly DataEvent CollectionCreatedEvent = DataEvent.Create<DataCollectionCreatedEventArgs>(DataTypeInstance, "CollectionCreated");

		#endregion // Static fields

		#region Private vars

		private DataPropertyValue<object>[] _extensionValues;
		private DataPropertyValue<object>[] _silentValues;
		private DataContext _dataContext;
		internal DataEventHandler[] _eventHandlers;
		internal DataDependencyList _dependencies;

		#endregion // Private vars

		protected DataObject()
		{
		}

		#region Properties

		/// <summary>The context (transaction manager attachment) the object reports its changes to.</summary>
		public DataContext DataContext
		{
			get { return _dataContext; }
			internal set { _dataContext = value; }
		}

		internal DataEventHandler[] EventHandlers
		{
			get { return _eventHandlers; }
		}

		internal bool HasCollectionDependencies
		{
			get { return _dependencies != null && _dependencies.HasCollectionHandlers; }
		}

		#endregion // Properties

		#region Events

		public event EventHandler<DataPropertyChangedEventArgs> PropertyChanged
		{
			add { DataEventManager.Subscribe(this, PropertyChangedEvent, value); }
			remove { DataEventManager.Unsubscribe(this, value); }
		}

		public event EventHandler<DataCollectionCreatedEventArgs> CollectionCreated
		{
			add { DataEventManager.Subscribe(this, CollectionCreatedEvent, value); }
			remove { DataEventManager.Unsubscribe(this, value); }
		}

		#endregion // Events

		#region Virtual members

		public virtual DataType GetDataType()
		{
			return DataTypeInstance;
		}

		/// <summary>Writes the extension values and event commands; generated classes write their own fields first.</summary>
		protected virtual void WriteValues(IDataPropertyWriter writer)
		{
			var entries = _extensionValues;
			if (entries != null)
			{
				for (int i = 0; i < entries.Length; i++)
				{
					DataProperty property = entries[i].Property;
					if (DataPropertyDictionary.HasValue(property) && !property.IsHidden)
						DataSerializer.WriteValue(writer, property, entries[i].Value);
				}
			}

			DataObjectImpl.WriteEventCommands(this, writer);
		}

		protected virtual object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop.IsEventCommand)
				return DataEventManager.GetCommand(this, ((DataEventCommandProperty)prop).Event);

			if (!prop.IsExtension)
				DataObjectImpl.ThrowNoSuchProperty(prop.Name);

			object value;
			if (DataPropertyDictionary.TryGetValue(this, prop, _extensionValues, out value))
				return value;

			return prop.DefaultValue;
		}

		protected virtual void SetValue(DataProperty prop, object value)
		{
			if (prop.IsEventCommand)
			{
				DataEventManager.SetCommand(this, (DataEventCommandProperty)prop, (DataEventCommand)value);
				return;
			}

			if (!prop.IsExtension)
				DataObjectImpl.ThrowNoSuchProperty(prop.Name);

			prop.InvokeValidate(this, value);

			object oldValue;
			if (DataPropertyDictionary.SetValue(this, prop, value, ref _extensionValues, out oldValue))
			{
				this.NotifyValueWritten(prop);
				DataObjectImpl.NotifyValueSet(this, prop, oldValue, value, null);
			}
		}

		protected virtual bool HasDefaultValue(DataProperty prop)
		{
			if (prop.IsExtension)
				return !DataPropertyDictionary.Contains(this, prop, _extensionValues);

			return EqualValues<object>(this.GetValue(prop, false), prop.DefaultValue);
		}

		protected virtual void Reset(DataProperty prop)
		{
			if (prop.IsExtension)
			{
				object oldValue;
				if (DataPropertyDictionary.Remove(this, prop, ref _extensionValues, out oldValue))
					DataObjectImpl.NotifyReset(prop, this, oldValue);
				return;
			}

			this.SetValue(prop, prop.DefaultValue);
		}

		protected virtual void SetParent(DataObject parent, DataProperty property)
		{
		}

		protected virtual void UnsetParent(DataObject parent)
		{
		}

		#endregion // Virtual members

		#region Invoke members (used by DataProperty, serializers and collections)

		internal object InvokeGetValue(DataProperty prop, bool createDefaultInstance) { return this.GetValue(prop, createDefaultInstance); }
		internal void InvokeSetValue(DataProperty prop, object value) { this.SetValue(prop, value); }
		internal bool InvokeHasDefaultValue(DataProperty prop) { return this.HasDefaultValue(prop); }
		internal void InvokeReset(DataProperty prop) { this.Reset(prop); }
		internal void InvokeSetParent(DataObject parent, DataProperty property) { this.SetParent(parent, property); }
		internal void InvokeUnsetParent(DataObject parent) { this.UnsetParent(parent); }
		internal void InvokeWriteValues(IDataPropertyWriter writer) { this.WriteValues(writer); }

		/// <summary>Writes all values of the object to the writer.</summary>
		public void Write(IDataPropertyWriter writer) { this.WriteValues(writer); }

		/// <summary>Raises the property change of a value the object does not store itself (proxies).</summary>
		internal void NotifyPropertyChanged(DataProperty property, object oldValue, object newValue)
		{
			DataObjectImpl.NotifyValueSet(this, property, oldValue, newValue, null);
		}

		/// <summary>Stores a value without any notification; true when it differs from the stored one.</summary>
		internal bool SetSilentValueInternal(DataProperty property, object value)
		{
			object oldValue;
			return DataPropertyDictionary.SetValue(this, property, value, ref _silentValues, out oldValue);
		}

		/// <summary>Records that a property was written, for the context's bookkeeping.</summary>
		internal void NotifyValueWritten(DataProperty property)
		{
		}

		#endregion // Invoke members

		#region Events and dependencies

		public void Raise(DataEvent evnt, object args)
		{
			evnt.Raise(this, args);
		}

		public void UpdateDependencies(string propertyName)
		{
			DataDependency[] dependencies = this.BeginUpdateDependencies(out int count);
			try
			{
				if (dependencies != null)
					DataDependencyManager.UpdateDependencies(dependencies, count, propertyName);
			}
			finally
			{
				DataDependencyManager.EndUpdateDependencies(dependencies);
			}
		}

		internal DataDependency[] BeginUpdateDependencies(out int count)
		{
			return DataDependencyManager.BeginUpdateDependencies(_dependencies, out count);
		}

		internal void EndUpdateDependencies(DataDependency[] dependencies)
		{
			DataDependencyManager.EndUpdateDependencies(dependencies);
		}

		internal bool HasBindingValue(DataProperty property)
		{
			return _dependencies != null && _dependencies.HasBoundProperty(property.Name);
		}

		object IEvaluationObserver.Object
		{
			get { return this; }
		}

		bool IEvaluationObserver.RegisterDependency(object obj, Type extensionPropertyOwner, string memberName, IEvaluationSource source)
		{
			DataDependencyManager.RegisterDependency(memberName, source, ref _dependencies);
			return true;
		}

		bool IEvaluationObserver.RegisterBoundProperty(object obj, Type extensionPropertyOwner, string memberName, IEvaluationSource source)
		{
			DataDependencyManager.RegisterBoundProperty(extensionPropertyOwner, memberName, source, ref _dependencies);
			return true;
		}

		void Bindings.IDataUnbindable.Unbind()
		{
			DataDependencyManager.UnregisterDependencies(_dependencies);
		}

		void IEvaluationDependency.UnregisterDependencies(IEvaluationSource source1, IEvaluationSource source2)
		{
			DataDependencyManager.UnregisterDependencies(source1, source2, _dependencies);
		}

		#endregion // Events and dependencies

		#region Static helpers

		public static bool EqualValues<T>(T a, T b)
		{
			return EqualityComparer<T>.Default.Equals(a, b);
		}

		#endregion // Static helpers
	}
}
