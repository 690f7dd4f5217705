// Stands in for the control library's ListSynchronizer<TSource, TDest> (the base of the DataPresenter's
// DataRecordsSynchronizer and GroupsSynchronizer): keeps a destination list of created items in step with a source
// list, reusing the destination item of every source object that is still present.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Keeps a list of destination items (records) in step with a list of source objects (data items, groups).
	/// </summary>
	internal abstract class ListSynchronizer<TSource, TDest> where TDest : class
	{
		internal IList<TSource> _source;
		internal readonly IList<TDest> _dest;
		internal readonly Disposable _disposable;

		private Func<TSource, TDest> _createCallback;
		private Action<TDest> _initializeCallback;
		private Action<TDest> _disposeCallback;
		private Func<TDest, TSource> _getSourceCallback;

		protected ListSynchronizer(IList<TSource> source, IList<TDest> dest, Disposable disposable)
		{
			_dest = dest;
			_disposable = disposable;
			this.HookSource(source);
		}

		/// <summary>
		/// Sets the callbacks that create a destination item for a source object, initialize a new item, dispose a removed one
		/// and read back the source object of an item.
		/// </summary>
		protected void Initialize(Func<TSource, TDest> createCallback, Action<TDest> initializeCallback, Action<TDest> disposeCallback, Func<TDest, TSource> getSourceCallback)
		{
			_createCallback = createCallback;
			_initializeCallback = initializeCallback;
			_disposeCallback = disposeCallback;
			_getSourceCallback = getSourceCallback;
		}

		/// <summary>
		/// Switches to another source list (the caller then synchronizes).
		/// </summary>
		internal void ReinitializeSource(IEnumerable source)
		{
			IList<TSource> list = source as IList<TSource>;
			if (list == null && source != null)
			{
				list = new List<TSource>();
				foreach (object item in source)
					list.Add((TSource)item);
			}

			this.HookSource(list);
		}

		private void HookSource(IList<TSource> source)
		{
			INotifyCollectionChanged old = _source as INotifyCollectionChanged;
			if (old != null)
				old.CollectionChanged -= this.OnSourceCollectionChangedHandler;

			_source = source;

			INotifyCollectionChanged ncc = source as INotifyCollectionChanged;
			if (ncc != null)
				ncc.CollectionChanged += this.OnSourceCollectionChangedHandler;
		}

		private void OnSourceCollectionChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (_disposable != null && _disposable.IsDisposed)
			{
				this.HookSource(null);
				return;
			}

			this.OnSource_CollectionChanged(sender, e);
		}

		/// <summary>
		/// Called when the source list changed; synchronizes the destination list.
		/// </summary>
		protected internal virtual void OnSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (_disposable != null && _disposable.IsDisposed)
				return;

			this.Synchronize();
		}

		/// <summary>
		/// Rebuilds the destination list in source order: items whose source object is still present are kept, new source
		/// objects get a created and initialized item, and items whose source object is gone are disposed.
		/// </summary>
		internal virtual void Synchronize()
		{
			Dictionary<object, Queue<TDest>> existing = new Dictionary<object, Queue<TDest>>();
			List<TDest> unmatched = new List<TDest>();
			object nullKey = new object();

			foreach (TDest item in _dest)
			{
				if (item == null)
					continue;

				object key = _getSourceCallback != null ? (object)_getSourceCallback(item) : null;
				if (key == null)
					key = nullKey;

				Queue<TDest> queue;
				if (!existing.TryGetValue(key, out queue))
					existing[key] = queue = new Queue<TDest>();

				queue.Enqueue(item);
			}

			List<TDest> result = new List<TDest>();
			List<TDest> created = new List<TDest>();

			if (_source != null)
			{
				foreach (TSource sourceItem in _source)
				{
					object key = (object)sourceItem ?? nullKey;
					Queue<TDest> queue;

					if (existing.TryGetValue(key, out queue) && queue.Count > 0)
					{
						result.Add(queue.Dequeue());
					}
					else if (_createCallback != null)
					{
						TDest item = _createCallback(sourceItem);
						result.Add(item);
						created.Add(item);
					}
				}
			}

			foreach (Queue<TDest> queue in existing.Values)
				unmatched.AddRange(queue);

			_dest.Clear();
			foreach (TDest item in result)
				_dest.Add(item);

			if (_disposeCallback != null)
			{
				foreach (TDest item in unmatched)
					_disposeCallback(item);
			}

			if (_initializeCallback != null)
			{
				foreach (TDest item in created)
				{
					if (item != null)
						_initializeCallback(item);
				}
			}

			this.RaiseDestCollectionEvent(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Called after the destination list was synchronized.
		/// </summary>
		protected virtual void RaiseDestCollectionEvent(NotifyCollectionChangedEventArgs args)
		{
		}
	}
}
