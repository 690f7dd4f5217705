/*
 * Copies the items of a source collection into a target list and keeps a parallel jagged array,
 * itemBindings, whose slot i holds the per-item bindings created for target item i. UpdateTarget
 * rents a pooled DataEvaluation and resolves both collections through the stored delegates. It
 * detects a converter once, then hands the pair to the binding's BindCollections. Each add
 * converts the item, binds it, inserts it and records its bindings at the same index. Each remove
 * unbinds and compacts the array before the target item leaves, so target and array stay aligned.
 * The sorted operations throw here and are overridden by the sorted subclass.
 */
namespace Infragistics.Models.Data.Bindings.Cases
{
    using Infragistics.Models.Data.Bindings.Evaluation;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

#region Documentation Tags
    /// <summary>
    /// Represents a binding definition that describes how to copy the items of a collection from a source instance to a target instance.
    /// </summary>
    /// <typeparam name="TSource">Data type of the source object.</typeparam>
    /// <typeparam name="TTarget">Data type of the target object.</typeparam>
#endregion // Documentation Tags
    [SuppressMessage("Microsoft.Performance", "CA1812")]
    internal class SourceItemsBindingDefinition<TSource, TTarget> : SourceItemsBindingDefinition
    {
        #region Members

        /// <summary>
        /// Held as object because the sorted subclass passes delegates of more than one Func shape;
        /// GetSourceCollection casts it back before invoking it.
        /// </summary>
        private readonly object _getSourceCollection;
        /// <summary>
        /// Returns the list to fill for a given target; a NullReferenceException thrown from it is
        /// treated by UpdateTarget as an invalid evaluation, not an error.
        /// </summary>
        private readonly Func<TTarget, DataEvaluation, IList> _getTargetCollection;
        /// <summary>
        /// Definitions applied to each source/target item pair through DataEvaluation.Bind; null
        /// means items get no per-item bindings at all.
        /// </summary>
        private readonly DataBindingDefinition[] _itemBindings;

        /// <summary>
        /// Not readonly: when none is supplied, UpdateTarget fills it once from
        /// DataConverterCatalog, and that choice is then shared by every binding created from this
        /// definition. Null means target items are the source items themselves.
        /// </summary>
        private IDataConverter _converter;
        /// <summary>
        /// Set after the first catalog lookup so that a null result is not looked up again on later
        /// updates.
        /// </summary>
        private bool _converterDetected = false;

        #endregion // Members

        #region Constructor

        public SourceItemsBindingDefinition(object getSourceCollection,
            Func<TTarget, DataEvaluation, IList> getTargetCollection,
            IDataConverter converter,
            DataBindingDefinition[] itemBindings)
        {
            _getSourceCollection = getSourceCollection;
            _getTargetCollection = getTargetCollection;
            _converter = converter;
            _itemBindings = itemBindings;
        }
        #endregion // Constructor

        #region Base class overrides

        #region Mode

        public override DataBindingMode Mode
        {
            get { return DataBindingMode.SourceItems; }
        }
        #endregion // Mode

        #region ClearTargetCollection

        public override void ClearTargetCollection(IList targetCollection, IDataUnbindable[][] itemBindings)
        {
            // Bindings are unbound before Clear because the count passed must still be the old
            // item count.
            ClearItemBindings(targetCollection.Count, itemBindings);

            targetCollection.Clear();
        }
        #endregion // ClearTargetCollection

        #region RemoveItemInTargetCollection

        public override void RemoveItemInTargetCollection(
            IList targetCollection,
            int index,
            object sourceItem,
            IDataUnbindable[][] itemBindings)
        {
            // Both branches unbind and compact the bindings array before the item leaves, because
            // RemoveItemBindings needs the count from before the removal to size its shift.
            var dataCollectionTarget = targetCollection as IDataCollection;

            if (dataCollectionTarget != null)
            {
                RemoveItemBindings(index, 1, itemBindings, dataCollectionTarget.Count);
                dataCollectionTarget.RemoveAt(index);
            }
            else
            {
                RemoveItemBindings(index, 1, itemBindings, targetCollection.Count);
                targetCollection.RemoveAt(index);
            }
        }
        #endregion // RemoveItemInTargetCollection

        #region RemoveItemsInTargetCollection

        public override void RemoveItemsInTargetCollection(
            IList targetCollection,
            int index,
            IList sourceItems,
            IDataUnbindable[][] itemBindings)
        {
            // The removed count comes from the removed source items, so target indexes index to
            // index+Count-1 must correspond to them.
            int removeCount = sourceItems.Count;

            var dataCollectionTarget = targetCollection as IDataCollection;

            if (dataCollectionTarget != null)
            {
                RemoveItemBindings(index, removeCount, itemBindings, dataCollectionTarget.Count);
                // An IDataCollection target removes the whole block in one RemoveRange call.
                dataCollectionTarget.RemoveRange(index, removeCount);
            }
            else
            {
                RemoveItemBindings(index, removeCount, itemBindings, targetCollection.Count);

                // Removes from the highest index down so each RemoveAt leaves the indexes still to
                // be removed unchanged; for index 2 and three items it removes 4, 3, then 2.
                for (int i = index + removeCount - 1; i >= index; i--)
                {
                    targetCollection.RemoveAt(i);
                }
            }
        }
        #endregion // RemoveItemsInTargetCollection

        #region CopyCollectionItems

        public override void CopyCollectionItems(
            IEnumerable sourceCollection,
            DataEvaluation evaluation,
            IList targetCollection,
            ref IDataUnbindable[][] itemBindings)
        {
            // Old bindings are unbound using the count before Clear; a null source then leaves the
            // target empty instead of failing.
            ClearItemBindings(targetCollection.Count, itemBindings);

            targetCollection.Clear();

            if (sourceCollection != null)
            {
                AddItemsInTargetCollection(targetCollection, evaluation, 0, sourceCollection, ref itemBindings);
            }
        }
        #endregion // CopyCollectionItems

        #region AddItemInTargetCollection

        public override void AddItemInTargetCollection(
            IList targetCollection,
            DataEvaluation evaluation,
            int index,
            object sourceItem,
            ref IDataUnbindable[][] itemBindings)
        {
            // The item position is set on the evaluation before Convert and Bind, which both
            // receive the evaluation.
            evaluation.SetItem(index);

            var targetItem = _converter != null ? _converter.Convert(sourceItem, evaluation) : sourceItem;

            if (_itemBindings != null)
            {
                // Per-item definitions bind the source item to its converted counterpart before
                // that counterpart is inserted.
                evaluation.Bind(sourceItem, targetItem, _itemBindings);
            }

            targetCollection.Insert(index, targetItem);

            if (_converter != null)
            {
                // The converter is notified only after the item is in the target and its bindings
                // are made.
                _converter.NotifyConvertBindingApplied(sourceItem, targetItem, evaluation);
            }

            // Bindings the evaluation gathered for this item are stored at the same index; count 1
            // and shift 1 move later slots up by one to match the inserted item.
            var bindings = evaluation.GetItemBindings();

            if (bindings != null)
            {
                InsertItemBindings(index, bindings, 1, 1, ref itemBindings);
            }
        }
        #endregion // AddItemInTargetCollection

        #region AddItemsInTargetCollection

        public override void AddItemsInTargetCollection(
            IList targetCollection,
            DataEvaluation evaluation,
            int index,
            IEnumerable sourceItems,
            ref IDataUnbindable[][] itemBindings)
        {
            // A non-list source is enumerated once and inserted item by item at consecutive
            // indexes from index; a list source with no items adds nothing.
            var targetItems = sourceItems as IList;
            if (targetItems == null)
            {
                int iInsert = index;

                foreach (object sourceItem in sourceItems)
                {
                    AddItemInTargetCollection(targetCollection, evaluation, iInsert, sourceItem, ref itemBindings);

                    iInsert++;
                }
            }
            else if (targetItems.Count > 0)
            {
                // For an IDataCollection target, converted items are gathered into an array and
                // inserted with one InsertRange after their bindings are recorded.
                var dcoll2 = targetCollection as IDataCollection;
                if (dcoll2 != null)
                {
                    object[] targetItemsArr = new object[targetItems.Count];
                    // Only the first item that yields bindings shifts the bindings array, by the
                    // number of items still to insert; later items pass shift 0 and fill the
                    // opened slots. For three items at index 2 where the first has bindings, slots
                    // from 2 onward move to 5 and slots 2, 3 and 4 receive the new bindings.
                    bool allocateRows = true;

                    for (int i = 0; i < targetItems.Count; i++)
                    {
                        object sourceItem = targetItems[i];
                        evaluation.SetItem(index + i);

                        object targetItem = _converter != null ? _converter.Convert(sourceItem, evaluation) : sourceItem;

                        if (_itemBindings != null)
                        {
                            evaluation.Bind(sourceItem, targetItem, _itemBindings);
                        }

                        targetItemsArr[i] = targetItem;

                        var bindings = evaluation.GetItemBindings();

                        if (bindings != null)
                        {
                            InsertItemBindings(index + i, bindings, targetItems.Count, allocateRows ? targetItems.Count - i : 0, ref itemBindings);
                            allocateRows = false;
                        }
                    }

                    dcoll2.InsertRange(index, targetItemsArr);

                    if (_converter != null)
                    {
                        // We can't do this above since the converter might call back into unwelcome areas prior
                        // to us setting the binding data properly.
                        for (int i = 0; i < targetItems.Count; i++)
                        {
                            object sourceItem = targetItems[i];
                            var targetItem = targetItemsArr[i];
                            _converter.NotifyConvertBindingApplied(sourceItem, targetItem, evaluation);
                        }
                    }
                }
                else
                {
                    // Same steps for a plain IList target, except each item is inserted as soon as
                    // it is converted and bound.
                    bool allocateRows = true;

                    for (int i = 0; i < targetItems.Count; i++)
                    {
                        evaluation.SetItem(index + i);

                        object sourceItem = targetItems[i];
                        object targetItem = _converter != null ? _converter.Convert(sourceItem, evaluation) : sourceItem;

                        if (_itemBindings != null)
                        {
                            evaluation.Bind(sourceItem, targetItem, _itemBindings);
                        }

                        targetCollection.Insert(index + i, targetItem);

                        var bindings = evaluation.GetItemBindings();

                        if (bindings != null)
                        {
                            InsertItemBindings(index + i, bindings, targetItems.Count, allocateRows ? targetItems.Count - i : 0, ref itemBindings);
                            allocateRows = false;
                        }
                    }

                    // Converter notifications run after all inserts, reading each target item back
                    // from the target at index+i.
                    if (_converter != null)
                    {
                        for (int i = 0; i < targetItems.Count; i++)
                        {
                            var item = targetItems[i];
                            var value = targetCollection[index + i];
                            _converter.NotifyConvertBindingApplied(item, value, evaluation);
                        }
                    }
                }
            }
        }
        #endregion // AddItemsInTargetCollection

        #region CreateSortedCollection

        public override IDataCollection CreateSortedCollection()
        {
            // The unsorted definition keeps no sorted mirror, so this and the sorted operations
            // below throw NotSupportedException; SourceItemsSortedBindingDefinition overrides
            // them.
            throw new NotSupportedException();
        }
        #endregion // CreateSortedCollection

        #region CopyCollectionItemsSorted

        public override void CopyCollectionItemsSorted(IEnumerable source,
            IDataCollection sortedSource,
            DataEvaluation evaluation,
            IList target,
            ref IDataUnbindable[][] itemBindings)
        {
            throw new NotSupportedException();
        }
        #endregion // CopyCollectionItemsSorted

        #region AddItemSortedInTargetCollection

        public override void AddItemSortedInTargetCollection(
            IEnumerable sourceCollection,
            IList targetCollection,
            DataEvaluation evaluation,
            int index,
            object sourceItem,
            IDataCollection sortedSource,
            ref IDataUnbindable[][] itemBindings)
        {
            throw new NotSupportedException();
        }
        #endregion AddItemSortedInTargetCollection

        #region AddItemsSortedInTargetCollection

        public override void AddItemsSortedInTargetCollection(
            IEnumerable sourceCollection,
            IList targetCollection,
            DataEvaluation evaluation,
            int index,
            IEnumerable sourceItems,
            IDataCollection sortedSource,
            ref IDataUnbindable[][] itemBindings)
        {
            throw new NotSupportedException();
        }
        #endregion // AddItemsSortedInTargetCollection

        #region RemoveItemSortedInTargetCollection

        public override void RemoveItemSortedInTargetCollection(
            IEnumerable sourceCollection,
            IList targetCollection,
            int index,
            object sourceItem,
            IDataCollection sortedSource,
            IDataUnbindable[][] itemBindings)
        {
            throw new NotSupportedException();
        }
        #endregion // RemoveItemSortedInTargetCollection

        #region RemoveItemsSortedInTargetCollection

        public override void RemoveItemsSortedInTargetCollection(
          IEnumerable sourceCollection,
          IList targetCollection,
          int index,
          IList sourceItems,
          IDataCollection sortedSource,
          IDataUnbindable[][] itemBindings)
        {
            throw new NotSupportedException();
        }
        #endregion RemoveItemsSortedInTargetCollection

        #region CreateBinding

        internal override DataBinding CreateBinding(DataBindingRelation relation)
        {
            // The sorted subclass returns a SourceItemsSortedBinding here instead.
            return new SourceItemsBinding(relation, this);
        }

        #endregion // CreateBinding

        #region UpdateTarget

        internal override IEvaluationDependency[] UpdateTarget(DataBinding binding)
        {
            DataBindingRelation relation = binding.Relation;
            TSource source = (TSource)relation.Source;

            // The evaluation is rented from DataPool and is reset and released at the end, after
            // its dependencies are read.
            DataEvaluation evaluation = DataPool.Get<DataEvaluation>();
            evaluation.Prepare(binding);

            IEnumerable sourceCollection;

            try
            {
                // A null collection or a NullReferenceException from the getter marks the
                // evaluation invalid instead of propagating, and the target side is then skipped.
                sourceCollection = GetSourceCollection(source, evaluation, _getSourceCollection);

                if (sourceCollection == null)
                {
                    evaluation.MarkInvalid();
                }
            }
            catch (NullReferenceException)
            {
                evaluation.MarkInvalid();
                sourceCollection = null;
            }

            if (evaluation.IsValid)
            {
                TTarget target = (TTarget)relation.Target;
                IList targetCollection;

                try
                {
                    // A NullReferenceException from the target getter is handled the same way,
                    // leaving the binding untouched.
                    targetCollection = _getTargetCollection(target, evaluation);
                }
                catch (NullReferenceException)
                {
                    evaluation.MarkInvalid();
                    targetCollection = null;
                }

                if (evaluation.IsValid)
                {
                    // Converter detection runs at most once per definition, on the first update
                    // where both collections resolved.
                    if (null == _converter && !_converterDetected)
                    {
                        _converter = DataConverterCatalog.GetItemConverter(sourceCollection, targetCollection);
                        _converterDetected = true;
                    }

                    // Both CreateBinding overrides create a SourceItemsBinding or a subclass of
                    // it, so this cast holds for bindings they make.
                    var sourceItemsBinding = (SourceItemsBinding)binding;
                    sourceItemsBinding.BindCollections(sourceCollection, targetCollection, evaluation);
                }
            }

            // Dependencies recorded during the attempt are returned even when the evaluation was
            // marked invalid; they must be read before Reset.
            var evaluationDependencies = evaluation.GetDependencies();
            evaluation.Reset();
            evaluation.ResetItem();
            DataPool.Release(evaluation);
            return evaluationDependencies;
        }
        #endregion // UpdateTarget

        #region Methods
        #region Protected Methods
        #region ClearItemBindings

        /// <summary>
        /// Removes and unbinds all item bindings in the <see cref="IDataUnbindable[][]" /> array.
        /// </summary>
        /// <param name="collectionCount">The count of items in the collection, corresponding 
        /// to the highest index in the <paramref name="itemBindings"/> array that is to be cleared. 
        /// Specifying a count of 10 will unbind all items in the <paramref name="itemBindings"/> array 
        /// between 0 and 9.</param>
        /// <param name="itemBindings">The item bindings.</param>
        protected static void ClearItemBindings(int collectionCount, IDataUnbindable[][] itemBindings)
        {
            // A null array means no item has bindings yet. The loop expects at least
            // collectionCount slots; null slots are skipped and unbound slots are set to null.
            if (itemBindings != null)
            {
                for (int i = 0; i < collectionCount; i++)
                {
                    IDataUnbindable[] bindings = itemBindings[i];

                    if (bindings != null)
                    {
                        for (int j = 0; j < bindings.Length; j++)
                        {
                            bindings[j].Unbind();
                        }

                        itemBindings[i] = null;
                    }
                }
            }
        }
        #endregion // ClearItemBindings

        #region GetSourceCollection

        /// <summary>
        /// Invokes the getSourceCollection Func.
        /// </summary>
        /// <param name="source">The source item.</param>
        /// <param name="evaluation">The evaluation state.</param>
        /// <param name="getSourceCollection">The Func which returns the enumerable.</param>
        /// <returns>The collection to use as the source for the binding.</returns>
        protected virtual IEnumerable GetSourceCollection(TSource source, DataEvaluation evaluation, object getSourceCollection)
        {
            // The stored object is cast back to the single Func shape this class accepts; the
            // sorted subclass overrides this to accept its extra shape.
            return ((Func<TSource, DataEvaluation, IEnumerable>)getSourceCollection)(source, evaluation);
        }
        #endregion // GetSourceCollection
        #endregion // Protected Methods

        #region Private Methods
        #region InsertItemBindings

        /// <summary>
        /// Records the bindings for the item at index, growing the array when needed. shift is how
        /// many slots from index onward move up to open room for new items, and count is how many
        /// items the current insert adds, used to size growth.
        /// </summary>
        private static void InsertItemBindings(int index, IDataUnbindable[] bindings, int count, int shift, ref IDataUnbindable[][] itemBindings)
        {
            // there is no array in which to store the bindings
            if (itemBindings == null)
            {
                // First bindings: the array gets at least four slots, or count slots if larger.
                itemBindings = new IDataUnbindable[Math.Max(4, count)][];
            }
            else
            {
                // If index plus shift reaches the end, grow to twice the length or to length plus
                // count, whichever is larger; for length 4 and count 10 that gives 14.
                if (index + shift >= itemBindings.Length)
                {
                    var expanded = new IDataUnbindable[Math.Max(itemBindings.Length * 2, itemBindings.Length + count)][];
                    itemBindings.CopyTo(expanded, 0);
                    itemBindings = expanded;
                }
                else
                {
                    // the number of items that we're adding to the collection
                    // (the count parameter) is incorporated to allow for more room
                    //
                    if (shift != 0)
                    {
                        // Otherwise count empty slots at the end, up to count; if an occupied slot
                        // comes first, grow by count minus the empty slots found so the shift has
                        // room. Length 8 with slots 6 and 7 empty and count 3 grows to 9.
                        int emptySlots = 0;
                        for (int i = itemBindings.Length - 1; i >= 0; i--)
                        {
                            if (itemBindings[i] != null)
                            {
                                var expanded = new IDataUnbindable[itemBindings.Length + count - emptySlots][];
                                itemBindings.CopyTo(expanded, 0);
                                itemBindings = expanded;
                                break;
                            }

                            emptySlots++;

                            if (emptySlots >= count)
                                break;
                        }
                    }
                }
            }

            // Slots from index onward move up by shift within the current length; the slot at
            // index is then overwritten below.
            if (shift != 0)
            {
                // shift the existing items to make room
                Array.Copy(itemBindings, index, itemBindings, index + shift, itemBindings.Length - index - shift); 
            }

            itemBindings[index] = bindings;
        }
        #endregion // InsertItemBindings

        #region RemoveItemBindings

        /// <summary>
        /// Unbinds and nulls slots index to index+count-1, then moves the slots after them down by
        /// count. collectionCount must be the target's count before removal: with 5 items, index 1
        /// and count 2, slots 3 and 4 move to 1 and 2.
        /// </summary>
        private static void RemoveItemBindings(int index, int count, IDataUnbindable[][] itemBindings, int collectionCount)
        {
            if (itemBindings != null)
            {
                for (int i = index; i < index + count; i++)
                {
                    IDataUnbindable[] bindings = itemBindings[i];

                    if (bindings != null)
                    {
                        for (int j = 0; j < bindings.Length; j++)
                        {
                            bindings[j].Unbind();
                        }

                        itemBindings[i] = null;
                    }
                }

                // copy the positions in the array to reflect the array after the item is removed to 
                // close the gap created by the removal
                Array.Copy(itemBindings, index + count, itemBindings, index, collectionCount - index - count);
            }
        }
        #endregion // RemoveItemBindings
        #endregion // Private Methods
        #endregion // Methods
        #endregion // Base class overrides
    }
}
