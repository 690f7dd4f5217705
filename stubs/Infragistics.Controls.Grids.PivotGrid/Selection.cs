// Stands in for the pivot grid's selection settings and selected-item collections (a whole-control
// engine part no folder of the first commit holds).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Selected items of one kind. Items added or removed are told of their selection; PivotItem is
    /// the anchor of a Shift range and ShiftSelectedItems the items that range added.
    /// </summary>
    public class PivotSelectedCollectionBase<T> : ObservableCollection<T> where T : class, IPivotSelectableItem
    {
        private readonly List<T> _shiftSelectedItems = new List<T>();

        public T PivotItem { get; set; }

        public List<T> ShiftSelectedItems
        {
            get { return _shiftSelectedItems; }
        }

        public void SelectItem(T item, bool shiftSelection)
        {
            if (!this.Contains(item))
            {
                this.Add(item);
            }
            if (shiftSelection)
            {
                _shiftSelectedItems.Add(item);
            }
            else
            {
                this.PivotItem = item;
                _shiftSelectedItems.Clear();
            }
        }

        internal void InternalAddRangeSilently(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                this.Items.Add(item);
            }
        }

        internal void InternalRemoveItemSilently(int index)
        {
            T item = this.Items[index];
            this.Items.RemoveAt(index);
            item.SetSelected(false);
            _shiftSelectedItems.Remove(item);
        }

        internal void InternalResetItemsSilently()
        {
            foreach (T item in this.Items)
            {
                item.SetSelected(false);
            }
            this.Items.Clear();
            _shiftSelectedItems.Clear();
            this.PivotItem = null;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.SetSelected(true);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            item.SetSelected(false);
            _shiftSelectedItems.Remove(item);
        }

        protected override void ClearItems()
        {
            foreach (T item in this.Items)
            {
                item.SetSelected(false);
            }
            base.ClearItems();
            _shiftSelectedItems.Clear();
            this.PivotItem = null;
        }
    }

    public class PivotSelectedCellsCollection : PivotSelectedCollectionBase<PivotCell>
    {
    }

    public class PivotSelectedRowsCollection : PivotSelectedCollectionBase<PivotDataRow>
    {
    }

    public class PivotSelectedColumnsCollection : PivotSelectedCollectionBase<PivotDataColumn>
    {
    }

    public class PivotSelectionSettings : DependencyObjectNotifier, System.IDisposable
    {
        private readonly PivotSelectedCellsCollection _selectedCells = new PivotSelectedCellsCollection();
        private readonly PivotSelectedRowsCollection _selectedRows = new PivotSelectedRowsCollection();
        private readonly PivotSelectedColumnsCollection _selectedColumns = new PivotSelectedColumnsCollection();

        public PivotSelectionSettings()
        {
            this.CellSelection = PivotSelectionType.Single;
            this.ColumnSelection = PivotSelectionType.None;
            this.RowSelection = PivotSelectionType.None;
            this.CellSelectionAction = PivotCellSelectionAction.CellOnly;
        }

        public XamPivotGrid Grid { get; set; }

        public PivotSelectionType CellSelection { get; set; }
        public PivotSelectionType ColumnSelection { get; set; }
        public PivotSelectionType RowSelection { get; set; }
        public PivotCellSelectionAction CellSelectionAction { get; set; }

        public PivotSelectedCellsCollection SelectedCells
        {
            get { return _selectedCells; }
        }

        public PivotSelectedRowsCollection SelectedRows
        {
            get { return _selectedRows; }
        }

        public PivotSelectedColumnsCollection SelectedColumns
        {
            get { return _selectedColumns; }
        }

        public void Dispose()
        {
            _selectedCells.InternalResetItemsSilently();
            _selectedRows.InternalResetItemsSilently();
            _selectedColumns.InternalResetItemsSilently();
        }
    }
}
