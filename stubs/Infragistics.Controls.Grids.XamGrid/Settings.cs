// Stands in for the XamGrid's group-by and column-chooser settings, the column chooser dialog, the rows
// panel and the render adorners: plain holders of what XamGrid.cs sets and reads; nothing is drawn.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Grids
{
	public class GroupBySettings
	{
		public GroupBySettings()
		{
			this.GroupByOperation = GroupByOperation.GroupByRows;
			this.GroupByColumns = new GroupByColumnsCollection();
		}

		public GroupByOperation GroupByOperation { get; set; }

		public GroupByColumnsCollection GroupByColumns { get; private set; }
	}

	/// <summary>
	/// The grouped columns, by column layout.
	/// </summary>
	public class GroupByColumnsCollection : Collection<Column>
	{
		public IList<Column> this[ColumnLayout layout]
		{
			get
			{
				var columns = new List<Column>();
				foreach (Column column in this)
					if (column.ColumnLayout == layout)
						columns.Add(column);
				return columns;
			}
		}
	}

	public class ColumnChooserSettings
	{
		/// <summary>
		/// Where the column chooser opens; null lets the dialog place itself.
		/// </summary>
		public Point? InitialLocation { get; set; }
	}

	/// <summary>
	/// The dialog that lists a column layout's (or a group column's) columns for showing and hiding.
	/// </summary>
	public class ColumnChooserDialog : Control
	{
		public ColumnLayout ColumnLayout { get; set; }

		public Column Column { get; set; }

		public Point? InitialLocation { get; set; }

		public bool IsOpen { get; set; }
	}

	/// <summary>
	/// The panel that shows the grid's rows.
	/// </summary>
	public class RowsPanel : Panel
	{
		public RowsPanel()
		{
			this.VisibleRows = new Collection<RowBase>();
		}

		/// <summary>
		/// The rows in the viewport, top to bottom.
		/// </summary>
		public Collection<RowBase> VisibleRows { get; private set; }

		public void RenderRow(RowBase row)
		{
		}

		public void ScrollCellIntoView(CellBase cell, CellAlignment alignment, EmptyDelegate callback)
		{
		}

		public void ResetRows()
		{
		}
	}

	/// <summary>
	/// Draws over the rows panel after its rows are arranged.
	/// </summary>
	public abstract class XamGridRenderAdorner
	{
		protected XamGridRenderAdorner(XamGrid grid)
		{
			this.Grid = grid;
		}

		public XamGrid Grid { get; private set; }
	}

	/// <summary>
	/// Draws the merged cells of the merge-cells group-by mode.
	/// </summary>
	public class MergedCellsRenderAdorner : XamGridRenderAdorner
	{
		public MergedCellsRenderAdorner(XamGrid grid)
			: base(grid)
		{
		}
	}
}
