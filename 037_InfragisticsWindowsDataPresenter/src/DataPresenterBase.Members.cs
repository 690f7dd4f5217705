// Members of DataPresenterBase that its files use and no piece defines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;
using Infragistics.Windows;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Editors;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Shared;

namespace Infragistics.Windows.DataPresenter
{
	partial class DataPresenterBase
	{
		public System.Collections.Generic.List<Infragistics.Windows.DataPresenter.RecordPresenter> GetRecordPresentersInView(bool p1, bool p2, bool p3, bool p4) { return default; }
		internal static string GetString(string name, params object[] args)
		{
			return SR.GetString(name, args);
		}
		public bool IsTreeView { get; set; }
		public CustomizationsManager CustomizationsManager
		{
			get
			{
				if (_customizationsManager == null)
					_customizationsManager = new CustomizationsManager();

				return _customizationsManager;
			}
		}
		public bool HasFieldSettings { get { return this.FieldSettings != null; } }
		public FieldSettings FieldSettings
		{
			get { return (FieldSettings)this.GetValue(FieldSettingsProperty); }
			set { this.SetValue(FieldSettingsProperty, value); }
		}
		public ViewableRecordCollection ViewableRecords
		{
			get { return (ViewableRecordCollection)this.GetValue(ViewableRecordsProperty); }
		}
		/// <summary>
		/// Selects (or deselects) a record, cell or field, first clearing the selection when asked to.
		/// </summary>
		public bool InternalSelectItem(object item, bool clearExistingSelection, bool select)
		{
			if (clearExistingSelection)
				this.ClearAllSelected();

			SelectedItemHolder selected = this.SelectedItems;
			Record record = item as Record;
			Cell cell = item as Cell;
			Field field = item as Field;

			if (record != null)
			{
				record.IsSelected = select;
				SetSelected(selected.Records, record, select);
			}
			else if (cell != null)
			{
				cell.IsSelected = select;
				SetSelected(selected.Cells, cell, select);
			}
			else if (field != null)
			{
				SetSelected(selected.Fields, field, select);
			}

			return record != null || cell != null || field != null;
		}

		private static void SetSelected<T>(System.Collections.ObjectModel.Collection<T> items, T item, bool select)
		{
			if (select && !items.Contains(item))
				items.Add(item);
			else if (!select)
				items.Remove(item);
		}

		/// <summary>
		/// The records shown: the root records and, when <paramref name="includeNested"/> is true, the records under expanded ones.
		/// </summary>
		public Infragistics.Windows.DataPresenter.Record[] GetRecordsInView(bool includeNested)
		{
			List<Record> records = new List<Record>();
			AddRecordsInView(this.Records, includeNested, records);
			return records.ToArray();
		}

		private static void AddRecordsInView(IEnumerable records, bool includeNested, List<Record> inView)
		{
			foreach (Record record in records)
			{
				inView.Add(record);

				IEnumerable children = includeNested && record.IsExpanded ? record.NestedRecords : null;
				if (children != null)
					AddRecordsInView(children, true, inView);
			}
		}

		public object ActiveRecordInternal
		{
			get { return _activeRecord; }
			set { this.ActiveRecord = value as Record; }
		}
		public bool IsReportControl { get; set; }
		public void InternalRemoveLogicalChild(System.Windows.Controls.Control lastRecordPresenter) { }
		public Infragistics.Windows.DataPresenter.ViewBase CurrentViewInternal { get; set; }
		public bool AutoFitResolved { get; set; }
		public bool? AutoFit
		{
			get { return (bool?)this.GetValue(AutoFitProperty); }
			set { this.SetValue(AutoFitProperty, value); }
		}
		public DataPresenterHistory History { get; set; }
		public void BumpScrollCountRecalcVersion() { }
		public Infragistics.Windows.DataPresenter.CellContainerGenerationMode SummaryCellContainerGenerationMode { get; set; }
		public void InternalAddLogicalChild(System.Windows.Controls.Control recordPresenter) { }
		public void BumpGroupByAreaStyleVersion() { }
		public void DirtyFieldChooserFields() { }
		public void InvalidateGeneratedStylesAsync(bool p1 = false) { }
		public FrameworkElement CurrentPanel { get; set; }
		internal int _commandsBeingExecuted;
		/// <summary>
		/// Clears the selected records, cells and fields; false when nothing was selected.
		/// </summary>
		public bool ClearAllSelected()
		{
			SelectedItemHolder selected = this.SelectedItems;
			bool hadSelection = selected.HasRecords || selected.HasCells || selected.HasFields;

			selected.InternalClearSelection(true, true, true, true);

			return hadSelection;
		}

		/// <summary>
		/// Removes the items of the selected data records from their data sources; false when no record was deleted.
		/// </summary>
		public bool DeleteSelectedRecords(bool displayPromptMessage)
		{
			List<RecordManager> managers = new List<RecordManager>();

			foreach (Record record in GridUtilities.ToArray<Record>(this.SelectedItems.Records))
			{
				DataRecord dataRecord = record as DataRecord;
				RecordManager manager = dataRecord != null ? dataRecord.RecordManager : null;

				if (manager == null || dataRecord.IsDeleted)
					continue;

				System.ComponentModel.IEditableCollectionView view = manager.DataSource as System.ComponentModel.IEditableCollectionView;
				IList list = manager.DataSource as IList;

				if (view != null && view.CanRemove)
					view.Remove(dataRecord.DataItem);
				else if (list != null && !list.IsReadOnly && !list.IsFixedSize)
					list.Remove(dataRecord.DataItem);
				else
					continue;

				if (!managers.Contains(manager))
					managers.Add(manager);
			}

			// a source that reports no changes is read again here
			foreach (RecordManager manager in managers)
				manager.SynchronizeRecords();

			this.ClearAllSelected();

			return managers.Count > 0;
		}

		/// <summary>
		/// The active record; setting another one raises RecordActivated.
		/// </summary>
		public Infragistics.Windows.DataPresenter.Record ActiveRecord
		{
			get { return _activeRecord as Record; }
			set
			{
				Record oldRecord = _activeRecord as Record;

				if (oldRecord == value)
					return;

				_activeRecord = value;

				if (oldRecord != null)
					oldRecord.IsActive = false;

				Cell activeCell = this.ActiveCell;
				if (activeCell != null && activeCell.Record != value)
					this.ActiveCell = null;

				if (value != null)
				{
					value.IsActive = true;
					this.RaiseRecordActivated(new RecordActivatedEventArgs(value));
				}
			}
		}

		/// <summary>
		/// The active cell.
		/// </summary>
		public Infragistics.Windows.DataPresenter.Cell ActiveCell
		{
			get { return _activeCell as Cell; }
			set
			{
				Cell oldCell = _activeCell as Cell;

				if (oldCell == value)
					return;

				_activeCell = value;

				if (oldCell != null)
					oldCell.IsActive = false;

				if (value != null)
					value.IsActive = true;
			}
		}

		/// <summary>
		/// Records of the data were deleted: a deleted active record is no longer active, deleted records are no longer selected.
		/// </summary>
		internal void OnRecordsDeleted()
		{
			this.VerifyActiveRecordNotDeleted();

			foreach (Record record in GridUtilities.ToArray<Record>(this.SelectedItems.Records))
			{
				DataRecord dataRecord = record as DataRecord;
				if (dataRecord != null && dataRecord.IsDeleted)
					this.InternalSelectItem(record, false, false);
			}
		}
		public void CommitChangesToRecord(Infragistics.Windows.DataPresenter.DataRecord record) { }
		internal object _recordWhoseChangesAreBeingDiscarded;
		internal RecordManager _recordManager;
		internal Infragistics.Windows.DataPresenter.Record _pivotRecord;
		internal Infragistics.Windows.DataPresenter.Cell _pivotCell;
		public void BringRecordIntoView(Infragistics.Windows.DataPresenter.Record recordTarget) { }
		internal bool _invalidateGeneratedStylesPending;
		public void OnInvalidateGeneratedStyles() { }
		internal bool _isInPageUpDown;
		internal AsyncCommand _asyncCommand;
		/// <summary>
		/// Selects the first (or last) record shown, as the keyboard would.
		/// </summary>
		public void SelectFirstOrLastDisplayedRecord(bool first, bool augment, bool toggle)
		{
			Record[] records = this.GetRecordsInView(true);

			if (records.Length == 0)
				return;

			Record target = first ? records[0] : records[records.Length - 1];
			((ISelectionHost)this).GetSelectionStrategyForItem(target).SelectItemViaKeyboard(target, augment, toggle, false);
		}

		/// <summary>
		/// The cell a navigation direction leads to from the active cell: the same field in the record shown above or below,
		/// or the field before or after it (by row, then column) in the same record; null at the edge.
		/// </summary>
		public Infragistics.Windows.DataPresenter.Cell GetNavigationTargetCell(Infragistics.Windows.DataPresenter.Cell activeCell, Infragistics.Windows.DataPresenter.PanelNavigationDirection direction, Infragistics.Windows.DataPresenter.DataPresenterBase p3, bool augment, bool toggle, Infragistics.Windows.DataPresenter.PanelSiblingNavigationStyle panelSiblingNavigationStyle)
		{
			if (activeCell == null || activeCell.Record == null || activeCell.Field == null)
				return null;

			DataRecord record = activeCell.Record;
			Field field = activeCell.Field;

			switch (direction)
			{
				case PanelNavigationDirection.Up:
				case PanelNavigationDirection.Down:
				case PanelNavigationDirection.Top:
				case PanelNavigationDirection.Bottom:
				{
					List<DataRecord> records = new List<DataRecord>();
					foreach (Record shown in this.GetRecordsInView(true))
					{
						DataRecord dataRecord = shown as DataRecord;
						if (dataRecord != null && dataRecord.FieldLayout == record.FieldLayout)
							records.Add(dataRecord);
					}

					int index = records.IndexOf(record);
					int target = direction == PanelNavigationDirection.Top ? 0
						: direction == PanelNavigationDirection.Bottom ? records.Count - 1
						: direction == PanelNavigationDirection.Up ? index - 1 : index + 1;

					return target >= 0 && target < records.Count && target != index ? records[target].Cells[field] : null;
				}
				default:
				{
					List<Field> fields = new List<Field>();
					foreach (Field candidate in record.FieldLayout.Fields)
					{
						if (candidate.IsVisibleInCellArea)
							fields.Add(candidate);
					}

					fields.Sort(delegate(Field x, Field y)
					{
						FieldPosition px = x.ActualPosition, py = y.ActualPosition;
						return px.Row != py.Row ? px.Row.CompareTo(py.Row) : px.Column.CompareTo(py.Column);
					});

					int index = fields.IndexOf(field);
					int target = direction == PanelNavigationDirection.Left || direction == PanelNavigationDirection.CustomBackward ? index - 1 : index + 1;

					return index >= 0 && target >= 0 && target < fields.Count ? record.Cells[fields[target]] : null;
				}
			}
		}
		internal bool _snaking;
		public void BringCellIntoView(Infragistics.Windows.DataPresenter.Cell targetCell) { }
		public Infragistics.Windows.DataPresenter.DataRecord FirstOverallDataRecord { get; set; }
		public Infragistics.Windows.DataPresenter.DataRecord LastOverallDataRecord { get; set; }
		public void GetRecordPresentersInViewHelper(Infragistics.Windows.DataPresenter.DataPresenterBase p1, object currentPanel, System.Collections.Generic.List<Infragistics.Windows.DataPresenter.RecordPresenter> inViewList, bool p4, bool horizontal, bool p6, bool p7, System.Type p8, bool p9, bool p10) { }
		public void ClearActiveCell() { }
		/// <summary>
		/// Ends the edit mode of the active cell; true when no cell is left in edit mode.
		/// </summary>
		public bool EndEditMode(bool acceptChanges, bool force)
		{
			Cell activeCell = this.ActiveCell;

			if (activeCell != null && activeCell.IsInEditMode)
				activeCell.EndEditMode(acceptChanges);

			return activeCell == null || !activeCell.IsInEditMode;
		}
		public bool IsUndoEnabled
		{
			get { return (bool)this.GetValue(IsUndoEnabledProperty); }
			set { this.SetValue(IsUndoEnabledProperty, value); }
		}
		internal DataPresenterHistory _history;
		public ClipboardOperationInfo ClipboardOperationInfo { get; set; }
		public Infragistics.Windows.DataPresenter.Record GetRecord(Infragistics.Windows.Commands.ExecuteCommandInfo commandInfo) { return default; }
		public void ShowFieldChooser(Infragistics.Windows.DataPresenter.FieldLayout fieldLayout, bool p2, bool p3) { }
		public DataPresenterExportHelper ExportHelper
		{
			get
			{
				if (_exportHelper == null)
					_exportHelper = new DataPresenterExportHelper();

				return _exportHelper;
			}
		}
		internal bool _isSettingSelectedDataItems;
		public Infragistics.Windows.DataPresenter.SelectedDataItemsScope SelectedDataItemsScope { get; set; }
		public object[] SelectedDataItems { get; set; }
		internal Infragistics.Windows.DataPresenter.SelectedItemHolder _selectedItems;
		public System.Windows.DependencyProperty SelectedDataItemsProperty { get; set; }
		internal System.WeakReference _previousSelectedRecord;
		public System.Windows.DependencyProperty SelectedDataItemProperty { get; set; }
		internal bool _processingFieldAutoSize;
		internal System.Collections.IList _fieldLayoutsAutoSizePending;
		internal object _pendingFieldAutoSize;
		private object OnPerformFieldAutoSize(object arg)
		{
			this._pendingFieldAutoSize = null;
			return null;
		}
		internal void WireLayoutUpdated(GridUtilities.MethodDelegate callback)
		{
			EventHandler handler = null;
			handler = delegate(object sender, EventArgs e)
			{
				this.LayoutUpdated -= handler;
				callback();
			};
			this.LayoutUpdated += handler;
		}
		private void OnLayoutUpdated()
		{
			this.InvalidateArrange();
		}
		public bool IsFixedFieldsSupportedResolved { get; set; }
		public bool IsExportControl { get; set; }
		internal GridUtilities.TreeViewFilterManager _treeFilterManager;
		internal object _dataSourceRootList;
		internal DataSourceRootListChangeListener _dataSourceRootListChangeListener;
		public System.Windows.DependencyProperty HorizontalScrollBarVisibilityPropertyKey { get; set; }
		public System.Windows.DependencyProperty VerticalScrollBarVisibilityPropertyKey { get; set; }
		internal object _activeRecord;
		internal object _activeCell;
		public Infragistics.Windows.DataPresenter.FieldSettings FieldSettingsIfAllocated { get { return this.FieldSettings; } }
		public void RemoveStatusControl(object internalStatusControl) { }
		internal System.Windows.Controls.Grid _contentSiteGrid;
		public void GetGroupByAndDataAreaRows(ref int groupByAreaRow, ref int dataAreaRow) { }
		internal System.Windows.Controls.Grid _dataAreaGrid;
		/// <summary>
		/// The data area's content: the list of the root records in a scroll viewer.
		/// </summary>
		public System.Windows.UIElement CurrentRecordListControl
		{
			get
			{
				if (_rootRecordListControl == null)
				{
					RecordListControl recordList = new RecordListControl();
					recordList.ItemsSource = this.Records;
					_rootRecordListControl = recordList;

					_recordListScrollViewer = new ScrollViewer();
					_recordListScrollViewer.Focusable = false;
					_recordListScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
					_recordListScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
					_recordListScrollViewer.Content = recordList;
					Grid.SetRow(_recordListScrollViewer, 1);
				}

				// a template applied again builds a new data area: the content leaves the old one first
				Panel oldParent = _recordListScrollViewer.Parent as Panel;
				if (oldParent != null && oldParent != _dataAreaGrid)
					oldParent.Children.Remove(_recordListScrollViewer);

				return _recordListScrollViewer;
			}
		}
		internal object _contentSiteDataAreaContent;
		public Infragistics.Windows.DataPresenter.GroupByAreaBase GetGroupByAreaResolved(bool p1) { return default; }
		public void AddStatusControl(object internalStatusControl) { }
		public System.Collections.IEnumerable DataSource
		{
			get { return (System.Collections.IEnumerable)this.GetValue(DataSourceProperty); }
			set { this.SetValue(DataSourceProperty, value); }
		}
		internal System.Collections.IList _dataItems;
		public Infragistics.Windows.DataPresenter.GroupByAreaLocation GroupByAreaLocation
		{
			get { return (Infragistics.Windows.DataPresenter.GroupByAreaLocation)this.GetValue(GroupByAreaLocationProperty); }
			set { this.SetValue(GroupByAreaLocationProperty, value); }
		}
		internal object _pendingSelectedDataItemsOperation;
		internal Infragistics.Windows.DataPresenter.Field _pivotField;
		public System.Collections.Generic.IList<Infragistics.Windows.DataPresenter.FieldLayoutItemBase> GetAllResizableFieldItems(Infragistics.Windows.DataPresenter.VirtualizingDataRecordCellPanel dataRecordCellArea, Infragistics.Windows.DataPresenter.Field field, bool isLabel, bool resizeInXAxis, bool p5) { return default; }
		public bool VerifyOperationIsAllowed(object fieldAutoSizing) { return default; }
		internal bool _initialResizeIsPending;
		internal ResizeController _resizeController;
		public void InitializeSpacingOnResizeController() { }
		internal bool _isDerived;
		internal bool? _cachedAutoFit;
		public static readonly System.Windows.DependencyProperty AutoFitProperty = System.Windows.DependencyProperty.Register("AutoFit", typeof(bool?), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(null));
		internal bool _cachedIsNestedDataDisplayEnabled;
		public static readonly System.Windows.DependencyProperty IsNestedDataDisplayEnabledProperty = System.Windows.DependencyProperty.Register("IsNestedDataDisplayEnabled", typeof(bool), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(true));
		internal Infragistics.Windows.DataPresenter.CellContainerGenerationMode _cachedCellContainerGenerationMode;
		public static readonly System.Windows.DependencyProperty CellContainerGenerationModeProperty = System.Windows.DependencyProperty.Register("CellContainerGenerationMode", typeof(Infragistics.Windows.DataPresenter.CellContainerGenerationMode), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(default(Infragistics.Windows.DataPresenter.CellContainerGenerationMode)));
		internal bool _cachedIsUndoEnabled;
		public static readonly System.Windows.DependencyProperty IsUndoEnabledProperty = System.Windows.DependencyProperty.Register("IsUndoEnabled", typeof(bool), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(default(bool)));
		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
		}
		public static readonly System.Windows.DependencyProperty GroupByAreaProperty = System.Windows.DependencyProperty.Register("GroupByArea", typeof(GroupByArea), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(null));
		internal Infragistics.Windows.DataPresenter.FixedAreaScrollHelper _fixedScrollHelper;
		internal Infragistics.Controls.TouchScrollHelper _scrollHelper;
		internal System.Windows.Size _lastMeasureSize;
		public void BumpGridMeasureVersion() { }
		internal GroupByArea _groupByArea;
		public static readonly System.Windows.DependencyProperty FieldLayoutSettingsProperty = System.Windows.DependencyProperty.Register("FieldLayoutSettings", typeof(FieldLayoutSettings), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(null));
		public static readonly System.Windows.DependencyProperty FieldSettingsProperty = System.Windows.DependencyProperty.Register("FieldSettings", typeof(FieldSettings), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(default(FieldSettings)));
		internal static readonly System.Windows.DependencyPropertyKey ViewableRecordsPropertyKey = System.Windows.DependencyProperty.RegisterReadOnly("ViewableRecords", typeof(ViewableRecordCollection), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(default(ViewableRecordCollection)));
		public static readonly System.Windows.DependencyProperty ViewableRecordsProperty = ViewableRecordsPropertyKey.DependencyProperty;
		public bool IsApplyingCustomizations { get; set; }
		internal KeyDownInfo _lastKeyDownInfo;
		internal Infragistics.Windows.DataPresenter.DataPresenterBase _fieldDragManager;
		internal System.Windows.Input.MouseButtonEventArgs _previewMouseDownArgs;
		internal int _renderVersion;
		internal static readonly System.Windows.DependencyPropertyKey RenderVersionPropertyKey = System.Windows.DependencyProperty.RegisterReadOnly("RenderVersion", typeof(int), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(0));
		public static readonly System.Windows.DependencyProperty SortRecordsByDataTypeProperty = System.Windows.DependencyProperty.Register("SortRecordsByDataType", typeof(bool), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(false));
		public void BumpSortVersion() { }
		public static readonly System.Windows.DependencyProperty DataSourceProperty = System.Windows.DependencyProperty.Register("DataSource", typeof(System.Collections.IEnumerable), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(default(object)));
		internal static readonly System.Windows.DependencyPropertyKey DataSourceInternalPropertyKey = System.Windows.DependencyProperty.RegisterReadOnly("DataSourceInternal", typeof(System.Collections.IEnumerable), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(null));
		public static readonly System.Windows.DependencyProperty DataSourceInternalProperty = DataSourceInternalPropertyKey.DependencyProperty;
		public bool IsExporting { get; set; }
		public bool SuppressExportingDataSourceException { get; set; }
		internal bool _dataSourceHasBeenCleared;
		public void ClearUndoHistory() { }
		internal int _fieldLayoutAutoSizeViewableCount;
		public void ResetAllRecordsAutoSizeMaxDepth() { }
		public void OnProcessSortCriteria(object defaultFieldLayout) { }
		internal object _dataSourceRootChildListWrappers;
		public void ClearActiveRecord(bool p1) { this.ActiveRecord = null; }
		public static readonly System.Windows.DependencyProperty GroupByAreaLocationProperty = System.Windows.DependencyProperty.Register("GroupByAreaLocation", typeof(Infragistics.Windows.DataPresenter.GroupByAreaLocation), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(default(Infragistics.Windows.DataPresenter.GroupByAreaLocation)));
		public static readonly System.Windows.DependencyProperty GroupByAreaStyleProperty = System.Windows.DependencyProperty.Register("GroupByAreaStyle", typeof(System.Windows.Style), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(null));
		public void SetGroupByAreaStyle() { }
		public static readonly System.Windows.DependencyProperty GroupByAreaFieldLabelStyleProperty = System.Windows.DependencyProperty.Register("GroupByAreaFieldLabelStyle", typeof(System.Windows.Style), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(null));
		public static readonly System.Windows.DependencyProperty GroupByAreaFieldLabelStyleSelectorProperty = System.Windows.DependencyProperty.Register("GroupByAreaFieldLabelStyleSelector", typeof(System.Windows.Controls.StyleSelector), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(null));
		internal System.ComponentModel.INotifyPropertyChanged _x_FieldSettings;
		internal System.ComponentModel.INotifyPropertyChanged _x_FieldLayoutSettings;
		public static readonly System.Windows.DependencyProperty CurrentViewProperty = System.Windows.DependencyProperty.Register("CurrentView", typeof(ViewBase), typeof(DataPresenterBase), new System.Windows.FrameworkPropertyMetadata(null));
		internal System.Windows.UIElement _rootRecordListControl;
		public void OnIsFocusWithinChanged(bool p1) { }
		internal object _defaultConverterCulture;
		/// <summary>
		/// Raises a routed event from its args (those whose event this build registers).
		/// </summary>
		public void RaiseEventHelper(System.EventArgs args)
		{
			RoutedEventArgs routedArgs = args as RoutedEventArgs;

			if (routedArgs != null && routedArgs.RoutedEvent != null)
				this.RaiseEvent(routedArgs);
		}
		public static readonly System.Windows.RoutedEvent AssigningFieldLayoutToItemEvent = System.Windows.EventManager.RegisterRoutedEvent("AssigningFieldLayoutToItem", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<AssigningFieldLayoutToItemEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent QuerySummaryResultEvent = System.Windows.EventManager.RegisterRoutedEvent("QuerySummaryResult", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<QuerySummaryResultEventArgs>), typeof(DataPresenterBase));
		public System.Globalization.CultureInfo DefaultConverterCulture { get; set; }
		public static readonly System.Windows.RoutedEvent CellActivatedEvent = System.Windows.EventManager.RegisterRoutedEvent("CellActivated", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<CellActivatedEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent CellActivatingEvent = System.Windows.EventManager.RegisterRoutedEvent("CellActivating", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<CellActivatingEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent CellChangedEvent = System.Windows.EventManager.RegisterRoutedEvent("CellChanged", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<CellChangedEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent CellDeactivatingEvent = System.Windows.EventManager.RegisterRoutedEvent("CellDeactivating", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<CellDeactivatingEventArgs>), typeof(DataPresenterBase));
		internal System.EventHandler<Infragistics.Windows.DataPresenter.Events.CellsInViewChangedEventArgs> _cellsInViewChangedEventHandler;
		public static readonly System.Windows.RoutedEvent CellUpdatingEvent = System.Windows.EventManager.RegisterRoutedEvent("CellUpdating", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<CellUpdatingEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent CellUpdatedEvent = System.Windows.EventManager.RegisterRoutedEvent("CellUpdated", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<CellUpdatedEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent ClipboardCopyingEvent = System.Windows.EventManager.RegisterRoutedEvent("ClipboardCopying", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<ClipboardCopyingEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent ClipboardOperationErrorEvent = System.Windows.EventManager.RegisterRoutedEvent("ClipboardOperationError", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<ClipboardOperationErrorEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent ClipboardPastingEvent = System.Windows.EventManager.RegisterRoutedEvent("ClipboardPasting", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<ClipboardPastingEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent CustomFilterSelectionControlOpeningEvent = System.Windows.EventManager.RegisterRoutedEvent("CustomFilterSelectionControlOpening", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<CustomFilterSelectionControlOpeningEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent DataErrorEvent = System.Windows.EventManager.RegisterRoutedEvent("DataError", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<DataErrorEventArgs>), typeof(DataPresenterBase));
		internal EventHandler<DataValueChangedEventArgs> _dataValueChanged;
		public static readonly System.Windows.RoutedEvent DataValueChangedEvent = System.Windows.EventManager.RegisterRoutedEvent("DataValueChanged", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<DataValueChangedEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent EditModeEndedEvent = System.Windows.EventManager.RegisterRoutedEvent("EditModeEnded", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<EditModeEndedEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent EditModeEndingEvent = System.Windows.EventManager.RegisterRoutedEvent("EditModeEnding", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<EditModeEndingEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent EditModeStartedEvent = System.Windows.EventManager.RegisterRoutedEvent("EditModeStarted", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<EditModeStartedEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent EditModeStartingEvent = System.Windows.EventManager.RegisterRoutedEvent("EditModeStarting", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<EditModeStartingEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent EditModeValidationErrorEvent = System.Windows.EventManager.RegisterRoutedEvent("EditModeValidationError", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<EditModeValidationErrorEventArgs>), typeof(DataPresenterBase));
		internal EventHandler<Infragistics.Windows.Controls.Events.ExecutingCommandEventArgs> _executingCommand;
		public static readonly System.Windows.RoutedEvent ExecutingCommandEvent = System.Windows.EventManager.RegisterRoutedEvent("ExecutingCommand", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.Controls.Events.ExecutingCommandEventArgs>), typeof(DataPresenterBase));
		internal EventHandler<Infragistics.Windows.Controls.Events.ExecutedCommandEventArgs> _executedCommand;
		public static readonly System.Windows.RoutedEvent ExecutedCommandEvent = System.Windows.EventManager.RegisterRoutedEvent("ExecutedCommand", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.Controls.Events.ExecutedCommandEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent FieldChooserOpeningEvent = System.Windows.EventManager.RegisterRoutedEvent("FieldChooserOpening", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<FieldChooserOpeningEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent FieldLayoutInitializingEvent = System.Windows.EventManager.RegisterRoutedEvent("FieldLayoutInitializing", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<FieldLayoutInitializingEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent FieldLayoutInitializedEvent = System.Windows.EventManager.RegisterRoutedEvent("FieldLayoutInitialized", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<FieldLayoutInitializedEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent FieldPositionChangedEvent = System.Windows.EventManager.RegisterRoutedEvent("FieldPositionChanged", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<FieldPositionChangedEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent FieldPositionChangingEvent = System.Windows.EventManager.RegisterRoutedEvent("FieldPositionChanging", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<FieldPositionChangingEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent GroupingEvent = System.Windows.EventManager.RegisterRoutedEvent("Grouping", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<GroupingEventArgs>), typeof(DataPresenterBase));
		public static readonly System.Windows.RoutedEvent GroupedEvent = System.Windows.EventManager.RegisterRoutedEvent("Grouped", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<GroupedEventArgs>), typeof(DataPresenterBase));
		internal EventHandler<InitializeCellValuePresenterEventArgs> _initializeCellValuePresenter;
		public static readonly System.Windows.RoutedEvent InitializeCellValuePresenterEvent = System.Windows.EventManager.RegisterRoutedEvent("InitializeCellValuePresenter", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<InitializeCellValuePresenterEventArgs>), typeof(DataPresenterBase));
		internal EventHandler<InitializeRecordEventArgs> _initializeRecord;
		public static readonly System.Windows.RoutedEvent InitializeRecordEvent = System.Windows.EventManager.RegisterRoutedEvent("InitializeRecord", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<InitializeRecordEventArgs>), typeof(DataPresenterBase));
		internal object _cachedInitializeRecordEventSuppressed;
		public bool IsEventSuppressed(object initializeRecordEvent) { return default; }
		public bool SuspendInitializeRecordFor(Infragistics.Windows.DataPresenter.Record record) { return default; }
		public void ResumeInitializeRecordFor(Infragistics.Windows.DataPresenter.Record record) { }
		public static readonly System.Windows.RoutedEvent InitializeTemplateAddRecordEvent = System.Windows.EventManager.RegisterRoutedEvent("InitializeTemplateAddRecord", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<InitializeTemplateAddRecordEventArgs>), typeof(DataPresenterBase));
		internal EventHandler<RecordActivatedEventArgs> _recordActivated;
		public static readonly System.Windows.RoutedEvent RecordActivatedEvent = System.Windows.EventManager.RegisterRoutedEvent("RecordActivated", System.Windows.RoutingStrategy.Bubble, typeof(EventHandler<RecordActivatedEventArgs>), typeof(DataPresenterBase));
		public System.Windows.RoutedEvent RecordActivatingEvent { get; set; }
		internal System.EventHandler<Infragistics.Windows.DataPresenter.Events.RecordActivatingEventArgs> _recordActivatingDelegate;
		public System.Windows.RoutedEvent RecordAddingEvent { get; set; }
		public System.Windows.RoutedEvent RecordAddedEvent { get; set; }
		public System.Windows.RoutedEvent RecordCollapsedEvent { get; set; }
		public System.Windows.RoutedEvent RecordCollapsingEvent { get; set; }
		public System.Windows.RoutedEvent RecordDeactivatingEvent { get; set; }
		internal System.EventHandler<Infragistics.Windows.DataPresenter.Events.RecordDeactivatingEventArgs> _recordDeactivatingDelegate;
		public System.Windows.RoutedEvent RecordFixedLocationChangedEvent { get; set; }
		public System.Windows.RoutedEvent RecordFixedLocationChangingEvent { get; set; }
		public System.Windows.RoutedEvent RecordsDeletedEvent { get; set; }
		public System.Windows.RoutedEvent RecordsDeletingEvent { get; set; }
		public System.Windows.RoutedEvent RecordExpandedEvent { get; set; }
		public System.Windows.RoutedEvent RecordExpandingEvent { get; set; }
		public System.Windows.RoutedEvent RecordFilterChangedEvent { get; set; }
		public System.Windows.RoutedEvent RecordFilterChangingEvent { get; set; }
		public System.Windows.RoutedEvent RecordFilterDropDownItemInitializingEvent { get; set; }
		public System.Windows.RoutedEvent RecordFilterDropDownOpeningEvent { get; set; }
		public System.Windows.RoutedEvent RecordFilterDropDownPopulatingEvent { get; set; }
		public System.Windows.RoutedEvent RecordUpdateCancelingEvent { get; set; }
		public System.Windows.RoutedEvent RecordUpdateCanceledEvent { get; set; }
		public System.Windows.RoutedEvent RecordUpdatingEvent { get; set; }
		public System.Windows.RoutedEvent RecordUpdatedEvent { get; set; }
		public System.Windows.RoutedEvent SelectedItemsChangedEvent { get; set; }
		internal Type _selectedItemsChangePending;
		public System.Windows.RoutedEvent SelectedItemsChangingEvent { get; set; }
		public System.Windows.RoutedEvent SortingEvent { get; set; }
		public System.Windows.RoutedEvent SortedEvent { get; set; }
		public System.Windows.RoutedEvent RecordsInViewChangedEvent { get; set; }
		internal System.EventHandler<Infragistics.Windows.DataPresenter.Events.RecordsInViewChangedEventArgs> _recordsInViewChangedDelegate;
		public int ScrollVersion { get; set; }
		internal object _postRecordsInViewChangedOperation;
		public System.Windows.RoutedEvent SummaryResultChangedEvent { get; set; }
		public System.Windows.RoutedEvent SummarySelectionControlClosedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.VirtualizingDataRecordCellPanel GetCellPanelForResize(System.Windows.FrameworkElement resizableItem, Infragistics.Windows.DataPresenter.Record record) { return default; }
		public Infragistics.Windows.DataPresenter.Field GetFieldForRecordResize(Infragistics.Windows.DataPresenter.FieldGridBagLayoutManager manager) { return default; }
		public void ConstrainFixedFieldMaxExtent(System.Windows.FrameworkElement resizableItem, Infragistics.Windows.Resizing.ResizeConstraints constraints, Infragistics.Windows.DataPresenter.Field field, Infragistics.Windows.DataPresenter.VirtualizingDataRecordCellPanel cellPanelForResize) { }
		internal bool _bypassScrollIntoView;
		internal Infragistics.Windows.Selection.ISelectableItem _itemPendingScrollItemIntoView;
		public void BringFieldIntoView(Infragistics.Windows.DataPresenter.Field field) { }
		public SelectionSnapshot SelectionSnapshot { get; set; }
		public bool InternalSelectRange(Infragistics.Windows.Selection.ISelectableItem item, bool p2, bool p3) { return default; }
		public double CalculateScrollOffsetFactorInRecords(Infragistics.Windows.Scrolling.ScrollSpeed speed, double viewportWidth) { return default; }
		public double CalculateScrollOffsetFactorInPixels(Infragistics.Windows.Scrolling.ScrollSpeed speed, double viewportWidth) { return default; }
		public Infragistics.Windows.DataPresenter.CellContainerGenerationMode CellContainerGenerationMode
		{
			get { return (Infragistics.Windows.DataPresenter.CellContainerGenerationMode)this.GetValue(CellContainerGenerationModeProperty); }
			set { this.SetValue(CellContainerGenerationModeProperty, value); }
		}
		public void InvalidateItemsHost() { }
			public Infragistics.Windows.DataPresenter.Record DragField { get; set; }
		public void OnDragEnd(System.Windows.Input.MouseEventArgs e, bool p2) { }
			public bool IsSynchronousControl { get; set; }
		public Infragistics.Windows.DataPresenter.FieldLayoutSettings FieldLayoutSettingsIfAllocated { get { return (FieldLayoutSettings)this.GetValue(FieldLayoutSettingsProperty); } }

		internal void SetPivotMember<T>(ref T member, T value) where T : class
		{
			member = value;
		}

		SelectionStrategyBase ISelectionHost.GetSelectionStrategyForItem(ISelectableItem item)
		{
			// One strategy per presenter; it selects through this host.
			if (_selectionStrategy == null)
				_selectionStrategy = new DataPresenterSelectionStrategy(this);

			return _selectionStrategy;
		}

		void ISelectionHost.SetPivotItem(ISelectableItem item, bool isRangeSelect)
		{
			Record record = item as Record;
			Cell cell = item as Cell;
			Field field = item as Field;

			if (record != null)
				this.SetPivotMember<Record>(ref this._pivotRecord, record);
			else if (cell != null)
				this.SetPivotMember<Cell>(ref this._pivotCell, cell);
			else if (field != null)
				this.SetPivotMember<Field>(ref this._pivotField, field);
		}

		long ICommandHost.GetCurrentState(long statesToQuery)
		{
			long state = 0L;
			Record[] recordsInView = this.GetRecordsInView(false);
			ViewableRecordCollection viewable = this.ViewableRecords;

			if (viewable != null && viewable.Count > 0 && recordsInView != null && recordsInView.Length > 0)
			{
				if (recordsInView[0] == viewable[0])
					state |= (long)States.RecordFirstDisplayed;

				if (recordsInView[recordsInView.Length - 1] == viewable[viewable.Count - 1])
					state |= (long)States.RecordLastDisplayed;
			}

			return state & statesToQuery;
		}

		int IViewPanelInfo.OverallScrollCount
		{
			get
			{
				ViewableRecordCollection viewable = this.ViewableRecords;
				return viewable != null ? viewable.Count : 0;
			}
		}

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// The root list of the data source changed: the scroll count must be recounted.
			_cachedOverallScrollCountDirty = true;
			this.InvalidateMeasure();
			return true;
		}

		private SelectionStrategyBase _selectionStrategy;
		private CustomizationsManager _customizationsManager;
		private DataPresenterExportHelper _exportHelper;
		private ScrollViewer _recordListScrollViewer;

		private FieldLayoutCollection _fieldLayouts;
		private FieldLayout _defaultFieldLayout;
		private RecordManager _rootRecordManager;
		private string _loadedCustomizations;

		/// <summary>
		/// The field layouts of the presenter, those added in XAML or code and those generated from the data.
		/// </summary>
		public FieldLayoutCollection FieldLayouts
		{
			get
			{
				if (_fieldLayouts == null)
					_fieldLayouts = new FieldLayoutCollection(this);

				return _fieldLayouts;
			}
		}

		/// <summary>
		/// The layout used for the root records: the one set, else the one flagged as default, else the first.
		/// </summary>
		public FieldLayout DefaultFieldLayout
		{
			get
			{
				if (_defaultFieldLayout != null)
					return _defaultFieldLayout;

				foreach (FieldLayout fl in this.FieldLayouts)
				{
					if (fl.IsDefault)
						return fl;
				}

				return this.FieldLayouts.Count > 0 ? this.FieldLayouts[0] : null;
			}
			set
			{
				_defaultFieldLayout = value;
			}
		}

		public SelectedItemHolder SelectedItems
		{
			get
			{
				if (_selectedItems == null)
					_selectedItems = new SelectedItemHolder(this);

				return _selectedItems;
			}
		}

		/// <summary>
		/// The record manager of the root records.
		/// </summary>
		public RecordManager RecordManager
		{
			get
			{
				if (_rootRecordManager == null)
					_rootRecordManager = new RecordManager(this);

				return _rootRecordManager;
			}
		}

		/// <summary>
		/// The root records: one per item of the data source, or one group record per group of a grouped collection view.
		/// </summary>
		public RecordCollection Records
		{
			get { return this.RecordManager.Records; }
		}

		/// <summary>
		/// The data item of the active record, if the active record is a data record.
		/// </summary>
		public object ActiveDataItem
		{
			get
			{
				DataRecord record = this.ActiveRecord as DataRecord;
				return record != null ? record.DataItem : null;
			}
		}

		/// <summary>
		/// Hands the current data source to the root record manager, which rebuilds the root records from it; each record takes
		/// the field layout that matches its item.
		/// </summary>
		internal void InitializeRecordManagerDataSource()
		{
			this.RecordManager.SetDataSource((System.Collections.IEnumerable)this.GetValue(DataSourceInternalProperty));
		}

		/// <summary>
		/// A field label was dropped onto another: the field takes the other's position in the layout (the fields there move
		/// aside), between the FieldPositionChanging and FieldPositionChanged events.
		/// </summary>
		internal void MoveField(Field field, Field targetField)
		{
			FieldPositionChangingEventArgs changing = new FieldPositionChangingEventArgs(field, FieldPositionChangeReason.Moved);
			this.RaiseFieldPositionChanging(changing);

			if (changing.Cancel)
				return;

			field.ActualPosition = targetField.ActualPosition;

			this.RaiseFieldPositionChanged(new FieldPositionChangedEventArgs(field, FieldPositionChangeReason.Moved));
		}

		/// <summary>
		/// Returns the customizations (the fields of each field layout with their positions, widths and visibility) as XML.
		/// </summary>
		public string SaveCustomizations()
		{
			System.Xml.Linq.XElement fieldLayouts = new System.Xml.Linq.XElement("fieldLayouts");

			foreach (FieldLayout fl in this.FieldLayouts)
			{
				System.Xml.Linq.XElement fields = new System.Xml.Linq.XElement("fields");

				foreach (Field field in fl.Fields)
				{
					FieldPosition position = field.ActualPosition;
					fields.Add(new System.Xml.Linq.XElement("field",
						new System.Xml.Linq.XAttribute("name", field.Name ?? string.Empty),
						new System.Xml.Linq.XAttribute("column", position.Column),
						new System.Xml.Linq.XAttribute("row", position.Row),
						new System.Xml.Linq.XAttribute("columnSpan", position.ColumnSpan),
						new System.Xml.Linq.XAttribute("rowSpan", position.RowSpan),
						new System.Xml.Linq.XAttribute("visibility", field.Visibility)));
				}

				fieldLayouts.Add(new System.Xml.Linq.XElement("fieldLayout", fields));
			}

			return new System.Xml.Linq.XElement("xamDataPresenter", fieldLayouts).ToString();
		}

		/// <summary>
		/// Applies customizations saved by <see cref="SaveCustomizations"/>: each saved field of a layout gets back its position
		/// and visibility; fields the XML does not name keep theirs.
		/// </summary>
		public void LoadCustomizations(string customizations)
		{
			GridUtilities.ValidateNotNull(customizations, "customizations");

			System.Xml.Linq.XElement root = System.Xml.Linq.XElement.Parse(customizations);
			System.Xml.Linq.XElement layoutsElement = root.Element("fieldLayouts");
			int layoutIndex = 0;

			if (layoutsElement != null)
			{
				foreach (System.Xml.Linq.XElement layoutElement in layoutsElement.Elements("fieldLayout"))
				{
					if (layoutIndex >= this.FieldLayouts.Count)
						break;

					FieldLayout fl = this.FieldLayouts[layoutIndex++];
					System.Xml.Linq.XElement fieldsElement = layoutElement.Element("fields");

					if (fieldsElement == null)
						continue;

					foreach (System.Xml.Linq.XElement fieldElement in fieldsElement.Elements("field"))
					{
						Field field = fl.Fields[(string)fieldElement.Attribute("name")];

						if (field == null)
							continue;

						field.ActualPosition = new FieldPosition(
							(int?)fieldElement.Attribute("column") ?? 0, (int?)fieldElement.Attribute("row") ?? 0,
							(int?)fieldElement.Attribute("columnSpan") ?? 1, (int?)fieldElement.Attribute("rowSpan") ?? 1);

						string visibility = (string)fieldElement.Attribute("visibility");
						if (visibility != null)
							field.Visibility = (Visibility)Enum.Parse(typeof(Visibility), visibility);
					}
				}
			}

			_loadedCustomizations = customizations;
		}

		/// <summary>
		/// Forgets the customizations loaded last.
		/// </summary>
		public void ClearCustomizations(CustomizationType customizationType)
		{
			_loadedCustomizations = null;
		}
	}
}
