// Stands in for the pivot grid's column classes and column collections (a whole-control engine
// part no folder of the first commit holds): plain columns that carry widths, sort state and selection.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Infragistics.Collections;

namespace Infragistics.Controls.Grids
{
    public abstract class PivotColumnBase : DependencyObjectNotifier
    {
        private double _columnWidth;

        protected PivotColumnBase(PivotGridLayout layout)
        {
            this.GridLayout = layout;
        }

        public PivotGridLayout GridLayout { get; private set; }

        public double ColumnWidth
        {
            get { return _columnWidth; }
            set
            {
                if (_columnWidth != value)
                {
                    _columnWidth = value;
                    this.OnPropertyChanged("ColumnWidth");
                }
            }
        }

        /// <summary>
        /// The width the column's content asked for when it was last measured.
        /// </summary>
        public double AutoColumnWidth { get; set; }

        /// <summary>
        /// True when the width was set by the user (resizing) rather than by measuring.
        /// </summary>
        public bool IsColumnWidthSetFrom { get; set; }

        public bool IsResizable { get; set; } = true;

        public double MinColumnWidth { get; set; }
    }

    public class PivotDataColumn : PivotColumnBase, IPivotSelectableItem
    {
        public PivotDataColumn(PivotGridLayout layout)
            : base(layout)
        {
        }

        public int Index { get; internal set; }

        public PivotSortDirection IsSorted { get; set; }

        public bool IsSortable { get; set; } = true;

        internal void SetIsSortedSilence(PivotSortDirection direction)
        {
            this.IsSorted = direction;
        }

        public bool IsSelected { get; set; }

        void IPivotSelectableItem.SetSelected(bool isSelected)
        {
            this.IsSelected = isSelected;
        }
    }

    public class PivotHeaderColumn : PivotColumnBase
    {
        public PivotHeaderColumn(PivotGridLayout layout)
            : base(layout)
        {
        }
    }

    /// <summary>
    /// The data columns of a layout, one for each tuple of the result's column axis, made on first read.
    /// </summary>
    public class PivotDataColumnCollection : CollectionBase<PivotDataColumn>
    {
        private readonly PivotGridLayout _owner;

        public PivotDataColumnCollection(PivotGridLayout owner)
        {
            _owner = owner;
        }

        protected override int GetCount()
        {
            if (_owner.Result == null || _owner.Result.ColumnAxis == null)
                return 0;
            return _owner.Result.ColumnAxis.Tuples.Count;
        }

        protected override PivotDataColumn GetItem(int index)
        {
            PivotDataColumn column = base.GetItem(index);
            if (column == null)
            {
                column = new PivotDataColumn(_owner) { Index = index };
                this.AddItemSilently(index, column);
            }
            return column;
        }
    }

    public class PivotHeaderColumnCollection : Collection<PivotHeaderColumn>
    {
    }

    /// <summary>
    /// A live read view over a list of columns (data columns or the row panel's header columns).
    /// </summary>
    public class PivotColumnBaseCollection : IEnumerable<PivotColumnBase>
    {
        private readonly System.Collections.IList _columns;

        public PivotColumnBaseCollection(System.Collections.IList columns)
        {
            _columns = columns;
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        public PivotColumnBase this[int index]
        {
            get { return (PivotColumnBase)_columns[index]; }
        }

        public int IndexOf(PivotColumnBase column)
        {
            return _columns.IndexOf(column);
        }

        public IEnumerator<PivotColumnBase> GetEnumerator()
        {
            for (int i = 0; i < _columns.Count; i++)
            {
                yield return (PivotColumnBase)_columns[i];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
