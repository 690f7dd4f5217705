// The XamGrid's selection settings and selected-columns list, written from their use in XamGrid.cs's
// column selection: the pivot column anchors shift ranges, and the columns added by a shift range are
// remembered so the next shift click can replace them.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Grids
{
	public class SelectionSettings
	{
		public SelectionSettings()
		{
			this.ColumnSelection = SelectionType.None;
			this.SelectedCells = new Collection<Cell>();
			this.SelectedRows = new Collection<Row>();
			this.SelectedColumns = new SelectedColumnsCollection();
		}

		public SelectionType ColumnSelection { get; set; }

		public Collection<Cell> SelectedCells { get; private set; }

		public Collection<Row> SelectedRows { get; private set; }

		public SelectedColumnsCollection SelectedColumns { get; private set; }
	}

	public class SelectedColumnsCollection : Collection<Column>
	{
		private readonly List<Column> _shiftSelectedItems = new List<Column>();

		/// <summary>
		/// The column that was last selected without shift; shift ranges start from it.
		/// </summary>
		public Column PivotItem { get; private set; }

		/// <summary>
		/// The columns that the last shift selection added.
		/// </summary>
		public IList<Column> ShiftSelectedItems
		{
			get { return _shiftSelectedItems; }
		}

		/// <summary>
		/// Adds the column unless it is selected already. A column selected with shift is remembered
		/// as a shift item; one selected without shift becomes the pivot.
		/// </summary>
		protected internal void SelectItem(Column item, bool shiftKey)
		{
			if (!this.Contains(item))
			{
				this.Items.Add(item);
				if (shiftKey)
					_shiftSelectedItems.Add(item);
			}

			if (!shiftKey)
			{
				this.PivotItem = item;
				_shiftSelectedItems.Clear();
			}
		}

		protected internal void InternalAddRangeSilently(IEnumerable<Column> items)
		{
			foreach (Column item in items)
				this.Items.Add(item);
		}

		protected internal void InternalResetItemsSilently()
		{
			this.Items.Clear();
			_shiftSelectedItems.Clear();
			this.PivotItem = null;
		}

		protected internal void InternalRemoveItemSilently(int index)
		{
			Column item = this.Items[index];
			this.Items.RemoveAt(index);
			_shiftSelectedItems.Remove(item);
			if (this.PivotItem == item)
				this.PivotItem = null;
		}

		protected override void RemoveItem(int index)
		{
			this.InternalRemoveItemSilently(index);
		}

		protected override void ClearItems()
		{
			this.InternalResetItemsSilently();
		}
	}
}
