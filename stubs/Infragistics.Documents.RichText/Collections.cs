// Written for the rich-text document model's missing collection bases (RichTextObjectCollectionBase<T>,
// RichTextObjectKeyedCollectionBase<T>), the change managers that record which keyed items changed, and the
// collection undo record (UndoCollectionChangeInfo<T>, IListInternal) that 063's collections build on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.RichText
{
	/// <summary>
	/// What a collection change did, so that it can be undone.
	/// </summary>
	internal enum UndoCollectionChangeAction
	{
		Insert,
		Remove,
		Replace,
		Reset,
	}

	/// <summary>
	/// Undo record of a collection change: the index and the item that was there before (Insert: the inserted
	/// item), or for Reset all the items as they were.
	/// </summary>
	internal class UndoCollectionChangeInfo<T>
	{
		internal UndoCollectionChangeInfo(UndoCollectionChangeAction action, T[] oldValues)
		{
			this.Action = action;
			this.Index = -1;
			this.OldValues = oldValues;
		}

		internal UndoCollectionChangeInfo(UndoCollectionChangeAction action, int index, T oldValue)
		{
			this.Action = action;
			this.Index = index;
			this.OldValue = oldValue;
		}

		internal UndoCollectionChangeAction Action { get; private set; }

		internal int Index { get; private set; }

		internal T OldValue { get; private set; }

		internal T[] OldValues { get; private set; }
	}

	/// <summary>
	/// Untyped index access to a rich-text collection.
	/// </summary>
	internal interface IListInternal
	{
		object this[int index] { get; set; }

		int IndexOf(object item);
	}

	/// <summary>
	/// Records changes of one part of a document.
	/// </summary>
	internal abstract class ChangeManagerBase
	{
		/// <summary>
		/// Counts the recorded changes.
		/// </summary>
		internal int Version { get; private set; }

		protected void OnChanged()
		{
			this.Version++;
		}
	}

	/// <summary>
	/// Records the ids of the items added to or removed from a keyed collection of a document.
	/// </summary>
	internal class KeyedCollectionChangeManager<TCollection, TItem> : ChangeManagerBase
		where TCollection : RichTextObjectKeyedCollectionBase<TItem>
		where TItem : RichTextObjectBase
	{
		private readonly HashSet<string> _changedIds = new HashSet<string>();

		/// <summary>
		/// The ids changed since the last call of ClearChangedIds.
		/// </summary>
		internal ICollection<string> ChangedIds
		{
			get { return _changedIds; }
		}

		internal void ClearChangedIds()
		{
			_changedIds.Clear();
		}

		internal static void OnItemAdded(TCollection collection, TItem item)
		{
			OnItemChanged(collection, item);
		}

		internal static void OnItemRemoved(TCollection collection, TItem item)
		{
			OnItemChanged(collection, item);
		}

		private static void OnItemChanged(TCollection collection, TItem item)
		{
			// A collection that is not part of a document has nothing to record into.
			DocumentRootNode root = collection.Owner;
			RichTextDocument document = root == null ? null : root.Document;
			if (document == null)
				return;

			KeyedCollectionChangeManager<TCollection, TItem> manager = collection.GetChangeManager(document) as KeyedCollectionChangeManager<TCollection, TItem>;
			if (manager == null)
				return;

			manager._changedIds.Add(collection.GetItemId(item));
			manager.OnChanged();
		}
	}

	/// <summary>
	/// An ordered collection of rich-text objects.
	/// </summary>
	public abstract class RichTextObjectCollectionBase<T> : RichTextObjectBase, IList<T> where T : RichTextObjectBase
	{
		private readonly List<T> _items = new List<T>();

		public int Count
		{
			get { return _items.Count; }
		}

		public bool IsReadOnly
		{
			get { return this.IsSealed; }
		}

		public T this[int index]
		{
			get
			{
				return _items[index];
			}
			set
			{
				this.VerifyIsMutable();
				CoreUtilities.ValidateNotNull(value, "value");
				_items[index] = value;
			}
		}

		public void Add(T item)
		{
			this.Insert(_items.Count, item);
		}

		public void Insert(int index, T item)
		{
			this.VerifyIsMutable();
			CoreUtilities.ValidateNotNull(item, "item");
			_items.Insert(index, item);
		}

		public bool Remove(T item)
		{
			this.VerifyIsMutable();
			return _items.Remove(item);
		}

		public void RemoveAt(int index)
		{
			this.VerifyIsMutable();
			_items.RemoveAt(index);
		}

		public void Clear()
		{
			this.VerifyIsMutable();
			_items.Clear();
		}

		public bool Contains(T item)
		{
			return _items.Contains(item);
		}

		public int IndexOf(T item)
		{
			return _items.IndexOf(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			_items.CopyTo(array, arrayIndex);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		/// <summary>
		/// Seals the collection and its items.
		/// </summary>
		internal override void Seal()
		{
			base.Seal();
			foreach (T item in _items)
				item.Seal();
		}

		/// <summary>
		/// Replaces the items with copies of the source's items.
		/// </summary>
		internal override void CopyFrom(RichTextObjectBase source)
		{
			_items.Clear();
			foreach (T item in (RichTextObjectCollectionBase<T>)source)
			{
				T copy = (T)item.PropsInfo.CreateNew();
				copy.CopyFrom(item);
				_items.Add(copy);
			}
		}
	}

	/// <summary>
	/// A collection of rich-text objects with unique ids, owned by the root node of a document.
	/// </summary>
	public abstract class RichTextObjectKeyedCollectionBase<T> : RichTextObjectBase, IEnumerable<T> where T : RichTextObjectBase
	{
		private readonly List<T> _items = new List<T>();
		private readonly Dictionary<string, T> _itemsById = new Dictionary<string, T>();
		private DocumentRootNode _owner;

		internal abstract ChangeManagerBase GetChangeManager(RichTextDocument doc);

		internal abstract string GetItemId(T item);

		internal abstract void InitializeItemOwner(T item, RichTextObjectKeyedCollectionBase<T> owner);

		/// <summary>
		/// Records the addition or removal of an item in the change manager of the owning document.
		/// </summary>
		internal abstract void NotifyChangeManager_AddRemove(T item, bool add);

		/// <summary>
		/// Tells the listeners of the item with this id that a property of it changed.
		/// </summary>
		internal abstract void RaiseItemNotification(string itemId, object sender, string property, object extraInfo);

		/// <summary>
		/// Called for each item when the collection moves to another root node.
		/// </summary>
		internal abstract void ReinitializeItemRootNode(T item);

		/// <summary>
		/// The root node that owns the collection, or null.
		/// </summary>
		internal DocumentRootNode Owner
		{
			get
			{
				return _owner;
			}
			set
			{
				_owner = value;
				foreach (T item in _items)
					this.ReinitializeItemRootNode(item);
			}
		}

		public int Count
		{
			get { return _items.Count; }
		}

		/// <summary>
		/// Gets the item with the id, or null.
		/// </summary>
		public T this[string id]
		{
			get
			{
				T item;
				if (id == null || !_itemsById.TryGetValue(id, out item))
					return null;

				return item;
			}
		}

		/// <summary>
		/// Adds an item whose id is not in the collection yet.
		/// </summary>
		public void Add(T item)
		{
			this.VerifyIsMutable();
			CoreUtilities.ValidateNotNull(item, "item");
			string id = this.GetItemId(item);
			CoreUtilities.ValidateNotNull(id, "id");
			if (_itemsById.ContainsKey(id))
				throw new ArgumentException("An item with the id '" + id + "' is already in the collection.", "item");

			_items.Add(item);
			_itemsById.Add(id, item);
			this.InitializeItemOwner(item, this);
			this.NotifyChangeManager_AddRemove(item, true);
		}

		public bool Remove(T item)
		{
			this.VerifyIsMutable();
			if (item == null || !_items.Remove(item))
				return false;

			_itemsById.Remove(this.GetItemId(item));
			// Recorded while the item still knows its owner, which the default-style bookkeeping reads.
			this.NotifyChangeManager_AddRemove(item, false);
			this.InitializeItemOwner(item, null);
			return true;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}
	}
}
