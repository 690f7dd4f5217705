// Stands in for the pivot grid assembly's event argument classes that no folder of the first commit holds.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Infragistics.Controls.Grids
{
    public class PivotActiveCellChangingEventArgs : CancelEventArgs
    {
        public PivotCellBase NewActiveCell { get; set; }
        public PivotCellBase PreviousActiveCell { get; set; }
    }

    public class PivotCancellableAxisEventArgs : CancelEventArgs
    {
        public PivotHeaderCell HeaderCell { get; set; }
    }

    public class PivotAxisExpansionChangedEventArgs : EventArgs
    {
        public PivotHeaderCell HeaderCell { get; set; }
    }

    public class PivotCellControlAttachedEventArgs : EventArgs
    {
        public PivotCell Cell { get; set; }

        /// <summary>
        /// Set by a handler that changed the cell's control, so the grid measures it again.
        /// </summary>
        public bool IsDirty { get; set; }
    }

    public class PivotCellClickedEventArgs : EventArgs
    {
        public PivotCell Cell { get; set; }
    }

    public class PivotSortingCancellableEventArgs : CancelEventArgs
    {
        public PivotDataColumn Column { get; set; }
        public PivotSortDirection NewSortDirection { get; set; }
        public PivotSortDirection PreviousSortDirection { get; set; }
    }

    public class PivotSortedColumnEventArgs : EventArgs
    {
        public PivotDataColumn Column { get; set; }
        public PivotSortDirection PreviousSortDirection { get; set; }
    }

    public class PivotCancellableColumnResizingEventArgs : CancelEventArgs
    {
        public Collection<PivotColumnBase> Columns { get; set; }
        public double Width { get; set; }
    }

    public class PivotColumnResizedEventArgs : EventArgs
    {
        public ReadOnlyCollection<PivotColumnBase> Columns { get; set; }
    }

    public class PivotSelectionCollectionChangedEventArgs<T> : EventArgs
    {
        public T NewSelectedItems { get; set; }
        public T PreviouslySelectedItems { get; set; }
    }
}
