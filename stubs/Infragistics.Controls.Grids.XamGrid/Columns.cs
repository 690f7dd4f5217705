// Stands in for the XamGrid's column object model (columns, column layouts, column collections):
// plain holders of what the grid code and the programs set and read. A column layout makes the grid's
// rows from its ItemsSource and, where the grid auto-generates columns, a text column per property of
// the items; a change to a column collection has the rows panel show the columns again.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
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
			this.Columns = new ColumnBaseCollection(this);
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
		/// Drops what the layout derived from the data, so it is read again: the grid's rows, one per
		/// item of its ItemsSource, and (when the grid auto-generates columns) a text column for each
		/// property of the items that no column shows yet.
		/// </summary>
		public void InvalidateData()
		{
			IEnumerable source = this.Grid.ItemsSource;

			if (this.Grid.AutoGenerateColumns)
				this.GenerateColumns(source);

			this.Grid.InternalRows.Clear();
			if (source != null)
			{
				foreach (object item in source)
					this.Grid.InternalRows.Add(new Row(item, this, this.Grid.RowsManager));
			}
		}

		/// <summary>
		/// Adds a text column for each property of the first item that no column shows yet.
		/// </summary>
		private void GenerateColumns(IEnumerable source)
		{
			object first = source != null ? source.Cast<object>().FirstOrDefault() : null;
			if (first == null)
				return;

			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(first))
			{
				if (this.Columns.AllColumns[property.Name] == null)
					this.Columns.Add(new TextColumn { Key = property.Name, HeaderText = property.DisplayName });
			}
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
		private readonly ColumnBase _owner;

		/// <summary>
		/// The columns of a column layout, or of a group column within one.
		/// </summary>
		internal ColumnBaseCollection(ColumnBase owner)
		{
			_owner = owner;
			if (owner is ColumnLayout)
				this.FillerColumn = new Primitives.FillerColumn();
		}

		public Primitives.FillerColumn FillerColumn { get; private set; }

		/// <summary>
		/// The columns with the child columns of the group columns among them, at any depth.
		/// </summary>
		public ReadOnlyKeyedColumnBaseCollection<ColumnBase> AllColumns
		{
			get
			{
				var all = new List<ColumnBase>();
				foreach (ColumnBase column in this)
				{
					all.Add(column);
					GroupColumn group = column as GroupColumn;
					if (group != null)
						all.AddRange(group.Columns.AllColumns);
				}
				return new ReadOnlyKeyedColumnBaseCollection<ColumnBase>(all);
			}
		}

		/// <summary>
		/// The visible columns that show cells, in order: a group column stands for its visible child columns.
		/// </summary>
		internal IList<Column> ShownColumns
		{
			get
			{
				var shown = new List<Column>();
				foreach (Column column in this.VisibleColumns)
				{
					GroupColumn group = column as GroupColumn;
					if (group != null)
						shown.AddRange(group.Columns.ShownColumns);
					else
						shown.Add(column);
				}
				return shown;
			}
		}

		/// <summary>
		/// The column layout the columns belong to; null for a group column outside a layout.
		/// </summary>
		private ColumnLayout Layout
		{
			get { return _owner as ColumnLayout ?? (_owner != null ? _owner.ColumnLayout : null); }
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
			if (this.Layout != null)
				SetLayout(item, this.Layout);
			base.InsertItem(index, item);
			this.OnColumnsChanged();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			this.OnColumnsChanged();
		}

		/// <summary>
		/// Gives the column, and a group column's child columns, the layout they joined.
		/// </summary>
		private static void SetLayout(ColumnBase column, ColumnLayout layout)
		{
			column.ColumnLayout = layout;
			GroupColumn group = column as GroupColumn;
			if (group != null)
			{
				foreach (ColumnBase child in group.Columns)
					SetLayout(child, layout);
			}
		}

		private void OnColumnsChanged()
		{
			ColumnLayout layout = this.Layout;
			if (layout != null && layout.Grid != null)
				layout.Grid.ResetPanelRows();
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
