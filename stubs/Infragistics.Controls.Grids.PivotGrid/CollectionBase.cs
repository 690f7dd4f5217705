// Stands in for the control library's shared collection base (Infragistics.Collections), which no
// folder of the first commit holds: a list whose items a subclass may make on first read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Infragistics.Collections
{
    public interface ICollectionBase : IList, INotifyCollectionChanged
    {
    }

    /// <summary>
    /// A list read through GetItem/GetCount, which subclasses override to make items on demand;
    /// AddItemSilently stores such an item without a change notification.
    /// </summary>
    public class CollectionBase<T> : ICollectionBase, IList<T>, INotifyPropertyChanged where T : class
    {
        private readonly List<T> _items = new List<T>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Count
        {
            get { return this.GetCount(); }
        }

        public T this[int index]
        {
            get { return this.GetItem(index); }
            set
            {
                this.AddItemSilently(index, value);
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        protected virtual int GetCount()
        {
            return _items.Count;
        }

        protected virtual T GetItem(int index)
        {
            return index < _items.Count ? _items[index] : null;
        }

        protected void AddItemSilently(int index, T item)
        {
            while (_items.Count <= index)
            {
                _items.Add(null);
            }
            _items[index] = item;
        }

        public virtual void Add(T item)
        {
            _items.Add(item);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, _items.Count - 1));
            this.OnPropertyChanged("Count");
        }

        public virtual void Insert(int index, T item)
        {
            _items.Insert(index, item);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
            this.OnPropertyChanged("Count");
        }

        public virtual bool Remove(T item)
        {
            int index = _items.IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            this.RemoveAt(index);
            return true;
        }

        public virtual void RemoveAt(int index)
        {
            T item = _items[index];
            _items.RemoveAt(index);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            this.OnPropertyChanged("Count");
        }

        public virtual void Clear()
        {
            _items.Clear();
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            this.OnPropertyChanged("Count");
        }

        public bool Contains(T item)
        {
            return this.IndexOf(item) >= 0;
        }

        public int IndexOf(T item)
        {
            return _items.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            for (int i = 0; i < this.Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
            {
                yield return this[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var handler = this.CollectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region IList

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (T)value; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        int IList.Add(object value)
        {
            this.Add((T)value);
            return this.Count - 1;
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value as T);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value as T);
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, (T)value);
        }

        void IList.Remove(object value)
        {
            this.Remove(value as T);
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return _items; }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            for (int i = 0; i < this.Count; i++)
            {
                array.SetValue(this[i], index + i);
            }
        }

        #endregion
    }
}
