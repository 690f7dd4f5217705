/*
 * Walks a DataObject graph breadth-first, calling OnVisit once for each object taken from a queue
 * created per call. Visit runs OnPrepareVisit and then the loop; objects held by the properties of
 * a continued object are appended by a shared property visitor, while the items of a dequeued
 * non-empty collection are handed out before anything else queued. A Skip answer stops descent
 * below that object, and any answer other than Continue or Skip ends the walk with its result.
 */
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Models.Data.Visitors
{
    public abstract class BreadthFirstVisitorBase<TArgument>
    {
        /// <summary>
        /// Static, so every visitor of the same TArgument shares one instance; the queue travels as
        /// the visit argument rather than being kept in it.
        /// </summary>
        private static readonly QueueDataObjectVisitor _QueueDataObjectsVisitor = new QueueDataObjectVisitor();

        protected abstract VisitorAction OnVisit(DataObject obj, TArgument argument);

        #region #### Visit

        public object Visit(DataObject obj, TArgument argument)
        {
            this.OnPrepareVisit(obj, argument);
            return this.VisitInternal(obj, argument);
        }

        #endregion // #### Visit

        #region ### OnPrepareVisit

        protected virtual void OnPrepareVisit(DataObject obj, TArgument argument)
        {
        }

        #endregion // ### OnPrepareVisit


        #region ### VisitInternal

        private object VisitInternal(DataObject obj, TArgument argument)
        {
            var queue = new CollectionQueue();
            queue.Enqueue(obj);

            while (!queue.IsEmpty)
            {
                obj = queue.Dequeue();
                VisitorAction action = this.OnVisit(obj, argument);

                // Skip leaves the object's properties unqueued and, when the object is the
                // collection now being read, drops its remaining items as well.
                if (ReferenceEquals(action, VisitorAction.Skip))
                {
                    queue.SkipItemsOf(obj);
                    continue;
                }

                // Example: VisitorAction.Return(x) is neither shared instance, so x is returned at
                // once and the rest of the queue is abandoned.
                if (!ReferenceEquals(action, VisitorAction.Continue))
                    return action.Result;

                _QueueDataObjectsVisitor.Visit(obj, queue);
            }

            return null;
        }

        #endregion ### VisitInternal

        #region ### QueueDataObjectVisitor

        private class QueueDataObjectVisitor : DataObjectPropertiesVisitor<CollectionQueue>
        {
            protected override VisitorAction OnVisit(DataProperty property, DataObject obj, CollectionQueue queue)
            {
                // Null property values are not queued, so this path never hands null to OnVisit.
                if (obj != null)
                    queue.Enqueue(obj);

                return VisitorAction.Continue;
            }
        }

        #endregion // ### QueueDataObjectVisitor

        #region ### CollectionQueue

        /// <summary>
        /// FIFO of data objects. A dequeued non-empty collection becomes the current collection,
        /// and its items are handed out before any queued entry; a non-empty collection among
        /// them goes to the end of the queue.
        /// </summary>
        private class CollectionQueue
        {
            private Entry _first;
            private Entry _last;
            private IDataCollection _currentCollection;
            private int _currentIndex;
            private Entry _entryPool;

            /// <summary>
            /// Empty means no linked entries and no unread items left in the current collection.
            /// </summary>
            public bool IsEmpty { get { return _first == null 
                                            && (_currentCollection == null || _currentCollection.Count == _currentIndex); } }

            public void Enqueue(DataObject item)
            {
                if (_first == null)
                {
                    _first = this.Get(item);
                    _last = _first;
                }
                else
                {
                    _last.Next = this.Get(item);
                    _last = _last.Next;
                }
            }

            /// <summary>
            /// Callers check IsEmpty first; the loop below either returns an item or enqueues one,
            /// so if it ends without returning, _first is not null. Example, leaving out objects
            /// queued from properties: entries C=[a, D, b] then X, with D non-empty, come out as C,
            /// a, b, X, D and then D's items, because D is re-queued behind X when reached.
            /// </summary>
            public DataObject Dequeue()
            {
                DataObject item;

                while (_currentCollection != null)
                {
                    item = _currentCollection[_currentIndex] as DataObject;

                    // The collection stops being current as soon as its last item is read, before
                    // that item is inspected.
                    if (++_currentIndex == _currentCollection.Count)
                    {
                        _currentCollection = null;
                        _currentIndex = 0;
                    }

                    // A non-empty collection among the items is queued instead, so it becomes the
                    // current collection when it comes out of the linked entries.
                    var nested = item as IDataCollection;
                    if (nested == null || nested.Count == 0)
                        return item;
                    this.Enqueue(item);
                }

                item = _first.Object;

                _first = this.Release(_first);
                if (_first == null)
                    _last = null;

                // A non-empty collection becomes current here and is still returned itself, so it
                // is visited before its items.
                var collection = item as IDataCollection;
                if (collection != null && collection.Count > 0)
                {
                    _currentCollection = collection;
                    _currentIndex = 0;
                }

                return (DataObject)item;
            }

            /// <summary>
            /// Drops the unread items of the collection when it is the current one, so the items of
            /// a skipped collection are not handed out.
            /// </summary>
            public void SkipItemsOf(DataObject obj)
            {
                if (ReferenceEquals(_currentCollection, obj))
                {
                    _currentCollection = null;
                    _currentIndex = 0;
                }
            }

            /// <summary>
            /// Moves the entry onto the pool and clears its object so the pool keeps no data object
            /// reachable; returns the entry that followed it.
            /// </summary>
            private Entry Release(Entry entry)
            {
                Entry result = entry.Next;
                entry.Next = _entryPool;
                entry.Object = null;
                _entryPool = entry;

                return result;
            }

            /// <summary>
            /// Reuses a pooled entry when one exists, clearing its link so it can serve as the
            /// tail, and otherwise allocates one.
            /// </summary>
            private Entry Get(DataObject item)
            {
                Entry result;

                if (_entryPool == null)
                {
                    result = new Entry();
                }
                else
                {
                    result = _entryPool;
                    _entryPool = _entryPool.Next;
                    result.Next = null;
                }

                result.Object = item;
                return result;
            }

            private class Entry
            {
                public Entry Next { get; set; }
                public DataObject Object { get; set; }
            }
        }

        #endregion // ### CollectionQueue
    }
}
