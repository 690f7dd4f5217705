// Stands in for the control library's CoreUtilities (core assembly): general helpers called by the converters, the DataPresenter and the grids.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics
{
	public static partial class CoreUtilities
	{
		#region Clamp

		/// <summary>
		/// Returns value limited to the range min..max.
		/// </summary>
		public static double Clamp(double value, double min, double max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		#endregion // Clamp

		#region ValidateNotNull

		/// <summary>
		/// Throws ArgumentNullException when value is null.
		/// </summary>
		public static void ValidateNotNull(object value, string paramName)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}

		public static void ValidateNotNull(object value)
		{
			if (value == null)
				throw new ArgumentNullException();
		}

		#endregion // ValidateNotNull

		#region GetUnderlyingType

		/// <summary>
		/// Returns T for Nullable&lt;T&gt;, else the type itself.
		/// </summary>
		public static Type GetUnderlyingType(Type type)
		{
			if (type == null)
				return null;

			return Nullable.GetUnderlyingType(type) ?? type;
		}

		#endregion // GetUnderlyingType

		#region GetWeakReferenceTargetSafe

		/// <summary>
		/// Returns the target of the weak reference, or null when the reference is null, dead or cannot be read.
		/// </summary>
		public static object GetWeakReferenceTargetSafe(WeakReference weakReference)
		{
			if (weakReference == null)
				return null;

			try
			{
				return weakReference.Target;
			}
			catch (InvalidOperationException)
			{
				return null;
			}
		}

		#endregion // GetWeakReferenceTargetSafe

		#region CreateComparer

		/// <summary>
		/// Wraps a comparison delegate in an IComparer&lt;T&gt;.
		/// </summary>
		public static IComparer<T> CreateComparer<T>(Comparison<T> comparison)
		{
			return Comparer<T>.Create(comparison);
		}

		#endregion // CreateComparer

		#region SortMerge

		/// <summary>
		/// Sorts the list in place with a merge sort, which keeps equal items in their current order.
		/// </summary>
		public static void SortMerge(IList list, IComparer comparer)
		{
			object[] items = new object[list.Count];
			list.CopyTo(items, 0);
			SortMergeGeneric<object>(items, new ComparerWrapper(comparer));

			for (int i = 0; i < items.Length; i++)
				list[i] = items[i];
		}

		/// <summary>
		/// Sorts the list in place with a merge sort, which keeps equal items in their current order.
		/// </summary>
		public static void SortMergeGeneric<T>(IList<T> list, IComparer<T> comparer)
		{
			int count = list.Count;
			if (count < 2)
				return;

			T[] items = new T[count];
			list.CopyTo(items, 0);
			T[] buffer = new T[count];

			// Bottom-up: merge runs of width 1, 2, 4, ... from items into buffer, then swap.
			for (int width = 1; width < count; width *= 2)
			{
				for (int left = 0; left < count; left += 2 * width)
				{
					int middle = Math.Min(left + width, count);
					int right = Math.Min(left + 2 * width, count);
					int i = left, j = middle, k = left;

					while (i < middle && j < right)
					{
						// Taking from the left run when equal keeps the sort stable.
						if (comparer.Compare(items[j], items[i]) < 0)
							buffer[k++] = items[j++];
						else
							buffer[k++] = items[i++];
					}

					while (i < middle)
						buffer[k++] = items[i++];

					while (j < right)
						buffer[k++] = items[j++];
				}

				T[] swap = items;
				items = buffer;
				buffer = swap;
			}

			for (int n = 0; n < count; n++)
				list[n] = items[n];
		}

		private class ComparerWrapper : IComparer<object>
		{
			private readonly IComparer _comparer;

			internal ComparerWrapper(IComparer comparer)
			{
				_comparer = comparer;
			}

			public int Compare(object x, object y)
			{
				return _comparer.Compare(x, y);
			}
		}

		#endregion // SortMerge

		#region TypedList

		/// <summary>
		/// A typed view over a non-generic list.
		/// </summary>
		public class TypedList<T> : IList<T>
		{
			private readonly IList _list;

			public TypedList(IList list)
			{
				ValidateNotNull(list, "list");
				_list = list;
			}

			public T this[int index]
			{
				get { return (T)_list[index]; }
				set { _list[index] = value; }
			}

			public int Count
			{
				get { return _list.Count; }
			}

			public bool IsReadOnly
			{
				get { return _list.IsReadOnly; }
			}

			public void Add(T item)
			{
				_list.Add(item);
			}

			public void Clear()
			{
				_list.Clear();
			}

			public bool Contains(T item)
			{
				return _list.Contains(item);
			}

			public void CopyTo(T[] array, int arrayIndex)
			{
				_list.CopyTo(array, arrayIndex);
			}

			public int IndexOf(T item)
			{
				return _list.IndexOf(item);
			}

			public void Insert(int index, T item)
			{
				_list.Insert(index, item);
			}

			public bool Remove(T item)
			{
				int index = _list.IndexOf(item);
				if (index < 0)
					return false;

				_list.RemoveAt(index);
				return true;
			}

			public void RemoveAt(int index)
			{
				_list.RemoveAt(index);
			}

			public IEnumerator<T> GetEnumerator()
			{
				foreach (object item in _list)
					yield return (T)item;
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return _list.GetEnumerator();
			}
		}

		#endregion // TypedList
	}
}
