// Stands in for the control library's weak collections (core assembly, Infragistics.Collections): a list and a dictionary that do not keep their items alive; used by the DataPresenter (fields, cell panels) and the tile manager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Infragistics.Collections
{
	/// <summary>
	/// A list of weakly held items. Count includes items that were collected until <see cref="Compact"/> runs; the indexer returns null for those.
	/// </summary>
	public class WeakList<T> : IEnumerable<T> where T : class
	{
		private readonly List<WeakReference> _list = new List<WeakReference>();

		public int Count
		{
			get { return _list.Count; }
		}

		public T this[int index]
		{
			get { return _list[index].Target as T; }
		}

		public void Add(T item)
		{
			_list.Add(new WeakReference(item));
		}

		public int IndexOf(T item)
		{
			for (int i = 0; i < _list.Count; i++)
			{
				if (object.ReferenceEquals(_list[i].Target, item))
					return i;
			}

			return -1;
		}

		public bool Contains(T item)
		{
			return this.IndexOf(item) >= 0;
		}

		public bool Remove(T item)
		{
			int index = this.IndexOf(item);
			if (index < 0)
				return false;

			_list.RemoveAt(index);
			return true;
		}

		public void RemoveAt(int index)
		{
			_list.RemoveAt(index);
		}

		public void Clear()
		{
			_list.Clear();
		}

		/// <summary>Removes the entries whose items were collected.</summary>
		public void Compact()
		{
			_list.RemoveAll(delegate(WeakReference wr) { return !wr.IsAlive; });
		}

		/// <summary>Enumerates the items that are still alive.</summary>
		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < _list.Count; i++)
			{
				T item = _list[i].Target as T;
				if (item != null)
					yield return item;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	/// <summary>
	/// A dictionary whose keys and/or values can be held weakly. A weakly held entry disappears once its key or value is collected.
	/// </summary>
	public class WeakDictionary<TKey, TValue> where TKey : class
	{
		private readonly bool _weakKeys;
		private readonly bool _weakValues;
		private readonly ConditionalWeakTable<TKey, object> _weakKeyTable;
		private readonly Dictionary<TKey, object> _strongKeyTable;

		public WeakDictionary(bool weakKeys, bool weakValues)
		{
			_weakKeys = weakKeys;
			_weakValues = weakValues;

			if (weakKeys)
				_weakKeyTable = new ConditionalWeakTable<TKey, object>();
			else
				_strongKeyTable = new Dictionary<TKey, object>();
		}

		public TValue this[TKey key]
		{
			get
			{
				TValue value;
				this.TryGetValue(key, out value);
				return value;
			}
			set
			{
				this.Remove(key);

				object stored = _weakValues ? (object)new WeakReference(value) : value;

				if (_weakKeys)
					_weakKeyTable.Add(key, stored);
				else
					_strongKeyTable[key] = stored;
			}
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			object stored;
			bool found = _weakKeys ? _weakKeyTable.TryGetValue(key, out stored) : _strongKeyTable.TryGetValue(key, out stored);

			if (found && _weakValues)
			{
				WeakReference wr = (WeakReference)stored;
				stored = wr.Target;
				found = wr.IsAlive;
			}

			value = found ? (TValue)stored : default(TValue);
			return found;
		}

		public bool ContainsKey(TKey key)
		{
			TValue value;
			return this.TryGetValue(key, out value);
		}

		public bool Remove(TKey key)
		{
			return _weakKeys ? _weakKeyTable.Remove(key) : _strongKeyTable.Remove(key);
		}
	}
}
