// Stands in for the XamGrid's rows panel and its row and header controls. Plain: a header row of column
// captions over one row of cells per row of the grid, all rows made (no virtualization); a column is as
// wide as its set pixel width or else its widest cell. The panel scrolls itself in the grid's scroll
// viewer, keeps the header on top, and lists the rows in view. A click on a header selects its column.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// The panel that shows the grid's rows.
	/// </summary>
	public class RowsPanel : Panel, IScrollInfo
	{
		private const double LineSize = 16;

		private readonly CellsPanel _headerRow = new CellsPanel(null);
		private readonly Dictionary<RowBase, double> _rowTops = new Dictionary<RowBase, double>();
		private double[] _columnWidths = new double[0];
		private bool _rowsInvalid = true;
		private Size _extent;
		private Size _viewport;
		private Vector _offset;

		public RowsPanel()
		{
			this.VisibleRows = new Collection<RowBase>();
			this.Columns = new List<Column>();
			this.ClipToBounds = true;

			// The header is drawn over the rows scrolled under it.
			Panel.SetZIndex(_headerRow, 1);
			this.Children.Add(_headerRow);
		}

		internal XamGrid Grid { get; set; }

		/// <summary>
		/// The rows in the viewport, top to bottom.
		/// </summary>
		public Collection<RowBase> VisibleRows { get; private set; }

		/// <summary>
		/// The columns that show cells, left to right, as of the last measure.
		/// </summary>
		internal IList<Column> Columns { get; private set; }

		private double HeaderHeight
		{
			get { return _headerRow.DesiredSize.Height; }
		}

		private double RowsViewportHeight
		{
			get { return System.Math.Max(0, _viewport.Height - this.HeaderHeight); }
		}

		internal double GetColumnWidth(int index)
		{
			return index < _columnWidths.Length ? _columnWidths[index] : 0;
		}

		/// <summary>
		/// Makes the control of the row, unless it has one.
		/// </summary>
		public void RenderRow(RowBase row)
		{
			if (row.Control != null)
				return;

			row.Control = new CellsPanel(row);
			this.Children.Add(row.Control);
		}

		/// <summary>
		/// Scrolls so that the cell is in view, its row at the top or bottom where asked (no caller passes a callback).
		/// </summary>
		public void ScrollCellIntoView(CellBase cell, CellAlignment alignment, EmptyDelegate callback)
		{
			if (_rowsInvalid || !_rowTops.ContainsKey(cell.Row))
				this.UpdateLayout();

			double top;
			if (cell.Row.Control != null && _rowTops.TryGetValue(cell.Row, out top))
			{
				double bottom = top + cell.Row.Control.DesiredSize.Height;

				if (alignment == CellAlignment.Top || (alignment == CellAlignment.NotSet && top < _offset.Y))
					this.SetVerticalOffset(top);
				else if (alignment == CellAlignment.Bottom || (alignment == CellAlignment.NotSet && bottom > _offset.Y + this.RowsViewportHeight))
					this.SetVerticalOffset(bottom - this.RowsViewportHeight);

				int index = this.Columns.IndexOf(cell.Column);
				if (index >= 0)
				{
					double left = _columnWidths.Take(index).Sum();
					double right = left + _columnWidths[index];

					if (left < _offset.X)
						this.SetHorizontalOffset(left);
					else if (right > _offset.X + _viewport.Width)
						this.SetHorizontalOffset(right - _viewport.Width);
				}
			}
		}

		/// <summary>
		/// Shows the grid's rows and columns again: controls of rows the grid no longer has go, rows
		/// without one get one, and each row shows the columns anew when next measured.
		/// </summary>
		public void ResetRows()
		{
			_rowsInvalid = true;
			this.InvalidateMeasure();
		}

		/// <summary>
		/// Scrolls a page up or down, then runs the callback on the rows then in view.
		/// </summary>
		internal void ScrollPage(bool down, EmptyDelegate callback)
		{
			if (down)
				this.PageDown();
			else
				this.PageUp();

			this.UpdateLayout();

			if (this.VisibleRows.Count > 0)
				callback();
		}

		/// <summary>
		/// Shows the columns' selection in the header again.
		/// </summary>
		internal void InvalidateHeader()
		{
			foreach (HeaderCellControl header in _headerRow.Children.OfType<HeaderCellControl>())
				header.UpdateSelectionState();
		}

		private void UpdateRows()
		{
			var rows = new HashSet<RowBase>(this.Grid.InternalRows);

			foreach (CellsPanel rowControl in this.Children.OfType<CellsPanel>().Where(p => p.Row != null && !rows.Contains(p.Row)).ToList())
			{
				rowControl.Release();
				this.Children.Remove(rowControl);
			}

			foreach (RowBase row in this.Grid.InternalRows)
				this.RenderRow(row);

			foreach (CellsPanel rowControl in this.Children.OfType<CellsPanel>())
				rowControl.InvalidateMeasure();
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			if (this.Grid == null)
				return new Size();

			if (_rowsInvalid)
			{
				_rowsInvalid = false;
				this.UpdateRows();
			}

			this.Columns = this.Grid.Columns.ShownColumns;

			Size infinite = new Size(double.PositiveInfinity, double.PositiveInfinity);
			foreach (UIElement child in this.InternalChildren)
				child.Measure(infinite);

			List<CellsPanel> rowControls = this.Children.OfType<CellsPanel>().ToList();
			_columnWidths = new double[this.Columns.Count];
			for (int i = 0; i < this.Columns.Count; i++)
			{
				ColumnWidth? width = this.Columns[i].Width;
				_columnWidths[i] = width.HasValue && !width.Value.IsStar
					? width.Value.Value
					: rowControls.Max(r => r.GetDesiredWidth(this.Columns[i]));
			}

			_rowTops.Clear();
			double rowsHeight = 0;
			foreach (RowBase row in this.Grid.InternalRows)
			{
				if (row.Control == null)
					continue;

				_rowTops[row] = rowsHeight;
				rowsHeight += row.Control.DesiredSize.Height;
			}

			_extent = new Size(_columnWidths.Sum(), this.HeaderHeight + rowsHeight);
			this.SetViewport(new Size(
				double.IsInfinity(availableSize.Width) ? _extent.Width : availableSize.Width,
				double.IsInfinity(availableSize.Height) ? _extent.Height : availableSize.Height));

			return new Size(System.Math.Min(availableSize.Width, _extent.Width), System.Math.Min(availableSize.Height, _extent.Height));
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			if (this.Grid == null)
				return finalSize;

			this.SetViewport(finalSize);

			double width = System.Math.Max(_extent.Width, finalSize.Width);
			double headerHeight = this.HeaderHeight;

			_headerRow.Arrange(new Rect(-_offset.X, 0, width, headerHeight));

			this.VisibleRows.Clear();
			foreach (RowBase row in this.Grid.InternalRows)
			{
				double top;
				if (row.Control == null || !_rowTops.TryGetValue(row, out top))
					continue;

				double height = row.Control.DesiredSize.Height;
				row.Control.Arrange(new Rect(-_offset.X, headerHeight + top - _offset.Y, width, height));

				if (top + height > _offset.Y && top < _offset.Y + this.RowsViewportHeight)
					this.VisibleRows.Add(row);
			}

			// Other children (the column chooser dialog) take no room.
			foreach (UIElement child in this.InternalChildren)
			{
				if (!(child is CellsPanel))
					child.Arrange(new Rect(child.DesiredSize));
			}

			return finalSize;
		}

		private void SetViewport(Size viewport)
		{
			_viewport = viewport;
			_offset.X = System.Math.Max(0, System.Math.Min(_offset.X, _extent.Width - _viewport.Width));
			_offset.Y = System.Math.Max(0, System.Math.Min(_offset.Y, _extent.Height - _viewport.Height));

			if (this.ScrollOwner != null)
				this.ScrollOwner.InvalidateScrollInfo();
		}

		#region IScrollInfo

		public bool CanVerticallyScroll { get; set; }

		public bool CanHorizontallyScroll { get; set; }

		public double ExtentWidth
		{
			get { return _extent.Width; }
		}

		public double ExtentHeight
		{
			get { return _extent.Height; }
		}

		public double ViewportWidth
		{
			get { return _viewport.Width; }
		}

		public double ViewportHeight
		{
			get { return _viewport.Height; }
		}

		public double HorizontalOffset
		{
			get { return _offset.X; }
		}

		public double VerticalOffset
		{
			get { return _offset.Y; }
		}

		public ScrollViewer ScrollOwner { get; set; }

		public void LineUp()
		{
			this.SetVerticalOffset(_offset.Y - LineSize);
		}

		public void LineDown()
		{
			this.SetVerticalOffset(_offset.Y + LineSize);
		}

		public void LineLeft()
		{
			this.SetHorizontalOffset(_offset.X - LineSize);
		}

		public void LineRight()
		{
			this.SetHorizontalOffset(_offset.X + LineSize);
		}

		public void PageUp()
		{
			this.SetVerticalOffset(_offset.Y - this.RowsViewportHeight);
		}

		public void PageDown()
		{
			this.SetVerticalOffset(_offset.Y + this.RowsViewportHeight);
		}

		public void PageLeft()
		{
			this.SetHorizontalOffset(_offset.X - _viewport.Width);
		}

		public void PageRight()
		{
			this.SetHorizontalOffset(_offset.X + _viewport.Width);
		}

		public void MouseWheelUp()
		{
			this.SetVerticalOffset(_offset.Y - 3 * LineSize);
		}

		public void MouseWheelDown()
		{
			this.SetVerticalOffset(_offset.Y + 3 * LineSize);
		}

		public void MouseWheelLeft()
		{
			this.SetHorizontalOffset(_offset.X - 3 * LineSize);
		}

		public void MouseWheelRight()
		{
			this.SetHorizontalOffset(_offset.X + 3 * LineSize);
		}

		public void SetHorizontalOffset(double offset)
		{
			this.ScrollTo(new Vector(offset, _offset.Y));
		}

		public void SetVerticalOffset(double offset)
		{
			this.ScrollTo(new Vector(_offset.X, offset));
		}

		private void ScrollTo(Vector offset)
		{
			offset.X = System.Math.Max(0, System.Math.Min(offset.X, _extent.Width - _viewport.Width));
			offset.Y = System.Math.Max(0, System.Math.Min(offset.Y, _extent.Height - _viewport.Height));
			if (offset != _offset)
			{
				_offset = offset;
				this.InvalidateArrange();
				if (this.ScrollOwner != null)
					this.ScrollOwner.InvalidateScrollInfo();
			}
		}

		/// <summary>
		/// Scrolls the rows so that the part of the visual (an editor taking the focus, say) is in view.
		/// </summary>
		public Rect MakeVisible(Visual visual, Rect rectangle)
		{
			if (visual == null || !this.IsAncestorOf(visual))
				return rectangle;

			Rect bounds = visual.TransformToAncestor(this).TransformBounds(rectangle);
			double rowsTop = this.HeaderHeight;

			if (bounds.Top < rowsTop)
				this.SetVerticalOffset(_offset.Y - (rowsTop - bounds.Top));
			else if (bounds.Bottom > _viewport.Height)
				this.SetVerticalOffset(_offset.Y + (bounds.Bottom - _viewport.Height));

			if (bounds.Left < 0)
				this.SetHorizontalOffset(_offset.X + bounds.Left);
			else if (bounds.Right > _viewport.Width)
				this.SetHorizontalOffset(_offset.X + (bounds.Right - _viewport.Width));

			return rectangle;
		}

		#endregion // IScrollInfo
	}

	/// <summary>
	/// The control that shows a row and its cells (or, for no row, the header row of column captions).
	/// </summary>
	public class CellsPanel : Panel
	{
		private readonly Dictionary<Column, UIElement> _elements = new Dictionary<Column, UIElement>();

		internal CellsPanel(RowBase row)
		{
			this.Row = row;
		}

		/// <summary>
		/// The row shown; null for the header row.
		/// </summary>
		public RowBase Row { get; private set; }

		private RowsPanel Owner
		{
			get { return this.Parent as RowsPanel; }
		}

		/// <summary>
		/// Makes the control of the cell.
		/// </summary>
		protected internal virtual void RenderCell(CellBase cell)
		{
			if (cell.Control != null)
				return;

			cell.Control = new CellControl(cell);
			this.SetElement(cell.Column, cell.Control);
		}

		/// <summary>
		/// The width the cell (or caption) of the column asks for.
		/// </summary>
		internal double GetDesiredWidth(Column column)
		{
			UIElement element;
			return _elements.TryGetValue(column, out element) ? element.DesiredSize.Width : 0;
		}

		/// <summary>
		/// Lets go of the row and its cells, which then have no control.
		/// </summary>
		internal void Release()
		{
			foreach (Column column in _elements.Keys.ToList())
				this.RemoveElement(column);

			if (this.Row != null)
				this.Row.Control = null;
		}

		private void SetElement(Column column, UIElement element)
		{
			this.RemoveElement(column);
			_elements[column] = element;
			this.Children.Add(element);
		}

		private void RemoveElement(Column column)
		{
			UIElement element;
			if (!_elements.TryGetValue(column, out element))
				return;

			_elements.Remove(column);
			this.Children.Remove(element);

			CellControlBase cellControl = element as CellControlBase;
			if (cellControl != null && cellControl.Cell.Control == cellControl)
				cellControl.Cell.Control = null;
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			IList<Column> columns = this.Owner != null ? this.Owner.Columns : new List<Column>();

			foreach (Column column in _elements.Keys.Where(c => !columns.Contains(c)).ToList())
				this.RemoveElement(column);

			Row row = this.Row as Row;
			foreach (Column column in columns)
			{
				if (this.Row == null)
				{
					if (!_elements.ContainsKey(column))
						this.SetElement(column, new HeaderCellControl(column));
				}
				else if (row != null)
				{
					CellBase cell = row.Cells[column];
					UIElement element;
					if (cell.Control != null && (!_elements.TryGetValue(column, out element) || element != cell.Control))
						cell.Control = null;

					this.RenderCell(cell);
				}
			}

			Size infinite = new Size(double.PositiveInfinity, double.PositiveInfinity);
			double height = 0;
			double width = 0;
			foreach (UIElement element in this.InternalChildren)
			{
				element.Measure(infinite);
				height = System.Math.Max(height, element.DesiredSize.Height);
				width += element.DesiredSize.Width;
			}

			return new Size(width, height);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			RowsPanel owner = this.Owner;
			if (owner == null)
				return finalSize;

			double x = 0;
			for (int i = 0; i < owner.Columns.Count; i++)
			{
				double width = owner.GetColumnWidth(i);
				UIElement element;
				if (_elements.TryGetValue(owner.Columns[i], out element))
					element.Arrange(new Rect(x, 0, width, finalSize.Height));
				x += width;
			}

			return finalSize;
		}
	}

	/// <summary>
	/// The caption of a column in the header row; a click selects the column as the grid's selection settings allow.
	/// </summary>
	internal class HeaderCellControl : ContentControl
	{
		private static readonly Pen GridLinePen = new Pen(SystemColors.ControlDarkBrush, 1);

		internal HeaderCellControl(Column column)
		{
			this.Column = column;
			this.UpdateSelectionState();

			// A column inside a group column shows the group's caption above its own.
			string caption = column.HeaderText ?? column.Key;
			GroupColumn group = column.ColumnLayout != null ? column.ColumnLayout.Columns.OfType<GroupColumn>().FirstOrDefault(g => g.Columns.Contains(column)) : null;
			if (group != null)
				caption = (group.HeaderText ?? group.Key) + "\n" + caption;

			this.Content = new TextBlock { Text = caption, FontWeight = FontWeights.Bold, Margin = new Thickness(4, 2, 4, 2) };
		}

		internal Column Column { get; private set; }

		private XamGrid Grid
		{
			get { return this.Column.ColumnLayout != null ? this.Column.ColumnLayout.Grid : null; }
		}

		internal void UpdateSelectionState()
		{
			bool isSelected = this.Grid != null && this.Grid.SelectionSettings.SelectedColumns.Contains(this.Column);
			this.Background = isSelected ? SystemColors.HighlightBrush : SystemColors.ControlBrush;
			this.Foreground = isSelected ? SystemColors.HighlightTextBrush : SystemColors.ControlTextBrush;
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			if (this.Grid != null && this.Grid.SelectionSettings.ColumnSelection != SelectionType.None)
				this.Grid.SelectColumn(this.Column, InvokeAction.Click);
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			Rect bounds = new Rect(this.RenderSize);
			drawingContext.DrawRectangle(this.Background, null, bounds);
			drawingContext.DrawLine(GridLinePen, bounds.TopRight, bounds.BottomRight);
			drawingContext.DrawLine(GridLinePen, bounds.BottomLeft, bounds.BottomRight);
		}
	}
}
