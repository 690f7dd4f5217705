using System;
using System.Collections.ObjectModel;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// Event data naming the item that was added to or removed from an <see cref="ItemCollection{T}"/>.
	/// </summary>
	public class ItemCollectionEventArgs<T> : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ItemCollectionEventArgs{T}"/> class.
		/// </summary>
		public ItemCollectionEventArgs(T item)
		{
			this.Item = item;
		}

		/// <summary>
		/// Gets the item.
		/// </summary>
		public T Item { get; private set; }
	}

	/// <summary>
	/// A collection that reports each added and each removed item.
	/// </summary>
	public class ItemCollection<T> : Collection<T>
	{
		/// <summary>
		/// Occurs after an item has been added.
		/// </summary>
		public event EventHandler<ItemCollectionEventArgs<T>> ItemAdded;

		/// <summary>
		/// Occurs after an item has been removed. Clear raises it once for every item.
		/// </summary>
		public event EventHandler<ItemCollectionEventArgs<T>> ItemRemoved;

		/// <inheritdoc/>
		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			this.OnItemAdded(item);
		}

		/// <inheritdoc/>
		protected override void RemoveItem(int index)
		{
			T item = this[index];
			base.RemoveItem(index);
			this.OnItemRemoved(item);
		}

		/// <inheritdoc/>
		protected override void SetItem(int index, T item)
		{
			T old = this[index];
			base.SetItem(index, item);
			this.OnItemRemoved(old);
			this.OnItemAdded(item);
		}

		/// <inheritdoc/>
		protected override void ClearItems()
		{
			T[] items = new T[this.Count];
			this.CopyTo(items, 0);
			base.ClearItems();
			foreach (T item in items)
			{
				this.OnItemRemoved(item);
			}
		}

		private void OnItemAdded(T item)
		{
			var handler = this.ItemAdded;
			if (handler != null)
			{
				handler(this, new ItemCollectionEventArgs<T>(item));
			}
		}

		private void OnItemRemoved(T item)
		{
			var handler = this.ItemRemoved;
			if (handler != null)
			{
				handler(this, new ItemCollectionEventArgs<T>(item));
			}
		}
	}
}
