/*
 * Adds optional filtering and ordering on top of the unsorted definition by keeping a per-binding
 * mirror of the accepted source items in the same order as the target. Each accepted item goes to
 * one computed index in both the mirror and the target, and a removal finds the item's index in
 * the mirror and removes that same index from the target and its bindings. The comparison and
 * filter come from factory delegates called with the current DataEvaluation; when both yield null
 * the unsorted base operations run instead. Positions come from a binary search when there is a
 * comparison, or from source order when there is only a filter.
 */
namespace Infragistics.Models.Data.Bindings.Cases
{
    using Infragistics.Models.Data.Bindings.Evaluation;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

#region Documentation Tags
    /// <summary>
    /// This binding definition looks and acts like the <see cref="SourceItemsBindingDefinition{TSource,TTarget}"/> 
    /// but also supports sortining and filtering of collections during binding updates. 
    /// </summary>
    /// <typeparam name="TSource">Data type of the source object.</typeparam>
    /// <typeparam name="TTarget">Data type of the target object.</typeparam>
    /// <typeparam name="TSourceItem">Data type of the source collection item.</typeparam>
#endregion // Documentation Tags    
    internal class SourceItemsSortedBindingDefinition<TSource, TTarget, TSourceItem> : SourceItemsBindingDefinition<TSource, TTarget>
    {
        #region Members
        /// <summary>
        /// Factories called with the current evaluation; either may return null, meaning no
        /// ordering or no filtering for that operation.
        /// </summary>
        private readonly Func<DataEvaluation, Func<TSourceItem, TSourceItem, int>> _getSortComparison;
        private readonly Func<DataEvaluation, Func<TSourceItem, DataEvaluation, bool>> _getMatchFilter;
        #endregion // Members

        #region Constructor

        public SourceItemsSortedBindingDefinition(
            Func<TSource, DataEvaluation, IEnumerable<TSourceItem>> getSourceCollection,
            Func<TTarget, DataEvaluation, IList> getTargetCollection,
            Func<DataEvaluation, Func<TSourceItem, TSourceItem, int>> getSortComparison,
            Func<DataEvaluation, Func<TSourceItem, DataEvaluation, bool>> getMatchFilter,
            IDataConverter converter,
            DataBindingDefinition[] itemBindings)
            : base(getSourceCollection, getTargetCollection, converter, itemBindings)
        {
            _getSortComparison = getSortComparison;
            _getMatchFilter = getMatchFilter;
        }

        public SourceItemsSortedBindingDefinition(
            Func<TSource, DataEvaluation, IEnumerable> getSourceCollection,
            Func<TTarget, DataEvaluation, IList> getTargetCollection,
            Func<DataEvaluation, Func<TSourceItem, TSourceItem, int>> getSortComparison,
            Func<DataEvaluation, Func<TSourceItem, DataEvaluation, bool>> getMatchFilter,
            IDataConverter converter,
            DataBindingDefinition[] itemBindings)
            : base(getSourceCollection, getTargetCollection, converter, itemBindings)
        {
            _getSortComparison = getSortComparison;
            _getMatchFilter = getMatchFilter;
        }

        public SourceItemsSortedBindingDefinition(
            Func<TSource, DataEvaluation, IEnumerable> getSourceCollection,
            Func<TTarget, DataEvaluation, IList> getTargetCollection,
            Func<TSourceItem, TSourceItem, int> sortComparison,
            Func<TSourceItem, DataEvaluation, bool> matchFilter,
            IDataConverter converter,
            DataBindingDefinition[] itemBindings)
            : base(getSourceCollection, getTargetCollection, converter, itemBindings)
        {
            // A fixed comparison and filter are wrapped in factories that ignore the evaluation.
            _getSortComparison = (DataEvaluation e) => { return sortComparison; };
            _getMatchFilter = (DataEvaluation e) => { return matchFilter; };
        }

        public SourceItemsSortedBindingDefinition(
            Func<TSource, DataEvaluation, IEnumerable<TSourceItem>> getSourceCollection,
            Func<TTarget, DataEvaluation, IList> getTargetCollection,
            Func<TSourceItem, TSourceItem, int> sortComparison,
            Func<TSourceItem, DataEvaluation, bool> matchFilter,
            IDataConverter converter,
            DataBindingDefinition[] itemBindings)
            : base(getSourceCollection, getTargetCollection, converter, itemBindings)
        {
            _getSortComparison = (DataEvaluation e) => { return sortComparison; };
            _getMatchFilter = (DataEvaluation e) => { return matchFilter; };
        }

        #endregion // Constructor

        #region Overrides

        #region CreateSortedCollection

        public override IDataCollection CreateSortedCollection()
        {
            // Each sorted binding gets its own mirror, typed by the source item type so
            // AddSortedItem can cast it back.
            return new DataCollection<TSourceItem>();
        }
        #endregion

        #region CopyCollectionItemsSorted

        public override void CopyCollectionItemsSorted(
            IEnumerable source,
            IDataCollection sortedSource,
            DataEvaluation evaluation,
            IList target,
            ref IDataUnbindable[][] itemBindings)
        {
            var matchFilter = _getMatchFilter(evaluation);
            var sortComparison = _getSortComparison(evaluation);

            // With neither filter nor comparison the base unsorted copy runs and the mirror is
            // left as it is.
            if (matchFilter == null && sortComparison == null)
            {
                this.CopyCollectionItems(source, evaluation, target, ref itemBindings);
                return;
            }

            // Mirror, bindings and target are emptied in that order, bindings using the old target
            // count, and the whole source is then added as items inserted from index 0.
            sortedSource.Clear();
            ClearItemBindings(target.Count, itemBindings);

            target.Clear();
            AddItemsSortedInTargetCollection(sortComparison, matchFilter, source, target, evaluation, 0, source, sortedSource, ref itemBindings);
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
            var item = (TSourceItem)sourceItem;
            var matchFilter = _getMatchFilter(evaluation);

            // A rejected item is added nowhere, so a later removal of it finds no mirror index and
            // does nothing.
            if (matchFilter != null && !matchFilter(item, evaluation))
                return;

            var sortComparison = _getSortComparison(evaluation);

            if (matchFilter == null && sortComparison == null)
            {
                // With no filter and no comparison the item goes straight to its source index
                // through the base add.
                AddItemInTargetCollection(targetCollection, evaluation, index, sourceItem, ref itemBindings);
                return;
            }

            if (matchFilter == null || matchFilter(item, evaluation))
            {
                var sortedSourceT = (DataCollection<TSourceItem>)sortedSource;
                AddSortedItem(sortComparison, item, index, evaluation, sortedSourceT, sourceCollection, targetCollection, ref itemBindings);
            }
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
            var sortComparison = _getSortComparison(evaluation);
            var matchFilter = _getMatchFilter(evaluation);

            AddItemsSortedInTargetCollection(sortComparison, matchFilter, sourceCollection, targetCollection, evaluation, index, sourceItems, sortedSource, ref itemBindings);
        }
        #endregion AddItemsSortedInTargetCollection

        #region RemoveItemSortedInTargetCollection

        public override void RemoveItemSortedInTargetCollection(
            IEnumerable sourceCollection,
            IList targetCollection,
            int index,
            object sourceItem,
            IDataCollection sortedSource,
            IDataUnbindable[][] itemBindings)
        {
            // The mirror index is also the item's target index, because adds insert at the same
            // position in both; -1 means it was filtered out or never added.
            var sortedSourceIndex = sortedSource.IndexOf(sourceItem);

            if (sortedSourceIndex != -1)
            {
                sortedSource.RemoveAt(sortedSourceIndex);
                RemoveItemInTargetCollection(targetCollection, sortedSourceIndex, sourceItem, itemBindings);
            }
        }
        #endregion RemoveItemSortedInTargetCollection

        #region RemoveItemsSortedInTargetCollection

        public override void RemoveItemsSortedInTargetCollection(
            IEnumerable sourceCollection,
            IList targetCollection,
            int index,
            IList sourceItems,
            IDataCollection sortedSource,
            IDataUnbindable[][] itemBindings)
        {
            // Items are removed one at a time with a fresh IndexOf for each, since every removal
            // shifts the mirror and target positions after it.
            for (int i = 0; i < sourceItems.Count; i++)
            {
                var item = sourceItems[i];
                var sortedSourceIndex = sortedSource.IndexOf(item);

                if (sortedSourceIndex != -1)
                {
                    sortedSource.RemoveAt(sortedSourceIndex);
                    RemoveItemInTargetCollection(targetCollection, sortedSourceIndex, item, itemBindings);
                }
            }
        }
        #endregion RemoveItemsSortedInTargetCollection

        #region CreateBinding

        internal override DataBinding CreateBinding(DataBindingRelation relation)
        {
            return new SourceItemsSortedBinding(relation, this);
        }
        #endregion // CreateBinding

        #region GetSourceCollection

        protected override IEnumerable GetSourceCollection(TSource source, DataEvaluation evaluation, object getSourceCollection)
        {
            // Accepts either delegate shape the constructors take.
            if (getSourceCollection is Func<TSource, DataEvaluation, IEnumerable>)
                return ((Func<TSource, DataEvaluation, IEnumerable>)getSourceCollection)(source, evaluation);
            return ((Func<TSource, DataEvaluation, IEnumerable<TSourceItem>>)getSourceCollection)(source, evaluation);
        }
        #endregion // GetSourceCollection
        #endregion // Overrides

        #region Methods
        #region Private Methods

        #region GetInsertIndex
        private static int GetInsertIndex(Func<TSourceItem, TSourceItem, int> sortComparison, TSourceItem newItem, int index, DataCollection<TSourceItem> sortedSource, IEnumerable sourceCollection)
        {
            // With a comparison, BinarySearch gives either the position of an equal item, which
            // places the new item before it, or the complement of the insertion point.
            if (sortComparison != null)
            {
                int foundIndex = BinarySearch(sortComparison, newItem, sortedSource);

                if (foundIndex < 0)
                {
                    foundIndex = ~foundIndex;
                    return foundIndex >= sortedSource.Count ? sortedSource.Count : foundIndex;
                }

                return foundIndex;
            }

            //If there is no comparer the items should just be appended
            List<object> sameItems = null;

            // Without a comparison the item keeps source order: walk back from its source position
            // to the nearest earlier source item present in the mirror and insert right after it.
            // With source [a, b, c, d], b filtered out and mirror [a, c], adding d at index 3
            // finds c at mirror index 1 and returns 2.
            var sourceCollectionList = sourceCollection as IList;

            /* Not IList - try to discover indexes and node by node comparison */
            if (sourceCollectionList == null)
            {
                // A non-list source is copied into a pooled list up to the first item equal to
                // newItem, so that list's count is newItem's position in the source.
                sameItems = DataPool.Get<List<object>>();
                sameItems.Clear();

                foreach (var item in sourceCollection)
                {
                    if (newItem.Equals(item))
                        break;

                    sameItems.Add(item);
                }

                sourceCollectionList = sameItems;
            }

            // The source position is clamped to the list length so index - 1 stays inside it.
            if (index > sourceCollectionList.Count)
                index = sourceCollectionList.Count;

            while (index > 0)
            {
                // A match can only sit at a mirror index below both index and the mirror count, so
                // the inner search starts there and runs down to 0.
                var prevItem = sourceCollectionList[index - 1];

                /* Look if one of previous items (in the source collection) is in sorted destination collection. If so 
                 * then our current (newItem) item should be inserted right after it, if not the check is repeated 
                   for previous item. */
                for (var i = Math.Min(index, sortedSource.Count) - 1; i >= 0; i--)
                {
                    if (prevItem.Equals(sortedSource[i]))
                        return i + 1;
                }

                index--;
            }

            if (sameItems != null)
            {
                sameItems.Clear();
                DataPool.Release(sameItems);
            }

            // When no earlier source item is in the mirror, index has reached 0 and the item goes
            // first.
            return index;
        }
        #endregion // GetInsertIndex

        #region BinarySearch

        /// <summary>
        /// Binary search over the mirror: a negative comparison of mirror[mid] against item means
        /// mid sorts before item, so the search moves right. For mirror [1, 3, 5] and item 4 it
        /// returns ~2, which GetInsertIndex turns back into 2.
        /// </summary>
        private static int BinarySearch(Func<TSourceItem, TSourceItem, int> sortComparison, TSourceItem item, DataCollection<TSourceItem> sortedSource)
        {
            int low = 0;
            int high = sortedSource.Count - 1;
            while (low <= high)
            {
                // The midpoint is taken as low plus half the gap instead of (low + high) / 2,
                // which avoids int overflow for large counts.
                var mid = low + ((high - low) / 2);

                var comparison = sortComparison(sortedSource[mid], item);

                if (comparison == 0)
                {
                    return mid;
                }

                if (comparison < 0)
                {
                    low = mid + 1;
                }
                else
                {
                    high = mid - 1;
                }
            }

            return ~low;
        }
        #endregion // BinarySearch

        #region AddItemsSortedInTargetCollection
        private void AddItemsSortedInTargetCollection(
            Func<TSourceItem, TSourceItem, int> sortComparison, 
            Func<TSourceItem, DataEvaluation, bool> matchFilter, 
            IEnumerable sourceCollection,
            IList targetCollection, 
            DataEvaluation evaluation, 
            int index, 
            IEnumerable sourceItems, 
            IDataCollection sortedSource, 
            ref IDataUnbindable[][] itemBindings)
        {
            var sortedSourceT = (DataCollection<TSourceItem>)sortedSource;

            if (matchFilter == null && sortComparison == null)
            {
                this.AddItemsInTargetCollection(targetCollection, evaluation, index, sourceItems, ref itemBindings);
                return;
            }

            // Each item is cast to TSourceItem; index advances for every source item, filtered or
            // not, so it stays the item's source position for GetInsertIndex.
            foreach (TSourceItem item in sourceItems)
            {
                if (matchFilter == null || matchFilter(item, evaluation))
                {
                    this.AddSortedItem(sortComparison, item, index, evaluation, sortedSourceT, sourceCollection, targetCollection, ref itemBindings);
                }

                index++;
            }
        }
        #endregion // AddItemsSortedInTargetCollection

        #region AddSortedItem
        private void AddSortedItem(
            Func<TSourceItem, TSourceItem, int> sortComparison,
            TSourceItem sourceItem, 
            int index,
            DataEvaluation evaluation,
            DataCollection<TSourceItem> sortedSourceT,
            IEnumerable sourceCollection,
            IList targetCollection, 
            ref IDataUnbindable[][] itemBindings)
        {
            // The position is computed before the mirror changes; the item then goes into the
            // mirror and, through the base add, into the target at that same index, where it is
            // converted and bound.
            int insertIndex = GetInsertIndex(sortComparison, sourceItem, index, sortedSourceT, sourceCollection);

            sortedSourceT.Insert(insertIndex, sourceItem);
            this.AddItemInTargetCollection(targetCollection, evaluation, insertIndex, sourceItem, ref itemBindings);
        }
        #endregion // AddSortedItem

        #endregion // Private Methods
        #endregion // Methods
    }
}
