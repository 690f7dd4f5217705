// Stands in for Models.Data contracts that no file of the first commit holds (adapter registry
// interfaces, migrator interfaces, DataBindingMode, DataProxyCollection<T>); written from their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace Infragistics.Models.Data.Bindings
{
	public enum DataBindingMode
	{
		OneTime,
		SourceToTarget,
		TwoWay,
		SourceItems,
		SourceEvent,
		When,
		TargetSubscribe,
	}
}

namespace Infragistics.Models.Data.Serialization.Migration
{
	public interface IDataXmlMigrator
	{
		string TypeName { get; }
		string SourceVersion { get; }
		string TargetVersion { get; }
	}

	public interface IDataXmlReaderMigrator : IDataXmlMigrator
	{
		XmlReader Migrate(XmlReader source, IDataDocumentProvider provider);
	}

	public interface IDataXmlDomMigrator : IDataXmlMigrator
	{
		XDocument Migrate(XDocument source, IDataDocumentProvider provider);
	}

	public enum MigrationError
	{
		Unknown,
		NoAvailableMigrationPath,
	}
}

namespace Infragistics.Models.Data.Adapters
{
	public interface IAdapterFactory
	{
		object CreateAdapter(object adaptedObject);
	}

	public interface IAdapterFactory<TSource, TTarget> : IAdapterFactory
	{
		TTarget CreateAdapter(TSource adaptedObject);
	}

	/// <summary>Registry of adapters: Adapt&lt;S&gt;().To&lt;T&gt;().With(...) registers, Get/Require/As look up.</summary>
	public interface IAdapterRegistry
	{
		IAdapted<TSource> Adapt<TSource>() where TSource : class;
		object As<TTarget>(object adaptedObject, Action<TTarget> action) where TTarget : class;
		TResult As<TTarget, TResult>(object adaptedObject, Func<TTarget, TResult> func) where TTarget : class;
		IAdapterRegistry Defreeze();
		IAdapterRegistry Freeze();
		object Get(Type target, object adaptedObject);
		TTarget Get<TTarget>(object adaptedObject) where TTarget : class;
		bool Provides(object component, Type type);
		object Require(Type target, object adaptedObject);
		TTarget Require<TTarget>(object adaptedObject) where TTarget : class;
		object TryAs<TTarget>(object adaptedObject, Action<TTarget> action) where TTarget : class;
		TResult TryAs<TTarget, TResult>(object adaptedObject, Func<TTarget, TResult> func) where TTarget : class;
	}

	public interface IAdapted<TSource> where TSource : class
	{
		IAdaptTo<TSource, TTarget> To<TTarget>() where TTarget : class;
	}

	public interface IAdaptTo<TSource, TTarget> where TSource : class where TTarget : class
	{
		IAdapterRegistry With<TAdapter>() where TAdapter : TTarget;
		IAdapterRegistry With(IAdapterFactory<TSource, TTarget> factory);
		IAdapterRegistry With(TTarget singletonAdapter);
		IAdapterRegistry With(Func<TSource, TTarget> factory);
	}
}

namespace Infragistics.Models.Data
{
	/// <summary>A data collection that wraps a plain IList.</summary>
	public class DataProxyCollection<T> : DataObject, IDataProxy<T>, IDataCollection
		where T : IList
	{
		private readonly DataProxyType _type;
		private readonly T _target;
		private DataProxyReference[] _proxyParents;
		private DataProxyReference[] _proxyPropertyValues;
		private bool _isModified;

		internal DataProxyCollection(T target, DataProxyType type, bool newValue)
		{
			_target = target;
			_type = type;
			DataProxyImpl.Initialize(this, type, newValue);
		}

		public T Target { get { return _target; } }
		public object TargetObject { get { return _target; } }
		public bool IsModified { get { return _isModified; } }
		public DataType ItemType { get { return _type.ItemType; } }
		public DataProperty OwnerProperty { get { return null; } }
		public DataObject Owner { get { return null; } }
		public int Count { get { return _target.Count; } }
		public bool IsReadOnly { get { return _target.IsReadOnly; } }
		public bool IsFixedSize { get { return _target.IsFixedSize; } }
		public object SyncRoot { get { return _target.SyncRoot; } }
		public bool IsSynchronized { get { return _target.IsSynchronized; } }

		public object this[int index]
		{
			get { return _target[index]; }
			set
			{
				object oldItem = _target[index];
				_target[index] = value;
				this.OnChanged(DataCollectionChangedAction.Replace, oldItem, index, value, index);
			}
		}

		public override DataType GetDataType() { return _type; }

		public void MarkModified()
		{
			if (!_isModified)
			{
				_isModified = true;
				DataProxyImpl.MarkParentsModified(_proxyParents);
			}
		}

		bool IDataProxy.RegisterParentProxy(IDataProxy parent, DataProperty parentProperty) { return DataProxyImpl.RegisterParentProxy(parent, parentProperty, this, ref _proxyParents); }
		void IDataProxy.UnregisterParentProxy(IDataProxy parent, DataProperty parentProperty) { DataProxyImpl.UnregisterParentProxy(parent, parentProperty, ref _proxyParents); }
		void IDataProxy.RegisterGetProxyFromProperty(IDataProxy value, DataProperty property) { DataProxyImpl.RegisterGetProxyFromProperty(value, property, this, ref _proxyPropertyValues); }
		void IDataProxy.MarkProxyPropertyModified(DataProperty property) { this.MarkModified(); }

		public event EventHandler<DataProxyPropertyGetEventArgs> ProxyPropertyFirstGet;

		public int Add(object value)
		{
			int index = _target.Add(value);
			this.OnChanged(DataCollectionChangedAction.Add, null, -1, value, index);
			return index;
		}

		public void Insert(int index, object value)
		{
			_target.Insert(index, value);
			this.OnChanged(DataCollectionChangedAction.Add, null, -1, value, index);
		}

		public void Remove(object value)
		{
			int index = _target.IndexOf(value);
			if (index >= 0)
				this.RemoveAt(index);
		}

		public void RemoveAt(int index)
		{
			object item = _target[index];
			_target.RemoveAt(index);
			this.OnChanged(DataCollectionChangedAction.Remove, item, index, null, -1);
		}

		public void InsertRange(int index, object[] items)
		{
			for (int i = 0; i < items.Length; i++)
				this.Insert(index + i, items[i]);
		}

		public void RemoveRange(int index, int count)
		{
			for (int i = 0; i < count; i++)
				this.RemoveAt(index);
		}

		public void MoveTo(IDataCollection target, bool clearTarget)
		{
			if (clearTarget)
				target.Clear();
			var items = new object[_target.Count];
			_target.CopyTo(items, 0);
			this.Clear();
			foreach (object item in items)
				target.Add(item);
		}

		public void Clear()
		{
			if (_target.Count == 0)
				return;
			var items = new object[_target.Count];
			_target.CopyTo(items, 0);
			_target.Clear();
			DataObjectImpl.NotifyCollectionChanged(this, DataCollection<object>.CollectionChangedEvent, DataCollectionChangedAction.Clear, items, 0, true, null, -1, false);
			this.MarkModified();
		}

		public bool Contains(object value) { return _target.Contains(value); }
		public int IndexOf(object value) { return _target.IndexOf(value); }
		public void CopyTo(Array array, int index) { _target.CopyTo(array, index); }
		public IEnumerator GetEnumerator() { return _target.GetEnumerator(); }

		public event EventHandler<DataCollectionChangedEventArgs> CollectionChanged
		{
			add { DataEventManager.Subscribe(this, DataCollection<object>.CollectionChangedEvent, value); }
			remove { DataEventManager.Unsubscribe(this, value); }
		}

		private void OnChanged(DataCollectionChangedAction action, object oldItem, int oldIndex, object newItem, int newIndex)
		{
			DataObjectImpl.NotifyCollectionChanged(this, DataCollection<object>.CollectionChangedEvent, action, oldItem, oldIndex, false, newItem, newIndex, false);
			this.MarkModified();
		}
	}
}
