// Stands in for the XamGrid's column object model (columns, column layouts, column collections):
// plain holders of what the grid code and the programs set and read; no layout or rendering.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Infragistics.Controls.Grids
{
	public abstract class ColumnBase
	{
		public string Key { get; set; }

		public string HeaderText { get; set; }

		public Visibility Visibility { get; set; }

		public ColumnLayout ColumnLayout { get; internal set; }
	}

	public class Column : ColumnBase
	{
		private readonly ReadOnlyKeyedColumnBaseCollection<Column> _allColumns = new ReadOnlyKeyedColumnBaseCollection<Column>(new List<Column>());

		public ColumnWidth? Width { get; set; }

		public bool IsGroupBy { get; set; }

		/// <summary>
		/// Whether the column can be the active one and be selected.
		/// </summary>
		public virtual bool SupportsActivationAndSelection
		{
			get { return true; }
		}

		/// <summary>
		/// The child columns; empty for a column that holds none.
		/// </summary>
		public virtual ReadOnlyKeyedColumnBaseCollection<Column> AllColumns
		{
			get { return _allColumns; }
		}

		/// <summary>
		/// The child columns the column chooser lists, or null when the column holds none.
		/// </summary>
		protected internal virtual ReadOnlyKeyedColumnBaseCollection<Column> ResolveChildColumns()
		{
			return null;
		}
	}

	public class TextColumn : Column
	{
	}

	/// <summary>
	/// A column that groups other columns under one header.
	/// </summary>
	public class GroupColumn : Column
	{
		public GroupColumn()
		{
			this.Columns = new ColumnBaseCollection();
		}

		public ColumnBaseCollection Columns { get; private set; }

		public override ReadOnlyKeyedColumnBaseCollection<Column> AllColumns
		{
			get { return new ReadOnlyKeyedColumnBaseCollection<Column>(this.Columns.OfType<Column>().ToList()); }
		}

		protected internal override ReadOnlyKeyedColumnBaseCollection<Column> ResolveChildColumns()
		{
			return this.AllColumns;
		}
	}

	/// <summary>
	/// The columns of one band of rows.
	/// </summary>
	public class ColumnLayout : ColumnBase
	{
		public ColumnLayout(XamGrid grid)
		{
			this.Grid = grid;
			this.Columns = new ColumnBaseCollection(this);
		}

		public XamGrid Grid { get; private set; }

		public ColumnBaseCollection Columns { get; private set; }

		/// <summary>
		/// Drops what the layout derived from the data, so it is read again.
		/// </summary>
		public void InvalidateData()
		{
		}
	}

	/// <summary>
	/// Width of a column: a size in pixels, or a share of the free space when IsStar is set.
	/// </summary>
	public struct ColumnWidth
	{
		public ColumnWidth(double value, bool isStar)
		{
			this.Value = value;
			this.IsStar = isStar;
		}

		public double Value { get; private set; }

		public bool IsStar { get; private set; }
	}

	/// <summary>
	/// The columns of a column layout or group column, in order.
	/// </summary>
	public class ColumnBaseCollection : Collection<ColumnBase>
	{
		private readonly ColumnLayout _layout;

		public ColumnBaseCollection()
		{
		}

		internal ColumnBaseCollection(ColumnLayout layout)
		{
			_layout = layout;
			this.FillerColumn = new Primitives.FillerColumn();
		}

		public Primitives.FillerColumn FillerColumn { get; private set; }

		public ReadOnlyKeyedColumnBaseCollection<ColumnBase> AllColumns
		{
			get { return new ReadOnlyKeyedColumnBaseCollection<ColumnBase>(this.ToList()); }
		}

		public FixedColumnsCollection FixedColumnsLeft
		{
			get { return new FixedColumnsCollection(); }
		}

		public FixedColumnsCollection FixedColumnsRight
		{
			get { return new FixedColumnsCollection(); }
		}

		public IEnumerable<Column> VisibleColumns
		{
			get { return this.OfType<Column>().Where(c => c.Visibility == Visibility.Visible); }
		}

		protected override void InsertItem(int index, ColumnBase item)
		{
			if (_layout != null)
				item.ColumnLayout = _layout;
			base.InsertItem(index, item);
		}
	}

	/// <summary>
	/// The columns pinned to the left or right edge.
	/// </summary>
	public class FixedColumnsCollection : Collection<Column>
	{
	}

	/// <summary>
	/// A read-only list of columns that can also be looked up by key.
	/// </summary>
	public class ReadOnlyKeyedColumnBaseCollection<T> : ReadOnlyCollection<T> where T : ColumnBase
	{
		public ReadOnlyKeyedColumnBaseCollection(IList<T> list)
			: base(list)
		{
		}

		public T this[string key]
		{
			get { return this.FirstOrDefault(c => c.Key == key); }
		}
	}
}

namespace Infragistics.Controls.Grids.Primitives
{
	/// <summary>
	/// The column that fills the space right of the last column.
	/// </summary>
	public class FillerColumn : Column
	{
		public override bool SupportsActivationAndSelection
		{
			get { return false; }
		}
	}
}
