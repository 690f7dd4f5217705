// Stands in for the XamGrid's row and cell object model (rows, cells, their controls, the rows manager
// and its data manager): plain holders of what the edit-mode code reads, no rendering or data binding.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Grids
{
	public abstract class RowBase
	{
		protected RowBase(object data, ColumnLayout layout, RowsManager manager)
		{
			this.Data = data;
			this.ColumnLayout = layout;
			this.Manager = manager;
		}

		public object Data { get; private set; }

		public ColumnLayout ColumnLayout { get; private set; }

		public RowsManager Manager { get; private set; }

		public abstract RowType RowType { get; }

		/// <summary>
		/// The control showing the row; null until the panel renders it.
		/// </summary>
		public CellsPanel Control { get; internal set; }

		public ColumnBaseCollection Columns
		{
			get { return this.ColumnLayout.Columns; }
		}
	}

	public class Row : RowBase
	{
		public Row(object data, ColumnLayout layout, RowsManager manager)
			: base(data, layout, manager)
		{
			this.Cells = new CellBaseCollection(this);
		}

		public override RowType RowType
		{
			get { return RowType.DataRow; }
		}

		public CellBaseCollection Cells { get; private set; }

		/// <summary>
		/// The cells of the visible columns, in column order.
		/// </summary>
		public Collection<CellBase> VisibleCells
		{
			get { return new Collection<CellBase>(this.ColumnLayout.Columns.VisibleColumns.Select(c => this.Cells[c]).ToList()); }
		}

		protected internal virtual CellBase CreateCell(Column column)
		{
			return new Cell(this, column);
		}
	}

	public class AddNewRow : Row
	{
		public AddNewRow(object data, ColumnLayout layout, RowsManager manager)
			: base(data, layout, manager)
		{
		}

		public override RowType RowType
		{
			get { return RowType.AddNewRow; }
		}

		/// <summary>
		/// Whether a value was typed into the row since it was last reset.
		/// </summary>
		public bool IsRowDirty { get; internal set; }
	}

	/// <summary>
	/// The cells of a row, one per column, created when first asked for.
	/// </summary>
	public class CellBaseCollection : IEnumerable<CellBase>
	{
		private readonly Row _row;
		private readonly Dictionary<Column, CellBase> _cells = new Dictionary<Column, CellBase>();

		internal CellBaseCollection(Row row)
		{
			_row = row;
		}

		public int Count
		{
			get { return _row.ColumnLayout.Columns.Count; }
		}

		public CellBase this[Column column]
		{
			get
			{
				CellBase cell;
				if (!_cells.TryGetValue(column, out cell))
				{
					cell = _row.CreateCell(column);
					_cells[column] = cell;
				}
				return cell;
			}
		}

		public IEnumerator<CellBase> GetEnumerator()
		{
			return _row.ColumnLayout.Columns.OfType<Column>().Select(c => this[c]).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public abstract class CellBase
	{
		protected CellBase(RowBase row, Column column)
		{
			this.Row = row;
			this.Column = column;
		}

		public RowBase Row { get; private set; }

		public Column Column { get; private set; }

		/// <summary>
		/// The control showing the cell; null until the row control renders it.
		/// </summary>
		public CellControlBase Control { get; internal set; }
	}

	public class Cell : CellBase
	{
		public Cell(RowBase row, Column column)
			: base(row, column)
		{
		}

		public virtual bool IsEditable
		{
			get { return false; }
		}

		public bool IsEditing { get; private set; }

		/// <summary>
		/// The value of the cell's column in the row's data.
		/// </summary>
		public virtual object Value
		{
			get { return null; }
		}

		protected internal virtual void EnterEditMode(bool cellIsEditCell)
		{
			this.IsEditing = true;
		}

		/// <summary>
		/// Leaves edit mode with the given value; false when the cell must stay in edit mode.
		/// </summary>
		protected internal virtual bool ExitEditMode(object newValue, bool editingCanceled, bool evaluateBindings)
		{
			this.IsEditing = false;
			return true;
		}

		/// <summary>
		/// Writes the value back to the data; false when that failed.
		/// </summary>
		protected internal virtual bool ResetDataValue(object value, bool raiseEvents)
		{
			return true;
		}

		protected internal virtual object ResolveValueFromCell()
		{
			return this.Value;
		}
	}

	/// <summary>
	/// The control that shows a cell.
	/// </summary>
	public class CellControlBase : ContentControl
	{
		public ColumnContentProviderBase ContentProvider { get; protected internal set; }
	}

	public class CellControl : CellControlBase
	{
		/// <summary>
		/// Pushes the editor bindings to the data; false when validation failed.
		/// </summary>
		protected internal virtual bool EvaluateEditingBindings()
		{
			return true;
		}
	}

	/// <summary>
	/// Creates a column's display and editor content and reads values back from the editor.
	/// </summary>
	public abstract class ColumnContentProviderBase
	{
		public virtual bool CanResolveValueFromEditor
		{
			get { return false; }
		}

		public virtual object ResolveValueFromEditor(Cell cell)
		{
			return null;
		}
	}

	/// <summary>
	/// The control that shows a row and its cells.
	/// </summary>
	public class CellsPanel : Panel
	{
		protected internal virtual void RenderCell(CellBase cell)
		{
		}
	}

	/// <summary>
	/// Makes the rows of one column layout from the data.
	/// </summary>
	public class RowsManager
	{
		public RowsManager(ColumnLayout layout)
		{
			this.ColumnLayout = layout;
			this.DataManager = new DataManagerBase();
		}

		public ColumnLayout ColumnLayout { get; private set; }

		public DataManagerBase DataManager { get; private set; }

		public object CreateItem(object data)
		{
			return data;
		}

		public void AddItem(object item)
		{
		}

		public void ResetAddNewRows(bool recreate)
		{
		}
	}

	/// <summary>
	/// Edits the items of the data source. Returns false where the source does not support an edit,
	/// so the grid falls back to IEditableObject.
	/// </summary>
	public class DataManagerBase
	{
		public bool SupportsEditing
		{
			get { return true; }
		}

		public bool EditItem(object item)
		{
			return false;
		}

		public bool CommitEdit()
		{
			return false;
		}

		public bool CancelEdit()
		{
			return false;
		}
	}
	/// <summary>
	/// A filter condition (equals, starts with, ...).
	/// </summary>
	public class FilterOperand
	{
		public virtual bool RequiresFilteringInput
		{
			get { return true; }
		}
	}
}

namespace Infragistics.Controls.Grids.Primitives
{
	/// <summary>
	/// The row where filter conditions are typed.
	/// </summary>
	public class FilterRow : Row
	{
		public FilterRow(ColumnLayout layout, RowsManager manager)
			: base(null, layout, manager)
		{
		}

		public override RowType RowType
		{
			get { return RowType.FilterRow; }
		}

		protected internal override CellBase CreateCell(Column column)
		{
			return new FilterRowCell(this, column);
		}

		public void RemoveFilters(FilterRowCell cell)
		{
		}

		public void BuildFilters(FilterRowCell cell, object value, bool raiseEvents)
		{
		}
	}

	public class FilterRowCell : Cell
	{
		public FilterRowCell(RowBase row, Column column)
			: base(row, column)
		{
			this.FilteringOperandResolved = new FilterOperand();
		}

		public FilterOperand FilteringOperandResolved { get; set; }

		public object FilterCellValueResolved { get; set; }
	}
}
