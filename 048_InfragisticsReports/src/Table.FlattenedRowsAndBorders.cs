/*
 * Keeps a flat list of every row in the table, resizes cells when the border changes, and ties the
 * table's data context to a scope. Handlers attached to Rows and to the Children of every nested
 * TableScope catch each add or remove anywhere in the tree, update _flattenedRows and raise
 * RowsChanged. A border thickness change takes the difference out of the column widths and row
 * heights, so the table's outer size stays the same. Changes to the row styles or to the cells
 * make every cell recompute its colors.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Infragistics.Models.Data;
using Infragistics.Models.Presentation;

namespace Infragistics.Reports
{

	internal partial class Table
	{
		/// <summary>
		/// Ordered flat list of every row, including rows nested inside scopes. OnInitialized fills
		/// it and OnTableScopeCollectionChanged keeps it current.
		/// </summary>
		private DataCollection<TableRowBase> _flattenedRows;

		public DataCollection<TableRowBase> FlattenedRows
		{
			get { return _flattenedRows; }
		}

		/// <summary>
		/// Reads and writes the data context of the first top-level TableScope. With no scope, the
		/// getter returns an empty string.
		/// </summary>
		public string DataContext
		{
			get
			{
				var scope = GetIterator(this);
				if (scope != null)
				{
					return scope.DataContext;
				}
				return String.Empty;
			}
			set
			{
				// A non-empty value adds a scope if none exists, then assigns the context only
				// when it differs.
				if (!String.IsNullOrEmpty(value))
				{
					if (!HasIterator(this))
					{
						this.AddIterator();
					}
					var scope = GetIterator(this);
					if (scope.DataContext != value)
					{
						scope.DataContext = value;
					}
				}
				else
				{
					// An empty or null value removes the scope when none of its direct children is
					// a scope. Otherwise the scope stays and its context takes the given value.
					if (!HasIterator(this))
					{
						return;
					}
					if (HasOnlyOneTableIterator(this))
					{
						this.RemoveIterator(GetIterator(this));
					}
					else
					{
						var scope = GetIterator(this);
						scope.DataContext = value;
					}
				}
			}
		}

		/// <summary>
		/// Raised at most once per add batch and once per remove batch, and only when rows changed,
		/// after _flattenedRows is updated.
		/// </summary>
		internal event EventHandler<EventArgs> RowsChanged;

		/// <summary>
		/// Runs from the constructor. The traversal seeds _flattenedRows and subscribes every
		/// nested scope that already exists, so later edits at any depth reach
		/// OnTableScopeCollectionChanged.
		/// </summary>
		void OnInitialized()
		{
			this.BorderColor = new Color("Black");

			this.Cells.CollectionChanged += this.CellsCollectionChanged;
			this.BorderThickness = MeasureHelper.Normalize(this.BorderThickness, MetricCategory.ThicknessMetric);
			this.GridLinesThickness = MeasureHelper.Normalize(this.GridLinesThickness, MetricCategory.ThicknessMetric);
			this.HierarchyChildren = new CastReadOnlyObservableCollection<TableElement, ModelItem>(this.Rows);
			this._flattenedRows = new DataCollection<TableRowBase>();
			this.Rows.CollectionChanged += this.OnTableScopeCollectionChanged;

			this.TraverseRows((tableElement) =>
			{
				var row = tableElement as TableRowBase;
				if (row != null)
				{
					this._flattenedRows.Add(row);
				}

				var scope = tableElement as TableScope;
				if (scope != null)
				{
					scope.Children.CollectionChanged += this.OnTableScopeCollectionChanged;
				}
			});
		}

		/// <summary>
		/// Attached to Rows and to every subscribed scope's Children, so sender can be either kind
		/// of collection.
		/// </summary>
		void OnTableScopeCollectionChanged(object sender, DataCollectionChangedEventArgs e)
		{
			#region Add new rows to _flattenedRows

			if (e.NewItems != null && e.NewItems.Any())
			{
				// Built on the first scope found and reused for the rest. It collects rows into
				// newRowsList and subscribes each nested scope, so edits deeper in the new subtree
				// are tracked too.
				Action<TableElement> recursionAction = null;
				var newRowsList = new List<TableRowBase>();

				foreach (var item in e.NewItems)
				{
					var row = item as TableRowBase;
					if (row != null)
					{
						newRowsList.Add(row);
					}

					var scope = item as TableScope;
					if (scope != null)
					{
						scope.Children.CollectionChanged += this.OnTableScopeCollectionChanged;
						var childScope = scope;

						if (recursionAction == null)
						{
							recursionAction = (childTableElement) =>
							{
								var childRow = childTableElement as TableRowBase;
								if (childRow != null)
								{
									newRowsList.Add(childRow);
								}

								var childScopeElement = childTableElement as TableScope;
								if (childScopeElement != null)
								{
									childScopeElement.Children.CollectionChanged += this.OnTableScopeCollectionChanged;
								}
							};
						}

						TableExtensions.TraverseRows(childScope, recursionAction);
					}
				}

				if (newRowsList.Any())
				{
					foreach (var row in newRowsList)
					{
						// RowNumber serves as the target index in the flattened list. Rows are
						// inserted in the order they were collected, so each insert can shift the
						// entries after it.
						this._flattenedRows.Insert(row.RowNumber, row);
					}

					if (this.RowsChanged != null)
						this.RowsChanged(this, new EventArgs());
				}
			}

			#endregion

			#region Remove old rows from _flattenedRows

			if (e.OldItems != null)
			{
				Action<TableElement> recursionAction = null;
				var oldRowsList = new List<TableRowBase>();

				foreach (var item in e.OldItems)
				{
					var row = item as TableRowBase;
					if (row != null)
					{
						oldRowsList.Add(row);
					}

					var scope = item as TableScope;
					if (scope != null)
					{
						// Removed scopes, and every scope nested under them, are unsubscribed, so
						// edits to detached subtrees no longer touch this table's list.
						scope.Children.CollectionChanged -= this.OnTableScopeCollectionChanged;
						var childScope = scope;

						if (recursionAction == null)
						{
							recursionAction = (childTableElement) =>
							{
								var childRow = childTableElement as TableRowBase;
								if (childRow != null)
								{
									oldRowsList.Add(childRow);
								}

								var childScopeElement = childTableElement as TableScope;
								if (childScopeElement != null)
								{
									childScopeElement.Children.CollectionChanged -= this.OnTableScopeCollectionChanged;
								}
							};
						}

						TableExtensions.TraverseRows(childScope, recursionAction);
					}
				}

				if (oldRowsList.Any())
				{
					foreach (var row in oldRowsList)
					{
						// Rows are removed by value, not by RowNumber, so their order does not
						// matter here.
						this._flattenedRows.Remove(row);
					}

					if (this.RowsChanged != null)
						this.RowsChanged(this, new EventArgs());
				}
			}

			#endregion
		}

		/// <summary>
		/// Left and right changes go to the columns, and top and bottom changes go to the rows.
		/// </summary>
		void OnBorderThicknessPropertyChanged(Thickness oldValue, Thickness newValue)
		{
			this.UpdateColumns(oldValue, newValue);
			this.UpdateRows(oldValue, newValue);
		}

		/// <summary>
		/// True only when every column keeps a width of at least zero after adding deltaPerColumn;
		/// a negative delta shrinks the columns.
		/// </summary>
		private bool CanResizeColumns(double deltaPerColumn)
		{
			foreach (var column in Columns)
			{
				if (column.Width.InPixels + deltaPerColumn < 0)
					return false;
			}

			return true;
		}

		private bool CanResizeRows(double deltaPerRow)
		{
			foreach (var row in this.GetRows())
			{
				if (row.Height.InPixels + deltaPerRow < 0)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Makes the column widths plus the left and right border fill Width. Example: Width 100,
		/// columns 30, 30 and 38, border changed from 1+1 to 4+4. Each column gives up (8-2)/3 = 2,
		/// so the first two become 28, and the last becomes 100 - 56 - 8 = 36.
		/// </summary>
		private void UpdateColumns(Thickness oldValue, Thickness newValue)
		{
			var tableUnit = this.Width.Unit;

			double newBorderThickness = newValue.Left.InPixels + newValue.Right.InPixels;
			double oldBorderThickness = oldValue.Left.InPixels + oldValue.Right.InPixels;

			// Nothing to do when the columns already fill the space beside the new border.
			if (this.Width.InPixels == (this.Columns.Sum(column => column.Width.InPixels) + newBorderThickness))
				return;


			// The new border fills the whole width. Columns are zeroed if the old border left them
			// room, and left as they are if it did not.
			if (this.Width.InPixels <= newBorderThickness)
			{
				if (this.Width.InPixels > oldBorderThickness)
				{
					foreach (var column in Columns)
					{
						column.Width = new Measure(0, tableUnit);
					}
				}
			}
			else
			{
				double valueToRemove = 0;

				if (this.Width.InPixels > oldBorderThickness)
				{
					valueToRemove = (newBorderThickness - oldBorderThickness) / this.Columns.Count;
				}
				else
				{
					valueToRemove = (newBorderThickness - this.Width.InPixels) / this.Columns.Count;
				}

				double totalValueRemoved = 0;

				foreach (var column in Columns)
				{
					if (Columns.IndexOf(column) != Columns.Count - 1)
					{
						double newWidth = column.Width.InPixels - valueToRemove;
						// Running sum of the new widths of the earlier columns, used below to size
						// the last one.
						totalValueRemoved += newWidth;
						column.Width = newWidth > 0 ? new Measure(newWidth, Unit.Pixels).ConvertTo(tableUnit) : new Measure(0, Unit.Pixels).ConvertTo(tableUnit);
					}
					else
					{
						// The last column takes whatever remains, so the total matches Width
						// exactly even when the share does not divide evenly.
						double lastColumn = this.Width.InPixels - totalValueRemoved - newBorderThickness;
						column.Width = lastColumn > 0 ? new Measure(lastColumn, Unit.Pixels).ConvertTo(tableUnit) : new Measure(0, Unit.Pixels).ConvertTo(tableUnit);
					}
				}
			}
		}

		/// <summary>
		/// Same redistribution as UpdateColumns, applied to the heights of the rows from GetRows
		/// using the top and bottom border.
		/// </summary>
		private void UpdateRows(Thickness oldValue, Thickness newValue)
		{
			var tableUnit = this.Height.Unit;

			double newBorderThickness = newValue.Top.InPixels + newValue.Bottom.InPixels;
			double oldBorderThickness = oldValue.Top.InPixels + oldValue.Bottom.InPixels;
			List<TableRowBase> rows = this.GetRows().ToList();

			if (this.Height.InPixels == (rows.Sum(row => row.Height.InPixels) + newBorderThickness))
				return;

			if (this.Height.InPixels <= newBorderThickness)
			{
				if (this.Height.InPixels > oldBorderThickness)
				{
					foreach (var row in rows)
					{
						row.Height = new Measure(0, tableUnit);
					}
				}
			}
			else
			{
				double valueToRemove = 0;

				if (this.Height.InPixels > oldBorderThickness)
				{
					valueToRemove = (newBorderThickness - oldBorderThickness) / rows.Count;
				}
				else
				{
					valueToRemove = (newBorderThickness - this.Height.InPixels) / rows.Count;
				}

				double totalValueRemoved = 0;

				foreach (var row in rows)
				{
					if (rows.IndexOf(row) != rows.Count - 1)
					{
						double newHeight = row.Height.InPixels - valueToRemove;
						totalValueRemoved += newHeight;
						row.Height = newHeight > 0 ? new Measure(newHeight, Unit.Pixels).ConvertTo(tableUnit) : new Measure(0, Unit.Pixels).ConvertTo(tableUnit);
					}
					else
					{
						double lastRow = this.Height.InPixels - totalValueRemoved - newBorderThickness;
						row.Height = lastRow > 0 ? new Measure(lastRow, Unit.Pixels).ConvertTo(tableUnit) : new Measure(0, Unit.Pixels).ConvertTo(tableUnit);
					}
				}
			}
		}

		/// <summary>
		/// A background style change refreshes the background dependency of every cell; the
		/// foreground handlers below do the same for foreground.
		/// </summary>
		void OnEvenRowBackgroundStylePropertyChanged(Color oldValue, Color newValue)
		{
			foreach (ReportItem cell in this.Cells)
			{
				cell.UpdatePropertyDependencies(Label.BackgroundProperty.Name);
			}
		}

		void OnOddRowBackgroundStylePropertyChanged(Color oldValue, Color newValue)
		{
			foreach (ReportItem cell in this.Cells)
			{
				cell.UpdatePropertyDependencies(Label.BackgroundProperty.Name);
			}
		}

		void OnEvenRowForegroundStylePropertyChanged(Color oldValue, Color newValue)
		{
			foreach (ReportItem cell in this.Cells)
			{
				cell.UpdatePropertyDependencies(Label.ForegroundProperty.Name);
			}
		}

		void OnOddRowForegroundStylePropertyChanged(Color oldValue, Color newValue)
		{
			foreach (ReportItem cell in this.Cells)
			{
				cell.UpdatePropertyDependencies(Label.ForegroundProperty.Name);
			}
		}

		/// <summary>
		/// Any change to Cells refreshes both dependencies on all cells, not only on the added or
		/// removed ones.
		/// </summary>
		void CellsCollectionChanged(object sender, DataCollectionChangedEventArgs e)
		{
			foreach (ReportItem cell in this.Cells)
			{
				cell.UpdatePropertyDependencies(Label.BackgroundProperty.Name);
				cell.UpdatePropertyDependencies(Label.ForegroundProperty.Name);
			}
		}

		/// <summary>
		/// Only the top level of Rows is searched. The first TableScope there is the scope that
		/// DataContext reads and writes.
		/// </summary>
		static bool HasIterator(Table table)
		{
			return table.Rows.OfType<TableScope>().Any();
		}
		static TableScope GetIterator(Table table)
		{
			return table.Rows.OfType<TableScope>().FirstOrDefault();
		}

		/// <summary>
		/// True when a top-level scope exists and none of its direct children is a TableScope;
		/// deeper levels are not checked.
		/// </summary>
		private bool HasOnlyOneTableIterator(Table table)
		{
			TableScope scope = table.Rows.FirstOrDefault(row => row is TableScope) as TableScope;
			if (scope != null)
			{
				if (!scope.Children.Any(row => row is TableScope))
				{
					return true;
				}
			}
			return false;
		}
	}
}
