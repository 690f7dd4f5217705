// A list that shows a list of internal objects as their public objects, written for real from its use
// by XamSpreadsheet.Panes and SpreadsheetSelection.CellRanges (a helper of the control library's core).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Infragistics.Collections
{
	internal class AdapterNotifyCollection<TExternal, TInternal> : IList<TExternal>, IList, INotifyCollectionChanged, INotifyPropertyChanged
	{
		private readonly IList<TInternal> _source;
		private readonly Func<TInternal, TExternal> _toExternal;
		private readonly Func<TExternal, TInternal> _toInternal;

		public AdapterNotifyCollection(IList<TInternal> source, Func<TInternal, TExternal> toExternal, Func<TExternal, TInternal> toInternal)
		{
			_source = source;
			_toExternal = toExternal;
			_toInternal = toInternal;

			var notifier = source as INotifyCollectionChanged;
			if (notifier != null)
				notifier.CollectionChanged += (s, e) => this.OnSourceChanged();
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnSourceChanged()
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Count"));
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
			this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		public TExternal this[int index]
		{
			get { return _toExternal(_source[index]); }
			set { _source[index] = _toInternal(value); }
		}

		public int Count
		{
			get { return _source.Count; }
		}

		public bool IsReadOnly
		{
			get { return _source.IsReadOnly; }
		}

		public void Add(TExternal item)
		{
			_source.Add(_toInternal(item));
		}

		public void Clear()
		{
			_source.Clear();
		}

		public bool Contains(TExternal item)
		{
			return _source.Contains(_toInternal(item));
		}

		public void CopyTo(TExternal[] array, int arrayIndex)
		{
			foreach (TExternal item in this)
				array[arrayIndex++] = item;
		}

		public IEnumerator<TExternal> GetEnumerator()
		{
			return _source.Select(_toExternal).GetEnumerator();
		}

		public int IndexOf(TExternal item)
		{
			return _source.IndexOf(_toInternal(item));
		}

		public void Insert(int index, TExternal item)
		{
			_source.Insert(index, _toInternal(item));
		}

		public bool Remove(TExternal item)
		{
			return _source.Remove(_toInternal(item));
		}

		public void RemoveAt(int index)
		{
			_source.RemoveAt(index);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this; }
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (TExternal)value; }
		}

		int IList.Add(object value)
		{
			this.Add((TExternal)value);
			return this.Count - 1;
		}

		bool IList.Contains(object value)
		{
			return value is TExternal && this.Contains((TExternal)value);
		}

		int IList.IndexOf(object value)
		{
			return value is TExternal ? this.IndexOf((TExternal)value) : -1;
		}

		void IList.Insert(int index, object value)
		{
			this.Insert(index, (TExternal)value);
		}

		void IList.Remove(object value)
		{
			if (value is TExternal)
				this.Remove((TExternal)value);
		}

		void ICollection.CopyTo(Array array, int index)
		{
			foreach (TExternal item in this)
				array.SetValue(item, index++);
		}
	}
}
