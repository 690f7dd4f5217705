// The spreadsheet core's cell and cell-range values (a cell by row and column index; a rectangular
// range), written for real from their use by the public SpreadsheetCell and SpreadsheetCellRange.
using System;
using System.Text;
using Infragistics.Documents.Excel;

namespace Infragistics.Controls.Grids.Core
{
	internal struct SpreadsheetCell : IEquatable<SpreadsheetCell>
	{
		public SpreadsheetCell(int row, int column)
		{
			this.Row = row;
			this.Column = column;
		}

		public int Row { get; private set; }

		public int Column { get; private set; }

		public static bool operator ==(SpreadsheetCell c1, SpreadsheetCell c2)
		{
			return c1.Equals(c2);
		}

		public static bool operator !=(SpreadsheetCell c1, SpreadsheetCell c2)
		{
			return !c1.Equals(c2);
		}

		public bool Equals(SpreadsheetCell other)
		{
			return this.Row == other.Row && this.Column == other.Column;
		}

		public override bool Equals(object obj)
		{
			return obj is SpreadsheetCell && this.Equals((SpreadsheetCell)obj);
		}

		public override int GetHashCode()
		{
			return (this.Row << 14) ^ this.Column;
		}

		/// <summary>
		/// The A1 reference, for example "C2" for row 1, column 2.
		/// </summary>
		public override string ToString()
		{
			return SpreadsheetCellRange.GetColumnName(this.Column) + (this.Row + 1).ToString();
		}
	}

	internal struct SpreadsheetCellRange : IEquatable<SpreadsheetCellRange>
	{
		/// <summary>
		/// The range that holds no cell.
		/// </summary>
		public static readonly SpreadsheetCellRange Empty = new SpreadsheetCellRange(-1, -1, -1, -1);

		public SpreadsheetCellRange(int firstRow, int firstColumn)
			: this(firstRow, firstColumn, firstRow, firstColumn)
		{
		}

		public SpreadsheetCellRange(int firstRow, int firstColumn, int lastRow, int lastColumn)
		{
			this.FirstRow = firstRow;
			this.FirstColumn = firstColumn;
			this.LastRow = lastRow;
			this.LastColumn = lastColumn;
		}

		public int FirstRow { get; private set; }
		public int FirstColumn { get; private set; }
		public int LastRow { get; private set; }
		public int LastColumn { get; private set; }

		/// <summary>
		/// The first cell of the range.
		/// </summary>
		public SpreadsheetCell UpperLeft
		{
			get { return new SpreadsheetCell(this.FirstRow, this.FirstColumn); }
		}

		public bool IsEmpty
		{
			get { return this.FirstRow < 0 || this.FirstColumn < 0; }
		}

		public bool IsSingleCell
		{
			get { return !this.IsEmpty && this.FirstRow == this.LastRow && this.FirstColumn == this.LastColumn; }
		}

		public static bool operator ==(SpreadsheetCellRange r1, SpreadsheetCellRange r2)
		{
			return r1.Equals(r2);
		}

		public static bool operator !=(SpreadsheetCellRange r1, SpreadsheetCellRange r2)
		{
			return !r1.Equals(r2);
		}

		public bool Contains(int row, int column)
		{
			return !this.IsEmpty && row >= this.FirstRow && row <= this.LastRow && column >= this.FirstColumn && column <= this.LastColumn;
		}

		public bool Contains(SpreadsheetCell cell)
		{
			return this.Contains(cell.Row, cell.Column);
		}

		public bool Contains(SpreadsheetCellRange range)
		{
			return !range.IsEmpty && this.Contains(range.FirstRow, range.FirstColumn) && this.Contains(range.LastRow, range.LastColumn);
		}

		public bool IntersectsWith(SpreadsheetCellRange range)
		{
			return !this.IsEmpty && !range.IsEmpty &&
				range.FirstRow <= this.LastRow && range.LastRow >= this.FirstRow &&
				range.FirstColumn <= this.LastColumn && range.LastColumn >= this.FirstColumn;
		}

		/// <summary>
		/// The cells in both ranges; Empty when they do not overlap.
		/// </summary>
		public SpreadsheetCellRange Intersect(SpreadsheetCellRange range)
		{
			if (!this.IntersectsWith(range))
				return Empty;

			return new SpreadsheetCellRange(
				Math.Max(this.FirstRow, range.FirstRow), Math.Max(this.FirstColumn, range.FirstColumn),
				Math.Min(this.LastRow, range.LastRow), Math.Min(this.LastColumn, range.LastColumn));
		}

		/// <summary>
		/// The smallest range holding both ranges.
		/// </summary>
		public SpreadsheetCellRange Union(SpreadsheetCellRange range)
		{
			if (this.IsEmpty)
				return range;
			if (range.IsEmpty)
				return this;

			return new SpreadsheetCellRange(
				Math.Min(this.FirstRow, range.FirstRow), Math.Min(this.FirstColumn, range.FirstColumn),
				Math.Max(this.LastRow, range.LastRow), Math.Max(this.LastColumn, range.LastColumn));
		}

		public bool Equals(SpreadsheetCellRange other)
		{
			return this.FirstRow == other.FirstRow && this.FirstColumn == other.FirstColumn &&
				this.LastRow == other.LastRow && this.LastColumn == other.LastColumn;
		}

		public override bool Equals(object obj)
		{
			return obj is SpreadsheetCellRange && this.Equals((SpreadsheetCellRange)obj);
		}

		public override int GetHashCode()
		{
			return (this.FirstRow << 20) ^ (this.FirstColumn << 10) ^ (this.LastRow << 5) ^ this.LastColumn;
		}

		public override string ToString()
		{
			return this.ToString(CellReferenceMode.A1);
		}

		/// <summary>
		/// The reference of the range, for example "A1:B3" (A1) or "R1C1:R3C2" (R1C1); a single cell
		/// gives one reference.
		/// </summary>
		public string ToString(CellReferenceMode mode)
		{
			if (this.IsEmpty)
				return string.Empty;

			string first = GetReference(this.FirstRow, this.FirstColumn, mode);
			if (this.IsSingleCell)
				return first;

			return first + ":" + GetReference(this.LastRow, this.LastColumn, mode);
		}

		private static string GetReference(int row, int column, CellReferenceMode mode)
		{
			if (mode == CellReferenceMode.R1C1)
				return "R" + (row + 1) + "C" + (column + 1);

			return GetColumnName(column) + (row + 1);
		}

		/// <summary>
		/// The letters of a column: 0 is "A", 25 is "Z", 26 is "AA".
		/// </summary>
		internal static string GetColumnName(int column)
		{
			var sb = new StringBuilder();
			for (int c = column + 1; c > 0; c = (c - 1) / 26)
				sb.Insert(0, (char)('A' + (c - 1) % 26));
			return sb.ToString();
		}
	}
}
