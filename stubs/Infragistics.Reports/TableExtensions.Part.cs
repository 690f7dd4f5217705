// The overloads of TableExtensions (made partial) and the cell extension methods that the table
// code calls and no file holds: traversing rows without the onlyInRows flag, and reading a cell's
// row, column and spans (the Cell extension properties) as extension methods.
using System;
using System.Collections.Generic;

namespace Infragistics.Reports
{
	internal static partial class TableExtensions
	{
		public static void TraverseRows(this Table table, Action<TableElement> rowOperation)
		{
			TraverseRows(table, rowOperation, false);
		}

		public static void TraverseRows(TableScope scope, Action<TableElement> rowOperation)
		{
			TraverseRows(scope, rowOperation, false);
		}

		public static int GetRow(this ReportItem cell) { return Cell.GetRow(cell); }
		public static int GetColumn(this ReportItem cell) { return Cell.GetColumn(cell); }
		public static int GetRowSpan(this ReportItem cell) { return Cell.GetRowSpan(cell); }
		public static int GetColumnSpan(this ReportItem cell) { return Cell.GetColumnSpan(cell); }
	}
}
