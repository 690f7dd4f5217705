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
		public static string GetString(string p1) { return default; }
		public bool IsTreeView { get; set; }
		public object CustomizationsManager { get; set; }
		public bool HasFieldSettings { get; set; }
		public FieldSettings FieldSettings { get; set; }
		public Infragistics.Windows.DataPresenter.FieldLayout DefaultFieldLayout { get; set; }
		public object ViewableRecords { get; set; }
		public bool InternalSelectItem(Infragistics.Windows.DataPresenter.Field field, bool isSingleSelect, bool p3) { return default; }
		public Infragistics.Windows.DataPresenter.SelectedItemHolder SelectedItems { get; set; }
		public Infragistics.Windows.DataPresenter.Record[] GetRecordsInView(bool p1) { return default; }
		public object ActiveRecordInternal { get; set; }
		public bool IsReportControl { get; set; }
		public void InternalRemoveLogicalChild(Infragistics.Windows.DataPresenter.DataRecordPresenter lastRecordPresenter) { }
		public Infragistics.Windows.DataPresenter.ViewBase CurrentViewInternal { get; set; }
		public bool AutoFitResolved { get; set; }
		public object AutoFit { get; set; }
		public object History { get; set; }
		public void BumpScrollCountRecalcVersion() { }
		public Infragistics.Windows.DataPresenter.CellContainerGenerationMode SummaryCellContainerGenerationMode { get; set; }
		public void InternalAddLogicalChild(Infragistics.Windows.DataPresenter.DataRecordPresenter recordPresenter) { }
		public void BumpGroupByAreaStyleVersion() { }
		public void DirtyFieldChooserFields() { }
		public void InvalidateGeneratedStylesAsync(bool p1) { }
		public System.Windows.UIElement CurrentPanel { get; set; }
		private object _commandsBeingExecuted;
		public System.Collections.Generic.IEnumerable<FieldLayout> FieldLayouts { get; set; }
		public bool ClearAllSelected() { return default; }
		public bool DeleteSelectedRecords(bool p1) { return default; }
		public Infragistics.Windows.DataPresenter.Record ActiveRecord { get; set; }
		public Infragistics.Windows.DataPresenter.Cell ActiveCell { get; set; }
		public void CommitChangesToRecord(Infragistics.Windows.DataPresenter.DataRecord record) { }
		private object _recordWhoseChangesAreBeingDiscarded;
		private RecordManager _recordManager;
		private Infragistics.Windows.DataPresenter.Record _pivotRecord;
		public void SetPivotMember(ref object pivotRecord, Infragistics.Windows.DataPresenter.DataRecord dataRecord) { }
		private Infragistics.Windows.DataPresenter.Cell _pivotCell;
		public void BringRecordIntoView(Infragistics.Windows.DataPresenter.Record recordTarget) { }
		private bool _invalidateGeneratedStylesPending;
		public void OnInvalidateGeneratedStyles() { }
		private bool _isInPageUpDown;
		private Infragistics.Windows.Commands.CommandWrapper _asyncCommand;
		public void SelectFirstOrLastDisplayedRecord(bool p1, bool augment, bool toggle) { }
		public Infragistics.Windows.DataPresenter.Cell GetNavigationTargetCell(Infragistics.Windows.DataPresenter.Cell activeCell, Infragistics.Windows.DataPresenter.PanelNavigationDirection direction, Infragistics.Windows.DataPresenter.DataPresenterBase p3, bool augment, bool toggle, Infragistics.Windows.DataPresenter.PanelSiblingNavigationStyle panelSiblingNavigationStyle) { return default; }
		private bool _snaking;
		public void BringCellIntoView(Infragistics.Windows.DataPresenter.Cell targetCell) { }
		public Infragistics.Windows.DataPresenter.DataRecord FirstOverallDataRecord { get; set; }
		public Infragistics.Windows.DataPresenter.DataRecord LastOverallDataRecord { get; set; }
		public void GetRecordPresentersInViewHelper(Infragistics.Windows.DataPresenter.DataPresenterBase p1, object currentPanel, System.Collections.Generic.List<Infragistics.Windows.DataPresenter.RecordPresenter> inViewList, bool p4, bool horizontal, bool p6, bool p7, System.Type p8, bool p9, bool p10) { }
		public void ClearActiveCell() { }
		public bool EndEditMode(bool p1, bool p2) { return default; }
		public bool IsUndoEnabled { get; set; }
		private object _history;
		public object ClipboardOperationInfo { get; set; }
		public Infragistics.Windows.DataPresenter.Record GetRecord(Infragistics.Windows.Commands.ExecuteCommandInfo commandInfo) { return default; }
		public void ShowFieldChooser(Infragistics.Windows.DataPresenter.FieldLayout fieldLayout, bool p2, bool p3) { }
		public Infragistics.Windows.DataPresenter.DataPresenterCommands ExportHelper { get; set; }
		private bool _isSettingSelectedDataItems;
		public Infragistics.Windows.DataPresenter.SelectedDataItemsScope SelectedDataItemsScope { get; set; }
		public object[] SelectedDataItems { get; set; }
		private Infragistics.Windows.DataPresenter.SelectedItemHolder _selectedItems;
		public object SelectedDataItemsProperty { get; set; }
		public void SetCurrentValue(object selectedDataItemsProperty, object[] resultItemsArray) { }
		private System.WeakReference _previousSelectedRecord;
		public object SelectedDataItemProperty { get; set; }
		private bool _processingFieldAutoSize;
		private System.Collections.IList _fieldLayoutsAutoSizePending;
		private object _pendingFieldAutoSize;
		public object OnPerformFieldAutoSize { get; set; }
		public void WireLayoutUpdated(MethodDelegate p1) { }
		public object OnLayoutUpdated { get; set; }
		public bool IsFixedFieldsSupportedResolved { get; set; }
		public bool IsExportControl { get; set; }
		private object _treeFilterManager;
		private object _dataSourceRootList;
		private DataSourceRootListChangeListener _dataSourceRootListChangeListener;
		public object HorizontalScrollBarVisibilityPropertyKey { get; set; }
		public void SetValue(object horizontalScrollBarVisibilityPropertyKey, object p2) { }
		public object VerticalScrollBarVisibilityPropertyKey { get; set; }
		private object _activeRecord;
		private object _activeCell;
		public Infragistics.Windows.DataPresenter.FieldSettings FieldSettingsIfAllocated { get; set; }
		public void RemoveStatusControl(object internalStatusControl) { }
		private System.Windows.Controls.Grid _contentSiteGrid;
		public void GetGroupByAndDataAreaRows(ref int groupByAreaRow, ref int dataAreaRow) { }
		private System.Windows.Controls.Grid _dataAreaGrid;
		public System.Windows.UIElement CurrentRecordListControl { get; set; }
		private object _contentSiteDataAreaContent;
		public Infragistics.Windows.DataPresenter.GroupByAreaBase GetGroupByAreaResolved(bool p1) { return default; }
		public void AddStatusControl(object internalStatusControl) { }
		public object DataSource { get; set; }
		private System.Collections.IList _dataItems;
		public void InitializeRecordManagerDataSource() { }
		public Infragistics.Windows.DataPresenter.GroupByAreaLocation GroupByAreaLocation { get; set; }
		private object _pendingSelectedDataItemsOperation;
		private Infragistics.Windows.DataPresenter.Field _pivotField;
		public System.Collections.Generic.IList<Infragistics.Windows.DataPresenter.FieldLayoutItemBase> GetAllResizableFieldItems(Infragistics.Windows.DataPresenter.VirtualizingDataRecordCellPanel dataRecordCellArea, Infragistics.Windows.DataPresenter.Field field, bool isLabel, bool resizeInXAxis, bool p5) { return default; }
		public bool VerifyOperationIsAllowed(Infragistics.Windows.DataPresenter.UIOperation fieldAutoSizing) { return default; }
		public object Records { get; set; }
		private bool _initialResizeIsPending;
		public void AddVisualChild(System.Windows.FrameworkElement resizerBar) { }
		private ResizeController _resizeController;
		public void InitializeSpacingOnResizeController() { }
		private bool _isDerived;
		private bool? _cachedAutoFit;
		public static readonly System.Windows.DependencyProperty AutoFitProperty;
		private bool _cachedIsNestedDataDisplayEnabled;
		public static readonly System.Windows.DependencyProperty IsNestedDataDisplayEnabledProperty;
		private Infragistics.Windows.DataPresenter.CellContainerGenerationMode _cachedCellContainerGenerationMode;
		public static readonly System.Windows.DependencyProperty CellContainerGenerationModeProperty;
		private bool _cachedIsUndoEnabled;
		public static readonly System.Windows.DependencyProperty IsUndoEnabledProperty;
		public bool GetValue(object isUndoEnabledProperty) { return default; }
		public object OnUnloaded { get; set; }
		public static readonly System.Windows.DependencyProperty GroupByAreaProperty;
		private Infragistics.Windows.DataPresenter.FixedAreaScrollHelper _fixedScrollHelper;
		private Infragistics.Controls.TouchScrollHelper _scrollHelper;
		private System.Windows.Size _lastMeasureSize;
		public void BumpGridMeasureVersion() { }
		private GroupByArea _groupByArea;
		public static readonly System.Windows.DependencyProperty FieldLayoutSettingsProperty;
		public void CoerceValue(object fieldLayoutSettingsProperty) { }
		public static readonly System.Windows.DependencyProperty FieldSettingsProperty;
		public static object ViewableRecordsPropertyKey { get; set; }
		public RecordManager RecordManager { get; set; }
		public bool IsApplyingCustomizations { get; set; }
		private Infragistics.Windows.DataPresenter.SummaryDefinition _lastKeyDownInfo;
		private Infragistics.Windows.DataPresenter.DataPresenterBase _fieldDragManager;
		private System.Windows.Input.MouseButtonEventArgs _previewMouseDownArgs;
		private int _renderVersion;
		public static object RenderVersionPropertyKey { get; set; }
		public static readonly System.Windows.DependencyProperty SortRecordsByDataTypeProperty;
		public void BumpSortVersion() { }
		public static readonly System.Windows.DependencyProperty DataSourceProperty;
		public static object DataSourceInternalPropertyKey { get; set; }
		public static readonly System.Windows.DependencyProperty DataSourceInternalProperty;
		public bool IsExporting { get; set; }
		public bool SuppressExportingDataSourceException { get; set; }
		private bool _dataSourceHasBeenCleared;
		public void ClearUndoHistory() { }
		private int _fieldLayoutAutoSizeViewableCount;
		public void ResetAllRecordsAutoSizeMaxDepth() { }
		public void OnProcessSortCriteria(object defaultFieldLayout) { }
		private object _dataSourceRootChildListWrappers;
		public void ClearActiveRecord(bool p1) { }
		public static readonly System.Windows.DependencyProperty GroupByAreaLocationProperty;
		public static readonly System.Windows.DependencyProperty GroupByAreaStyleProperty;
		public void SetGroupByAreaStyle() { }
		public static readonly System.Windows.DependencyProperty GroupByAreaFieldLabelStyleProperty;
		public static readonly System.Windows.DependencyProperty GroupByAreaFieldLabelStyleSelectorProperty;
		private System.ComponentModel.INotifyPropertyChanged _x_FieldSettings;
		private System.ComponentModel.INotifyPropertyChanged _x_FieldLayoutSettings;
		public static readonly System.Windows.DependencyProperty CurrentViewProperty;
		private System.Windows.UIElement _rootRecordListControl;
		public void OnIsFocusWithinChanged(bool p1) { }
		private object _defaultConverterCulture;
		public void RaiseEventHelper(Infragistics.Windows.DataPresenter.Events.AssigningFieldLayoutToItemEventArgs args) { }
		public static readonly System.Windows.RoutedEvent AssigningFieldLayoutToItemEvent;
		public static readonly System.Windows.RoutedEvent QuerySummaryResultEvent;
		public System.Globalization.CultureInfo DefaultConverterCulture { get; set; }
		public static readonly System.Windows.RoutedEvent CellActivatedEvent;
		public static readonly System.Windows.RoutedEvent CellActivatingEvent;
		public static readonly System.Windows.RoutedEvent CellChangedEvent;
		public static readonly System.Windows.RoutedEvent CellDeactivatingEvent;
		private System.EventHandler<Infragistics.Windows.DataPresenter.Events.CellsInViewChangedEventArgs> _cellsInViewChangedEventHandler;
		public static readonly System.Windows.RoutedEvent CellUpdatingEvent;
		public static readonly System.Windows.RoutedEvent CellUpdatedEvent;
		public static readonly System.Windows.RoutedEvent ClipboardCopyingEvent;
		public static readonly System.Windows.RoutedEvent ClipboardOperationErrorEvent;
		public static readonly System.Windows.RoutedEvent ClipboardPastingEvent;
		public static readonly System.Windows.RoutedEvent CustomFilterSelectionControlOpeningEvent;
		public static readonly System.Windows.RoutedEvent DataErrorEvent;
		private object _dataValueChanged;
		public static readonly System.Windows.RoutedEvent DataValueChangedEvent;
		public static readonly System.Windows.RoutedEvent EditModeEndedEvent;
		public static readonly System.Windows.RoutedEvent EditModeEndingEvent;
		public static readonly System.Windows.RoutedEvent EditModeStartedEvent;
		public static readonly System.Windows.RoutedEvent EditModeStartingEvent;
		public static readonly System.Windows.RoutedEvent EditModeValidationErrorEvent;
		private object _executingCommand;
		public static readonly System.Windows.RoutedEvent ExecutingCommandEvent;
		private object _executedCommand;
		public static readonly System.Windows.RoutedEvent ExecutedCommandEvent;
		public static readonly System.Windows.RoutedEvent FieldChooserOpeningEvent;
		public static readonly System.Windows.RoutedEvent FieldLayoutInitializingEvent;
		public static readonly System.Windows.RoutedEvent FieldLayoutInitializedEvent;
		public static readonly System.Windows.RoutedEvent FieldPositionChangedEvent;
		public static readonly System.Windows.RoutedEvent FieldPositionChangingEvent;
		public static readonly System.Windows.RoutedEvent GroupingEvent;
		public static readonly System.Windows.RoutedEvent GroupedEvent;
		private object _initializeCellValuePresenter;
		public static readonly System.Windows.RoutedEvent InitializeCellValuePresenterEvent;
		private object _initializeRecord;
		public static readonly System.Windows.RoutedEvent InitializeRecordEvent;
		private object _cachedInitializeRecordEventSuppressed;
		public bool IsEventSuppressed(object initializeRecordEvent) { return default; }
		public bool SuspendInitializeRecordFor(Infragistics.Windows.DataPresenter.Record record) { return default; }
		public void ResumeInitializeRecordFor(Infragistics.Windows.DataPresenter.Record record) { }
		public static readonly System.Windows.RoutedEvent InitializeTemplateAddRecordEvent;
		private object _recordActivated;
		public static readonly System.Windows.RoutedEvent RecordActivatedEvent;
		public object RecordActivatingEvent { get; set; }
		private System.EventHandler<Infragistics.Windows.DataPresenter.Events.RecordActivatingEventArgs> _recordActivatingDelegate;
		public object RecordAddingEvent { get; set; }
		public object RecordAddedEvent { get; set; }
		public object RecordCollapsedEvent { get; set; }
		public object RecordCollapsingEvent { get; set; }
		public object RecordDeactivatingEvent { get; set; }
		private System.EventHandler<Infragistics.Windows.DataPresenter.Events.RecordDeactivatingEventArgs> _recordDeactivatingDelegate;
		public object RecordFixedLocationChangedEvent { get; set; }
		public object RecordFixedLocationChangingEvent { get; set; }
		public object RecordsDeletedEvent { get; set; }
		public object RecordsDeletingEvent { get; set; }
		public object RecordExpandedEvent { get; set; }
		public object RecordExpandingEvent { get; set; }
		public object RecordFilterChangedEvent { get; set; }
		public object RecordFilterChangingEvent { get; set; }
		public object RecordFilterDropDownItemInitializingEvent { get; set; }
		public object RecordFilterDropDownOpeningEvent { get; set; }
		public object RecordFilterDropDownPopulatingEvent { get; set; }
		public object RecordUpdateCancelingEvent { get; set; }
		public object RecordUpdateCanceledEvent { get; set; }
		public object RecordUpdatingEvent { get; set; }
		public object RecordUpdatedEvent { get; set; }
		public object SelectedItemsChangedEvent { get; set; }
		private object _selectedItemsChangePending;
		public object SelectedItemsChangingEvent { get; set; }
		public object SortingEvent { get; set; }
		public object SortedEvent { get; set; }
		public object RecordsInViewChangedEvent { get; set; }
		private System.EventHandler<Infragistics.Windows.DataPresenter.Events.RecordsInViewChangedEventArgs> _recordsInViewChangedDelegate;
		public int ScrollVersion { get; set; }
		private object _postRecordsInViewChangedOperation;
		public object SummaryResultChangedEvent { get; set; }
		public object SummarySelectionControlClosedEvent { get; set; }
		public Infragistics.Windows.DataPresenter.VirtualizingDataRecordCellPanel GetCellPanelForResize(System.Windows.FrameworkElement resizableItem, Infragistics.Windows.DataPresenter.Record record) { return default; }
		public Infragistics.Windows.DataPresenter.Field GetFieldForRecordResize(Infragistics.Windows.DataPresenter.FieldGridBagLayoutManager manager) { return default; }
		public void ConstrainFixedFieldMaxExtent(System.Windows.FrameworkElement resizableItem, Infragistics.Windows.Resizing.ResizeConstraints constraints, Infragistics.Windows.DataPresenter.Field field, Infragistics.Windows.DataPresenter.VirtualizingDataRecordCellPanel cellPanelForResize) { }
		public void RemoveVisualChild(System.Windows.FrameworkElement resizerBar) { }
		private bool _bypassScrollIntoView;
		private Infragistics.Windows.Selection.ISelectableItem _itemPendingScrollItemIntoView;
		public void BringFieldIntoView(Infragistics.Windows.DataPresenter.Field field) { }
		public object SelectionSnapshot { get; set; }
		public bool InternalSelectRange(Infragistics.Windows.Selection.ISelectableItem item, bool p2, bool p3) { return default; }
		public double CalculateScrollOffsetFactorInRecords(Infragistics.Windows.Scrolling.ScrollSpeed speed, double viewportWidth) { return default; }
		public double CalculateScrollOffsetFactorInPixels(Infragistics.Windows.Scrolling.ScrollSpeed speed, double viewportWidth) { return default; }
		public Infragistics.Windows.DataPresenter.CellContainerGenerationMode CellContainerGenerationMode { get; set; }
		public void InvalidateItemsHost() { }
			public Infragistics.Windows.DataPresenter.Record DragField { get; set; }
		public void OnDragEnd(System.Windows.Input.MouseEventArgs e, bool p2) { }
	}
}
