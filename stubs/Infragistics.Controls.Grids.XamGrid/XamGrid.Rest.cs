// Stands in for the rest of the XamGrid control (its other partial parts: data binding, columns, rows,
// panel, active cell, keyboard, events). A plain stand-in: it keeps the state the selection and
// edit-mode part reads and raises none of its cell, row or selection events. The rows are made from
// ItemsSource (again on each change of the collection) and shown by the rows panel in a scroll viewer.
// Page Up / Page Down scroll a page and activate a cell through the page callbacks, Enter and Escape
// end edit mode (committing or canceling), and so does a click outside the edited cell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Infragistics.Controls.Grids
{
	public partial class XamGrid
	{
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
			"ItemsSource", typeof(IEnumerable), typeof(XamGrid), new PropertyMetadata(null, OnItemsSourceChanged));

		public static readonly DependencyProperty AutoGenerateColumnsProperty = DependencyProperty.Register(
			"AutoGenerateColumns", typeof(bool), typeof(XamGrid), new PropertyMetadata(true));

		private readonly ScrollViewer _scrollViewer;
		private RowsPanel _panel;
		private CellBase _activeCell;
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

			_panel = new RowsPanel { Grid = this };
			_scrollViewer = new ScrollViewer
			{
				Content = _panel,
				CanContentScroll = true,
				Focusable = false,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
				VerticalScrollBarVisibility = ScrollBarVisibility.Auto
			};
			this.AddVisualChild(_scrollViewer);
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

		/// <summary>
		/// The cell the keyboard acts on; its control shows a frame.
		/// </summary>
		public CellBase ActiveCell
		{
			get { return _activeCell; }
			set
			{
				CellBase oldCell = _activeCell;
				_activeCell = value;

				if (oldCell != null && oldCell.Control != null)
					oldCell.Control.InvalidateVisual();
				if (value != null && value.Control != null)
					value.Control.InvalidateVisual();
			}
		}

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
			_panel.InvalidateMeasure();
			_panel.InvalidateHeader();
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
			FrameworkElement element = PlatformProxy.GetRootVisual(this) as FrameworkElement;

			if (element != null)
			{
				element.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.RootVis_CellEditing_MouseLeftButtonDown));
				element.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.RootVis_CellEditing_MouseLeftButtonDown), true);
			}
		}

		private void DetachCellMouseDownToRootVis()
		{
			FrameworkElement element = PlatformProxy.GetRootVisual(this) as FrameworkElement;

			if (element != null)
				element.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.RootVis_CellEditing_MouseLeftButtonDown));
		}

		private void AttachRowMouseDownToRootVis()
		{
			this.AttachCellMouseDownToRootVis();
		}

		private void DetachRowMouseDownToRootVis()
		{
			this.DetachCellMouseDownToRootVis();
		}

		/// <summary>
		/// A click outside the edited cell (or, in row edit mode, outside the edited row) ends edit mode, keeping the edits.
		/// </summary>
		private void RootVis_CellEditing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			UIElement editElement = this.CurrentEditRow != null
				? (UIElement)this.CurrentEditRow.Control
				: (this.CurrentEditCell != null ? this.CurrentEditCell.Control : null);

			if (editElement == null)
				return;

			for (DependencyObject element = e.OriginalSource as DependencyObject; element != null; element = PlatformProxy.GetParent(element))
			{
				if (element == editElement)
					return;
			}

			this.ExitEditMode(false);
		}

		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			base.OnPreviewKeyDown(e);

			bool isEditing = this.CurrentEditCell != null || this.CurrentEditRow != null;

			switch (e.Key)
			{
				case Key.PageUp:
					if (!isEditing)
					{
						_panel.ScrollPage(false, this.PageUpCallback);
						e.Handled = true;
					}
					break;

				case Key.PageDown:
					if (!isEditing)
					{
						_panel.ScrollPage(true, this.PageDownCallback);
						e.Handled = true;
					}
					break;

				case Key.Enter:
				case Key.Escape:
					if (isEditing)
					{
						this.ExitEditMode(e.Key == Key.Escape);
						e.Handled = true;
					}
					break;
			}
		}

		protected override int VisualChildrenCount
		{
			get { return 1; }
		}

		protected override Visual GetVisualChild(int index)
		{
			if (index != 0)
				throw new ArgumentOutOfRangeException("index");
			return _scrollViewer;
		}

		protected override Size MeasureOverride(Size constraint)
		{
			_scrollViewer.Measure(constraint);
			return _scrollViewer.DesiredSize;
		}

		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			_scrollViewer.Arrange(new Rect(arrangeBounds));
			return arrangeBounds;
		}

		private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamGrid grid = (XamGrid)d;

			INotifyCollectionChanged oldSource = e.OldValue as INotifyCollectionChanged;
			if (oldSource != null)
				oldSource.CollectionChanged -= grid.ItemsSource_CollectionChanged;

			INotifyCollectionChanged newSource = e.NewValue as INotifyCollectionChanged;
			if (newSource != null)
				newSource.CollectionChanged += grid.ItemsSource_CollectionChanged;

			grid.InvalidateData();
			grid.OnPropertyChanged("ItemsSource");
		}

		private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.InvalidateData();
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
