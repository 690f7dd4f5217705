// Stands in for the control library's non-generic HashSet (core assembly, Infragistics.Windows.Helpers): a set of objects used by the DataPresenter's layout code.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Windows.Helpers
{
	/// <summary>
	/// A set of objects (reference or value equality, as the items define it).
	/// </summary>
	public class HashSet : ICollection
	{
		private readonly HashSet<object> _set = new HashSet<object>();

		public HashSet()
		{
		}

		/// <summary>Adds the item; false when it was already there.</summary>
		public bool Add(object item)
		{
			return _set.Add(item);
		}

		public void AddItems(IEnumerable items)
		{
			if (items == null)
				return;

			foreach (object item in items)
				_set.Add(item);
		}

		public bool Exists(object item)
		{
			return _set.Contains(item);
		}

		public int Count
		{
			get { return _set.Count; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return _set; }
		}

		public void CopyTo(System.Array array, int index)
		{
			foreach (object item in _set)
				array.SetValue(item, index++);
		}

		public T[] ToArray<T>()
		{
			T[] array = new T[_set.Count];
			int i = 0;
			foreach (object item in _set)
				array[i++] = (T)item;

			return array;
		}

		public IEnumerator GetEnumerator()
		{
			return _set.GetEnumerator();
		}
	}
}
