// Written for the missing SortDescriptionCollection and FilterExpressionCollection of this assembly: observable
// collections whose listeners are told of every change, and which keep a target collection (the provider's)
// in step with themselves.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Infragistics.Controls.DataSource
{
	/// <summary>
	/// An observable collection that copies its content and every later change into its SyncTarget.
	/// </summary>
	public abstract class SyncableObservableCollection<T, TCollection> : ObservableCollection<T>
		where TCollection : SyncableObservableCollection<T, TCollection>
	{
		private TCollection _syncTarget;

		/// <summary>
		/// Adds a handler that is told of every change of this collection.
		/// </summary>
		public void AddListener(NotifyCollectionChangedEventHandler listener)
		{
			this.CollectionChanged += listener;
		}

		/// <summary>
		/// Gets or sets the collection kept in step with this one. Setting it replaces the target's content
		/// with this collection's content.
		/// </summary>
		public TCollection SyncTarget
		{
			get
			{
				return _syncTarget;
			}
			set
			{
				_syncTarget = value;
				if (_syncTarget != null)
				{
					this.CopyAllTo(_syncTarget);
				}
			}
		}

		private void CopyAllTo(TCollection target)
		{
			target.Clear();
			foreach (T item in this)
			{
				target.Add(item);
			}
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			TCollection target = _syncTarget;
			if (target != null)
			{
				switch (e.Action)
				{
					case NotifyCollectionChangedAction.Add:
						for (int i = 0; i < e.NewItems.Count; i++)
						{
							target.Insert(e.NewStartingIndex + i, (T)e.NewItems[i]);
						}
						break;
					case NotifyCollectionChangedAction.Remove:
						for (int i = 0; i < e.OldItems.Count; i++)
						{
							target.RemoveAt(e.OldStartingIndex);
						}
						break;
					case NotifyCollectionChangedAction.Replace:
						for (int i = 0; i < e.NewItems.Count; i++)
						{
							target[e.NewStartingIndex + i] = (T)e.NewItems[i];
						}
						break;
					case NotifyCollectionChangedAction.Move:
						target.Move(e.OldStartingIndex, e.NewStartingIndex);
						break;
					default:
						this.CopyAllTo(target);
						break;
				}
			}

			base.OnCollectionChanged(e);
		}
	}

	/// <summary>
	/// The sort descriptions of a data source or provider.
	/// </summary>
	public class SortDescriptionCollection : SyncableObservableCollection<SortDescription, SortDescriptionCollection>
	{
	}

	/// <summary>
	/// The filter expressions of a data source or provider.
	/// </summary>
	public class FilterExpressionCollection : SyncableObservableCollection<object, FilterExpressionCollection>
	{
	}
}
