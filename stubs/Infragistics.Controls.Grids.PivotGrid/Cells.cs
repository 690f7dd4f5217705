// Stands in for the pivot grid's data cell, row header cell and their controls, and the cells
// collection of a data row (whole-control engine parts no folder of the first commit holds). A data
// cell holds the result's cell of its row and column, raises the grid's CellControlAttached when its
// control attaches; its control takes its look from the theme.
using System;
using System.Collections.Generic;
using Infragistics.Collections;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// A data cell: the value of one row and one column of the result.
    /// </summary>
    public class PivotCell : PivotCellBase
    {
        public PivotDataRow DataRow
        {
            get { return this.Row as PivotDataRow; }
        }

        protected override PivotGridCellControlBase CreateInstanceOfRecyclingElement()
        {
            return new PivotCellControl();
        }

        /// <summary>
        /// Tells the grid (its CellControlAttached event); a handler that marks the cell dirty has its
        /// control measured again.
        /// </summary>
        protected override void OnElementAttached(PivotGridCellControlBase element)
        {
            base.OnElementAttached(element);
            if (element != null && this.Grid != null && this.Grid.OnCellControlAttached(this))
                element.InvalidateMeasure();
        }

        protected override Type RecyclingElementType
        {
            get { return typeof(PivotCell); }
        }
    }

    public class PivotCellControl : PivotCellBaseControl
    {
        public PivotCellControl()
        {
            this.DefaultStyleKey = typeof(PivotCellControl);
        }
    }

    /// <summary>
    /// A header cell of the row axis.
    /// </summary>
    public class PivotRowHeaderCell : PivotHeaderCell
    {
        /// <summary>
        /// The number of data rows this header stands for.
        /// </summary>
        public int RealRowSpan
        {
            get
            {
                int span = 1;
                if (Member != null)
                {
                    Grid.GridLayout.GetRealRowSelect(Member, MemberIndex, out span);
                }
                return span;
            }
        }

        protected override AxisProvider AxisProvider
        {
            get { return GridLayout.RowHeaderCellsProvider; }
        }

        protected override int AxisSpan
        {
            get { return ColumnSpan; }
        }

        protected override PivotGridCellControlBase CreateInstanceOfRecyclingElement()
        {
            return new PivotRowHeaderCellControl();
        }

        protected override Type RecyclingElementType
        {
            get { return typeof(PivotRowHeaderCell); }
        }
    }

    public class PivotRowHeaderCellControl : PivotHeaderCellControl
    {
    }

    /// <summary>
    /// The cells of a data row, one per data column, made on first read.
    /// </summary>
    public class PivotCellCollection : CollectionBase<PivotCell>, IDisposable
    {
        private readonly PivotDataRow _row;
        private readonly PivotDataColumnCollection _columns;

        public PivotCellCollection(PivotDataRow row, PivotDataColumnCollection columns)
        {
            _row = row;
            _columns = columns;
        }

        protected override int GetCount()
        {
            return _columns.Count;
        }

        protected override PivotCell GetItem(int index)
        {
            PivotCell cell = base.GetItem(index);
            if (cell == null)
            {
                cell = new PivotCell { Row = _row, Column = _columns[index], Grid = _row.GridLayout.Grid, Data = _row.GetDataCell(index) };
                this.AddItemSilently(index, cell);
            }
            return cell;
        }

        public void Dispose()
        {
            base.Clear();
        }
    }
}
