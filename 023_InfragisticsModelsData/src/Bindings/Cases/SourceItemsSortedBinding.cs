/*
 * Routes every collection change of a source-items binding to the definition's sorted variants,
 * passing a sorted mirror collection that belongs to this binding alone. The mirror is created
 * once in the constructor by the definition's CreateSortedCollection, which the unsorted
 * definition answers with NotSupportedException. Clearing empties the mirror as well as the target
 * so the two stay in step.
 */
namespace Infragistics.Models.Data.Bindings.Cases
{
    using Infragistics.Models.Data.Bindings.Evaluation;

    using System.Collections;
    using System.Collections.Generic;

    internal class SourceItemsSortedBinding : SourceItemsBinding
    {
        /// <summary>
        /// Holds the accepted source items in target order; the sorted definition uses their
        /// positions in it as target indexes.
        /// </summary>
        private readonly IDataCollection _sortedSource;

        internal SourceItemsSortedBinding(
            DataBindingRelation relation,
            DataBindingDefinition definition)
            : base(relation, definition)
        {
            var d = (SourceItemsBindingDefinition)this.Definition;
            _sortedSource = d.CreateSortedCollection();
        }

        protected override bool MustRefreshCollections(IEnumerable source, IList target)
        {
            return true;
        }

        protected override void CopyCollectionItems(
            IEnumerable source,
            DataEvaluation evaluation,
            IList target,
            ref IDataUnbindable[][] itemBindings)
        {
            var d = (SourceItemsBindingDefinition)Definition;
            // The whole copy is delegated together with this binding's mirror, which the
            // definition clears and refills.
            d.CopyCollectionItemsSorted(source, _sortedSource, evaluation, target, ref itemBindings);
        }

        protected override void ClearTargetCollection(IList target, IDataUnbindable[][] itemBindings)
        {
            var d = (SourceItemsBindingDefinition)this.Definition;

            // The mirror is emptied first so later inserts compute their positions against an
            // empty mirror, matching the cleared target.
            _sortedSource.Clear();
            d.ClearTargetCollection(target, itemBindings);
        }

        protected override void AddItemInTargetCollection(IEnumerable source, IList target, DataEvaluation evaluation, int index, object sourceItem, ref IDataUnbindable[][] itemBindings)
        {
            var d = (SourceItemsBindingDefinition)this.Definition;

            d.AddItemSortedInTargetCollection(source, target, evaluation, index, sourceItem, _sortedSource, ref itemBindings);
        }

        protected override void AddItemsInTargetCollection(
            IEnumerable source, 
            IList target, 
            DataEvaluation evaluation, 
            int index, 
            IList sourceItems, 
            ref IDataUnbindable[][] itemBindings)
        {
            var d = (SourceItemsBindingDefinition)this.Definition;
            d.AddItemsSortedInTargetCollection(source, target, evaluation, index, sourceItems, _sortedSource, ref itemBindings);
        }

        protected override void RemoveItemInTargetCollection(
            IEnumerable source,
            IList target,
            int index,
            object sourceItem,
            IDataUnbindable[][] itemBindings)
        {
            var d = (SourceItemsBindingDefinition)Definition;
            d.RemoveItemSortedInTargetCollection(source, target, index, sourceItem, _sortedSource, itemBindings);

        }

        protected override void RemoveItemsInTargetCollection(
            IEnumerable source,
            IList target,
            int index,
            IList sourceItems,
            IDataUnbindable[][] itemBindings)
        {
            var d = (SourceItemsBindingDefinition)Definition;
            d.RemoveItemsSortedInTargetCollection(source, target, index, sourceItems, _sortedSource, itemBindings);
        }
    }
}
