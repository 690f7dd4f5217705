// Stands in for the control library's weak collections (core assembly, Infragistics.Collections): a list that does not keep its items alive, used by the DataPresenter (fields, cell panels), and the weak dictionary the tile manager creates but never fills.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Collections
{
	/// <summary>
	/// A list of weakly held items. Count includes items that were collected; the indexer returns null for those.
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
	/// A dictionary whose keys and/or values would be held weakly; the tile manager only creates one, so it holds nothing.
	/// </summary>
	public class WeakDictionary<TKey, TValue> where TKey : class
	{
		public WeakDictionary(bool weakKeys, bool weakValues)
		{
		}
	}
}
