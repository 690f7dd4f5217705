// Stands in for the Models.Data collection types (DataCollection<T>, IDataCollection, their change
// events and the collection dependency hook) that no file of the first commit holds; written for
// real from their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Models.Data
{
	public enum DataCollectionChangedAction
	{
		Add,
		Remove,
		Replace,
		Move,
		Clear,
	}

	/// <summary>Callback for changes of a data collection; items are single objects or object[] as the flags say.</summary>
	public delegate void DataCollectionChangedHandler(IDataCollection collection, DataCollectionChangedAction action,
		object oldItem, int oldStartingIndex, bool oldItemArray, object newItem, int newStartingIndex, bool newItemArray);

	public interface INotifyDataCollectionDependency
	{
		void RegisterCollectionChanged(DataCollectionChangedHandler handler);
		void UnregisterCollectionChanged(DataCollectionChangedHandler handler);
	}

	public interface IDataCollection : IList
	{
		DataType ItemType { get; }
		DataProperty OwnerProperty { get; }
		void RemoveRange(int index, int count);
		void InsertRange(int index, object[] items);
		void MoveTo(IDataCollection target, bool clearTarget);
		event EventHandler<DataCollectionChangedEventArgs> CollectionChanged;
	}

	public class DataCollectionChangedEventArgs : EventArgs
	{
		internal static readonly object[] __EmptyArray = new object[0];

		public DataCollectionChangedEventArgs(DataCollectionChangedAction action, object[] oldItems, int oldStartingIndex, object[] newItems, int newStartingIndex)
		{
			this.Action = action;
			this.OldItems = oldItems ?? __EmptyArray;
			this.OldStartingIndex = oldStartingIndex;
			this.NewItems = newItems ?? __EmptyArray;
			this.NewStartingIndex = newStartingIndex;
		}

		public DataCollectionChangedAction Action { get; private set; }
		public object[] OldItems { get; private set; }
		public int OldStartingIndex { get; private set; }
		public object[] NewItems { get; private set; }
		public int NewStartingIndex { get; private set; }
	}

	public class DataCollectionCreatedEventArgs : EventArgs
	{
		public DataCollectionCreatedEventArgs(DataProperty property, IDataCollection collection)
		{
			this.Property = property;
			this.Collection = collection;
		}

		public DataProperty Property { get; private set; }
		public IDataCollection Collection { get; private set; }
	}

	public class DataCollection<T> : DataObject, IDataCollection, IList<T>, INotifyDataCollectionDependency
	{
		public static new readonly DataType DataTypeInstance = new DataType(
			"Infragistics.Models.Data", "DataCollection", DataTypeKind.CompositeType,
			typeof(DataCollection<T>), typeof(DataObject), null, t => new DataCollection<T>(), null, null,
			new DataType[] { DataTypeCatalog.GetDataType(typeof(T), true, false) ?? DataBuiltInTypes.Object });

		public static readonly DataEvent CollectionChangedEvent = DataEvent.Create<DataCollectionChangedEventArgs>(DataTypeInstance, "CollectionChanged");

		private readonly List<T> _items;
		private readonly DataObject _owner;
		private readonly DataProperty _ownerProperty;

		public DataCollection()
			: this(null, null)
		{
		}

		public DataCollection(int capacity)
		{
			_items = new List<T>(capacity);
		}

		public DataCollection(DataObject owner, DataProperty ownerProperty)
		{
			_items = new List<T>();
			_owner = owner;
			_ownerProperty = ownerProperty;
		}

		#region Properties

		public DataObject Owner { get { return _owner; } }

		public DataProperty OwnerProperty { get { return _ownerProperty; } }

		public DataType ItemType { get { return DataTypeInstance.TypeArguments[0]; } }

		public int Count { get { return _items.Count; } }

		public int Capacity
		{
			get { return _items.Capacity; }
			set { if (value > _items.Capacity) _items.Capacity = value; }
		}

		public T this[int index]
		{
			get { return _items[index]; }
			set
			{
				T oldItem = _items[index];
				if (EqualValues(oldItem, value))
					return;
				this.SetParent(oldItem, value);
				_items[index] = value;
				this.OnChanged(DataCollectionChangedAction.Replace, oldItem, index, false, value, index, false);
			}
		}

		public bool IsReadOnly { get { return false; } }

		#endregion // Properties

		#region Methods

		public void Add(T item)
		{
			this.Insert(_items.Count, item);
		}

		public void AddRange(IEnumerable<T> items)
		{
			foreach (T item in items)
				this.Add(item);
		}

		public void Insert(int index, T item)
		{
			this.SetParent(default(T), item);
			_items.Insert(index, item);
			this.OnChanged(DataCollectionChangedAction.Add, null, -1, false, item, index, false);
		}

		public bool Remove(T item)
		{
			int index = _items.IndexOf(item);
			if (index < 0)
				return false;
			this.RemoveAt(index);
			return true;
		}

		public void InsertRange(int index, IEnumerable<T> items)
		{
			var array = new List<T>(items);
			var objects = new object[array.Count];
			for (int i = 0; i < objects.Length; i++)
				objects[i] = array[i];
			this.InsertRange(index, objects);
		}

		public void InsertRange(int index, object[] items)
		{
			if (items.Length == 0)
				return;
			for (int i = 0; i < items.Length; i++)
				this.SetParent(default(T), (T)items[i]);
			var typed = new T[items.Length];
			Array.Copy(items, typed, items.Length);
			_items.InsertRange(index, typed);
			this.OnChanged(DataCollectionChangedAction.Add, null, -1, false, items, index, true);
		}

		public void RemoveAt(int index)
		{
			T item = _items[index];
			_items.RemoveAt(index);
			this.SetParent(item, default(T));
			this.OnChanged(DataCollectionChangedAction.Remove, item, index, false, null, -1, false);
		}

		public void RemoveRange(int index, int count)
		{
			if (count <= 0)
				return;
			object[] removed = new object[count];
			for (int i = 0; i < count; i++)
				removed[i] = _items[index + i];
			_items.RemoveRange(index, count);
			for (int i = 0; i < count; i++)
				this.SetParent((T)removed[i], default(T));
			this.OnChanged(DataCollectionChangedAction.Remove, removed, index, true, null, -1, false);
		}

		/// <summary>Removes the given items.</summary>
		public void RemoveRange(IEnumerable<T> items)
		{
			foreach (T item in new List<T>(items))
				this.Remove(item);
		}

		/// <summary>Removes the items the predicate selects; returns how many.</summary>
		public int RemoveWhere(Predicate<T> match)
		{
			int removed = 0;
			for (int i = _items.Count - 1; i >= 0; i--)
			{
				if (match(_items[i]))
				{
					this.RemoveAt(i);
					removed++;
				}
			}
			return removed;
		}

		/// <summary>Moves all items to the end of the target, which is emptied first when clearTarget is set.</summary>
		public void MoveTo(IDataCollection target, bool clearTarget)
		{
			if (clearTarget)
				target.Clear();
			var items = _items.ToArray();
			this.Clear();
			foreach (T item in items)
				target.Add(item);
		}

		public void Clear()
		{
			if (_items.Count == 0)
				return;
			object[] removed = new object[_items.Count];
			for (int i = 0; i < removed.Length; i++)
				removed[i] = _items[i];
			_items.Clear();
			for (int i = 0; i < removed.Length; i++)
				this.SetParent((T)removed[i], default(T));
			this.OnChanged(DataCollectionChangedAction.Clear, removed, 0, true, null, -1, false);
		}

		public int IndexOf(T item) { return _items.IndexOf(item); }

		public bool Contains(T item) { return _items.Contains(item); }

		public void CopyTo(T[] array, int arrayIndex) { _items.CopyTo(array, arrayIndex); }

		public T[] ToArray() { return _items.ToArray(); }

		public List<T>.Enumerator GetEnumerator() { return _items.GetEnumerator(); }

		IEnumerator<T> IEnumerable<T>.GetEnumerator() { return _items.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }

		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}

		/// <summary>Items are written by the serializers through the IDataCollection interface; only the base values are written here.</summary>
		protected override void WriteValues(IDataPropertyWriter writer)
		{
			base.WriteValues(writer);
		}

		private void SetParent(T oldItem, T newItem)
		{
			// Items take the collection's owner as parent (a free collection is their parent
			// itself), unless the owner property does not set parents.
			if (_ownerProperty != null && (_ownerProperty.IsParent || !_ownerProperty.IsSetParent))
				return;
			DataObjectImpl.SetObjectParent(_owner ?? this, oldItem as DataObject, newItem as DataObject, _ownerProperty);
		}

		private void OnChanged(DataCollectionChangedAction action, object oldItem, int oldIndex, bool oldArray, object newItem, int newIndex, bool newArray)
		{
			DataObjectImpl.NotifyCollectionChanged(this, CollectionChangedEvent, action, oldItem, oldIndex, oldArray, newItem, newIndex, newArray);
		}

		#endregion // Methods

		#region Events

		public event EventHandler<DataCollectionChangedEventArgs> CollectionChanged
		{
			add { DataEventManager.Subscribe(this, CollectionChangedEvent, value); }
			remove { DataEventManager.Unsubscribe(this, value); }
		}

		void INotifyDataCollectionDependency.RegisterCollectionChanged(DataCollectionChangedHandler handler)
		{
			DataDependencyManager.RegisterCollectionHandler(handler, ref _dependencies);
		}

		void INotifyDataCollectionDependency.UnregisterCollectionChanged(DataCollectionChangedHandler handler)
		{
			DataDependencyManager.UnregisterCollectionHandler(handler, _dependencies);
		}

		#endregion // Events

		#region IList

		object IList.this[int index]
		{
			get { return _items[index]; }
			set { this[index] = (T)value; }
		}

		bool IList.IsFixedSize { get { return false; } }

		int IList.Add(object value)
		{
			this.Add((T)value);
			return _items.Count - 1;
		}

		bool IList.Contains(object value) { return value is T && _items.Contains((T)value); }

		int IList.IndexOf(object value) { return value is T ? _items.IndexOf((T)value) : -1; }

		void IList.Insert(int index, object value) { this.Insert(index, (T)value); }

		void IList.Remove(object value)
		{
			if (value is T)
				this.Remove((T)value);
		}

		void ICollection.CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }

		bool ICollection.IsSynchronized { get { return false; } }

		object ICollection.SyncRoot { get { return this; } }

		#endregion // IList
	}
}
