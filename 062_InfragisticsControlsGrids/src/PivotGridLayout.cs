/*
 * Holds the pivot grid's layout state: the data row and column collections, a row and a column
 * axis provider fed with the current OLAP result's tuples, the visible window (start indices,
 * counts, sizes), and the header columns and rows used by the row and column header panels. The
 * constructor subscribes to the grid's PropertyChanged and builds both providers, and a
 * ParentInFront change rebuilds them. Setting Result hands the axis tuples to the providers, and
 * InitializeLayout then discards every cached header cell, provider state and row, resets the
 * window, rebuilds header columns and rows from the axes' MaxDepthAxis and restores each data
 * column's sort indicator from the data source. InvalidateSort flags the next InitializeLayout so
 * that it keeps the Columns collection.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Infragistics.Olap.Data;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    public class PivotGridLayout
    {
        /// <summary>
        /// Placeholder cell built on first read of EmptyPivotCell; InitializeLayout sets it back to
        /// null so the next read spans the new visible window.
        /// </summary>
        private PivotCell _cellControl;
        private AxisProvider _dataRowProvider;
        private AxisProvider _dataColumnProvider;
        /// <summary>
        /// A null value means "not built yet": the RowHeaderCells and ColumnHeaderCells getters
        /// fill these on first read, and InitializeLayout resets them to null.
        /// </summary>
        private Collection<PivotHeaderCell> _rowHeaderCells = null;
        private Collection<PivotHeaderCell> _columnHeaderCells = null;
        private IResult _result;
        /// <summary>
        /// Set by InvalidateSort and consumed by the next InitializeLayout, which then leaves
        /// Columns uncleared and resets the flag, so only one layout pass is affected.
        /// </summary>
        private bool _isUpdateFromSorting;

        public PivotGridLayout(XamPivotGrid grid)
        {
            this.Grid = grid;
            Grid.PropertyChanged += GridPropertyChanged;

            Rows = new PivotDataRowCollection(this);
            Columns = new PivotDataColumnCollection(this);

            PrivateColumnsForRowPanel = new PivotHeaderColumnCollection();
            PrivateRowsForColumnPanel = new PivotHeaderRowCollection();

            // -1 is the "no override" value; while a maximum is negative, the panel's
            // UpdateScrollInfo collapses the matching scroll bar.
            OverrideVerticalMax = -1;
            OverrideHorizontalMax = -1;

            VisibleRowsHeaderCells = new Collection<PivotHeaderCell>();
            VisibleColumnsHeaderCells = new Collection<PivotHeaderCell>();

            // Result is still null here, so both providers start with null AxisTuples.
            CreateDataProvider(grid); 
        }

        #region Public members

        public PivotDataRowCollection Rows { get; private set; }
        public PivotDataColumnCollection Columns { get; private set; }
        public Collection<PivotHeaderCell> VisibleRowsHeaderCells { get; private set; }
        public Collection<PivotHeaderCell> VisibleColumnsHeaderCells { get; private set; }

        /// <summary>
        /// True only when a data source is set and it has at least one measure.
        /// </summary>
        public bool IsMeasureSelected
        {
            get
            {
                if (Grid.DataSource == null)
                    return false;
                if (Grid.DataSource.Measures.Count == 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Built once per layout: anchored at the rows and columns found at the visible start
        /// indices, spanning the visible window with at least 1 in each direction (a count of 0
        /// becomes a span of 1), and showing the localized EmptyMeasuresAreaText string.
        /// </summary>
        public PivotCell EmptyPivotCell
        {
            get
            {
                return _cellControl ??
                   (_cellControl = new PivotCell()
                   {
                       Row = Rows[this.VisibleRowStartIndex],
                       Column = Columns[this.VisibleColumnStartIndex],
                       ColumnSpan = this.VisibleColumnsCount == 0 ? 1 : this.VisibleColumnsCount,
                       RowSpan = this.VisibleRowsCount == 0 ? 1 : this.VisibleRowsCount,
                       Data = Resources.GetString("EmptyMeasuresAreaText"),
                       Grid = Grid
                   });
            }
        }

        /// <summary>
        /// Filled once from the row provider's full visible header cells and then reused until
        /// InitializeLayout sets the backing field back to null.
        /// </summary>
        public Collection<PivotHeaderCell> RowHeaderCells 
        {
            get
            {
                if (_rowHeaderCells == null)
                {
                    _rowHeaderCells = new Collection<PivotHeaderCell>();
                    _dataRowProvider.GetVisibleAxisHeaderCells(_rowHeaderCells);        
                }
                return _rowHeaderCells;
            }
        }

        public Collection<PivotHeaderCell> ColumnHeaderCells
        {
            get
            {
                if (_columnHeaderCells == null)
                {
                    _columnHeaderCells = new Collection<PivotHeaderCell>();
                    _dataColumnProvider.GetVisibleAxisHeaderCells(_columnHeaderCells);
                }
                return _columnHeaderCells;
            }
        }

        /// <summary>
        /// CreateDataProvider always creates a RowAxisProvider, so this cast yields the current row
        /// provider.
        /// </summary>
        public RowAxisProvider RowHeaderCellsProvider
        {
            get
            {
                return _dataRowProvider as RowAxisProvider;
            }
        }

        public ColumnAxisProvider ColumnHeaderCellsProvider
        {
            get
            {
                return _dataColumnProvider as ColumnAxisProvider;
            }
        }

        /// <summary>
        /// The setter only hands tuples to the providers (column axis to the column provider, row
        /// axis to the row provider, or null to both); rows, columns and header cells are rebuilt
        /// only by InitializeLayout.
        /// </summary>
        internal IResult Result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
                if (value == null)
                {
                    _dataColumnProvider.AxisTuples = null;
                    _dataRowProvider.AxisTuples = null; 
                    return;
                }
                _dataColumnProvider.AxisTuples = _result.ColumnAxis.Tuples;
                _dataRowProvider.AxisTuples = _result.RowAxis.Tuples;
            }
        }

        #endregion

        #region Internal members

        internal XamPivotGrid Grid { get; set; }
        internal double VisibleRowsHeight { get; set; }
        internal double VisibleColumnsWidth { get; set; }

        /// <summary>
        /// Visible window; GetVisibleRowsHeaderCells and GetVisibleColumnsHeaderCells use start
        /// index and count as the key for their cached cells.
        /// </summary>
        internal int VisibleRowStartIndex { get; set; }       
        internal int VisibleRowsCount { get; set; }
        internal int VisibleColumnStartIndex { get; set; }
        internal int VisibleColumnsCount { get; set; }

        internal double OverrideVerticalMax { get; set; }
        internal double OverrideHorizontalMax { get; set; } 
        public PivotHeaderColumnCollection PrivateColumnsForRowPanel { get; private set;}
        public PivotHeaderRowCollection PrivateRowsForColumnPanel { get; private set; }

        /// <summary>
        /// The owning grid itself provides the scroll bars.
        /// </summary>
        protected IPivotScrollInfo ScrollInfo
        {
            get
            {
                return Grid;
            }    
        }

        #endregion

        #region Methods
        #region Internal Methods

        /// <summary>
        /// Ignores None, and does nothing unless the data source supports sorting. The column's
        /// position in Grid.DataColumns indexes Result.ColumnAxis.Tuples, so both lists must stay
        /// in the same order. The flag set afterwards makes the following InitializeLayout keep the
        /// existing columns.
        /// </summary>
        internal void InvalidateSort(PivotDataColumn dataColumn, PivotSortDirection sortDirection, bool addColumn)
        {
            if (sortDirection == PivotSortDirection.None)
                return;
            ISortableOlapDatasource grid = Grid.DataSource as ISortableOlapDatasource;
            if (grid != null)
            {
                int indexOfDataColumn = Grid.DataColumns.IndexOf(dataColumn);
                var tuple = Result.ColumnAxis.Tuples[indexOfDataColumn];
                // Maps the grid's direction to the OLAP SortDirection by parsing the name of
                // Ascending or Descending, ignoring case.
                SortDirection sortDirect = (SortDirection)System.Enum.Parse(typeof(SortDirection), (sortDirection == PivotSortDirection.Ascending ? SortDirection.Ascending : SortDirection.Descending).ToString(), true);
                grid.Sort(tuple, sortDirect, !addColumn);
                _isUpdateFromSorting = true;
            }
        }

        /// <summary>
        /// Order matters: caches and providers are cleared and the window is reset before
        /// CreateAxisesLauout rebuilds the header structure, and sort indicators are set last so
        /// they land on the current data columns.
        /// </summary>
        internal void InitializeLayout()
        {
            if (_rowHeaderCells != null)
            {
                _rowHeaderCells.Clear();
                _rowHeaderCells = null;
            }
            if (_columnHeaderCells != null)
            {
                _columnHeaderCells.Clear();
                _columnHeaderCells = null;
            }
            ColumnHeaderCellsProvider.Clear();
            RowHeaderCellsProvider.Clear();
            Rows.Clear();
            if (!_isUpdateFromSorting)
            {
                Columns.Clear();
            }
            else
            {
                _isUpdateFromSorting = false;
            }
            VisibleRowsCount = 0;
            VisibleRowsHeight = 0;
            VisibleRowStartIndex = 0;
            VisibleColumnsWidth = 0;
            VisibleColumnsCount = 0;
            VisibleColumnStartIndex = 0;
            OverrideVerticalMax = -1;
            OverrideHorizontalMax = -1;
            // Dropped so EmptyPivotCell is rebuilt against the reset window.
            _cellControl = null;
            // Lets the shared first column size itself again; the panel's arrange pass writes a
            // fixed width back.
            if (Grid.GridPanel.SharedSizeColumn != null)
                Grid.GridPanel.SharedSizeColumn.Width = new GridLength(1, GridUnitType.Auto);
            CreateAxisesLauout();
            ISortableOlapDatasource olapGrid = Grid.DataSource as ISortableOlapDatasource;
            if (olapGrid != null)
            {
                // Tuple i and data column i are treated as the same column; SetIsSortedSilence
                // shows Ascending or Descending from the matching sort descriptor, or None when
                // the tuple has none.
                for (int i = 0; i < Result.ColumnAxis.Tuples.Count; i++)
                {
                    KeyValuePair<ITuple, SortDirection> sortItem;
                    var tuple = Result.ColumnAxis.Tuples[i];
                    if (olapGrid.SortDescriptors.Contains(tuple))
                    {
                        sortItem = olapGrid.SortDescriptors[tuple];
                        Grid.DataColumns[i].SetIsSortedSilence(sortItem.Value == SortDirection.Ascending ? PivotSortDirection.Ascending : PivotSortDirection.Descending);
                    }
                    else
                    {
                        Grid.DataColumns[i].SetIsSortedSilence(PivotSortDirection.None);
                    }
                }
            }
        }

        /// <summary>
        /// If the requested window matches the stored one, the existing cells are returned without
        /// querying the provider; for example (0, 10) twice queries once, while (5, 10) next clears
        /// and refills. The same collection instance is always returned and refilled in place.
        /// </summary>
        internal Collection<PivotHeaderCell> GetVisibleRowsHeaderCells(int startIndex, int rowsCount)
        {
            if (startIndex == this.VisibleRowStartIndex && rowsCount == this.VisibleRowsCount)
                return VisibleRowsHeaderCells;
            VisibleRowsHeaderCells.Clear();
            this.VisibleRowsCount = rowsCount;
            this.VisibleRowStartIndex = startIndex;
            _dataRowProvider.GetVisibleAxisHeaderCells(this.VisibleRowStartIndex, this.VisibleRowsCount, this.VisibleRowsHeaderCells);
            return VisibleRowsHeaderCells;
        }

        internal Collection<PivotHeaderCell> GetVisibleColumnsHeaderCells(int startIndex, int coulumnsCount)
        {
            if (startIndex == this.VisibleColumnStartIndex && coulumnsCount == this.VisibleColumnsCount)
                return VisibleColumnsHeaderCells;
            VisibleColumnsHeaderCells.Clear();
            this.VisibleColumnsCount = coulumnsCount;
            this.VisibleColumnStartIndex = startIndex;
            _dataColumnProvider.GetVisibleAxisHeaderCells(this.VisibleColumnStartIndex, this.VisibleColumnsCount, this.VisibleColumnsHeaderCells);
            return VisibleColumnsHeaderCells;
        }

        /// <summary>
        /// The row provider turns the member and its index into a real row index plus the number of
        /// rows it spans (returned through span).
        /// </summary>
        internal PivotDataRow GetRealRow(IMember member, int memberIndex, bool isFake, bool isParentInCompactLayout, out int span)
        {
            int index = _dataRowProvider.GetRealAxisIndexAndSpan(member, memberIndex, isFake, isParentInCompactLayout, out span);
            var rw = Rows[index];
            return rw;
        }

        internal PivotDataRow GetRealRowSelect(IMember member, int memberIndex, out int span)
        {
            int index = _dataRowProvider.GetRealAxisIndexAndSpanForSelect(member, memberIndex, out span);
            var rw = Rows[index];
            return rw;
        }

        /// <summary>
        /// Same lookup for columns; the compact-layout parent flag is always false on this axis.
        /// </summary>
        internal PivotDataColumn GetRealColumn(IMember member, int memberIndex, bool isFake, out int span)
        {
            int index = _dataColumnProvider.GetRealAxisIndexAndSpan(member, memberIndex, isFake, false, out span);
            return Columns[index];
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Both providers take the grid's ParentInFront setting; if a result is already loaded, its
        /// tuples are handed over at once so a rebuild keeps the current data.
        /// </summary>
        private void CreateDataProvider(XamPivotGrid grid)
        {
            _dataRowProvider = new RowAxisProvider(this, grid.ParentInFront);
            _dataColumnProvider = new ColumnAxisProvider(this, grid.ParentInFront);

            if (Result != null)
            {
                _dataRowProvider.AxisTuples = Result.RowAxis.Tuples;
                _dataColumnProvider.AxisTuples = Result.ColumnAxis.Tuples;
            }
            else
            {
                _dataRowProvider.AxisTuples = null;
                _dataColumnProvider.AxisTuples = null;
            }
        }

        private void GridPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ParentInFront")
            {
                CreateDataProvider(Grid);
            }
        }

        /// <summary>
        /// Builds one header column per row-axis level and one header row per column-axis level;
        /// total is the last entry of the axis's MaxDepthAxis and nothing is built when it is
        /// missing or empty. Does nothing without a result.
        /// </summary>
        private void CreateAxisesLauout()
        {
            if (Result == null)
                return;

            var attachedValues = Result.RowAxis.MaxDepthAxis;
            PrivateColumnsForRowPanel.Clear();
            int total = 0;
            int min = 0;
            int index = 1;
            if (attachedValues != null && attachedValues.Length > 0)
            {
                total = attachedValues[attachedValues.Length - 1];
                min = attachedValues[0];
            }
            for (int i = 0; i < total; i++)
            {
                var col = new PivotHeaderColumn(this);
                // In compact layout, columns before min - 1 get a fixed width of 20; each other
                // column advances min to the next entry. Example with [2, 4, 5]: i=0 fixed; i=1
                // sets min=4; i=2 fixed; i=3 sets min=5; i=4 finds no further entry. Columns 0 and
                // 2 end up fixed.
                if (this.Grid.AllowCompactLayout)
                {
                    if (i < min - 1)
                    {
                        col.IsColumnWidthSetFrom = true;
                        col.ColumnWidth = 20;
                    }
                    else
                    {
                        if (attachedValues != null && attachedValues.Length > index)
                            min = attachedValues[index];
                        index++;
                    }
                }
                PrivateColumnsForRowPanel.Add(col);
            }

            PrivateRowsForColumnPanel.Clear();
            attachedValues = Result.ColumnAxis.MaxDepthAxis;
            if (attachedValues != null && attachedValues.Length > 0)
            {
                total = attachedValues[attachedValues.Length - 1];
            }
            for (int i = 0; i < total; i++)
            {
                var row = new PivotHeaderRow(this);
                PrivateRowsForColumnPanel.Add(row);
            }
        }
        #endregion
        #endregion
    }
}
