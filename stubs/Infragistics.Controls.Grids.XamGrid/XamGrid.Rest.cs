// Stands in for the rest of the XamGrid control (its other partial parts: data binding, columns, rows,
// panel, active cell, events). A plain stand-in: it keeps the state the selection and edit-mode part
// reads and raises nothing; no rows are made from the data and nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Infragistics.Controls.Grids
{
	public partial class XamGrid
	{
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
			"ItemsSource", typeof(IEnumerable), typeof(XamGrid), new PropertyMetadata(null, OnItemsSourceChanged));

		public static readonly DependencyProperty AutoGenerateColumnsProperty = DependencyProperty.Register(
			"AutoGenerateColumns", typeof(bool), typeof(XamGrid), new PropertyMetadata(true));

		private RowsPanel _panel;
		private bool _isLoaded;
		private bool _currentlyEnteringEditMode;
		private readonly Dictionary<string, object> _originalCellValues = new Dictionary<string, object>();
		private ColumnChooserDialog _columnChooserDialog;

		public XamGrid()
		{
			this.RowsManager = new RowsManager(new ColumnLayout(this));
			this.SelectionSettings = new SelectionSettings();
			this.GroupBySettings = new GroupBySettings();
			this.ColumnChooserSettings = new ColumnChooserSettings();
			this.EditCellValues = new Dictionary<string, object>();
			this.CellsThatCancelledEditMode = new List<Cell>();
			this.InternalRows = new List<RowBase>();
			this.Loaded += (s, e) => _isLoaded = true;
			this.Unloaded += (s, e) => _isLoaded = false;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public IEnumerable ItemsSource
		{
			get { return (IEnumerable)this.GetValue(ItemsSourceProperty); }
			set { this.SetValue(ItemsSourceProperty, value); }
		}

		public bool AutoGenerateColumns
		{
			get { return (bool)this.GetValue(AutoGenerateColumnsProperty); }
			set { this.SetValue(AutoGenerateColumnsProperty, value); }
		}

		/// <summary>
		/// The columns of the root column layout.
		/// </summary>
		public ColumnBaseCollection Columns
		{
			get { return this.RowsManager.ColumnLayout.Columns; }
		}

		public SelectionSettings SelectionSettings { get; set; }

		public GroupBySettings GroupBySettings { get; set; }

		public ColumnChooserSettings ColumnChooserSettings { get; set; }

		public CellBase ActiveCell { get; set; }

		protected internal RowsManager RowsManager { get; private set; }

		/// <summary>
		/// The rows of the root layout, in order.
		/// </summary>
		protected internal IList<RowBase> InternalRows { get; private set; }

		protected internal RowsPanel Panel
		{
			get { return _panel; }
		}

		protected internal Cell CurrentEditCell { get; set; }

		protected internal Row CurrentEditRow { get; set; }

		protected internal Dictionary<string, object> EditCellValues { get; private set; }

		protected internal List<Cell> CellsThatCancelledEditMode { get; private set; }

		protected internal bool NeedConditionalFormatUpdate { get; set; }

		protected internal bool SuspendConditionalFormatUpdates { get; set; }

		protected internal ColumnChooserDialog ColumnChooserDialog
		{
			get
			{
				if (_columnChooserDialog == null)
					_columnChooserDialog = new ColumnChooserDialog();
				return _columnChooserDialog;
			}
		}

		protected internal void SetActiveCell(CellBase cell, CellAlignment alignment, InvokeAction action)
		{
			this.ActiveCell = cell;
			this.ScrollCellIntoView(cell, alignment, null);
		}

		protected internal void InvalidateScrollPanel(bool resetScrollInfo)
		{
			this.InvalidateMeasure();
		}

		protected internal void ResetPanelRows()
		{
			if (_panel != null)
				_panel.ResetRows();
		}

		protected virtual bool OnCellEnteringEditMode(Cell cell)
		{
			return false;
		}

		protected virtual void OnCellEnteredEditMode(Cell cell, FrameworkElement editor)
		{
		}

		protected virtual void OnCellExitingEditMode(ExitEditingCellEventArgs args)
		{
		}

		protected virtual void OnExitedEditMode(Cell cell)
		{
		}

		protected virtual bool OnRowEnteringEditMode(Row row)
		{
			return false;
		}

		protected virtual void OnRowEnteredEditMode(Row row)
		{
		}

		protected virtual bool OnRowExitingEditMode(Row row, Dictionary<string, object> originalCellValues, Dictionary<string, object> newCellValues, bool editingCanceled)
		{
			return false;
		}

		protected virtual void OnRowExitedEditMode(Row row)
		{
		}

		protected virtual void OnSelectedColumnsCollectionChanged(SelectedColumnsCollection previouslySelectedColumns, SelectedColumnsCollection newSelectedColumns)
		{
		}

		private void AttachCellMouseDownToRootVis()
		{
		}

		private void DetachCellMouseDownToRootVis()
		{
		}

		private void AttachRowMouseDownToRootVis()
		{
		}

		private void DetachRowMouseDownToRootVis()
		{
		}

		private void RootVis_CellEditing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
		}

		private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((XamGrid)d).OnPropertyChanged("ItemsSource");
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public void Dispose()
		{
		}
	}
}
