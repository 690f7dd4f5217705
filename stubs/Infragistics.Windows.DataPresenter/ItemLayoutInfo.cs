// Written from its callers (LayoutInfo, Field, FieldLayout): the grid cell a field occupies in a field layout
// (column, row, spans), whether it is collapsed, its fixed location and when it was last positioned explicitly.
using System.Threading;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The position and span of one field in the layout grid.
	/// </summary>
	internal class ItemLayoutInfo
	{
		private static long _lastTimeStamp;

		internal FixedFieldLocation _fixedLocation;
		internal long _explicitSetPositionTimeStamp;

		internal ItemLayoutInfo(int column, int row)
			: this(column, row, 1, 1)
		{
		}

		internal ItemLayoutInfo(int column, int row, int columnSpan, int rowSpan)
		{
			this.Column = column;
			this.Row = row;
			this.ColumnSpan = columnSpan;
			this.RowSpan = rowSpan;
		}

		public int Column { get; set; }
		public int Row { get; set; }
		public int ColumnSpan { get; set; }
		public int RowSpan { get; set; }
		public bool IsCollapsed { get; set; }

		/// <summary>
		/// The column just right of the item.
		/// </summary>
		public int ColumnRight { get { return this.Column + this.ColumnSpan; } }

		/// <summary>
		/// The row just below the item.
		/// </summary>
		public int RowBottom { get { return this.Row + this.RowSpan; } }

		public Visibility Visibility { get { return this.IsCollapsed ? Visibility.Collapsed : Visibility.Visible; } }

		internal static ItemLayoutInfo Create(Field field, FieldPosition position)
		{
			ItemLayoutInfo info = new ItemLayoutInfo(position.Column, position.Row, position.ColumnSpan, position.RowSpan);
			info._fixedLocation = field.FixedLocation;
			info.UpdateExplicitSetPositionTimeStamp();
			return info;
		}

		internal void SetPosition(FieldPosition position)
		{
			this.Column = position.Column;
			this.Row = position.Row;
			this.ColumnSpan = position.ColumnSpan;
			this.RowSpan = position.RowSpan;
			this.UpdateExplicitSetPositionTimeStamp();
		}

		/// <summary>
		/// Marks the item as the most recently positioned one.
		/// </summary>
		internal void UpdateExplicitSetPositionTimeStamp()
		{
			_explicitSetPositionTimeStamp = Interlocked.Increment(ref _lastTimeStamp);
		}

		internal bool Contains(int column, int row)
		{
			return column >= this.Column && column < this.ColumnRight
				&& row >= this.Row && row < this.RowBottom;
		}

		internal bool HasSamePosition(Field.FieldGridPosition position)
		{
			return position != null
				&& position.Column == this.Column && position.Row == this.Row
				&& position.ColumnSpan == this.ColumnSpan && position.RowSpan == this.RowSpan;
		}

		internal static bool HasSamePosition(ItemLayoutInfo x, ItemLayoutInfo y)
		{
			if (x == null || y == null)
				return x == y;

			return x.Column == y.Column && x.Row == y.Row && x.ColumnSpan == y.ColumnSpan && x.RowSpan == y.RowSpan;
		}

		internal static bool AreEqual(ItemLayoutInfo x, ItemLayoutInfo y)
		{
			return HasSamePosition(x, y)
				&& (x == null || (x.IsCollapsed == y.IsCollapsed && x._fixedLocation == y._fixedLocation));
		}

		internal ItemLayoutInfo Clone()
		{
			return (ItemLayoutInfo)this.MemberwiseClone();
		}

		public override string ToString()
		{
			return string.Format("{0},{1},{2},{3}", this.Column, this.Row, this.ColumnSpan, this.RowSpan);
		}
	}
}
