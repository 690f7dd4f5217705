/*
 * Supplies a list of seven named items for binding, each with the same icon. Every property setter
 * stores its value and then raises a change notice through the shared base, so bound views
 * refresh. The collection also reports its own adds and removes.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;

namespace WpfApplication3
{
    public class ItemsViewModel : ViewModelBase
    {
        ObservableCollection<ItemViewModel> _items;

        public ObservableCollection<ItemViewModel> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged("Items");
            }
        }

        public ItemsViewModel()
        {
            // Setting the property raises one notice for Items. The seven adds that follow are
            // reported by the collection itself, not by that notice.
            Items = new ObservableCollection<ItemViewModel>();
            Items.Add(new ItemViewModel {ItemName = "Item 1"});
            Items.Add(new ItemViewModel {ItemName = "Item 2"});
            Items.Add(new ItemViewModel {ItemName = "Item 3"});
            Items.Add(new ItemViewModel {ItemName = "Item 4"});
            Items.Add(new ItemViewModel {ItemName = "Item 5"});
            Items.Add(new ItemViewModel {ItemName = "Item 6"});
            Items.Add(new ItemViewModel {ItemName = "Item 7"});
        }
    }

    public class ItemViewModel : ViewModelBase
    {
        string _itemName;

        public string ItemName
        {
            get { return _itemName; }
            set
            {
                _itemName = value;
                RaisePropertyChanged("ItemName");
            }
        }

        BitmapImage _itemIcon;

        public BitmapImage ItemIcon
        {
            get { return _itemIcon; }
            set
            {
                _itemIcon = value;
                RaisePropertyChanged("ItemIcon");
            }
        }

        public ItemViewModel()
        {
            // Each item builds its own BitmapImage from the same relative path, so seven items
            // create seven separate image objects.
            ItemIcon = new BitmapImage(new Uri("/l.png", UriKind.Relative));
        }
    }
}
