// Stands in for the Models.Data transaction core (DataContext, DataTransaction, DataOperation,
// AttachingContext, DataDocumentContext, ITransactionManager, IDataDocumentContext) that no file of
// the first commit holds; written for real from TransactionManager/DocumentTransactionManager.
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Models.Data.Serialization;
using Infragistics.Models.Data.Transactions;

namespace Infragistics.Models.Data
{
	/// <summary>Receives the changes of the data objects attached to it.</summary>
	public abstract class DataContext
	{
		public abstract void NotifySetPropertyValue<T>(DataObject obj, DataProperty property, T oldValue, T newValue);

		public abstract void NotifyCollectionCreated(DataObject obj, DataProperty property, IDataCollection collection);

		public abstract void NotifyCollectionChanged(IDataCollection collection,
			object oldItem, int oldStartingIndex, bool oldItemArray, object newItem, int newStartingIndex, bool newItemArray);
	}
}

namespace Infragistics.Models.Data.Transactions
{
	public interface ITransactionManager
	{
		bool InProgress { get; }
		DataTransaction ActiveTransaction { get; }
		DataTransaction BeginTransaction();
	}

	public class DataTransactionEventArgs : EventArgs
	{
		public DataTransactionEventArgs(DataTransaction transaction)
		{
			this.Transaction = transaction;
		}

		public DataTransaction Transaction { get; private set; }
	}

	/// <summary>A recorded change that can be undone.</summary>
	public abstract class DataOperation
	{
		protected DataOperation(DataObject obj)
		{
			this.Object = obj;
		}

		public DataObject Object { get; private set; }

		public abstract void Undo();
	}

	internal class PropertyOperation : DataOperation
	{
		private readonly DataProperty _property;
		private readonly object _oldValue;

		public PropertyOperation(DataObject obj, DataProperty property, object oldValue)
			: base(obj)
		{
			_property = property;
			_oldValue = oldValue;
		}

		public override void Undo()
		{
			_property.SetValue(this.Object, _oldValue);
		}
	}

	internal class CollectionOperation : DataOperation
	{
		private readonly object[] _oldItems;
		private readonly int _oldIndex;
		private readonly int _newCount;
		private readonly int _newIndex;

		public CollectionOperation(IDataCollection collection, object oldItem, int oldIndex, bool oldArray, object newItem, int newIndex, bool newArray)
			: base((DataObject)collection)
		{
			_oldItems = oldItem == null ? null : oldArray ? (object[])oldItem : new[] { oldItem };
			_oldIndex = oldIndex;
			_newCount = newItem == null ? 0 : newArray ? ((object[])newItem).Length : 1;
			_newIndex = newIndex;
		}

		public override void Undo()
		{
			var collection = (IDataCollection)this.Object;
			if (_newCount > 0)
				collection.RemoveRange(_newIndex, _newCount);
			if (_oldItems != null)
			{
				for (int i = 0; i < _oldItems.Length; i++)
					collection.Insert(_oldIndex + i, _oldItems[i]);
			}
		}
	}

	/// <summary>A unit of changes: committed into its parent (or for good), or rejected by undoing them.</summary>
	public class DataTransaction
	{
		private readonly TransactionManager _manager;
		private readonly DataTransaction _parent;
		private readonly List<DataOperation> _operations = new List<DataOperation>();
		private bool _ended;

		public DataTransaction(TransactionManager manager, DataTransaction parent)
		{
			_manager = manager;
			_parent = parent;
		}

		public DataTransaction Parent { get { return _parent; } }

		public TransactionManager Manager { get { return _manager; } }

		public DataOperation[] Operations { get { return _operations.ToArray(); } }

		internal bool IsRejecting { get; private set; }

		internal void Add(DataOperation operation)
		{
			_operations.Add(operation);
		}

		public void Commit()
		{
			this.CheckActive();
			_manager.NotifyBeforeCommit();
			if (_parent != null)
			{
				for (int i = 0; i < _operations.Count; i++)
					_parent.Add(_operations[i]);
			}
			_ended = true;
			_manager.CommitTransaction(this);
			_manager.NotifyTransactionEnded(this);
		}

		public void Reject()
		{
			this.CheckActive();
			this.IsRejecting = true;
			try
			{
				for (int i = _operations.Count - 1; i >= 0; i--)
					_operations[i].Undo();
			}
			finally
			{
				this.IsRejecting = false;
			}
			_operations.Clear();
			_ended = true;
			_manager.RejectTransaction();
			_manager.NotifyTransactionEnded(this);
		}

		private void CheckActive()
		{
			if (_ended || _manager.ActiveTransaction != this)
				throw new InvalidOperationException(SR.TransactionNotActive);
		}
	}

	/// <summary>
	/// Attaches objects and their children to a transaction manager and records their changes in
	/// the manager's active transaction (with autocommit, a change made outside a transaction runs
	/// in one of its own).
	/// </summary>
	internal class AttachingContext : DataContext
	{
		private readonly TransactionManager _manager;

		public AttachingContext(TransactionManager manager)
		{
			_manager = manager;
		}

		public TransactionManager Manager { get { return _manager; } }

		public void Attach(DataObject obj)
		{
			foreach (var item in GetTree(obj))
				item.DataContext = this;
		}

		public void Detach(DataObject obj)
		{
			foreach (var item in GetTree(obj))
			{
				if (item.DataContext == this)
					item.DataContext = null;
			}
		}

		protected virtual void OnModified()
		{
		}

		public override void NotifySetPropertyValue<T>(DataObject obj, DataProperty property, T oldValue, T newValue)
		{
			if (!property.IsUndoable)
				return;
			this.Record(new PropertyOperation(obj, property, oldValue));
			var oldObject = oldValue as DataObject;
			if (oldObject != null && !property.IsParent)
				this.Detach(oldObject);
			var newObject = newValue as DataObject;
			if (newObject != null && !property.IsParent)
				this.Attach(newObject);
		}

		public override void NotifyCollectionCreated(DataObject obj, DataProperty property, IDataCollection collection)
		{
			this.Attach((DataObject)collection);
		}

		public override void NotifyCollectionChanged(IDataCollection collection, object oldItem, int oldStartingIndex, bool oldItemArray, object newItem, int newStartingIndex, bool newItemArray)
		{
			this.Record(new CollectionOperation(collection, oldItem, oldStartingIndex, oldItemArray, newItem, newStartingIndex, newItemArray));
			foreach (var item in Items(oldItem, oldItemArray))
				this.Detach(item);
			foreach (var item in Items(newItem, newItemArray))
				this.Attach(item);
		}

		private void Record(DataOperation operation)
		{
			var transaction = _manager.ActiveTransaction;
			if (transaction != null)
			{
				if (!transaction.IsRejecting)
				{
					transaction.Add(operation);
					this.OnModified();
				}
				return;
			}

			// Without autocommit, changes made outside a transaction are not recorded.
			if (!_manager.Autocommit)
				return;

			transaction = _manager.BeginTransaction();
			transaction.Add(operation);
			this.OnModified();
			transaction.Commit();
		}

		private static IEnumerable<DataObject> Items(object item, bool isArray)
		{
			if (item == null)
				yield break;
			if (isArray)
			{
				foreach (var o in (object[])item)
				{
					if (o is DataObject)
						yield return (DataObject)o;
				}
			}
			else if (item is DataObject)
				yield return (DataObject)item;
		}

		/// <summary>The object, the objects its properties hold and the items of its collections.</summary>
		internal static List<DataObject> GetTree(DataObject root)
		{
			var result = new List<DataObject>();
			var seen = new HashSet<DataObject>();
			var pending = new Stack<DataObject>();
			pending.Push(root);
			while (pending.Count > 0)
			{
				var obj = pending.Pop();
				if (!seen.Add(obj))
					continue;
				result.Add(obj);
				// Children are the objects its own (not parent, not calculated) properties hold.
				var values = new DataPropertyValueCollector();
				obj.Write(values);
				var children = new List<DataObject>();
				foreach (var pair in values.Values)
				{
					if (pair.Value is DataObject && !pair.Key.IsParent && !pair.Key.IsCalculated)
						children.Add((DataObject)pair.Value);
				}
				var collection = obj as IList;
				if (collection != null && obj is IDataCollection)
				{
					foreach (var item in collection)
					{
						if (item is DataObject)
							children.Add((DataObject)item);
					}
				}
				foreach (var child in children)
					pending.Push(child);
			}
			return result;
		}
	}

	/// <summary>The context of a document managed by a DocumentTransactionManager.</summary>
	public interface IDataDocumentContext
	{
		DataDocument Document { get; }
		DateTime LastModificationTime { get; }
		void MarkModified();
		void Attach();
		void Detach();
	}

	internal class DataDocumentContext : AttachingContext, IDataDocumentContext
	{
		private readonly DataDocument _document;
		private DateTime _lastModificationTime;

		public DataDocumentContext(DocumentTransactionManager manager, DataDocument document)
			: base(manager)
		{
			_document = document;
		}

		public DataDocument Document { get { return _document; } }

		public DateTime LastModificationTime { get { return _lastModificationTime; } }

		public void MarkModified()
		{
			_lastModificationTime = DateTime.Now;
		}

		public void Attach()
		{
			this.Attach(_document.RootObject);
		}

		public void Detach()
		{
			this.Detach(_document.RootObject);
		}
	}
}
