// Stands in for the XamGrid's row and cell object model (rows, cells, their controls, the column
// content providers, the rows manager and its data manager). Plain: a cell reads and writes the property
// of its row's item named by its column's key; its control shows the value as text, or a text box while
// the cell is in edit mode; a click makes the cell active and a double click puts it in edit mode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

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
		/// The cells of the visible columns, in column order (a group column's visible child columns in its place).
		/// </summary>
		public Collection<CellBase> VisibleCells
		{
			get { return new Collection<CellBase>(this.ColumnLayout.Columns.ShownColumns.Select(c => this.Cells[c]).ToList()); }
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

		/// <summary>
		/// True for a cell of a data row whose item has a writable property of the column's key.
		/// </summary>
		public virtual bool IsEditable
		{
			get
			{
				PropertyDescriptor property = this.Property;
				return this.Row.RowType == RowType.DataRow && property != null && !property.IsReadOnly;
			}
		}

		public bool IsEditing { get; private set; }

		/// <summary>
		/// The value of the cell's column in the row's data.
		/// </summary>
		public virtual object Value
		{
			get
			{
				PropertyDescriptor property = this.Property;
				return property != null ? property.GetValue(this.Row.Data) : null;
			}
		}

		/// <summary>
		/// The property of the row's item that the column's key names; null when there is none.
		/// </summary>
		private PropertyDescriptor Property
		{
			get
			{
				if (this.Row.Data == null || this.Column.Key == null)
					return null;
				return TypeDescriptor.GetProperties(this.Row.Data)[this.Column.Key];
			}
		}

		/// <summary>
		/// Shows the editor in the cell's control; the edit cell also becomes the grid's current edit cell and takes the focus.
		/// </summary>
		protected internal virtual void EnterEditMode(bool cellIsEditCell)
		{
			this.IsEditing = true;

			if (cellIsEditCell)
				this.Row.ColumnLayout.Grid.CurrentEditCell = this;

			if (this.Control != null)
				this.Control.ShowContent(true, cellIsEditCell);
		}

		/// <summary>
		/// Leaves edit mode with the given value; false when the cell must stay in edit mode.
		/// </summary>
		protected internal virtual bool ExitEditMode(object newValue, bool editingCanceled, bool evaluateBindings)
		{
			// The value is written here unless the grid already pushed the editor's value or the edit was canceled.
			if (evaluateBindings && !editingCanceled && !this.SetDataValue(newValue))
				return false;

			this.IsEditing = false;

			if (this.Control != null)
				this.Control.ShowContent(false, false);

			return true;
		}

		/// <summary>
		/// Writes the value back to the data; false when that failed.
		/// </summary>
		protected internal virtual bool ResetDataValue(object value, bool raiseEvents)
		{
			return this.SetDataValue(value);
		}

		protected internal virtual object ResolveValueFromCell()
		{
			return this.Value;
		}

		/// <summary>
		/// Writes the value to the item's property, converting text to the property's type; false when
		/// there is no writable property or the value does not convert.
		/// </summary>
		internal bool SetDataValue(object value)
		{
			PropertyDescriptor property = this.Property;
			if (property == null || property.IsReadOnly)
				return false;

			string text = value as string;

			try
			{
				if (text != null && property.PropertyType != typeof(string))
					value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromString(null, CultureInfo.CurrentCulture, text);

				property.SetValue(this.Row.Data, value);
				return true;
			}
			catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is ArgumentException || ex.InnerException is FormatException)
			{
				return false;
			}
		}
	}

	/// <summary>
	/// The control that shows a cell.
	/// </summary>
	public class CellControlBase : ContentControl
	{
		private static readonly Pen GridLinePen = new Pen(Brushes.LightGray, 1);

		internal CellControlBase(CellBase cell)
		{
			this.Cell = cell;
			this.ContentProvider = new TextColumnContentProvider();
			this.Content = this.ContentProvider.ResolveDisplayElement((Cell)cell);
		}

		public CellBase Cell { get; private set; }

		public ColumnContentProviderBase ContentProvider { get; protected internal set; }

		/// <summary>
		/// Shows the cell's editor, focused if asked, or its value again.
		/// </summary>
		internal void ShowContent(bool editing, bool focus)
		{
			Cell cell = (Cell)this.Cell;

			if (editing)
			{
				FrameworkElement editor = this.ContentProvider.ResolveEditor(cell);
				if (focus)
					editor.Loaded += (s, e) => editor.Focus();
				this.Content = editor;
			}
			else
			{
				bool hadFocus = this.IsKeyboardFocusWithin;
				this.Content = this.ContentProvider.ResolveDisplayElement(cell);

				// The grid takes back the focus of a closed editor, so its keys keep working.
				if (hadFocus)
					cell.Row.ColumnLayout.Grid.Focus();
			}
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			XamGrid grid = this.Cell.Row.ColumnLayout.Grid;
			grid.SetActiveCell(this.Cell, CellAlignment.NotSet, InvokeAction.Click);
			grid.Focus();
		}

		protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
		{
			base.OnMouseDoubleClick(e);

			this.Cell.Row.ColumnLayout.Grid.EnterEditMode(this.Cell);
		}

		/// <summary>
		/// Draws the cell's gridlines, and a frame around the grid's active cell.
		/// </summary>
		protected override void OnRender(DrawingContext drawingContext)
		{
			Rect bounds = new Rect(this.RenderSize);
			drawingContext.DrawRectangle(this.Background ?? Brushes.Transparent, null, bounds);
			drawingContext.DrawLine(GridLinePen, bounds.TopRight, bounds.BottomRight);
			drawingContext.DrawLine(GridLinePen, bounds.BottomLeft, bounds.BottomRight);

			if (this.Cell.Row.ColumnLayout.Grid.ActiveCell == this.Cell && bounds.Width > 2 && bounds.Height > 2)
				drawingContext.DrawRectangle(null, new Pen(SystemColors.HighlightBrush, 2), new Rect(1, 1, bounds.Width - 2, bounds.Height - 2));
		}
	}

	public class CellControl : CellControlBase
	{
		internal CellControl(CellBase cell)
			: base(cell)
		{
		}

		/// <summary>
		/// Pushes the editor's value to the data; false when it does not convert to the property's type.
		/// </summary>
		protected internal virtual bool EvaluateEditingBindings()
		{
			Cell cell = (Cell)this.Cell;
			return !cell.IsEditing || cell.SetDataValue(this.ContentProvider.ResolveValueFromEditor(cell));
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

		/// <summary>
		/// The element that shows the cell's value.
		/// </summary>
		public abstract FrameworkElement ResolveDisplayElement(Cell cell);

		/// <summary>
		/// The element the cell's value is edited in.
		/// </summary>
		public abstract FrameworkElement ResolveEditor(Cell cell);
	}

	/// <summary>
	/// Shows a cell's value as text and edits it in a text box.
	/// </summary>
	public class TextColumnContentProvider : ColumnContentProviderBase
	{
		private TextBox _editor;

		public override bool CanResolveValueFromEditor
		{
			get { return true; }
		}

		public override object ResolveValueFromEditor(Cell cell)
		{
			return _editor != null ? _editor.Text : null;
		}

		public override FrameworkElement ResolveDisplayElement(Cell cell)
		{
			_editor = null;
			return new TextBlock { Text = Convert.ToString(cell.Value, CultureInfo.CurrentCulture), Margin = new Thickness(4, 2, 4, 2), VerticalAlignment = VerticalAlignment.Center };
		}

		public override FrameworkElement ResolveEditor(Cell cell)
		{
			_editor = new TextBox { Text = Convert.ToString(cell.Value, CultureInfo.CurrentCulture) };
			return _editor;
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
