// Stands in for the OLAP core's area collection (rows, columns, filters, measures of a pivot).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Infragistics.Olap
{
    /// <summary>
    /// The items of one pivot area. The collections of one group share their items: an item added
    /// to one of them leaves the others, and no collection holds an item twice.
    /// </summary>
    public class AreaItemsCollection : ObservableCollection<IAreaItemViewModel>
    {
        private readonly UniqueItemsCollectionsGroup<AreaItemsCollection> _group;

        public AreaItemsCollection(UniqueItemsCollectionsGroup<AreaItemsCollection> group)
        {
            _group = group;
            if (_group != null)
            {
                _group.Add(this);
            }
        }

        /// <summary>
        /// The area as markup gave it, as text; the data source resolves it once its cube is loaded.
        /// </summary>
        public string InitialValue { get; set; }

        public void AddRange(IEnumerable<IAreaItemViewModel> items)
        {
            foreach (IAreaItemViewModel item in items)
            {
                this.Add(item);
            }
        }

        protected override void InsertItem(int index, IAreaItemViewModel item)
        {
            if (this.Contains(item))
            {
                return;
            }
            if (_group != null)
            {
                foreach (AreaItemsCollection other in _group.Collections)
                {
                    if (!object.ReferenceEquals(other, this))
                    {
                        other.Remove(item);
                    }
                }
            }
            base.InsertItem(index > this.Count ? this.Count : index, item);
        }
    }
}
