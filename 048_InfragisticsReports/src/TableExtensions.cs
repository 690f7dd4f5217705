using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Infragistics.Models.Data;
using Infragistics.Reports;
using DataObject = Infragistics.Models.Data.DataObject;

namespace Infragistics.Reports {
  /// <summary>
  /// Extensions method for the Table element that contains table's methods that will be used when a table is added or removed to a report.
  /// </summary>
  internal static partial class TableExtensions {
    /// <summary>
    /// The default height of the table
    /// </summary>
    internal const double TableDefaultHeightInPx = 50;

    /// <summary>
    /// This property prefix is used when we create groups for adding new iterators.
    /// </summary>
    private const string GroupDetailIteratorPrefix = "=Variables.CurrentDataContext";

    #region Tablix Manipulation
    /// <summary>
    /// Gets the Cell located in second parameter row and third parameter column or null if not found.
    /// </summary>
    /// <param name="table"> </param>
    /// <param name="rowNumber"></param>
    /// <param name="columnNumber"></param>
    /// <returns></returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Table can not be null")]
    public static ReportItem GetCell(this Table table, Int32 rowNumber, Int32 columnNumber) {
      return table.Cells.FirstOrDefault(cell => Cell.GetColumn(cell) == columnNumber && Cell.GetRow(cell) == rowNumber);
    }

    /// <summary>
    /// Gets the Cells that are in the second parameter column.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Table can not be null")]
    public static IEnumerable<ReportItem> GetColumnCells(this Table table, Int32 columnNumber) {
      return table.Cells.Where(cell => Cell.GetColumn(cell) == columnNumber);
    }

    /// <summary>
    /// Gets the row cells.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="rowNumber">The row number.</param>
    /// <returns>All cells in the row.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Table can not be null")]
    public static IEnumerable<ReportItem> GetRowCells(this Table table, Int32 rowNumber) {
      return table.Cells.Where(cell => Cell.GetRow(cell) == rowNumber);
    }

    /// <summary>
    /// Gets the cells.
    /// </summary>
    /// <param name="row">The row.</param>
    /// <param name="considerVerticalSpannedRowCells">if set to <c>true</c> [consider vertical spanned row cells].</param>
    /// <returns></returns>
    public static IEnumerable<ReportItem> GetCells(this TableRowBase row, bool considerVerticalSpannedRowCells = false) {
      var rowNumber = row.RowNumber;

      Table table = row.Table;
      var cellsFromOriginalRow = table.Cells.Where(element => Cell.GetRow(element) == rowNumber);

      if (!considerVerticalSpannedRowCells) {
        return cellsFromOriginalRow;
      }

      int cellsCount = cellsFromOriginalRow.Count();
      if (cellsCount < table.Columns.Count) {
        /*
         * Means that some cells in the original row are vertically spanned
         * (the process of splitiing cells with rowspan shouldn't enter this method)
         * We have to add the spanned cell that is over the row on each row spanned
         * by that cell to have a cell collection complete for merging or copying.
         */
        var copy = cellsFromOriginalRow.ToList();
        var realCells = GetAuxiliarMatrixTable(table);

        for (int i = 0; i < table.Columns.Count; i++) {
          var tempi = i;
          // A column missing from this row means a cell from a higher row spans over it. That
          // covering cell, looked up in the grid, stands in so the result has one entry per
          // column.
          if (!copy.Any(element => Cell.GetColumn(element) == tempi && Cell.GetRow(element) == rowNumber)) {
            var realCellIndex = realCells[rowNumber, i];
            var cell = table.Cells.FirstOrDefault(element =>
                                                  Cell.GetColumn(element) == realCellIndex.Second &&
                                                  Cell.GetRow(element) == realCellIndex.First
                                                  );
            copy.Add(cell);
          }
        }

        return copy;

      }
      return cellsFromOriginalRow;
    }

    /// <summary>
    /// Gets the row that contains the cell.
    /// </summary>
    /// <param name="cell"></param>
    /// <returns></returns>
    public static TableRowBase GetCellRow(this ModelItem cell) {
      var table = cell.Parent as Table;
      if (table == null)
        return null;
      int rowNumber = Cell.GetRow(cell);
      return GetRow(table, rowNumber);
    }

    /// <summary>
    /// Gets the row at the specified number or null if not found.
    /// </summary>
    /// <param name="table"></param>
    /// <param name="rowNumber"></param>
    /// <returns></returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Table can not be null")]
    public static TableRowBase GetRow(this Table table, Int32 rowNumber) {
      var rows = table.GetRows().ToList();
      // Rows are numbered in flattened order across all nested scopes. A number past the end gives
      // null rather than throwing.
      return rows.Count > rowNumber ? rows[rowNumber] : null;
    }

    /// <summary>
    /// Gets the column at the specified number, 0 based.
    /// </summary>
    /// <param name="table"></param>
    /// <param name="columnNumber"></param>
    /// <returns></returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Table can not be null")]
    public static TableColumn GetColumn(this Table table, Int32 columnNumber) {
      return table.Columns[columnNumber];
    }

    /// <summary>
    /// Determines whether the item is ReportItem with parent Table.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns></returns>
    public static Boolean IsTablixCell(DataObject item) {
      var reportItem = item as ReportItem;
      // The exact type must be Table. Subclasses do not count, and row and scope elements are
      // excluded.
      return reportItem != null && reportItem.Parent != null && reportItem.Parent.GetType() == typeof(Table) && !(reportItem is TableElement);
    }

    /// <summary>
    /// Determines whether the cell with specified column number and row number is empty.
    /// </summary>
    /// <returns>
    /// 	<c>true</c> if the cell with specified column number and row number is empty; otherwise, <c>false</c>.
    /// </returns>
    public static Boolean IsEmptyCell(this Table table, Int32 rowNumber, Int32 columnNumber) {
      var label = GetCell(table, rowNumber, columnNumber) as Label;
      // Only labels with null or empty text count as empty. A missing cell, or a cell of another
      // type, is not empty.
      return label != null && String.IsNullOrEmpty(label.Text);
    }

    /// <summary>
    /// Determines whether the specified item is odd row cell.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns>
    /// 	<c>true</c> if the specified item is odd row cell; otherwise, <c>false</c>.
    /// </returns>
    public static Boolean IsOddRowCell(DataObject item) {
      // Row numbers are 0-based, so this is true for rows 0, 2, 4 and so on.
      return (Cell.GetRow(item) % 2) == 0;
    }

    ///<summary>
    /// Determines if a tablix cell merge can be made for the cells passed in the first parameter.
    ///</summary>
    ///<param name="table"> </param>
    ///<param name="selectedItems"></param>
    ///<returns></returns>
    [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "Body", Justification = "..")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "..")]
    public static bool CanBeMerged(this Table table, IList<ReportItem> selectedItems) {
      if (selectedItems.Count == 0) {
        return false;
      }
      // All selected cells must come from rows of the same kind (header, detail or footer) and
      // from rows with the same parent scope.
      var firstRow = table.GetRow(Cell.GetRow(selectedItems[0]));
      var firstRowType = firstRow.GetType();
      if (selectedItems.Any(selectedItem => table.GetRow(Cell.GetRow(selectedItem)).GetType() != firstRowType)) {
        return false;
      }

      var parent = selectedItems.First().GetCellRow().Parent;

      if (selectedItems.Any(selectedItem => selectedItem.GetCellRow().Parent != parent)) {
        return false;
      }

      // For summary header and footer rows, the row's parent is checked a second time against the
      // first row's parent.
      if (firstRowType == typeof(TableSummaryHeaderRow) || firstRowType == typeof(TableSummaryFooterRow)) {
        if (selectedItems.Any(item => table.GetRow(Cell.GetRow(item)).Parent != firstRow.Parent)) {
          return false;
        }
      }

      int minX, minY, maxX, maxY;
      GetMinMaxValues(selectedItems, out minX, out minY, out maxX, out maxY);

      // maxX and maxY are exclusive ends (start plus span), so x and y are the width and height of
      // the bounding box. For example, a cell at column 1 with span 2 and another at column 3 with
      // span 1 give minX 1, maxX 4, so x is 3.
      var x = maxX - minX;
      var y = maxY - minY;
      var selectedItemsMatrix = new bool[x, y];
      InitializeMatrixCells(selectedItemsMatrix, x, y);

      foreach (var item in selectedItems) {
        CheckCells(selectedItemsMatrix, item, minX, minY);
      }

      // Every slot of the bounding box must be covered by a selected cell. One uncovered slot
      // means the selection is not a filled rectangle and cannot become a single merged cell.
      for (int i = 0; i < x; i++) {
        for (int j = 0; j < y; j++) {
          if (!selectedItemsMatrix[i, j]) {
            return false;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Determines if a tablix cell copy can be made for the cells passed in the first parameter.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="selectedItems">The selected items.</param>
    /// <returns>
    /// 	<c>true</c> if this instance [can be copied] the specified table; otherwise, <c>false</c>.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "..")]
    [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "Body", Justification = "..")]
    public static bool CanBeCopied(this Table table, IList<ReportItem> selectedItems) {
      // Unlike CanBeMerged, this only checks that the selection fills a rectangle. Row kinds and
      // parents may differ.
      DataContract.NotNull(table, "table");

      if (selectedItems.Count == 0) {
        return false;
      }
      int minX, minY, maxX, maxY;
      GetMinMaxValues(selectedItems, out minX, out minY, out maxX, out maxY);

      var x = maxX - minX;
      var y = maxY - minY;
      var selectedItemsMatrix = new bool[x, y];
      InitializeMatrixCells(selectedItemsMatrix, x, y);

      foreach (var item in selectedItems) {
        CheckCells(selectedItemsMatrix, item, minX, minY);
      }
      for (int i = 0; i < x; i++) {
        for (int j = 0; j < y; j++) {
          if (!selectedItemsMatrix[i, j]) {
            return false;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Do tablix cells merge for the cells passed in the second parameter.
    /// </summary>
    /// <param name="table"> </param>
    /// <param name="cellsToMerge"></param>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "..")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "..")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "..")]
    public static void MergeCells(this Table table, IList<ReportItem> cellsToMerge) {
      int colNum, rowNum, columnSpan, rowSpan;

      // Spans are recalculated from the refreshed cell state before the merge reads them.
      RefreshTableCells(table);

      ReportItem firstCell = GetFirstCell(cellsToMerge);

      colNum = Cell.GetColumn(firstCell);
      rowNum = Cell.GetRow(firstCell);
      // The top-left cell keeps its place and takes a span that reaches the far edge of every
      // merged cell. All the other cells are then removed, so their content is dropped.
      GetNecesaryColRowSpan(firstCell, cellsToMerge, out columnSpan, out rowSpan);

      Cell.SetColumn(firstCell, colNum);
      Cell.SetRow(firstCell, rowNum);
      Cell.SetRowSpan(firstCell, rowSpan);
      Cell.SetColumnSpan(firstCell, columnSpan);

      foreach (ReportItem cell in cellsToMerge.Where(cell => cell != firstCell)) {
        table.Cells.Remove(cell);
      }
    }

    /// <summary>
    /// Do cell splitting for the cell passed in the second parameter.
    /// </summary>
    /// <param name="table"> </param>
    /// <param name="splittedCell"></param>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "..")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "splitted", Justification = "..")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "..")]
    public static void SplitCell(this Table table, ReportItem splittedCell) {
      RefreshTableCells(table);

      //Old cell span
      int firstCol = Cell.GetColumn(splittedCell);
      int firstRow = Cell.GetRow(splittedCell);
      int rowSpan = Cell.GetRowSpan(splittedCell);
      int colSpan = Cell.GetColumnSpan(splittedCell);

      //Update matrix info for splitted cell
      Cell.SetColumnSpan(splittedCell, 1);
      Cell.SetRowSpan(splittedCell, 1);

      //Add new cells to table.          
      for (int j = 0; j < colSpan; j++) {
        for (int i = 0; i < rowSpan; i++) {
          // Skips (0,0), because that slot stays with the original cell.
          if (i != 0 || j != 0) {
            var newCell = new Label();

            Cell.SetColumn(newCell, firstCol + j);
            Cell.SetRow(newCell, firstRow + i);
            CopyCellFormat(splittedCell, newCell);

            table.Cells.Add(newCell);
          }
        }
      }
    }

    /// <summary>
    /// Copy the format of source cell to target cell
    /// </summary>
    /// <param name="source"></param>
    /// <param name="target"></param>
    public static void CopyCellFormat(DataObject source, DataObject target) {
      if(source == null || target == null) {
        return;
      }

      // Only the properties listed in EnabledCellPropertiesToCopy are copied. A property is copied
      // only if the target has a property of the same name and type and the source value is not
      // the default. A source value left at default therefore never resets the target.
      IEnumerable<DataProperty> props = source.GetDataType().GetProperties(true).Where(property => EnabledCellPropertiesToCopy.Contains(property.Name));

      foreach (DataProperty prop in props) {
        var tmp = prop;
        var destProp = target.GetDataType().GetProperties(true).FirstOrDefault(property => property.Name == tmp.Name);
        if (destProp != null && prop.GetDataType() == destProp.GetDataType() && !prop.HasDefaultValue(source)) {
          destProp.SetValue(target, prop.GetValue(source));
        }
      }
    }
    /// <summary>
    /// Gets the cell position.
    /// </summary>
    /// <param name="cell">The cell.</param>
    /// <returns></returns>
    public static Point GetCellPosition(DataObject cell) {
      var reportItem = cell as ReportItem;
      if (reportItem == null)
        return new Point(0, 0);
      var table = reportItem.Parent as Table;
      if (table == null)
        return new Point(0, 0);
      var column = Cell.GetColumn(cell);
      // Starts at the table's left edge plus its left border, then adds the widths of the columns
      // before the cell. For example, left 10, border 1 and columns of 40 and 60 before column 2
      // give x = 111.
      double width = table.Left.InPixels + table.BorderThickness.Left.InPixels;
      for (var i = 0; i < column; i++)
        width += table.GetColumn(i).Width.InPixels;
      var row = Cell.GetRow(cell);
      double height = table.Top.InPixels + table.BorderThickness.Top.InPixels;
      for (var i = 0; i < row; i++)
        height += table.GetRow(i).Height.InPixels;
      return new Point(width, height);
    }

    /// <summary>
    /// Gets the size of the cell.
    /// </summary>
    /// <param name="cell">The cell.</param>
    /// <returns></returns>
    public static Size GetCellSize(DataObject cell) {
      var reportItem = cell as ReportItem;
      if (reportItem == null)
        return new Size(0, 0);
      var table = reportItem.Parent as Table;
      if (table == null)
        return new Size(0, 0);
      var columnSpan = Cell.GetColumnSpan(cell);
      var rowSpan = Cell.GetRowSpan(cell);
      var row = Cell.GetRow(cell);
      var column = Cell.GetColumn(cell);

      double width = 0, height = 0;
      // The size sums the widths and heights of the spanned columns and rows, so borders are not
      // included.
      for (var i = 0; i < columnSpan; i++) {
        var col = table.GetColumn(column + i);
        width += col.Width.InPixels;
      }
      for (var i = 0; i < rowSpan; i++) {
        var ro = table.GetRow(row + i);
        height += ro.Height.InPixels;
      }
      return new Size(width, height);
    }

    /// <summary>
    /// Gets the auxiliar matrix table.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <returns></returns>
    [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "Body", Justification = ".")]
    [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "Return", Justification = "-")]
    public static Pair<int, int>[,] GetAuxiliarMatrixTable(Table table) {
      // Each slot [row, column] holds the (row, column) of the cell that covers it. For example, a
      // cell at row 1, column 2 with row span 2 covers slots [1,2] and [2,2], and both hold (1,2).
      // A slot whose value equals its own indices is a top-left cell. Any other value means the
      // slot lies inside a span owned by another cell.
      var result = new Pair<int, int>[table.GetRows().Count(), table.Columns.Count];
      foreach (ReportItem cell in table.Cells) {
        int col = Cell.GetColumn(cell), row = Cell.GetRow(cell);

        int rowSpan = Cell.GetRowSpan(cell), colSpan = Cell.GetColumnSpan(cell);

        for (int i = 0; i < colSpan; i++) {
          for (int j = 0; j < rowSpan; j++) {
            // This assumes spans stay inside the table. A span running past the last row or column
            // makes this index throw.
            result[row + j, col + i] = new Pair<int, int>(row, col);
          }
        }
      }
      return result;
    }


    /// <summary>
    /// Determines whether row is a header row type.
    /// </summary>
    /// <param name="row">The row.</param>
    /// <returns>
    /// 	<c>true</c> if [is row table header] [the specified row]; otherwise, <c>false</c>.
    /// </returns>
    public static Boolean IsRowTableHeader(TableRowBase row) {
      var tableHeaderRow = row as TableSummaryHeaderRow;
      return tableHeaderRow != null;
    }

    /// <summary>
    /// Determines whether row is a footer row type.
    /// </summary>
    /// <param name="row">The row.</param>
    /// <returns>
    /// 	<c>true</c> if [is row table footer] [the specified row]; otherwise, <c>false</c>.
    /// </returns>
    public static Boolean IsRowTableFooter(TableRowBase row) {
      var tableFooterRow = row as TableSummaryFooterRow;
      return tableFooterRow != null;
    }

    /// <summary>
    /// Determines whether row is a detail row type.
    /// </summary>
    /// <param name="row">The row.</param>
    /// <returns>
    /// 	<c>true</c> if [is row table detail] [the specified row]; otherwise, <c>false</c>.
    /// </returns>
    public static Boolean IsRowTableDetail(TableRowBase row) {
      var detailRow = row as TableRow;
      return detailRow != null;
    }

    /// <summary>
    /// Gets the rows.
    /// </summary>
    /// <param name="table">The table.</param>
    public static IEnumerable<TableRowBase> GetRows(this Table table) {
      foreach (TableElement tableElement in table.Rows) {
        var row = tableElement as TableRowBase;
        if (row != null) {
          yield return row;
        } else {
          var scope = tableElement as TableScope;
          if (scope != null) {
            foreach (var r in GetRows(scope)) {
              yield return r;
            }
          }
        }
      }
    }

    /// <summary>
    /// Gets the rows and scopes.
    /// </summary>
    /// <param name="table">The table.</param>
    public static IEnumerable<TableElement> GetRowsAndScopes(this Table table) {
      foreach (TableElement tableElement in table.Rows) {
        var row = tableElement as TableRowBase;
        if (row != null) {
          yield return row;
        } else {
          var scope = tableElement as TableScope;
          if (scope != null) {
            yield return scope;
            foreach (var r in GetRowsAndScopes(scope)) {
              yield return r;
            }
          }
        }
      }
    }

    /// <summary>
    /// Traverses the rows.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="rowOperation">The row operation to be invoked over all the elements.</param>
    /// <param name="onlyInRows">if set to <c>true</c> the operation will be only invoked over rows, otherwise the scopes will be included.</param>
    public static void TraverseRows(this Table table, Action<TableElement> rowOperation, bool onlyInRows) {
      foreach (TableElement tableElement in table.Rows) {
        var row = tableElement as TableRowBase;
        if (row != null) {
          rowOperation(row);
        } else {
          var scope = tableElement as TableScope;
          if (scope != null) {
            if (!onlyInRows) {
              rowOperation(scope);
            }
            TraverseRows(scope, rowOperation, onlyInRows);
          }
        }
      }
    }

    /// <summary>
    /// Gets the rows.
    /// </summary>
    /// <param name="tableScope">The table scope.</param>
    public static IEnumerable<TableRowBase> GetRows(this TableScope tableScope) {
      foreach (TableElement tableElement in tableScope.Children) {
        var row = tableElement as TableRowBase;
        if (row != null) {
          yield return row;
        } else {
          var scope = tableElement as TableScope;
          if (scope != null) {
            foreach (var r in GetRows(scope)) {
              yield return r;
            }
          }
        }
      }
    }

    /// <summary>
    /// Gets the rows and scopes.
    /// </summary>
    /// <param name="tableScope">The table scope.</param>
    public static IEnumerable<TableElement> GetRowsAndScopes(this TableScope tableScope) {
      foreach (TableElement tableElement in tableScope.Children) {
        var row = tableElement as TableRowBase;
        if (row != null) {
          yield return row;
        } else {
          var scope = tableElement as TableScope;
          if (scope != null) {
            yield return scope;
            foreach (var r in GetRowsAndScopes(scope)) {
              yield return r;
            }
          }
        }
      }
    }

    /// <summary>
    /// Traverses the rows.
    /// </summary>
    /// <param name="tableScope">The table scope.</param>
    /// <param name="rowOperation">The row operation to be invoked over all the elements.</param>
    /// <param name="onlyInRows">if set to <c>true</c> the operation will be only invoked over rows, otherwise the scopes will be included.</param>
    public static void TraverseRows(this TableScope tableScope, Action<TableElement> rowOperation, bool onlyInRows) {
      foreach (TableElement tableElement in tableScope.Children) {
        var row = tableElement as TableRowBase;
        if (row != null) {
          rowOperation(row);
        } else {
          var scope = tableElement as TableScope;
          if (scope != null) {
            if (!onlyInRows) {
              rowOperation(scope);
            }
            TraverseRows(scope, rowOperation, onlyInRows);
          }
        }
      }
    }

    /// <summary>
    /// Gets the scope children.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <returns></returns>
    public static IEnumerable<TableScope> GetScopeChildren(this Table table) {
      return table.Rows.Where(r => r is TableScope).Cast<TableScope>();
    }

    /// <summary>
    /// Gets the scope children.
    /// </summary>
    /// <param name="scope">The scope.</param>
    /// <returns></returns>
    public static IEnumerable<TableScope> GetScopeChildren(this TableScope scope) {
      return scope.Children.Where(r => r is TableScope).Cast<TableScope>();
    }

    /// <summary>
    /// Determines whether the specified table scope has a nested scope.
    /// </summary>
    /// <param name="tableScope">The table scope.</param>
    /// <returns>
    /// 	<c>true</c> if the specified table scope has a nested scope; otherwise, <c>false</c>.
    /// </returns>
    public static bool HasNestedScope(this TableScope tableScope) {
      return tableScope.Children.Any(r => r is TableScope);
    }

    /// <summary>
    /// Adds the iterator.
    /// </summary>
    /// <param name="table">The table.</param>
    public static void AddIterator(this Table table) {
      WrapRowsWithIterator(table);
    }

    /// <summary>
    /// Adds a new group iterator.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="height">The height.</param>
    /// <param name="groupByExpressions">The group by expressions.</param>
    /// <param name="sortExpressions">The sort expressions.</param>
    /// <param name="mergeHeader">if set to <c>true</c> [merge header].</param>
    /// <returns></returns>
    public static TableRowBase AddGroupIterator(this Table table, Measure height, IEnumerable<GroupExpression> groupByExpressions,
                                                IEnumerable<SortExpression> sortExpressions, bool mergeHeader) {
      // Only the first top-level scope is used. If there is none, the rows are wrapped first so
      // there is always one to group.
      var scope = table.Rows.FirstOrDefault(r => r is TableScope) as TableScope;

      if (scope == null) {
        AddIterator(table);
        scope = (TableScope)table.Rows[0];
      }

      return AddGroupIterator(scope, height, groupByExpressions, sortExpressions, mergeHeader);
    }

    /// <summary>
    /// Determines whether a subtable can be added in specified row.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="row">The row.</param>
    /// <returns>
    /// 	<c>true</c> if a subtable can be added in specified row; otherwise, <c>false</c>.
    /// </returns>
    public static bool CanAddSubtableInRow(this Table table, TableRowBase row) {
      return row.Parent == table || row.Parent is TableIterator;
    }

    /// <summary>
    /// Adds the subtable in deep, which means in the most nested iterator.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="height">The height.</param>
    /// <returns></returns>
    public static TableRowBase AddSubtableInDeep(this Table table, Measure height) {
      var iterator = FindFirstDeepIterator(table);
      if (iterator != null)
        return AddSubtable(iterator, height);
      return AddSubtable(table, height);
    }

    /// <summary>
    /// Adds the subtable in top.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="height">The height.</param>
    /// <returns></returns>
    public static TableRowBase AddSubtable(this Table table, Measure height) {
      int insertIndex, rowIdx = table.Rows.Count - 1;
      // Trailing footers are skipped so the subtable lands above them. The loop stops at index 0,
      // so the insert index is always at least 1.
      while (rowIdx > 0 && IsRowTableFooter(table.Rows[rowIdx] as TableRowBase))
        rowIdx--;
      insertIndex = rowIdx + 1;

      return AddSubtableAtIndex(table, height, insertIndex);
    }

    /// <summary>
    /// Adds the subtable below row.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="row">The row.</param>
    /// <param name="height">The height.</param>
    public static TableRowBase AddSubtableBelowRow(this Table table, TableRowBase row, Measure height) {
      var insertIndex = GetIndexForAddSubtableBelowRow(table.Rows, row);
      return AddSubtableAtIndex(table, height, insertIndex);
    }

    /// <summary>
    /// Adds a new group iterator.
    /// </summary>
    /// <param name="tableScope">The old outer most scope.</param>
    /// <param name="height">The height.</param>
    /// <param name="groupByExpressions">The group by expressions.</param>
    /// <param name="sortExpressions">The sort expressions.</param>
    /// <param name="mergeHeader">if set to <c>true</c> [merge header].</param>
    /// <returns></returns>
    public static TableRowBase AddGroupIterator(this TableScope tableScope, Measure height, IEnumerable<GroupExpression> groupByExpressions,
                                                IEnumerable<SortExpression> sortExpressions, bool mergeHeader) {
      DataCollection<TableElement> items = null;
      var table = tableScope.Parent as Table;
      if (table != null) {
        items = table.Rows;
      }

      var scope = tableScope.Parent as TableScope;
      if (scope != null) {
        items = scope.Children;
      }

      if (items != null) {
        var isOnlyRow = false;
        // When the scope is the table's only row, a placeholder row keeps Rows non-empty between
        // RemoveAt and Insert. It is removed again after the group takes the scope.
        if (table != null && items.Count == 1) {
          items.Insert(0, new TableRow());
          isOnlyRow = true;
        }

        int index = items.IndexOf(tableScope);
        items.RemoveAt(index);
        var group = new TableGroupIterator();
        items.Insert(index, group);

        if (groupByExpressions != null) {
          group.GroupExpressions.AddRange(groupByExpressions);
        }

        if (sortExpressions != null) {
          group.SortExpressions.AddRange(sortExpressions);
        }
        
        group.Children.Add(tableScope);

        if (isOnlyRow) {
          items.RemoveAt(0);
        }

        // The group takes over the scope's data context, and the scope is rebound with
        // GroupDetailIteratorPrefix, so the scope iterates inside each group.
        group.DataContext = tableScope.DataContext;
        tableScope.DataContext = GroupDetailIteratorPrefix;

        if (table == null) {
          table = tableScope.Table;
        }

        // The new group row is always a detail row at index 0 of the group, above the wrapped
        // scope.
        var row = AddRow(table, group, 0, RowType.Detail, height);
        
        if (mergeHeader) {
          var cells = table.GetRowCells(row.RowNumber).ToList();
          MergeCells(table, cells);
        }

        return row;
      }
      return null;
    }

    /// <summary>
    /// Adds the subtable in top.
    /// </summary>
    /// <param name="tableIterator">The table.</param>
    /// <param name="height">The height.</param>
    /// <returns></returns>
    public static TableRowBase AddSubtable(this TableIterator tableIterator, Measure height) {
      int insertIndex, rowIdx = tableIterator.Children.Count - 1;
      while (rowIdx > 0 && IsRowTableFooter(tableIterator.Children[rowIdx] as TableRowBase))
        rowIdx--;
      insertIndex = rowIdx + 1;

      return AddSubtableAtIndex(tableIterator, height, insertIndex);
    }

    /// <summary>
    /// Adds the subtable below row.
    /// </summary>
    /// <param name="tableIterator">The table.</param>
    /// <param name="row">The row.</param>
    /// <param name="height">The height.</param>
    /// <returns></returns>
    public static TableRowBase AddSubtableBelowRow(this TableIterator tableIterator, TableRowBase row, Measure height) {
      var insertIndex = GetIndexForAddSubtableBelowRow(tableIterator.Children, row);
      return AddSubtableAtIndex(tableIterator, height, insertIndex);
    }

    /// <summary>
    /// Gets the parent table scope.
    /// </summary>
    /// <param name="row">The row.</param>
    /// <returns></returns>
    public static TableScope GetTableScope(this TableRowBase row) {
      return row.Parent as TableScope;
    }

    /// <summary>
    /// Gets the outer most table scope.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <returns></returns>
    public static TableScope GetRootTableScope(this Table table) {
      if (table.Rows.Count <= 0) {
        return null;
      }
      return table.Rows[0] as TableScope;
    }

    /// <summary>
    /// Adds the row to the table
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="index">The index.</param>
    /// <param name="rowType">Type of the row.</param>
    /// <param name="height">The height.</param>
    public static TableRowBase AddRow(this Table table, int index, RowType rowType, Measure height) {
      return AddRow(table, null, index, rowType, height);
    }

    /// <summary>
    /// Adds the row to the specified tableScope
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="scope">The table scope.</param>
    /// <param name="index">The index.</param>
    /// <param name="rowType">Type of the row.</param>
    /// <param name="height">The height.</param>
    public static TableRowBase AddRow(this Table table, TableScope scope, int index, RowType rowType, Measure height) {
      RefreshTableCells(table);
      var aux = GetAuxiliarMatrixTable(table);

      var realCellsModifiedWithNewRowCalculation = new List<ReportItem>();

      var row = CreateRow(rowType, height);
      if (scope != null) {
        scope.Children.Insert(index, row);
      } else {
        table.Rows.Insert(index, row);
      }
      var rowNumber = row.RowNumber;

      //increment row number by one for all items from the inserted row onwards
      var rowIncraseCollection = table.Cells.Where(cell => Cell.GetRow(cell) >= rowNumber);
      foreach (var rowIncCell in rowIncraseCollection) {
        Cell.SetRow(rowIncCell, Cell.GetRow(rowIncCell) + 1);
      }

      // aux was built before the insert, so aux[rowNumber, i] describes the row that used to be at
      // this position. If that row's cell started here, the new row sits above it and gets its own
      // empty label. If the slot was inside a vertical span, the span grows instead.
      for (int i = 0; i < table.Columns.Count; i++) {
        // When rowNumber is past the old last row (appending at the end), there is no old slot to
        // inspect, so every column gets a new label.
        if (aux.GetUpperBound(0) < rowNumber) {
          //the cell is a new cell
          table.Cells.Add(CreateLabel(string.Empty, rowNumber, i));
        } else if (aux[rowNumber, i].First == rowNumber) {
          //the cell is a new cell
          table.Cells.Add(CreateLabel(string.Empty, rowNumber, i));
        } else {
          //Cell is a spanned cell
          var realCellIndex = aux[rowNumber, i];

          var realCell = table.Cells.FirstOrDefault(cell =>
                                                    Cell.GetColumn(cell) == realCellIndex.Second &&
                                                    Cell.GetRow(cell) == realCellIndex.First);

          // A span crossing several columns is seen once per column. The list makes sure it grows
          // by exactly one.
          if (!realCellsModifiedWithNewRowCalculation.Contains(realCell)) {
            Cell.SetRowSpan(realCell, Cell.GetRowSpan(realCell) + 1);
            realCellsModifiedWithNewRowCalculation.Add(realCell);
          }
        }
      }

      // A negative value means the rows need more height than the table's inner height, so the
      // table grows by the shortfall. For example, height 100 with 1 px top and bottom borders
      // leaves 98 inner, and rows of 50 + 60 give -12, so the table grows by 12.
      double heightToIncrement = GetHeightToIncrement(table);
      if (heightToIncrement < 0) {
        //increment the table height, so the new row is visivle, otherwise the row will have Y coordenate = table.Height.InPixels and will not be visible
        table.Height = (table.Height.IncreaseBy(Math.Abs(heightToIncrement))).ConvertTo(table.Height.Unit);
      }

      RefreshTableCells(table);
      return row;
    }

    /// <summary>
    /// Adds a summary header to the table.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="scope">The scope.</param>
    /// <param name="height">Height of the header.</param>
    /// <returns></returns>
    public static TableRowBase AddSummaryHeader(this Table table, TableScope scope, Measure height) {
      return AddRow(table, scope, 0, RowType.Header, height);
    }

    /// <summary>
    /// Adds a summary footer to the table.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="scope">The table scope.</param>
    /// <param name="height">Height of the footer.</param>
    /// <returns></returns>
    public static TableRowBase AddSummaryFooter(this Table table, TableScope scope, Measure height) {
      var index = scope != null ? scope.Children.Count : table.Rows.Count;
      return AddRow(table, scope, index, RowType.Footer, height);
    }

    /// <summary>
    /// Determines whether a summary header can be added at row specified.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="row">The row.</param>
    public static bool CanAddHeader(this Table table, TableRowBase row) {
      DataCollection<TableElement> rows;
      if (table == row.Parent) {
        rows = table.Rows;
      }
      else {
        var scope = (TableScope) row.Parent;
        rows = scope.Children;
      }

      if (rows != null) {
        // A header is allowed only when the first scope or detail row among the siblings is a
        // scope rather than a detail row. Note that AddHeader itself inserts a detail row.
        var firstChild = rows.FirstOrDefault(te => te is TableScope || IsRowTableDetail(te as TableRowBase));
        return !IsRowTableDetail(firstChild as TableRowBase);
      }
      return false;
    }

    /// <summary>
    /// Determines whether a summary footer can be added at row specified.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="row">The row.</param>
    public static bool CanAddFooter(this Table table, TableRowBase row) {
      DataCollection<TableElement> rows;
      if (table == row.Parent) {
        rows = table.Rows;
      }
      else {
        var scope = (TableScope) row.Parent;
        rows = scope.Children;
      }

      if (rows != null) {
        // A footer is allowed only when the last scope or detail row is a scope.
        var lastChild = rows.LastOrDefault(te => te is TableScope || IsRowTableDetail(te as TableRowBase));
        return lastChild is TableScope;
      }
      return false;
    }

    /// <summary>
    /// Determines whether a summary header can be added at row specified.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="row">The row.</param>
    public static bool CanAddSummaryHeader(this Table table, TableRowBase row) {
      DataCollection<TableElement> rows;
      if (table == row.Parent) {
        rows = table.Rows;
      }
      else {
        var scope = (TableScope)row.Parent;
        rows = scope.Children;
      }

      if (rows != null) {
        return !rows.Any(r => IsRowTableHeader(r as TableRowBase));
      }
      return false;
    }

    /// <summary>
    /// Determines whether a summary footer can be added at row specified.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="row">The row.</param>
    public static bool CanAddSummaryFooter(this Table table, TableRowBase row) {
      DataCollection<TableElement> rows;
      if (table == row.Parent) {
        rows = table.Rows;
      }
      else {
        var scope = (TableScope)row.Parent;
        rows = scope.Children;
      }

      if (rows != null) {
        return !rows.Any(r => IsRowTableFooter(r as TableRowBase));
      }
      return false;
    }

    public static bool CanInsertRowAboveOuter(TableRowBase row) {
      return CanInsertRowOuter(row, (scope, value) => scope.Children.IndexOf(value) == 0);
    }

    public static bool CanInsertRowBelowOuter(TableRowBase row) {
      return CanInsertRowOuter(row,
                               (scope, value) => scope.Children.IndexOf(value) == scope.Children.Count - 1);
    }

    /// <summary>
    /// Allowed only for a row whose scope is itself inside another scope, and only at the scope's
    /// first or last position, depending on the predicate.
    /// </summary>
    private static bool CanInsertRowOuter(TableRowBase row, Func<TableScope, TableRowBase, bool> outerRow) {
      var scope = row.Parent as TableScope;
      if (scope == null)
        return false;
      var group = scope.Parent as TableScope;
      if (group == null)
        return false;

      return outerRow(scope, row);
    }

    /// <summary>
    /// Adds the header.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="scope">The scope.</param>
    /// <param name="height">The height.</param>
    public static TableRowBase AddHeader(this Table table, TableScope scope, Measure height) {
      var elements = scope != null ? scope.Children : table.Rows;
      // New rows go after any leading summary headers.
      var index = elements.TakeWhile(e => IsRowTableHeader(e as TableRowBase)).Count();
      return AddRow(table, scope, index, RowType.Detail, height);
    }

    /// <summary>
    /// Adds the footer.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="scope">The scope.</param>
    /// <param name="height">The height.</param>
    public static TableRowBase AddFooter(this Table table, TableScope scope, Measure height) {
      var elements = scope != null ? scope.Children : table.Rows;
      // New rows go before the first summary footer, or at the end if there is none.
      var lastChild = elements.FirstOrDefault(e => IsRowTableFooter(e as TableRowBase));
      var index = lastChild != null ? elements.IndexOf(lastChild) : elements.Count;
      return AddRow(table, scope, index, RowType.Detail, height);
    }

    /// <summary>
    /// Determines whether we can remove row.
    /// </summary>
    /// <param name="table">The Table.</param>
    /// <param name="row">The row.</param>
    /// <returns>
    /// 	<c>true</c> if this row can be removed; otherwise, <c>false</c>.
    /// </returns>
    public static bool CanRemoveRow(this Table table, TableRowBase row) {
      if (IsRowTableHeader(row) || IsRowTableFooter(row)) {
        return true;
      }
      if (row.Parent == table) {
        // At table level, a detail row can be removed only if another TableRow remains. Summary
        // header and footer rows can always be removed.
        return table.Rows.Count(te => (te is TableRow) && te != row) > 0;
      }
      var scope = (TableScope)row.Parent;
      if (scope.Children.Count(te => (te is TableRow) && te != row) > 0) {
        return true;
      }
      // In a scope, the last detail row may go only if a nested scope remains or the scope sits
      // directly in an iterator.
      return HasNestedScope(scope) || scope.Parent is TableIterator;
    }

    /// <summary>
    /// Determines whether we can remove subtable.
    /// </summary>
    /// <param name="row">The row.</param>
    public static bool CanRemoveSubtable(TableRowBase row) {
      var tableIterator = row.Parent as TableIterator;
      // Only subtables nested in another iterator can be removed, so the outermost iterator stays.
      return (tableIterator != null && tableIterator.Parent is TableIterator);
    }

    /// <summary>
    /// Removes the row from the table.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="row">The row.</param>
    public static void RemoveRow(this Table table, TableRowBase row) {
      if (!CanRemoveRow(table, row)) {
        return;
      }

      RemoveRow(table, row, true);
    }

    /// <summary>
    /// Removes the subtable and recursively all empty scopes inside.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="scope">The scope.</param>
    public static void RemoveSubtable(this Table table, TableScope scope) {
      int i = 0;
      // RemoveGroup puts the group's wrapped scope at the same index, so the loop visits index i
      // again and recurses into that scope instead of advancing.
      while (i < scope.Children.Count) {
        var group = scope.Children[i] as TableGroupIterator;
        if (group != null) {
          RemoveGroup(table, group);
        }
        var groupIterator = scope.Children[i] as TableScope;
        if (groupIterator != null) {
          RemoveSubtable(table, groupIterator);
        } else {
          i++;
        }
      }

      // After nested scopes are gone, only rows remain, and they are removed front to back until
      // the scope is empty.
      while (scope.Children.Count > 0) {
        RemoveRow(table, (TableRowBase)scope.Children[0]);
      }
    }

    /// <summary>
    /// Removes the specified group from table.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="group">The group.</param>
    public static void RemoveGroup(this Table table, TableGroupIterator group) {
      DataCollection<TableElement> items = null;

      if (table == group.Parent) {
        items = table.Rows;
      } else {
        var scope = group.Parent as TableScope;
        if (scope != null) {
          items = scope.Children;
        }
      }
      if (items != null) {
        int rowIndex = 0;
        // Rows are removed in place, so the index only advances past non-row children. Per the
        // note below, those are the single wrapped scope.
        while (rowIndex < group.Children.Count) {
          // NOTE: a group cannot be added to a group directly, it HAS to be a part of sub table, 
          // which will be also a part of any group it is to be a part of.
          var row = group.Children[rowIndex] as TableRowBase;
          if (row != null) {
            RemoveRow(table, row, false);
          } else {
            ++rowIndex;
          }
        }
        // The wrapped scope gets back the group's data context and takes the group's place in the
        // parent. This reverses AddGroupIterator.
        var groupRow = (TableScope)group.Children.First(r => r is TableScope);
        groupRow.DataContext = group.DataContext;
 
        var isOnlyRow = false;
        if (table == group.Parent && items.Count == 1) {
          items.Insert(0, new TableRow());
          isOnlyRow = true;
        }

        group.Children.Remove(groupRow);

        int index = items.IndexOf(group);
        items.RemoveAt(index);
        items.Insert(index, groupRow);

        if (isOnlyRow) {
          items.RemoveAt(0);
        }
        CheckForInvalidInitialState(table);
      }
    }

    /// <summary>
    /// Adds the column.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="columnNumber">The column number.</param>
    /// <param name="width">The width.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Tablix will never be null as is an extension method.")]
    public static void AddColumn(this Table table, Int32 columnNumber, Measure width) {
      RefreshTableCells(table);

      var aux = GetAuxiliarMatrixTable(table);

      var realCellsModifiedWithNewColCalculation = new List<ReportItem>();

      var newColumn = new TableColumn { Width = width };
      // The column is inserted first. The cell shift below then moves every cell at or after
      // columnNumber right by one to make room.
      table.Columns.Insert(columnNumber, newColumn);

      //increment column number by one for all cells after inserted column
      var colIncraseCollection = table.Cells.Where(cell => Cell.GetColumn(cell) >= columnNumber);
      foreach (var colIncCell in colIncraseCollection) {
        Cell.SetColumn(colIncCell, Cell.GetColumn(colIncCell) + 1);
      }

      for (Int32 i = 0; i < table.GetRows().Count(); i++) {
        // Appending past the last old column, so there is no old slot to check and every row gets
        // a new label.
        if (aux.GetUpperBound(1) < columnNumber) {
          table.Cells.Add(CreateLabel(String.Empty, i, columnNumber));
        }
        else if (aux[i, columnNumber].Second == columnNumber) {
          table.Cells.Add(CreateLabel(String.Empty, i, columnNumber));
        }
        else { //Cell is a spanned cell.
          var realCellIndex = aux[i, columnNumber];

          var realCell = table.Cells.FirstOrDefault(cell =>
                                                    Cell.GetColumn(cell) == realCellIndex.Second &&
                                                    Cell.GetRow(cell) == realCellIndex.First
                                                    );

          if (!realCellsModifiedWithNewColCalculation.Contains(realCell)) {
            Cell.SetColumnSpan(realCell, Cell.GetColumnSpan(realCell) + 1);
            realCellsModifiedWithNewColCalculation.Add(realCell);
          }
        }
      }
      // A negative value means the columns exceed the inner width, so the table widens by the
      // shortfall. This mirrors the height logic in AddRow.
      double widthToIncrement = GetWidthToIncrement(table);
      if (widthToIncrement < 0) {
        table.Width = (table.Width.IncreaseBy(Math.Abs(widthToIncrement))).ConvertTo(table.Width.Unit);
      }

      RefreshTableCells(table);
    }

    /// <summary>
    /// Copies the formatting of one cell to all others in the same column.
    /// </summary>
    /// <param name="table"></param>
    /// <param name="sourceColumnNumber">Index of the source column.</param>
    /// <param name="targetColumnNumber">Index of the target column.</param>
    public static void CopyColumnFormat(this Table table, int sourceColumnNumber, int targetColumnNumber) {
      IEnumerable<ReportItem> sourceColumnCells = GetColumnCells(table, sourceColumnNumber);
      IEnumerable<ReportItem> targetColumnCells = GetColumnCells(table, targetColumnNumber);

      Pair<int, int>[,] arrayOfBorderedCells = null;

      foreach (ReportItem cell in targetColumnCells) {
        var cell1 = cell;
        ReportItem reportItem = sourceColumnCells.FirstOrDefault(item => Cell.GetRow(item) == Cell.GetRow(cell1));
        if (reportItem != null) {
          CopyCellFormat(reportItem, cell);
        } else //If could not find the cell in the same row on source column then get the bordered cell
        {
          if (arrayOfBorderedCells == null) {
            arrayOfBorderedCells = GetAuxiliarMatrixTable(table);
          }
          var realCellIndex = arrayOfBorderedCells[Cell.GetRow(cell1), sourceColumnNumber];
          ReportItem realCell = GetCell(table, realCellIndex.First, realCellIndex.Second);

          CopyCellFormat(realCell, cell1);
        }
      }
    }

    /// <summary>
    /// Deletes the column.
    /// </summary>
    /// <param name="table">The Table.</param>
    /// <param name="columnNumber">The column number.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Table can not be null")]
    public static void DeleteColumn(this Table table, Int32 columnNumber) {
      RefreshTableCells(table);

      var aux = GetAuxiliarMatrixTable(table);
      var modifiedCalculationCells = new List<ReportItem>();
      var columnToDelete = table.Columns[columnNumber];
      table.Columns.RemoveAt(columnNumber);

      // Cells starting in the deleted column either die (span 1) or move one column right and lose
      // one span. The right move is undone by the general left shift below, so wide cells keep
      // their start column.
      var topLevelCellsMatch = new List<ReportItem>(table.Cells.Where(cell => Cell.GetColumn(cell) == columnNumber));
      foreach (var topLevelCell in topLevelCellsMatch) {
        if (Cell.GetColumnSpan(topLevelCell) > 1) {
          Cell.SetColumnSpan(topLevelCell, Cell.GetColumnSpan(topLevelCell) - 1);
          Cell.SetColumn(topLevelCell, Cell.GetColumn(topLevelCell) + 1);
        } else {
          table.Cells.Remove(topLevelCell);
        }
      }
      for (Int32 i = 0; i < table.GetRows().Count(); i++) {
        // This slot belongs to a span starting further left, so that span loses the deleted
        // column. Each cell is shrunk only once.
        if (aux[i, columnNumber] != new Pair<int, int>(i, columnNumber)) {
          var realCellIndex = aux[i, columnNumber];

          var realCell = table.Cells.FirstOrDefault(cell =>
                                                    Cell.GetColumn(cell) == realCellIndex.Second && Cell.GetRow(cell) == realCellIndex.First);

          if (realCell != null && !modifiedCalculationCells.Contains(realCell)) {
            Cell.SetColumnSpan(realCell, Cell.GetColumnSpan(realCell) - 1);
            modifiedCalculationCells.Add(realCell);
          }
        }
      }
      var colDecrCollection = table.Cells.Where(cell => Cell.GetColumn(cell) >= columnNumber);
      foreach (var colDecrCell in colDecrCollection) {
        Cell.SetColumn(colDecrCell, Cell.GetColumn(colDecrCell) - 1);
      }
      // The table width shrinks by exactly the deleted column's width, in pixels, converted back
      // to the table's unit.
      table.Width = (table.Width.IncreaseBy(-columnToDelete.Width.InPixels)).ConvertTo(table.Width.Unit);
      RefreshTableCells(table);
    }

    #region Column Manipulation
    /// <summary>
    /// Moves the columns.
    /// </summary>
    /// <param name="table">The Table.</param>
    /// <param name="columnsNumber">The columns numbers.</param>
    /// <param name="targetPosition">The target position.</param>
    /// <returns></returns>
    [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "...")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "...")]
    public static bool MoveColumns(this Table table, Int32[] columnsNumber, Int32 targetPosition) {
      // columnsNumber must be in ascending order and contiguous. The first entry is the lowest
      // column and the last is the highest, and moved cells are placed by their offset from the
      // lowest.
      int higherColumnNumber = columnsNumber[columnsNumber.Length - 1];
      int lowerColumnNumber = columnsNumber[0];
      var doNotMoveCells = new List<DataObject>();
      //get matrix aux
      var auxMatrix = GetAuxiliarMatrixTable(table);

      //the selection rect
      var selectionRect = new Rect(new Point(lowerColumnNumber, 0), new Point(higherColumnNumber, auxMatrix.GetUpperBound(0)));

      //check if there is some row with a column spanned half inside and half near outside this selection
      for (Int32 i = 0; i <= auxMatrix.GetUpperBound(0); i++) {
        for (Int32 j = lowerColumnNumber; j <= higherColumnNumber; j++) {
          // Slots inside the selection owned by a cell that starts outside it. That cell straddles
          // the selection edge, so it is left where it is. The move is refused unless the target
          // lies within that cell's span.
          if (auxMatrix[i, j].First != i || auxMatrix[i, j].Second != j) {
            if (!selectionRect.Contains(new Point(auxMatrix[i, j].Second, auxMatrix[i, j].First))) {
              //this cell is half inside selection, and half out
              //get the cell
              var cell = GetCell(table, auxMatrix[i, j].First, auxMatrix[i, j].Second);
              //check if its column number is less or bigger than the target column number to be moved
              var colNum = Cell.GetColumn(cell);
              var colSpan = Cell.GetColumnSpan(cell);
              if (targetPosition < colNum || targetPosition > colNum + colSpan) {
                MessageBox.Show(SR.TableColumnCanNotBeMoved);
                return false;
              }
              //it can be moved, but do not change it
              doNotMoveCells.Add(cell);
            }
          }
        }
      }
      //check if there is a column spanned with the start outside and end inside the selection
      var cellsToMove = new List<ReportItem>(table.Cells.Where(cell => columnsNumber.Contains(Cell.GetColumn(cell)))).ToArray();

      var colSpannedCells = cellsToMove.Where(cell => Cell.GetColumnSpan(cell) > 1);

      foreach (var cell in colSpannedCells) {
        var colNum = Cell.GetColumn(cell);
        var rowNum = Cell.GetRow(cell);
        var colSpan = Cell.GetColumnSpan(cell);
        // A wide cell starting inside the selection whose far edge falls outside. The same rule
        // applies: the target must lie within its span, and the cell itself is not moved.
        if (!selectionRect.Contains(new Point((colNum + colSpan) - 1, rowNum))) {
          //since we know that we would not have two groups fo columns with the same bordered cell (no crossing borders)
          //we have a column spanned starting over the selection but ending inside selection,
          //we need to check if the colSpan is lower than the disponible space for moving it

          if (targetPosition < colNum || targetPosition > colNum + colSpan) {
            MessageBox.Show(SR.TableColumnCanNotBeMoved);
            return false;
          } else {
            doNotMoveCells.Add(cell);
          }
        }
      }

      //now check if there is some rowspanned with the main row over bottom line, and diferent bordered cell than the last over the line
      for (Int32 i = 0; i <= auxMatrix.GetUpperBound(0); i++) {
        //if target column is not inside (it is the last column in this case)
        if (targetPosition <= auxMatrix.GetUpperBound(1)) {
          int rowN = auxMatrix[i, targetPosition].First;
          int colN = auxMatrix[i, targetPosition].Second;
          if (rowN != i || colN != targetPosition) {
            //need to verify if this cell will have to move, its ok
            if (!doNotMoveCells.Any(cell => (Cell.GetRow(cell) == rowN && Cell.GetColumn(cell) == colN))) {
              MessageBox.Show(SR.TableColumnCanNotBeMoved);
              return false;
            }
          }
        }
      }
      var columns = table.Columns.Where(column => columnsNumber.Contains(column.ColumnNumber)).ToList();

      //delete all merge info
      RefreshTableCells(table);

      //now increment all needed  cells to relocate selection before using matrix, and before increasing column numbers on table
      if (targetPosition > higherColumnNumber) {
        var cellsToGoLeft = table.Cells.Where(cell => Cell.GetColumn(cell) > higherColumnNumber && Cell.GetColumn(cell) < targetPosition);
        foreach (var cell in cellsToGoLeft.Where(cell => !doNotMoveCells.Contains(cell))) {
          Cell.SetColumn(cell, Cell.GetColumn(cell) - columnsNumber.Length);
        }

        int endPosition = targetPosition - columnsNumber.Length;

        foreach (var cell in cellsToMove.Where(cell => !doNotMoveCells.Contains(cell))) {
          Cell.SetColumn(cell, (Cell.GetColumn(cell) - lowerColumnNumber) + endPosition);
        }

        // Last column first, so a column still to move is not shifted by one moved before it.
        foreach (var column in Enumerable.Reverse(columns)) {
          var num = column.ColumnNumber;
          table.Columns.RemoveAt(num);
          table.Columns.Insert(endPosition + num - lowerColumnNumber, column);
        }
      } else {
        var cellsToGoRight = table.Cells.Where(cell => Cell.GetColumn(cell) >= targetPosition && Cell.GetColumn(cell) < lowerColumnNumber);
        foreach (var cell in cellsToGoRight.Where(cell => !doNotMoveCells.Contains(cell))) {
          Cell.SetColumn(cell, Cell.GetColumn(cell) + columnsNumber.Length);
        }

        foreach (var cell in cellsToMove.Where(cell => !doNotMoveCells.Contains(cell))) {
          Cell.SetColumn(cell, (Cell.GetColumn(cell) - lowerColumnNumber) + targetPosition);
        }

        foreach (var column in columns) {
          var num = column.ColumnNumber;
          table.Columns.RemoveAt(num);
          table.Columns.Insert(targetPosition + (num - lowerColumnNumber), column);
        }
      }
      //get matrix aux
      auxMatrix = GetAuxiliarMatrixTable(table);
      //check that in column and rowNum = 0 there is no rowSpan or spanning of column
      for (Int32 i = 0; i <= auxMatrix.GetUpperBound(0); i++) {
        for (Int32 j = 0; j <= auxMatrix.GetUpperBound(1); j++) {
          if (auxMatrix[i, j].First == 0 && auxMatrix[i, j].Second == 0) {
            //column 0 row 0 is in i,j selection
            //get the cell      
            var cell = GetCell(table, 0, 0);
            var colSpan = Cell.GetColumnSpan(cell);
            var rowSpan = Cell.GetRowSpan(cell);
            if ((colSpan - 1) < j || (rowSpan - 1) < i) {
              MessageBox.Show(SR.TableColumnCanNotBeMoved);
              return false;
            }
          }
        }
      }

      //updtafe all needed  cells to return to former span and merge info after moving 
      RefreshTableCells(table);

      return true;
    }
    #endregion

    /// <summary>
    /// Gets the first row height.
    /// </summary>
    /// <param name="table">Table</param>
    /// <returns></returns>
    public static Measure GetFirstRowHeight(this Table table) {
      var row = table.GetRows().FirstOrDefault();
      // With no rows, a 25 px height is used.
      return row != null ? row.Height : new Measure(25, Unit.Pixels);
    }

    /// <summary>
    /// Converts a scope into Table.
    /// </summary>
    /// <param name="table">Table</param>
    /// <param name="scope">The scope</param>
    public static void RemoveIterator(this Table table, TableScope scope) {
      // A placeholder row keeps Rows non-empty while the scope's children move into the table. The
      // emptied scope is then removed.
      table.Rows.Insert(0, new TableRow());
      scope.Children.MoveTo(table.Rows, false);
      table.Rows.RemoveAt(0);
      table.Rows.Remove(scope);
    }

    /// <summary>
    /// Replaces the selected cell with a new one copying the keeping the format if needed.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="rowNumber">The row number.</param>
    /// <param name="columnNumber">The column number.</param>
    /// <param name="keepFormat">Should the format be kept.</param>
    /// <param name="newCell">The new cell.</param>
    public static void ReplaceCell(this Table table, int rowNumber, int columnNumber, ReportItem newCell, bool keepFormat) {
      var oldCell = GetCell(table, rowNumber, columnNumber);
      if (oldCell == null) return;
      ReplaceCell(table, oldCell, newCell, keepFormat);
    }

    /// <summary>
    /// Replaces the selected cell with a new one copying the keeping the format if needed.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="oldCell">The old report item.</param>
    /// <param name="keepFormat">Should the format be kept.</param>
    /// <param name="newCell">The new cell.</param>
    public static void ReplaceCell(this Table table, ReportItem oldCell, ReportItem newCell, bool keepFormat) {
      var row = Cell.GetRow(oldCell);
      var col = Cell.GetColumn(oldCell);
      var rowSpan = Cell.GetRowSpan(oldCell);
      var colSpan = Cell.GetColumnSpan(oldCell);

      Cell.SetRow(newCell, row);
      Cell.SetColumn(newCell, col);
      Cell.SetRowSpan(newCell, rowSpan);
      Cell.SetColumnSpan(newCell, colSpan);
      if (keepFormat) {
        CopyCellFormat(oldCell, newCell);
      }

      table.Cells.Remove(oldCell);
      table.Cells.Add(newCell);
    }

    /// <summary>
    /// Figures out which row (header, detail or footer) is the special one in this group.
    /// </summary>
    /// <param name="group">The group.</param>
    /// <returns>One of the TableRow* objects.</returns>
    public static TableRowBase SelectSpecialRow(this TableGroupIterator group) {
      // A group without group expressions yields its first detail row, or failing that its first
      // row of any kind. A group with expressions yields its first row only when its data context
      // is blank, and null otherwise.
      if (group.GroupExpressions.Count == 0) {
        var row = group.Children.FirstOrDefault(r => (r is TableRow)) as TableRow;
        if (row == null) {
          return group.Children.FirstOrDefault(r => (r is TableRowBase)) as TableRowBase;
        }
        return row;
      } else if (String.IsNullOrWhiteSpace(group.DataContext)) {
        return group.Children.FirstOrDefault(r => (r is TableRowBase)) as TableRowBase;
      }
      return null;
    }

    /// <summary>
    /// Finds the cell located at the specified point. Assumes that all columns and rows are visible which is true during designing.
    /// </summary>
    /// <param name="table">The Table.</param>
    /// <param name="point">The point.</param>
    /// <param name="rowNumber">The row number.</param>
    /// <param name="columnNumber">The column number.</param>
    /// <returns><c>true</c> if found.</returns>
    public static bool FindCellByPoint(this Table table, Point point, out Int32 rowNumber, out Int32 columnNumber) {
      columnNumber = -1;
      rowNumber = -1;
      var cols = table.Columns;
      double width = 0;
      for (int i = 0; i < cols.Count; i++) {
        var col = cols[i];
        width += col.Width.InPixels;
        // Point X and Y are measured from the first column and row, without the table offset or
        // border. A point on a boundary belongs to the left or upper cell. Points past the last
        // column or row return false.
        if (point.X <= width) {
          columnNumber = i;
          break;
        }
      }
      if (columnNumber == -1) {
        return false;
      }
      var rows = table.GetRows().ToList();
      double height = 0;
      for (int i = 0; i < rows.Count; i++) {
        var row = rows[i];
        height += row.Height.InPixels;
        if (point.Y <= height) {
          rowNumber = i;
          break;
        }
      }
      if (rowNumber == -1) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Gets the row base from table element.
    /// </summary>
    /// <param name="tableElement">The table element.</param>
    /// <returns></returns>
    public static TableRowBase GetRowBaseFromTableElement(this TableElement tableElement) {
      var result = tableElement as TableRowBase;
      if (result == null) {
        var scope = tableElement as TableScope;
        if (scope != null) {
          // For a scope, its first detail row is preferred, otherwise its first row of any kind.
          // Nested scopes are not searched.
          result = scope.Children.FirstOrDefault(s => s is TableRow) as TableRowBase;
          if (result == null) {
            result = scope.Children.FirstOrDefault(s => s is TableRowBase) as TableRowBase;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Determines whether [is table element from group] [the specified table element].
    /// </summary>
    /// <param name="tableElement">The table element.</param>
    /// <returns>
    /// 	<c>true</c> if [is from group] [the specified table element]; otherwise, <c>false</c>.
    /// </returns>
    public static bool TableElementIsFromGroup(this TableElement tableElement) {
      return tableElement is TableGroupIterator || tableElement.Parent is TableGroupIterator;
    }

    /// <summary>
    /// Gets or creates summary header from table element.
    /// </summary>
    /// <param name="tableElement">The table element.</param>
    /// <param name="height">The height.</param>
    /// <returns></returns>
    public static TableRowBase GetOrCreateSummaryHeaderFromTableElement(this TableElement tableElement, Measure height) {
      var result = tableElement as TableSummaryHeaderRow;
      if (result != null) {
        return result;
      }

      var scope = tableElement as TableScope;
      if (scope == null) {
        var row = tableElement as TableRowBase;
        // A row element's parent must be a scope. A row parented directly by the table makes this
        // cast throw.
        scope = (TableScope)row.Parent;
      }
      result = scope.Children.FirstOrDefault(r => IsRowTableHeader(r as TableRowBase)) as TableSummaryHeaderRow;
      if (result == null) {
        var table = scope.Table;
        result = (TableSummaryHeaderRow)AddSummaryHeader(table, scope, height);
      }
      return result;
    }

    /// <summary>
    /// Gets the row base from table.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <returns></returns>
    public static TableRowBase GetRowBaseFromTable(this Table table) {
      var result = GetRows(table).FirstOrDefault(s => s is TableRow);
      if (result == null) {
        result = GetRows(table).FirstOrDefault();
      }
      return result;
    }

    /// <summary>
    /// Checks for invalid initial state.
    /// </summary>
    /// <param name="table">The table.</param>
    public static void CheckForInvalidInitialState(this Table table) {
      // A root scope with a blank data context and no nested scope is unwrapped back into plain
      // table rows. This assumes the table has at least one row.
      var tableScope = table.Rows[0] as TableScope;
      if (tableScope != null) {
        if (String.IsNullOrWhiteSpace(tableScope.DataContext) && !HasNestedScope(tableScope)) {
          RemoveIterator(table, tableScope);
        }
      }
    }
    #endregion

    #region private methods

    private static TableRowBase AddSubtableAtIndex(this Table table, Measure height, int index) {
      WrapRowsWithIterator(table);

      // WrapRowsWithIterator has just made Rows[0] the iterator, so index is a position among the
      // table's former rows.
      var iterator = (TableIterator) table.Rows[0];
      var childIterator = new TableIterator();
      iterator.Children.Insert(index, childIterator);

      return AddRow(table, childIterator, 0, RowType.Detail, height);
    }

    private static TableRowBase AddSubtableAtIndex(this TableIterator tableIterator, Measure height, int index) {
      var childIterator = new TableIterator();
      tableIterator.Children.Insert(index, childIterator);
      var table = tableIterator.Table;
      return AddRow(table, childIterator, 0, RowType.Detail, height);
    }

    private static TableRowBase CreateRow(RowType type, Measure height) {
      switch (type) {
        case RowType.Header:
          return new TableSummaryHeaderRow { Height = height };
        case RowType.Detail:
          return new TableRow { Height = height };
        case RowType.Footer:
          return new TableSummaryFooterRow { Height = height };
      }
      // Any other row type yields null.
      return null;
    }

    private static void RemoveRow(this Table table, TableRowBase row, Boolean fixHierarchy) {
      RefreshTableCells(table);

      var aux = GetAuxiliarMatrixTable(table);
      var realCellsModifiedWithNewRowCalculation = new List<ReportItem>();

      var height = row.Height;
      var rowNumber = row.RowNumber;
      TableScope scope = null;

      if (row.Parent == table) {
        table.Rows.Remove(row);
      }
      else {
        scope = (TableScope)row.Parent;
        scope.Children.Remove(row);
      }

      var rowWithHeigthsDecrease = new List<ReportItem>(table.Cells.Where(cell => Cell.GetRow(cell) == rowNumber)).ToArray();
      for (Int32 i = 0; i < table.Columns.Count; i++) {
        // aux was built before removal, so it still maps the removed row. Slots owned by a cell
        // that starts above this row belong to a vertical span, and that span shrinks by one, once
        // per cell.
        if (aux[rowNumber, i] != new Pair<int, int>(rowNumber, i)) {
          var realCellIndex = aux[rowNumber, i];
          var realCell = table.Cells.FirstOrDefault(cell =>
                                                    Cell.GetColumn(cell) == realCellIndex.Second && Cell.GetRow(cell) == realCellIndex.First);

          // Cells that start in the removed row are left out here because the loop below handles
          // them.
          if (realCell != null && !realCellsModifiedWithNewRowCalculation.Contains(realCell) && !rowWithHeigthsDecrease.Contains(realCell)) {
            Cell.SetRowSpan(realCell, Cell.GetRowSpan(realCell) - 1);
            realCellsModifiedWithNewRowCalculation.Add(realCell);
          }
        }
      }

      // A cell starting in the removed row survives only if it spans further down. It moves down
      // one row here and then back up in the shift below, so it ends on the same row number with
      // one less span.
      foreach (var cell in rowWithHeigthsDecrease) {
        if (Cell.GetRowSpan(cell) > 1) {
          Cell.SetRowSpan(cell, Cell.GetRowSpan(cell) - 1);
          Cell.SetRow(cell, Cell.GetRow(cell) + 1);
        } else {
          table.Cells.Remove(cell);
        }
      }

      // Only cells strictly below the removed row shift up, so the cells handled just above land
      // back on rowNumber.
      var rowDecrCollection = table.Cells.Where(cell => Cell.GetRow(cell) > rowNumber);
      foreach (var rowDecrCell in rowDecrCollection) {
        Cell.SetRow(rowDecrCell, Cell.GetRow(rowDecrCell) - 1);
      }

      table.Height = (table.Height.IncreaseBy(-row.Height.InPixels)).ConvertTo(table.Height.Unit);

      // With fixHierarchy, a group left with no direct rows is dissolved. A plain scope left with
      // no detail rows and no nested scope is removed, and its parent may get a replacement detail
      // row.
      if (fixHierarchy && scope != null) {
        var group = scope as TableGroupIterator;
        if (group != null && ((TableGroupIterator)scope).ShouldRemoveGroup()) {
          RemoveGroup(table, ((TableGroupIterator)scope));
        } else if (group == null && scope.ShouldRemoveScope()) {
          RemoveEmptyScope(table, scope, height);
        }
      }
      CheckForInvalidInitialState(table);
      RefreshTableCells(table);
    }

    private static bool ShouldRemoveGroup(this TableGroupIterator group) {
      return group.Children.Count(te => te is TableRowBase) == 0;
    }

    private static bool ShouldRemoveScope(this TableScope tableScope) {
      return (tableScope.Children.Count(te => IsRowTableDetail(te as TableRowBase)) == 0 && !HasNestedScope(tableScope));
    }

    private static int GetIndexForAddSubtableBelowRow(DataCollection<TableElement> rows, TableRowBase row) {
      // Below a header, the subtable goes after the whole run of consecutive headers, or at the
      // end if only headers follow. Above a footer, it goes before the run of consecutive footers,
      // or at 0. Otherwise it goes right after the row.
      int insertIndex = rows.IndexOf(row);
      if (IsRowTableHeader(row)) {
        int idx = insertIndex + 1;
        insertIndex = rows.Count;
        for (; idx < rows.Count; idx++) {
          var tbr = rows[idx] as TableRowBase;
          if (!IsRowTableHeader(tbr)) {
            insertIndex = idx;
            break;
          }
        }
      } else if (IsRowTableFooter(row)) {
        int idx = insertIndex - 1;
        insertIndex = 0;
        for (; idx >= 0; idx--) {
          var tbr = rows[idx] as TableRowBase;
          if (!IsRowTableFooter(tbr)) {
            insertIndex = idx + 1;
            break;
          }
        }
      } else {
        insertIndex++;
      }
      return insertIndex;
    }

    private static void RemoveEmptyScope(this Table table, TableScope scope, Measure height) {
      if (scope is TableGroupIterator) {
        RemoveGroup(table, (TableGroupIterator)scope);
      }

      // Rows are removed with fixHierarchy off, so this loop does not recurse back into scope
      // cleanup.
      while (scope.Children.Count > 0) {
        RemoveRow(table, (TableRowBase)scope.Children[0], false);
      }
      var newScope = (TableScope)scope.Parent;

      int index = newScope.Children.IndexOf(scope);
      newScope.Children.RemoveAt(index);

      // If the parent is left with neither nested scopes nor detail rows, a detail row with the
      // removed row's height is added after its last summary header, or at index 0 if it has none.
      if (!newScope.HasNestedScope()) {
        if (!newScope.Children.Any(te => IsRowTableDetail(te as TableRowBase))) {
          var lastHeader = newScope.Children.LastOrDefault(te => IsRowTableHeader(te as TableRowBase));
          index = lastHeader != null ? newScope.Children.IndexOf(lastHeader) + 1 : 0;
          AddRow(table, newScope, index, RowType.Detail, height);
        }
      }
      CheckForInvalidRepeatOnEveryPageRow(newScope);
    }

    /// <summary>
    /// RepeatOnEveryPage is cleared only in scopes without nested scopes. Scopes that still hold a
    /// scope keep the flag.
    /// </summary>
    private static void CheckForInvalidRepeatOnEveryPageRow(this TableScope scope) {
      if (scope.Children.Any(element => element is TableScope))
        return;
      foreach (var row in scope.Children.OfType<TableRow>()) {
        if (row.RepeatOnEveryPage)
          row.RepeatOnEveryPage = false;
      }
    }

    private static void WrapRowsWithIterator(this Table table) {
      var newRows = new List<TableElement>();
      newRows.AddRange(table.Rows);
      var newgroup = new TableIterator();

      // A placeholder row goes in first, so Rows never becomes empty while the original rows are
      // moved out. It is removed at the end. Afterwards Rows[0] is always the new iterator, which
      // AddSubtableAtIndex and AddGroupIterator rely on.
      table.Rows.Insert(0, newgroup);
      table.Rows.Insert(0, new TableRow());
      // The rows are moved in their original order, so row numbering inside the iterator matches
      // the old table order.
      table.Rows.RemoveRange(newRows);
      newgroup.Children.AddRange(newRows);
      table.Rows.RemoveAt(0);
    }

    /// <summary>
    /// Follows the first scope at each level down to the deepest one. That scope is cast to
    /// TableIterator and throws if it is a scope of another kind. The result is null when the table
    /// has no scope.
    /// </summary>
    private static TableIterator FindFirstDeepIterator(this Table table) {
      TableScope currentIterator = null;
      var nextIterator = table.Rows.FirstOrDefault(r => r is TableScope) as TableScope;

      while (nextIterator != null) {
        currentIterator = nextIterator;
        nextIterator = currentIterator.Children.FirstOrDefault(r => r is TableScope) as TableScope;
      }
      return (TableIterator)currentIterator;
    }

    [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "0#", Justification = "Have to be multidimensional")]
    private static void InitializeMatrixCells(Boolean[,] matrixCells, int x, int y) {
      for (int i = 0; i < x; i++) {
        for (int j = 0; j < y; j++) {
          matrixCells[i, j] = false;
        }
      }
    }
    [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "0#", Justification = "Have to be multidimensional")]
    private static void CheckCells(Boolean[,] matrixCells, ReportItem cell, int minX, int minY) {
      // Marks every slot the cell covers, relative to the bounding box origin.
      for (int i = 0; i < Cell.GetColumnSpan(cell); i++) {
        for (int j = 0; j < Cell.GetRowSpan(cell); j++) {
          matrixCells[Cell.GetColumn(cell) - minX + i, Cell.GetRow(cell) - minY + j] = true;
        }
      }
    }

    private static void GetMinMaxValues(IEnumerable<ReportItem> selectedItems, out int minX, out int minY, out int maxX, out int maxY) {
      int minCol = Int32.MaxValue, minRow = Int32.MaxValue, maxCol = Int32.MinValue, maxRow = Int32.MinValue;
      foreach (var selectedItem in selectedItems) {
        if (Cell.GetColumn(selectedItem) < minCol) {
          minCol = Cell.GetColumn(selectedItem);
        }
        if (Cell.GetRow(selectedItem) < minRow) {
          minRow = Cell.GetRow(selectedItem);
        }
        if ((Cell.GetColumn(selectedItem) + Cell.GetColumnSpan(selectedItem)) > maxCol) {
          maxCol = Cell.GetColumn(selectedItem) + Cell.GetColumnSpan(selectedItem);
        }
        if ((Cell.GetRow(selectedItem) + Cell.GetRowSpan(selectedItem)) > maxRow) {
          maxRow = Cell.GetRow(selectedItem) + Cell.GetRowSpan(selectedItem);
        }
      }

      minX = minCol;
      minY = minRow;
      maxX = maxCol;
      maxY = maxRow;
    }

    /// <summary>
    /// The minimum column and the minimum row are found separately. The result is null unless one
    /// cell sits at both, which holds for a rectangular selection.
    /// </summary>
    private static ReportItem GetFirstCell(IEnumerable<ReportItem> selectedItems) {
      var minCol = Int32.MaxValue;
      var minRow = Int32.MaxValue;
      foreach (var selectedItem in selectedItems) {
        if (Cell.GetColumn(selectedItem) < minCol) {
          minCol = Cell.GetColumn(selectedItem);
        }
        if (Cell.GetRow(selectedItem) < minRow) {
          minRow = Cell.GetRow(selectedItem);
        }
      }

      return selectedItems.FirstOrDefault(selectedItem => Cell.GetRow(selectedItem) == minRow && Cell.GetColumn(selectedItem) == minCol);
    }

    private static void GetNecesaryColRowSpan(ReportItem firstCell, IEnumerable<ReportItem> cells, out int col, out int row) {
      var maxRowSpan = Cell.GetRowSpan(firstCell);
      var maxColSpan = Cell.GetColumnSpan(firstCell);

      foreach (var cell in cells) {
        if (cell != firstCell) {
          // The span is measured from the first cell to the far edge of each cell. For example, a
          // first cell at column 2 and another cell at column 4 with span 2 give 4 + 2 - 2 = 4
          // columns.
          int tempColSpan = Cell.GetColumn(cell) + Cell.GetColumnSpan(cell) - Cell.GetColumn(firstCell);

          if (maxColSpan < tempColSpan) {
            maxColSpan = tempColSpan;
          }
          int tempRowSpan = Cell.GetRow(cell) + Cell.GetRowSpan(cell) - Cell.GetRow(firstCell);
          if (maxRowSpan < tempRowSpan) {
            maxRowSpan = tempRowSpan;
          }
        }
      }
      row = maxRowSpan;
      col = maxColSpan;
    }

    private static double GetWidthToIncrement(Table table) {
      double forcedWidth = table.Width.InPixels - table.BorderThickness.Left.InPixels - table.BorderThickness.Right.InPixels;
      return table.Columns.Aggregate(forcedWidth, (current, tablixColumn) => current - tablixColumn.Width.InPixels);
    }

    private static double GetHeightToIncrement(Table table) {
      double forcedHeight = table.Height.InPixels - table.BorderThickness.Top.InPixels - table.BorderThickness.Bottom.InPixels;
      return GetRows(table).Aggregate(forcedHeight, (current, tablixRow) => current - tablixRow.Height.InPixels);
    }

    private static Label CreateLabel(string value, int row, int column) {
      var label = new Label {
        CanGrow = true,
        Text = value
      };

      // A binding is added only for non-empty text, so empty labels stay unbound.
      if (!string.IsNullOrEmpty(value)) {
        label.Bindings.Add(new Binding {
          Mode = BindingMode.OnlyOnce,
          Source = value,
          Target = "Text"
        });
      }
      Cell.SetRow(label, row);
      Cell.SetColumn(label, column);
      return label;
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "table", Justification = "Hierarchical Data")]
    private static void RefreshTableCells(Table table) {
      // Adding and then removing a throwaway label leaves the cell set as it was. Its only effect
      // is whatever the Cells collection does on add and remove. Callers run it before and after
      // every structural edit, and MoveColumns treats it as clearing and then restoring merge
      // info, so keep those calls where they are.
      var aux = new Label();
      table.Cells.Add(aux);
      table.Cells.Remove(aux);
    }
    #endregion private methods

    /// <summary>
    /// Array of copy able cell properties of tables
    /// </summary>
    private static readonly string[] EnabledCellPropertiesToCopy = {
      Label.BackgroundProperty.Name,
      Label.BorderColorProperty.Name,
      Label.BorderThicknessProperty.Name,
      ReportItem.CanGrowProperty.Name,
      Label.FontFamilyProperty.Name,
      Label.FontSizeProperty.Name,
      Label.FontStyleProperty.Name,
      Label.FontWeightProperty.Name,
      Label.ForegroundProperty.Name,
      Label.HorizontalTextAlignmentProperty.Name,
      ReportItem.KeepTogetherProperty.Name,
      Label.PaddingProperty.Name,
      Label.TextDecorationProperty.Name,
      Label.VerticalTextAlignmentProperty.Name,
      Label.CalendarProperty.Name,
      Label.LanguageProperty.Name,
      Image.BackgroundProperty.Name,
      Image.BorderColorProperty.Name,
      Image.BorderThicknessProperty.Name,
      ReportItem.KeepTogetherProperty.Name,
      Image.PaddingProperty.Name,
      Image.SizingProperty.Name,
      HorizontalLine.LineColorProperty.Name,
      HorizontalLine.LineStyleProperty.Name,
      HorizontalLine.LineThicknessProperty.Name,
    };
  }
}
