/*
 * A tree node for binding that holds a caption, an arbitrary data object, an item type and a
 * collection of child nodes, and raises property change notification only when a value actually
 * changes.
 */
using System.Collections.ObjectModel;

namespace Infragistics.Olap
{
    public class HierarchicalItem : ViewModelBase
    {
        private string _caption;
        public string Caption
        {
            get { return this._caption; }
            set 
            {
                if (this._caption != value)
                {
                    this._caption = value;
                    this.OnPropertyChanged("Caption");
                }
            }
        }

        private object _dataObject;
        public object DataObject
        {
            get { return this._dataObject; }
            set 
            {
                // Uses reference inequality on object, so two separately boxed equal values count
                // as a change and raise the notification.
                if (this._dataObject != value)
                {
                    this._dataObject = value;
                    this.OnPropertyChanged("DataObject");
                }
            }
        }

        /// <summary>
        /// Created once and exposed read-only; children are added or removed in place, and the
        /// collection raises its own change events.
        /// </summary>
        private ObservableCollection<HierarchicalItem> _items = new ObservableCollection<HierarchicalItem>();
        public ObservableCollection<HierarchicalItem> Items
        {
            get { return this._items; }            
        }

        private ItemTypes _itemType;
        public ItemTypes ItemType
        {
            get { return this._itemType; }
            set 
            {
                if (this._itemType != value)
                {
                    this._itemType = value;
                    this.OnPropertyChanged("ItemType");
                }
            }
        }
    }
}
