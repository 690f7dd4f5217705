// Stands in for the XamGrid's group-by and column-chooser settings, the column chooser dialog and the
// render adorners: plain holders of what XamGrid.cs sets and reads. The column chooser, while open, shows
// a check box per column of its layout (or group column) in a popup; checking one shows or hides the column.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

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
		private readonly Popup _popup = new Popup { StaysOpen = false };
		private bool _isOpen;

		public ColumnChooserDialog()
		{
			_popup.Closed += (s, e) => _isOpen = false;
		}

		public ColumnLayout ColumnLayout { get; set; }

		public Column Column { get; set; }

		public Point? InitialLocation { get; set; }

		/// <summary>
		/// Opening lists the columns afresh, at InitialLocation over the grid or in its middle.
		/// </summary>
		public bool IsOpen
		{
			get { return _isOpen; }
			set
			{
				if (_isOpen == value)
					return;

				_isOpen = value;
				if (value)
					this.Open();
				else
					_popup.IsOpen = false;
			}
		}

		private void Open()
		{
			IEnumerable<Column> columns = this.Column != null
				? this.Column.ResolveChildColumns()
				: (this.ColumnLayout != null ? this.ColumnLayout.Columns.OfType<Column>() : Enumerable.Empty<Column>());

			var list = new StackPanel { Margin = new Thickness(4) };
			foreach (Column column in columns)
			{
				Column shown = column;
				var box = new CheckBox { Content = column.HeaderText ?? column.Key, IsChecked = column.Visibility == Visibility.Visible, Margin = new Thickness(2) };
				box.Checked += (s, e) => this.SetVisibility(shown, Visibility.Visible);
				box.Unchecked += (s, e) => this.SetVisibility(shown, Visibility.Collapsed);
				list.Children.Add(box);
			}

			_popup.Child = new Border { Background = SystemColors.WindowBrush, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1), Child = list };
			_popup.PlacementTarget = this.ColumnLayout != null ? this.ColumnLayout.Grid : null;
			_popup.Placement = this.InitialLocation.HasValue ? PlacementMode.Relative : PlacementMode.Center;
			_popup.HorizontalOffset = this.InitialLocation.HasValue ? this.InitialLocation.Value.X : 0;
			_popup.VerticalOffset = this.InitialLocation.HasValue ? this.InitialLocation.Value.Y : 0;
			_popup.IsOpen = true;
		}

		private void SetVisibility(Column column, Visibility visibility)
		{
			column.Visibility = visibility;
			if (this.ColumnLayout != null)
				this.ColumnLayout.Grid.ResetPanelRows();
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
