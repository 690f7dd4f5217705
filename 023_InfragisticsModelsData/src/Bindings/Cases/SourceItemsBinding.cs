/*
 * Keeps a target IList in step with a source IEnumerable, holding per-item bindings for the items
 * it produces. BindCollections does a full copy through the definition only when the source or
 * target reference changes, then listens to the source's change notifications. Each notification
 * is turned into clear, remove and add calls on the definition, with additions evaluated through a
 * pooled DataEvaluation. Every collection operation goes through protected virtual wrappers that
 * pass the source along, so derived bindings can redirect them. Unbind drops the source
 * subscription, forgets the target and unbinds all per-item bindings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Infragistics.Models.Data.Bindings.Evaluation;

namespace Infragistics.Models.Data.Bindings.Cases
{
    class SourceItemsBinding : DataBinding
    {
        private IEnumerable _source;
        private IList _target;
        /// <summary>
        /// Jagged array of per-item bindings: each row holds the bindings belonging to one item,
        /// and rows may be null. The definition fills and may replace it through ref parameters.
        /// </summary>
        private IDataUnbindable[][] _itemBindings;

        internal SourceItemsBinding(DataBindingRelation relation, DataBindingDefinition definition) :
            base(relation, definition) 
        {
        }

        /// <summary>
        /// The binding's own dependencies are removed first, then the collection subscription and
        /// the per-item bindings.
        /// </summary>
        public override void Unbind()
        {
            base.Unbind();
            UnregisterCollections();
        }

        public void BindCollections(IEnumerable source, IList target, DataEvaluation evaluation)
        {
            // Passing the same source and target again does nothing, so a repeated evaluation does
            // not re-copy the items.
            if (MustRefreshCollections(source, target))
            {
                // The old source is unhooked before copying, so no change event from it reaches
                // the handlers while the target is rebuilt.
                UnregisterSourceCollectionChanged(_source);
                // The existing _itemBindings array is handed to the definition by reference;
                // whatever array it leaves there becomes the binding's state.
                CopyCollectionItems(source, evaluation, target, ref _itemBindings);

                _source = source;
                // The new source is registered only after the copy, so the change handlers always
                // see the target already populated from it.
                RegisterSourceCollectionChanged(source);
                _target = target;
            }
        }

        /// <summary>
        /// Reference comparison on both collections; a derived binding can widen this to force a
        /// refresh.
        /// </summary>
        protected virtual bool MustRefreshCollections(IEnumerable source, IList target)
        {
            return _source != source || _target != target;
        }

        private void UnregisterCollections()
        {
            if (_source != null)
            {
                UnregisterSourceCollectionChanged(_source);
                _source = null;
            }

            _target = null;

            if (_itemBindings != null)
            {
                ClearItemBindings();
                _itemBindings = null;
            }
        }

        private void ClearItemBindings()
        {
            // Each binding in a non-null row is unbound, and the row is then nulled so a later
            // clear skips it. The outer array keeps its length.
            for (int i = 0; i < _itemBindings.Length; ++i)
            {
                var bindings = _itemBindings[i];
                if (bindings != null)
                {
                    for (int j = 0; j < bindings.Length; ++j)
                    {
                        bindings[j].Unbind();
                    }
                    _itemBindings[i] = null;
                }
            }
        }

        private void RegisterSourceCollectionChanged(object source)
        {
            if (source != null)
            {
                // INotifyDataCollectionDependency takes precedence: a source that implements both
                // interfaces only gets the data-collection callback, and a source with neither
                // gets no updates after the initial copy.
                var dataCollection = source as INotifyDataCollectionDependency;
                if (dataCollection != null)
                {
                    dataCollection.RegisterCollectionChanged(OnSourceDataCollectionChanged);
                }
                else
                {
                    var collection = source as INotifyCollectionChanged;
                    if (collection != null)
                        collection.CollectionChanged += OnSourceCollectionChanged;
                }
            }
        }

        /// <summary>
        /// Mirrors the registration preference so that the handler removed is the one that was
        /// added.
        /// </summary>
        private void UnregisterSourceCollectionChanged(object source)
        {
            if (source != null)
            {
                var dataCollection = source as INotifyDataCollectionDependency;
                if (dataCollection != null)
                {
                    dataCollection.UnregisterCollectionChanged(OnSourceDataCollectionChanged);
                }
                else
                {
                    var collection = source as INotifyCollectionChanged;
                    if (collection != null)
                        collection.CollectionChanged -= OnSourceCollectionChanged;
                }
            }
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A reset only clears the target. It is not followed by a re-copy of the source here.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                ClearTargetCollection(_target, _itemBindings);
                return;
            }

            // Old items are removed before new ones are added, so a replace works as remove then
            // add. For example, replacing the item at index 2 removes target index 2, then inserts
            // the new item at index 2.
            if (e.OldItems != null && e.OldItems.Count > 0)
            {
                if (e.OldItems.Count == 1)
                    RemoveItemInTargetCollection(_source, _target, e.OldStartingIndex, e.OldItems[0], _itemBindings);
                else
                    RemoveItemsInTargetCollection(_source, _target, e.OldStartingIndex, e.OldItems, _itemBindings);
            }

            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                // A pooled evaluation is prepared with this binding for the additions, then reset
                // and returned to the pool afterwards.
                var evaluation = DataPool.Get<DataEvaluation>();
                evaluation.Prepare(this);

                if (e.NewItems.Count == 1)
                    AddItemInTargetCollection(_source, _target, evaluation, e.NewStartingIndex, e.NewItems[0], ref _itemBindings);
                else
                    AddItemsInTargetCollection(_source, _target, evaluation, e.NewStartingIndex, e.NewItems, ref _itemBindings);

                evaluation.Reset();
                evaluation.ResetItem();
                DataPool.Release(evaluation);
            }
        }

        private void OnSourceDataCollectionChanged(
            IDataCollection collection, 
            DataCollectionChangedAction action,
            object oldItem, 
            int oldStartingIndex, 
            bool oldItemArray, 
            object newItem,
            int newStartingIndex, 
            bool newItemArray
        )
        {
            // Clear plays the same role as Reset in the standard handler.
            if (action == DataCollectionChangedAction.Clear)
            {
                ClearTargetCollection(_target, _itemBindings);
                return;
            }

            // A null oldItem means nothing was removed. The oldItemArray flag says whether oldItem
            // is an object[] of several items or a single item.
            if (oldItem != null)
            {
                if (oldItemArray)
                    RemoveItemsInTargetCollection(_source, _target, oldStartingIndex, (object[])oldItem, _itemBindings);
                else
                    RemoveItemInTargetCollection(_source, _target, oldStartingIndex, oldItem, _itemBindings);
            }

            if (newItem != null)
            {
                if (newItemArray)
                {
                    var newItems = (object[])newItem;
                    // An empty new-item array is skipped, so no evaluation is taken from the pool.
                    // A one-element array goes through the single-item path.
                    if (newItems.Length > 0)
                    {
                        var evaluation = DataPool.Get<DataEvaluation>();
                        evaluation.Prepare(this);

                        if (newItems.Length == 1)
                            AddItemInTargetCollection(_source, _target, evaluation, newStartingIndex, newItems[0], ref _itemBindings);
                        else
                            AddItemsInTargetCollection(_source, _target, evaluation, newStartingIndex, newItems, ref _itemBindings);

                        evaluation.Reset();
                        evaluation.ResetItem();
                        DataPool.Release(evaluation);
                    }
                }
                else
                {
                    // A single new item (not an array) takes the same pooled evaluation sequence
                    // as the array case.
                    var evaluation = DataPool.Get<DataEvaluation>();
                    evaluation.Prepare(this);
                    AddItemInTargetCollection(_source, _target, evaluation, newStartingIndex, newItem, ref _itemBindings);
                    evaluation.Reset();
                    evaluation.ResetItem();
                    DataPool.Release(evaluation);
                }
            }
        }

        /// <summary>
        /// The default forwards to the definition. itemBindings is passed by ref so that an array
        /// replaced by the definition ends up in the caller's field.
        /// </summary>
        protected virtual void CopyCollectionItems(IEnumerable source, DataEvaluation evaluation, IList target, ref IDataUnbindable[][] itemBindings)
        {
            var definition = (SourceItemsBindingDefinition)Definition;
            definition.CopyCollectionItems(source, evaluation, target, ref itemBindings);
        }

        protected virtual void ClearTargetCollection(IList target, IDataUnbindable[][] itemBindings)
        {
            var definition = (SourceItemsBindingDefinition)Definition;
            definition.ClearTargetCollection(target, itemBindings);
        }

        /// <summary>
        /// The base implementation ignores the source argument; it is passed so that an override
        /// can use it.
        /// </summary>
        protected virtual void AddItemInTargetCollection(IEnumerable source, IList target, DataEvaluation evaluation, int index, object sourceItem, ref IDataUnbindable[][] itemBindings)
        {
            var definition = (SourceItemsBindingDefinition)Definition;
            definition.AddItemInTargetCollection(target, evaluation, index, sourceItem, ref itemBindings);
        }

        protected virtual void AddItemsInTargetCollection(IEnumerable source, IList target, DataEvaluation evaluation, int index, IList sourceItems, ref IDataUnbindable[][] itemBindings)
        {
            var definition = (SourceItemsBindingDefinition)Definition;
            definition.AddItemsInTargetCollection(target, evaluation, index, sourceItems, ref itemBindings);
        }

        /// <summary>
        /// The removal wrappers take itemBindings by value because the definition only changes
        /// rows, never the array reference.
        /// </summary>
        protected virtual void RemoveItemInTargetCollection(IEnumerable source, IList target, int index, object sourceItem, IDataUnbindable[][] itemBindings)
        {
            var definition = (SourceItemsBindingDefinition)Definition;
            definition.RemoveItemInTargetCollection(target, index, sourceItem, itemBindings);
        }

        protected virtual void RemoveItemsInTargetCollection(IEnumerable source, IList target, int index, IList sourceItems, IDataUnbindable[][] itemBindings)
        {
            var definition = (SourceItemsBindingDefinition)Definition;
            definition.RemoveItemsInTargetCollection(target, index, sourceItems, itemBindings);
        }
    }

    abstract class SourceItemsBindingDefinition : DataBindingDefinition
    {
        /// <summary>
        /// Unsorted operations, which are the ones this file's base binding calls. index is the
        /// position reported by the source change.
        /// </summary>
        public abstract void CopyCollectionItems(IEnumerable sourceCollection, DataEvaluation evaluation, IList targetCollection, ref IDataUnbindable[][] itemBindings);
        public abstract void ClearTargetCollection(IList targetCollection, IDataUnbindable[][] itemBindings);
        public abstract void AddItemInTargetCollection(IList targetCollection, DataEvaluation evaluation, int index, object sourceItem, ref IDataUnbindable[][] itemBindings);
        public abstract void AddItemsInTargetCollection(IList targetCollection, DataEvaluation evaluation, int index, IEnumerable sourceItems, ref IDataUnbindable[][] itemBindings);
        public abstract void RemoveItemInTargetCollection(IList targetCollection, int index, object sourceItem, IDataUnbindable[][] itemBindings);
        public abstract void RemoveItemsInTargetCollection(IList targetCollection, int index, IList sourceItems, IDataUnbindable[][] itemBindings);

        /// <summary>
        /// Sorted variants work against an IDataCollection obtained from CreateSortedCollection and
        /// also receive the original source collection.
        /// </summary>
        public abstract IDataCollection CreateSortedCollection();
        public abstract void CopyCollectionItemsSorted(IEnumerable source, IDataCollection sortedSource, DataEvaluation evaluation, IList target, ref IDataUnbindable[][] itemBindings);
        public abstract void AddItemSortedInTargetCollection(IEnumerable sourceCollection, IList targetCollection, DataEvaluation evaluation, int index, object sourceItem, IDataCollection sortedSource, ref IDataUnbindable[][] itemBindings);
        public abstract void AddItemsSortedInTargetCollection(IEnumerable sourceCollection, IList targetCollection, DataEvaluation evaluation, int index, IEnumerable sourceItems, IDataCollection sortedSource, ref IDataUnbindable[][] itemBindings);
        public abstract void RemoveItemSortedInTargetCollection(IEnumerable sourceCollection, IList targetCollection, int index, object sourceItem, IDataCollection sortedSource, IDataUnbindable[][] itemBindings);
        public abstract void RemoveItemsSortedInTargetCollection(IEnumerable sourceCollection, IList targetCollection, int index, IList sourceItems, IDataCollection sortedSource, IDataUnbindable[][] itemBindings);
    }
}
