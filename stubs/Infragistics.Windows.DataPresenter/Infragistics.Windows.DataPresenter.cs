// Stands in for the DataPresenter's grid engine types that no folder holds (records, record collections and managers,
// presenters, views and panels, field and layout settings, field types, layout managers, enums): plain stand-ins with the
// members the DataPresenter's files call, written from those calls; enums carry the values the files name.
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
	public enum AddNewRecordLocation
	{
		OnBottom,
	}

	public enum AllowFieldFixing
	{
		No,
		Far,
		Near,
		NearOrFar,
	}

	public enum AllowFieldMoving
	{
		No,
	}

	public partial class AsyncPageCommand
	{
		public AsyncPageCommand(Infragistics.Windows.DataPresenter.DataPresenterBase p1) { }
	}

	public enum AutoArrangeCells
	{
		TopToBottom,
	}

	public enum AutoFitMode
	{
		Default,
		Always,
		Never,
		OnlyWithVisibleStarFields,
		ExtendLastField,
	}

	public enum AutoFitState
	{
		None,
		Width,
		Height,
		WidthAndHeight,
	}

	public enum AutoSizeCalculationFlags
	{
		RecalculateRecords,
		UseTemplateRecordAsFallback,
	}

	public enum BindingRetentionMode
	{
		AutoRelease,
	}

	public enum BindingType
	{
		Unbound,
		UseNameBinding,
	}

	public partial class CardView
	{
		public Infragistics.Windows.DataPresenter.CardViewSettings ViewSettings { get; set; }
	}

	public partial class CardViewCard
	{
		public bool IsCollapsed { get; set; }
	}

	public partial class CardViewPanel
	{
		public CardViewSettings ViewSettings { get; set; }
	}

	public partial class CardViewSettings
	{
		public bool AllowCardWidthResizing { get; set; }
		public bool AllowCardHeightResizing { get; set; }
		public System.Windows.Thickness Padding { get; set; }
			public System.Windows.Controls.Orientation Orientation { get; set; }
		public double CardWidth { get; set; }
		public double CardHeight { get; set; }
	}

	public partial class Cell
	{
		public Field Field { get; set; }
		public CellValuePresenter AssociatedCellValuePresenter { get; set; }
		public void EndEditMode(bool p1) { this.IsInEditMode = false; }
		public DataRecord Record { get; set; }
		public bool IsInEditMode { get; set; }
		public bool IsEditingAllowed { get; set; }
		public bool IsActive { get; set; }
		public void FocusIfActive() { }
		public bool IsSelected { get; set; }
		public void InternalSelect(bool p1) { }
		public Infragistics.Windows.DataPresenter.DataPresenterBase DataPresenter { get; set; }
		public System.Type EditAsTypeResolved { get; set; }
			public bool IsOnSameTier(Infragistics.Windows.DataPresenter.Cell activeCell, System.Windows.Controls.Orientation tierOrientation) { return default; }
	}

	public enum CellClickAction
	{
		EnterEditModeIfAllowed,
		SelectCell,
		SelectRecord,
	}

	public enum CellContainerGenerationMode
	{
		PreLoad,
	}

	public partial class CellElementKey
	{
		public CellElementKey(Infragistics.Windows.DataPresenter.Field p1) { }
	}

	public enum CellPageSpanStrategy
	{
		Continue,
	}

	public partial class CellPlaceholder
	{
		public CellPlaceholder(bool isCardView) { }
		public static readonly System.Windows.DependencyProperty IsLabelProperty = System.Windows.DependencyProperty.Register("IsLabel", typeof(object), typeof(CellPlaceholder), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty FieldProperty = System.Windows.DependencyProperty.Register("Field", typeof(Infragistics.Windows.DataPresenter.Field), typeof(CellPlaceholder), new System.Windows.FrameworkPropertyMetadata(default(Infragistics.Windows.DataPresenter.Field)));
		public static bool IsInMeasure { get; set; }
		public Infragistics.Windows.DataPresenter.Field Field
		{
			get { return (Infragistics.Windows.DataPresenter.Field)this.GetValue(FieldProperty); }
			set { this.SetValue(FieldProperty, value); }
		}
		public System.Windows.Controls.Control ChildCellElement { get; set; }
		public void EnsureHasOwnControl() { }
	}

	public enum CellPresentation
	{
		CardView,
		GridView,
	}

	public partial class CellPresenter
	{
		public CellValuePresenter CellValuePresenter { get; set; }
		public LabelPresenter LabelPresenter { get; set; }
		public void InvalidateLayoutElement() { }
	}

	public partial class CellPresenterLayoutElementBase
	{
	}

	public partial class CellTextConverterInfo
	{
		public static CellTextConverterInfo GetCachedConverter(Infragistics.Windows.DataPresenter.Field p1) { return default; }
		public void ConvertDisplayText(string p1, out System.Exception conversionError) { conversionError = default; }
	}

	public partial class CellValuePresenter
	{
		public bool StartEditMode() { return default; }
		public Cell Cell { get; set; }
		public Record Record { get; set; }
		public ValueEditor Editor { get; set; }
	}

	public partial class CheckBoxField
	{
		public static readonly System.Windows.DependencyProperty IsThreeStateProperty = System.Windows.DependencyProperty.Register("IsThreeState", typeof(object), typeof(CheckBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
	}

	public enum ChildRecordsDisplayOrder
	{
		AfterParent,
	}

	public partial class ComboBoxField
	{
		public static readonly System.Windows.DependencyProperty ComboBoxStyleProperty = System.Windows.DependencyProperty.Register("ComboBoxStyle", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty DisplayMemberPathProperty = System.Windows.DependencyProperty.Register("DisplayMemberPath", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty DisplayValueSourceProperty = System.Windows.DependencyProperty.Register("DisplayValueSource", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty DropDownButtonDisplayModeProperty = System.Windows.DependencyProperty.Register("DropDownButtonDisplayMode", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty DropDownButtonStyleProperty = System.Windows.DependencyProperty.Register("DropDownButtonStyle", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty DropDownResizeModeProperty = System.Windows.DependencyProperty.Register("DropDownResizeMode", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty IsEditableProperty = System.Windows.DependencyProperty.Register("IsEditable", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty ItemsSourceProperty = System.Windows.DependencyProperty.Register("ItemsSource", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty LimitToListProperty = System.Windows.DependencyProperty.Register("LimitToList", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty MaxDropDownHeightProperty = System.Windows.DependencyProperty.Register("MaxDropDownHeight", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty MaxDropDownWidthProperty = System.Windows.DependencyProperty.Register("MaxDropDownWidth", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty MinDropDownWidthProperty = System.Windows.DependencyProperty.Register("MinDropDownWidth", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty PreDropDownAreaTemplateProperty = System.Windows.DependencyProperty.Register("PreDropDownAreaTemplate", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty PostDropDownAreaTemplateProperty = System.Windows.DependencyProperty.Register("PostDropDownAreaTemplate", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty ValuePathProperty = System.Windows.DependencyProperty.Register("ValuePath", typeof(object), typeof(ComboBoxField), new System.Windows.FrameworkPropertyMetadata(default(object)));
	}

	public partial class CPGridBagLayoutManager
	{
		public CPGridBagLayoutManager(Infragistics.Windows.DataPresenter.Field p1, System.Windows.Size constrainedSize) { }
		public void Initialize(object p1, System.Windows.Rect empty, System.Windows.Rect empty3, System.Windows.Rect empty4) { }
		public bool ExpandToFitHeight { get; set; }
		public bool ExpandToFitWidth { get; set; }
		public System.Windows.Size ConstrainedSize { get; set; }
	}

	public partial class CustomFilterSelectionControl
	{
		public CustomFilterSelectionControl(RecordFilter recordFilter, object recordManager) { }
		public static readonly System.Windows.DependencyProperty TitleDescriptionProperty = System.Windows.DependencyProperty.Register("TitleDescription", typeof(object), typeof(CustomFilterSelectionControl), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public bool IsDirty { get; set; }
		public string CancelMessageText { get; set; }
		public string CancelMessageTitle { get; set; }
	}

	public enum DataDisplayMode
	{
		FlattenedHierarchical,
	}

	public partial class DataErrorInfo
	{
		public DataErrorInfo(DataRecord record, Infragistics.Windows.DataPresenter.Field field, System.Exception exception, DataErrorOperation operation, string message) { }
	}

	public enum DataErrorOperation
	{
	}

	public partial class DataItemPresenter
	{
	}

	public enum DataItemUpdateTrigger
	{
		Default,
		OnLeaveCell,
	}

	public static partial class DataPresenterBrushKeys
	{
		public static object TreeLinePen { get; set; }
	}

	public partial class DataPresenterExportControlBase
	{
		public static object CloneHelper(Infragistics.Windows.DependencyObjectNotifier sourceSummary, bool p2) { return default; }
	}

	public partial class DataPresenterGeneric
	{
		/// <summary>
		/// Locates the DataPresenter's generic theme resources.
		/// </summary>
		public class Locator
		{
		}
	}

	public partial class DataPresenterReportControl
	{
		public Infragistics.Windows.Reporting.ReportSection Section { get; set; }
	}

	public partial class DataRecord
	{
		/// <summary>
		/// Creates the record of a data item in a record collection.
		/// </summary>
		public static DataRecord Create(RecordCollectionBase dataRecordsColl, object dataItem, bool isAddRecord, int index, out bool summaryRecordCreated)
		{
			summaryRecordCreated = false;
			DataRecord record = new DataRecord();
			record.DataItem = dataItem;
			record.ParentCollection = dataRecordsColl;
			record.IsAddRecord = isAddRecord;
			if (dataRecordsColl != null && dataRecordsColl.ParentRecordManager != null)
			{
				record.RecordManager = dataRecordsColl.ParentRecordManager;
				record.DataPresenter = dataRecordsColl.ParentRecordManager.DataPresenter;
				record.FieldLayout = dataRecordsColl.ParentRecordManager.FieldLayout;
			}
			return record;
		}
		internal Infragistics.Windows.DataPresenter.FieldLayout.LayoutPropertyDescriptorProvider PropertyDescriptorProvider { get; set; }
		public bool IsDataChanged { get; set; }
		public void CancelUpdate() { }
		public Cell FirstDisplayedCell { get; set; }
		public Infragistics.Windows.DataPresenter.Cell LastDisplayedCell { get; set; }
		public object DataItem { get; set; }
		public bool HasSelectedCells { get; set; }
		public bool IsDeleted { get; set; }
		public void RefreshCellValues(System.Collections.Generic.List<Infragistics.Windows.DataPresenter.Field> fieldsToRefresh, bool p2) { }
		public void FireInitializeRecord() { }
		public bool GetIsEditingAllowed(Infragistics.Windows.DataPresenter.Field p1) { return default; }
			public object GetCellClickActionResolved(Infragistics.Windows.DataPresenter.Field field) { return default; }
		public bool IsAddRecord { get; set; }
	}

	public partial class DataRecordCellArea
	{
	}

	public partial class DataRecordPresenter
	{
		public CellValuePresenter[] GetChildCellValuePresenters() { return default; }
		public double AutoFitCellAreaHeight { get; set; }
		public double AutoFitCellAreaWidth { get; set; }
		public void PrepareContainerForItem(DataRecord templateRecord) { }
		public void InitializeHeaderContent(bool p1) { }
	}

	public enum DataRecordSizingMode
	{
		IndividuallySizable,
		SizedToContentAndIndividuallySizable,
		SizableSynchronized,
	}

	public enum DataValueChangedScope
	{
		Default,
		OnlyRecordsInView,
	}

	public partial class DataViewPropertyDescriptorProvider
	{
		public System.Data.DataView View { get; set; }
	}

	public partial class DateTimeField
	{
		public static readonly System.Windows.DependencyProperty AllowDropDownProperty = System.Windows.DependencyProperty.Register("AllowDropDown", typeof(object), typeof(DateTimeField), new System.Windows.FrameworkPropertyMetadata(default(object)));
	}

	public enum EditModeBehaviorOnDataUpdate
	{
		Default,
		UpdateEditValue,
	}

	public enum EditorPropId
	{
		AcceptsReturn,
		AcceptsTab,
		HorizontalScrollbarVisibility,
		TextAlignment,
		TextWrapping,
		VerticalScrollbarVisibility,
	}

	public enum ExcelStyleFilterSearchOperator
	{
		Default,
		Like,
	}

	public partial class ExpandableFieldRecord
	{
		public bool HasVisibleChildren { get; set; }
		public bool IsHeaderVisible { get; set; }
	}

	public enum ExpandableFieldRecordExpansionMode
	{
		ExpandAlways,
		Default,
		ShowExpansionIndicatorIfSiblingsExist,
	}

	public enum ExpandableFieldRecordHeaderDisplayMode
	{
		NeverDisplayHeader,
		Default,
		AlwaysDisplayHeader,
	}

	public partial class ExportLayoutInformation
	{
		public ExportLayoutInformation(Infragistics.Windows.DataPresenter.FieldLayout fieldLayout, bool header) { }
		public FieldPosition? GetFieldPosition(object p1, bool header) { return default; }
	}

	public enum FieldAutoSizeOptions
	{
		None,
		Label,
		All,
	}

	public enum FieldAutoSizeScope
	{
		Default,
		RecordsInView,
		ViewableRecords,
	}

	public partial class FieldCalculationSettings
	{
			public string Formula { get; set; }
	}

	public partial class FieldCollection
	{
		public int Version { get; set; }
		public void RefreshDataValueChangedCounts() { }
		public void OnFieldNameChanged(Infragistics.Windows.DataPresenter.Field field, string p2, string p3) { }
			public void BumpVersion() { this.Version++; }
	}

	public partial class FieldGridBagLayoutManager
	{
		public static object ConvertLayoutItems(object resizableItems) { return default; }
		public System.Collections.Generic.Dictionary<ILayoutItem, System.Windows.Size> PerformAutoSize(object instance, System.Windows.Rect p2, System.Collections.Generic.Dictionary<ILayoutItem, System.Windows.Size> preferredSizes, object isGridBagAutoFitWidth, object isGridBagAutoFitHeight, out System.Collections.Generic.Dictionary<ILayoutItem, bool> growItems, out System.Collections.Generic.Dictionary<ILayoutItem, bool> shrinkItems, bool resizeInXAxis = false, bool p9 = false) { growItems = null; shrinkItems = null; return default; }
		public bool ResizeItems(System.Collections.Generic.Dictionary<ILayoutItem, System.Windows.Size> desiredSizes, bool resizeInXAxis, object p3, bool p4, object preferred, System.Collections.Generic.Dictionary<ILayoutItem, bool> p6) { return default; }
		public FieldLayoutItemBase GetLayoutItem(Infragistics.Windows.DataPresenter.Field field, bool isLabel) { return default; }
		public object CellPanel { get; set; }
		public void InitializePanelReference(VirtualizingDataRecordCellPanel cellPanelForResize) { }
		public void InvalidateLayout() { }
		public void VerifyLayout() { }
		public void GetResizeRange(object instance, object availableRect, FieldLayoutItemBase item, out double minWidthDelta, out double maxWidthDelta, out double minHeightDelta, out double maxHeightDelta, object isGridBagAutoFitWidth, object isGridBagAutoFitHeight, object p10) { minWidthDelta = default; maxWidthDelta = default; minHeightDelta = default; maxHeightDelta = default; }
		public void LayoutContainer(object instance, object itemSize) { }
		public System.Collections.Generic.Dictionary<ILayoutItem, System.Windows.Size> ResizeItem(object instance, object itemSize, FieldLayoutItemBase labelLayoutItem, double p4, double p5, object isGridBagAutoFitWidth, object isGridBagAutoFitHeight, object p8, out System.Collections.Generic.Dictionary<ILayoutItem, bool> preAffectedFrozenItemSizeDeltas, out System.Collections.Generic.Dictionary<ILayoutItem, bool> preAffectedNonFrozenItemSizeDeltas) { preAffectedFrozenItemSizeDeltas = null; preAffectedNonFrozenItemSizeDeltas = null; return default; }
		public System.Windows.Size CalculatePreferredSize() { return default; }
	}

	public enum FieldGroupByMode
	{
		Default,
		Text,
		OutlookDate,
			Value,
	}

	public partial class FieldLayoutItem
	{
		public FieldLayoutItem(Infragistics.Windows.DataPresenter.Field p1, bool p2) { }
	}

	public partial class FieldLayoutItemBase
	{
		public static bool ShouldSynchronize(LayoutItemSize sizeType, Infragistics.Windows.DataPresenter.Field p2) { return default; }
		public Infragistics.Windows.DataPresenter.Field Field { get; set; }
		public bool IsLabel { get; set; }
		public object RecordSizingMode { get; set; }
	}

	public partial class FieldLayoutSettings
	{
		public bool HasFieldBinding { get; set; }
		public static readonly System.Windows.DependencyProperty AutoGenerateFieldsProperty = System.Windows.DependencyProperty.Register("AutoGenerateFields", typeof(bool), typeof(FieldLayoutSettings), new System.Windows.FrameworkPropertyMetadata(KnownBoxes.TrueBox));
		/// <summary>
		/// Whether the layouts generate a field for each property of the data that no field names.
		/// </summary>
		public bool AutoGenerateFields
		{
			get { return (bool)this.GetValue(AutoGenerateFieldsProperty); }
			set { this.SetValue(AutoGenerateFieldsProperty, value); }
		}
	}

	public partial class FieldLayoutTemplateGenerator
	{
		public bool IsGeneratingTemplates { get; set; }
		public void GenerateTemplates() { }
		public System.Windows.Controls.ColumnDefinition DefaultColumnDefinition { get; set; }
		public System.Windows.Controls.RowDefinition DefaultRowDefinition { get; set; }
		public System.Windows.Controls.Grid TemplateGrid { get; set; }
			public Infragistics.Windows.DataPresenter.GridFieldMap GridFieldMap { get; set; }
	}

	public partial struct FieldLength
	{
		public static FieldLength? Empty { get; set; }
		public bool IsStar { get; set; }
		public bool IsAbsolute { get; set; }
		public double Value { get; set; }
		public bool IsAnyAuto { get; set; }
		public bool IsInitialAuto { get; set; }
	}

	public partial struct FieldPosition
	{
		public FieldPosition(int column, int row, int columnSpan, int rowSpan)
		{
			this.Column = column;
			this.Row = row;
			this.ColumnSpan = columnSpan;
			this.RowSpan = rowSpan;
		}

		public int Row { get; set; }
		public int Column { get; set; }
		public int RowSpan { get; set; }
		public int ColumnSpan { get; set; }
	}

	public partial class FieldPositionAction
	{
		public FieldPositionAction(Infragistics.Windows.DataPresenter.Field[] p1, object p2, object p3, FixedFieldLocation fixedLocation) { }
		public static object GetUndoReason(FieldPositionChangeReason changeReason) { return default; }
	}

	public enum FieldPositionChangeReason
	{
		Unfix,
		Fix,
		Moved,
	}

	public enum FieldResizingArea
	{
		CellsOnly,
		LabelsOnly,
	}

	public partial class FieldSettings
	{
		public static readonly System.Windows.DependencyProperty CellValuePresenterStyleSelectorProperty = System.Windows.DependencyProperty.Register("CellValuePresenterStyleSelector", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty EditorStyleSelectorProperty = System.Windows.DependencyProperty.Register("EditorStyleSelector", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty CollapseWhenEmptyProperty = System.Windows.DependencyProperty.Register("CollapseWhenEmpty", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty DataValueChangedHistoryLimitProperty = System.Windows.DependencyProperty.Register("DataValueChangedHistoryLimit", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty DataValueChangedNotificationsActiveProperty = System.Windows.DependencyProperty.Register("DataValueChangedNotificationsActive", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty DataValueChangedScopeProperty = System.Windows.DependencyProperty.Register("DataValueChangedScope", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty EditModeBehaviorOnDataUpdateProperty = System.Windows.DependencyProperty.Register("EditModeBehaviorOnDataUpdate", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty ExcelStyleFilterSearchOperatorProperty = System.Windows.DependencyProperty.Register("ExcelStyleFilterSearchOperator", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty FilterConditionOptimizationThresholdProperty = System.Windows.DependencyProperty.Register("FilterConditionOptimizationThreshold", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty FilterComparerProperty = System.Windows.DependencyProperty.Register("FilterComparer", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty FilterEvaluatorProperty = System.Windows.DependencyProperty.Register("FilterEvaluator", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty SupportDataErrorInfoProperty = System.Windows.DependencyProperty.Register("SupportDataErrorInfo", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty WidthProperty = System.Windows.DependencyProperty.Register("Width", typeof(FieldLength?), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(FieldLength?)));
		public static readonly System.Windows.DependencyProperty HeightProperty = System.Windows.DependencyProperty.Register("Height", typeof(FieldLength?), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(FieldLength?)));
		public static readonly System.Windows.DependencyProperty ForceCellVirtualizationProperty = System.Windows.DependencyProperty.Register("ForceCellVirtualization", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty AutoSizeOptionsProperty = System.Windows.DependencyProperty.Register("AutoSizeOptions", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty AutoSizeScopeProperty = System.Windows.DependencyProperty.Register("AutoSizeScope", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty FilterLabelIconDropDownTypeProperty = System.Windows.DependencyProperty.Register("FilterLabelIconDropDownType", typeof(object), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty AllowEditProperty = System.Windows.DependencyProperty.Register("AllowEdit", typeof(bool?), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(null));
		public static readonly System.Windows.DependencyProperty AllowFixingProperty = System.Windows.DependencyProperty.Register("AllowFixing", typeof(AllowFieldFixing?), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(null));
		public static readonly System.Windows.DependencyProperty AllowGroupByProperty = System.Windows.DependencyProperty.Register("AllowGroupBy", typeof(bool?), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(bool?)));
		public static readonly System.Windows.DependencyProperty AllowHidingProperty = System.Windows.DependencyProperty.Register("AllowHiding", typeof(bool?), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(null));
		public static readonly System.Windows.DependencyProperty AllowRecordFilteringProperty = System.Windows.DependencyProperty.Register("AllowRecordFiltering", typeof(bool?), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(null));
		public static readonly System.Windows.DependencyProperty AllowResizeProperty = System.Windows.DependencyProperty.Register("AllowResize", typeof(bool?), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(null));
		public static readonly System.Windows.DependencyProperty CellValuePresenterStyleProperty = System.Windows.DependencyProperty.Register("CellValuePresenterStyle", typeof(System.Windows.Style), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(System.Windows.Style)));
		public static readonly System.Windows.DependencyProperty EditorStyleProperty = System.Windows.DependencyProperty.Register("EditorStyle", typeof(System.Windows.Style), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(System.Windows.Style)));
		public static readonly System.Windows.DependencyProperty EditorTypeProperty = System.Windows.DependencyProperty.Register("EditorType", typeof(System.Type), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(System.Type)));
		public static readonly System.Windows.DependencyProperty EditAsTypeProperty = System.Windows.DependencyProperty.Register("EditAsType", typeof(System.Type), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(System.Type)));
		public static readonly System.Windows.DependencyProperty GroupByModeProperty = System.Windows.DependencyProperty.Register("GroupByMode", typeof(FieldGroupByMode), typeof(FieldSettings), new System.Windows.FrameworkPropertyMetadata(default(FieldGroupByMode)));
		public bool HasFieldBinding { get; set; }
		public System.Collections.IComparer GroupByComparer { get; set; }
		public IGroupByEvaluator GroupByEvaluator { get; set; }
		public FieldGroupByMode GroupByMode
		{
			get { return (FieldGroupByMode)this.GetValue(GroupByModeProperty); }
			set { this.SetValue(GroupByModeProperty, value); }
		}
		public System.Windows.Style GroupByRecordPresenterStyle { get; set; }
		public InvalidValueBehavior InvalidValueBehavior { get; set; }
		public LabelClickAction LabelClickAction { get; set; }
		public System.Collections.IComparer SortComparer { get; set; }
		public double LabelHeight { get; set; }
		public double LabelMaxHeight { get; set; }
		public double LabelMaxWidth { get; set; }
		public double LabelMinHeight { get; set; }
		public double CellWidth { get; set; }
		public DataItemUpdateTrigger DataItemUpdateTrigger { get; set; }
		public System.Type EditorType
		{
			get { return (System.Type)this.GetValue(EditorTypeProperty); }
			set { this.SetValue(EditorTypeProperty, value); }
		}
		public System.Type EditAsType
		{
			get { return (System.Type)this.GetValue(EditAsTypeProperty); }
			set { this.SetValue(EditAsTypeProperty, value); }
		}
		public System.Windows.Visibility? CellVisibilityWhenGrouped { get; set; }
		public ExpandableFieldRecordExpansionMode ExpandableFieldRecordExpansionMode { get; set; }
		public ExpandableFieldRecordHeaderDisplayMode ExpandableFieldRecordHeaderDisplayMode { get; set; }
		public System.Windows.Style FilterCellEditorStyle { get; set; }
		public System.Windows.Style FilterCellValuePresenterStyle { get; set; }
		public System.Windows.Visibility? FilterClearButtonVisibility { get; set; }
		public FilterEvaluationTrigger FilterEvaluationTrigger { get; set; }
		public FilterOperandUIType FilterOperandUIType { get; set; }
		public ComparisonOperator? FilterOperatorDefaultValue { get; set; }
		public ComparisonOperatorFlags? FilterOperatorDropDownItems { get; set; }
		public FieldSortComparisonType FilterStringComparisonType { get; set; }
		public bool? AllowCellVirtualization { get; set; }
		public double LabelMinWidth { get; set; }
		public System.Windows.TextAlignment? LabelTextAlignment { get; set; }
		public System.Windows.TextTrimming? LabelTextTrimming { get; set; }
		public System.Windows.TextWrapping? LabelTextWrapping { get; set; }
		public double LabelWidth { get; set; }
		public NonSpecificNotificationBehavior NonSpecificNotificationBehavior { get; set; }
		public bool ShouldSerialize() { return default; }
		public FieldSortComparisonType SortComparisonType { get; set; }
		public SummaryUIType SummaryUIType { get; set; }
		public bool? AllowGroupBy
		{
			get { return (bool?)this.GetValue(AllowGroupByProperty); }
			set { this.SetValue(AllowGroupByProperty, value); }
		}
		public System.Windows.Style CellPresenterStyle { get; set; }
		public System.Windows.Style CellValuePresenterStyle
		{
			get { return (System.Windows.Style)this.GetValue(CellValuePresenterStyleProperty); }
			set { this.SetValue(CellValuePresenterStyleProperty, value); }
		}
		public System.Windows.Style EditorStyle
		{
			get { return (System.Windows.Style)this.GetValue(EditorStyleProperty); }
			set { this.SetValue(EditorStyleProperty, value); }
		}
	}

	public partial struct FieldSize
	{
		public FieldSize(double naN) { }
		public FieldSize(double newValue, object type) { }
		public static FieldSize Empty { get; set; }
		public bool HasExplicitSize { get; set; }
		public double Value { get; set; }
		public bool HasAutoModeSize { get; set; }
		public bool Equals(FieldSize cellHeight) { return default; }
		public Infragistics.Windows.DataPresenter.ItemSizeType Type { get; set; }
		public bool IsAuto { get; set; }
	}

	public enum FieldSortComparisonType
	{
		CaseInsensitive,
		Default,
		CaseSensitive,
	}

	public partial class FieldSortDescription
	{
		public FieldSortDescription(string name, object direction, object isGroupBy) { }
		public object Direction { get; set; }
		public bool IsGroupBy { get; set; }
		public Infragistics.Windows.DataPresenter.Field Field { get; set; }
		public string FieldName { get; set; }
	}

	public partial class FieldSortDescriptionCollection
	{
			public void BeginUpdate() { }
		public void EndUpdate() { }
		public int CountOfGroupByFields { get; set; }
	}

	public partial class FilterCell
	{
		public void ClearActiveFilters(bool p1) { }
	}

	public partial class FilterCellElementKey
	{
		public FilterCellElementKey(Infragistics.Windows.DataPresenter.Field p1) { }
	}

	public partial class FilterCellValuePresenter
	{
		public Field Field { get; set; }
		public bool IsOperatorDropDownOpen { get; set; }
	}

	public enum FilterClearButtonLocation
	{
		FilterCell,
		RecordSelectorAndFilterCell,
	}

	public partial class FilterConditionEvaluationContextBase
	{
		public static FilterValueEntry FilterValueEntryBase { get; set; }
		public static System.Type GetValueTypeForQuantitativeFilterComparison(Infragistics.Windows.DataPresenter.Field p1) { return default; }
	}

	public enum FilterEvaluationTrigger
	{
		Default,
		OnCellValueChange,
	}

	public enum FilterLabelIconDropDownType
	{
		Default,
		SingleSelect,
	}

	public enum FilterOperandUIType
	{
		Combo,
		Disabled,
		UseFieldEditor,
		None,
		ExcelStyle,
		Default,
		DropDownList,
	}

	public partial class FilterRecord
	{
		public new FilterCellCollection Cells { get; set; }
		public void ClearActiveFilters(bool p1) { }
	}

	public partial class FixedAreaScrollHelper
	{
		public FixedAreaScrollHelper(Infragistics.Windows.DataPresenter.DataPresenterBase p1) { }
	}

	public partial class FixedFarConverter
	{
		public static System.Windows.Data.IMultiValueConverter Instance { get; set; }
	}

	public enum FixedFieldLocation
	{
		FixedToFarEdge,
		FixedToNearEdge,
		Scrollable,
	}

	public enum FixedRecordLocation
	{
		FixedToTop,
		FixedToBottom,
		Scrollable,
	}

	public partial class GridDefinitionLayoutItem
	{
		public GridDefinitionLayoutItem(System.Windows.Controls.DefinitionBase column, int i, bool useCellPresenters) { }
		public static bool IsItemNeeded(System.Windows.Controls.DefinitionBase column) { return default; }
	}

	public partial class GridFieldMap
	{
		public GridFieldMap(object styleGenerator, bool header, Infragistics.Windows.DataPresenter.Field[,] map, ExportLayoutInformation layoutInfo) { }
			public int GetNavigationIndex(Infragistics.Windows.DataPresenter.Field p1, object navigationIndexCompressedCell) { return default; }
	}

	public partial class GridViewBase
	{
		internal protected virtual bool IsCrossLevelSelectionSupported { get { return default; } }
		internal protected virtual bool IsFixingSupportedForNestedRecords { get { return default; } }
		internal virtual bool IsTreeView { get { return default; } }
		internal protected virtual Type ItemsPanelType { get { return default; } }
		internal virtual double LevelIndentationResolved { get { return default; } }
		internal protected virtual DataDisplayMode SupportedDataDisplayMode { get { return default; } }
		internal protected virtual FieldLayoutTemplateGenerator GetFieldLayoutTemplateGenerator(FieldLayout fieldLayout) { return default; }
	}

	public partial class GridViewPanelFlat
	{
		internal virtual void OnViewSettingsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) { }
		internal virtual GridViewSettingsBase CreateDefaultViewSettings() { return default; }
		internal virtual bool DoesRecordHaveHeaderAndChildrenBeforeIt(Record record, HeaderPlacement headerPlacement, int? visibleIndex) { return default; }
		internal virtual double GetRecordIndent(Record record) { return default; }
		internal virtual double HeightInfiniteContainersResolved { get { return default; } }
		internal virtual double WidthInfiniteContainersResolved { get { return default; } }
	}

	public partial class GridViewSettingsBase
	{
		public virtual void Reset() { }
		public virtual bool ShouldSerialize() { return default; }
		protected internal virtual void OnControlInitialized() { }
	}

	public partial class GroupByArea
	{
		public GroupByArea(Infragistics.Windows.DataPresenter.DataPresenterBase p1) { }
	}

	public partial class GroupByAreaBase
	{
	}

	public enum GroupByAreaLocation
	{
		None,
		AboveDataArea,
	}

	public partial class GroupByEvaluatorFactory
	{
		public static IGroupByEvaluator CreateEvaluator(Infragistics.Windows.DataPresenter.Field p1) { return default; }
	}

	public partial class GroupByRecord
	{
		public static bool ShouldDisplaySummaries(GroupByRecord record) { return default; }
		public Infragistics.Windows.DataPresenter.Field GroupByField { get; set; }
		public int ScrollCountInternal { get; set; }
		public object CommonValueInternal { get; set; }
		public void FireInitializeRecord() { }
		public RecordCollectionBase ChildRecordsInternal { get; set; }
		public Infragistics.Shared.DynamicResourceString DynamicDesriptionString { get; set; }
		public void DirtyDescriptionWithSummaries() { }
		public RecordCollection ChildRecords { get; set; }
	}

	public partial class HeaderedGridViewFieldLayoutTemplateGenerator
	{
		public HeaderedGridViewFieldLayoutTemplateGenerator(Infragistics.Windows.DataPresenter.FieldLayout fieldLayout, System.Windows.Controls.Orientation vertical) { }
	}

	public partial class HeaderLabelArea
	{
	}

	public enum HeaderPlacement
	{
	}

	public partial class HeaderPresenter
	{
		public static readonly System.Windows.DependencyProperty ContentTemplateProperty = System.Windows.DependencyProperty.Register("ContentTemplate", typeof(object), typeof(HeaderPresenter), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty InternalVersionProperty = System.Windows.DependencyProperty.Register("InternalVersion", typeof(int), typeof(HeaderPresenter), new System.Windows.FrameworkPropertyMetadata(default(int)));
		public Infragistics.Windows.DataPresenter.FieldLayout Content { get; set; }
	}

	public partial class HeaderRecord
	{
	}

	public partial interface IFilterEvaluator
	{
	}

	public partial interface IGroupByEvaluator
	{
		object GetGroupByValue(GroupByRecord templateGroupByRecord, DataRecord templateRecord);
	}

	public partial interface IViewPanel
	{
		Infragistics.Windows.DataPresenter.PanelLayoutStyle LayoutStyle { get; }
		Record GetNavigationTargetRecord(object activeRecord, PanelNavigationDirection direction, Infragistics.Windows.DataPresenter.DataPresenterBase p3, bool augment, bool toggle, object acrossParentsNoWrap, System.Type p7);
		Record GetFirstDisplayedRecord(System.Type targetRecordType);
		Record GetLastDisplayedRecord(System.Type targetRecordType);
		Record GetFirstOverallRecord(System.Type targetRecordType);
		Record GetLastOverallRecord(System.Type targetRecordType);
		bool EnsureRecordIsVisible(Record targetRecord);
		void Scroll(object pageAbove);
		bool EnsureCellIsVisible(Cell currentCell);
		void OnSelectedItemsChanged();
	}

	public partial interface IViewPanelInfo
	{
		int OverallScrollCount { get; }
	}

	public partial class KeyDownInfo
	{
		public KeyDownInfo(System.Windows.Input.Key key, System.Windows.Input.ModifierKeys modifiers) { }
			public System.Windows.Input.Key Key { get; set; }
		public System.Windows.Input.ModifierKeys Modifiers { get; set; }
		public int TickCount { get; set; }
	}

	public enum LabelClickAction
	{
		Default,
		Nothing,
		SortByMultipleFields,
		SortByOneFieldOnly,
		SortByOneFieldOnlyTriState,
		SortByMultipleFieldsTriState,
	}

	public partial class LabelElementKey
	{
		public LabelElementKey(Infragistics.Windows.DataPresenter.Field p1) { }
	}

	public enum LabelLocation
	{
		InCells,
	}

	public partial class LabelPresenter
	{
		public bool IsInGroupByArea { get; set; }
		public bool IsInFieldChooser { get; set; }
		public DataPresenterBase DataPresenter { get; set; }
	}

	public partial class LinqQueryManager
	{
		public LinqQueryManager(System.Collections.IEnumerable source, System.Type t) { }
		public static System.Type GetListElementType(object view, bool p2) { return default; }
	}

	public partial class MaskedTextField
	{
		public static readonly System.Windows.DependencyProperty AllowShiftingAcrossSectionsProperty = System.Windows.DependencyProperty.Register("AllowShiftingAcrossSections", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty AutoFillDateProperty = System.Windows.DependencyProperty.Register("AutoFillDate", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty ClipModeProperty = System.Windows.DependencyProperty.Register("ClipMode", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty DataModeProperty = System.Windows.DependencyProperty.Register("DataMode", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty DisplayModeProperty = System.Windows.DependencyProperty.Register("DisplayMode", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty MaskProperty = System.Windows.DependencyProperty.Register("Mask", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty PadCharProperty = System.Windows.DependencyProperty.Register("PadChar", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty PromptCharProperty = System.Windows.DependencyProperty.Register("PromptChar", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty SelectAllBehaviorProperty = System.Windows.DependencyProperty.Register("SelectAllBehavior", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty SpinButtonDisplayModeProperty = System.Windows.DependencyProperty.Register("SpinButtonDisplayMode", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty SpinButtonStyleProperty = System.Windows.DependencyProperty.Register("SpinButtonStyle", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty SpinIncrementProperty = System.Windows.DependencyProperty.Register("SpinIncrement", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty SpinWrapProperty = System.Windows.DependencyProperty.Register("SpinWrap", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty TabNavigationProperty = System.Windows.DependencyProperty.Register("TabNavigation", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty TrimFractionalZerosProperty = System.Windows.DependencyProperty.Register("TrimFractionalZeros", typeof(object), typeof(MaskedTextField), new System.Windows.FrameworkPropertyMetadata(default(object)));
	}

	public partial class NegateConverter
	{
		public static System.Windows.Data.IValueConverter Instance { get; set; }
	}

	public enum NonSpecificNotificationBehavior
	{
		Default,
		RefreshValue,
	}

	public enum PanelLayoutStyle
	{
		CardViewVertical,
		GridViewHorizontal,
		Custom,
	}

	public enum PanelNavigationDirection
	{
		Up,
		Down,
		Left,
		Right,
		CustomForward,
		CustomBackward,
			Top,
		Bottom,
	}

	public enum PanelNavigationScrollType
	{
		PageAbove,
		PageBelow,
		PageLeft,
		PageRight,
	}

	public enum PanelSiblingNavigationStyle
	{
		AcrossParentsNoWrap,
	}

	public partial class Record
	{
		public RecordManager RecordManager { get; set; }
		public void FocusIfActive() { }
		public bool IsFixed { get; set; }
		public RecordCollectionBase ParentCollection { get; set; }
		public FixedRecordLocation FixedLocation { get; set; }
		public bool IsFixedLocationAllowed(FixedRecordLocation location) { return default; }
		public bool ToggleContainingCardCollapsedState(bool p1) { return default; }
		public bool ToggleContainingCardEmptyCellsCollapsedState(bool p1) { return default; }
		public void InternalSelect(bool p1) { }
		public Infragistics.Windows.DataPresenter.FieldLayout FieldLayout { get; set; }
		public RecordPresenter AssociatedRecordPresenter { get; set; }
		public bool IsSpecialRecord { get; set; }
		public int NestingDepthOfDataRcds { get; set; }
		public Record ParentDataRecord { get; set; }
		public bool IsLastVisibleSibling { get; set; }
		public bool IsFirstVisibleSibling { get; set; }
		public bool HasChildrenInternal { get; set; }
		public int OverallScrollPosition { get; set; }
		public FieldGridBagLayoutManager GetLayoutManager(bool p1) { return default; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase DataPresenter { get; set; }
		public int NestingDepth { get; set; }
			public Infragistics.Windows.DataPresenter.RecordType RecordType { get; set; }
		public bool IsActive { get; set; }
			public object ParentRecord { get; set; }
			public bool IsStillValid { get; set; }
	}

	public partial class RecordCellAreaBase
	{
	}

	public partial class RecordCollection
	{
	}

	public partial class RecordCollectionBase : System.Collections.IEnumerable, System.Collections.Specialized.INotifyCollectionChanged
	{
		private readonly System.Collections.ArrayList _sparseArray = new System.Collections.ArrayList();
		/// <summary>
		/// The records of the collection, in order.
		/// </summary>
		public System.Collections.IList SparseArray { get { return _sparseArray; } }
		public int Count { get { return _sparseArray.Count; } }
		public Record this[int index] { get { return (Record)_sparseArray[index]; } }
		public System.Collections.IEnumerator GetEnumerator() { return _sparseArray.GetEnumerator(); }
		public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;
		/// <summary>
		/// Tells listeners that the records were rebuilt.
		/// </summary>
		public void RaiseChangeEvents(bool reset)
		{
			System.Collections.Specialized.NotifyCollectionChangedEventHandler handler = this.CollectionChanged;
			if (handler != null)
				handler(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
		}
		internal GroupsSynchronizer _groupsSynchronizer;
		public Infragistics.Windows.DataPresenter.Field GroupByField { get; set; }
		public void InitializeGroupByField() { }
		internal Infragistics.Windows.DataPresenter.DataRecordsSynchronizer _recordsSynchronizer;
		public RecordManager ParentRecordManager { get; set; }
			public Infragistics.Windows.DataPresenter.ViewableRecordCollection ViewableRecords { get; set; }
	}

	public partial class RecordFilter
	{
		public RecordFilter(Field field)
		{
			this.Field = field;
		}

		public Field Field { get; set; }
	}

	public partial class RecordFixedStateAction
	{
		public RecordFixedStateAction(Record[] p1, object fixedLocation) { }
	}

	public partial class RecordManager
	{
		public void OnGroupyByRecordDisposed(GroupByRecord groupByRecord) { }
		public GroupByRecord GetExternalGroupingTemplateRecords(object field, object item, object value, out DataRecord templateRecord) { templateRecord = default; return default; }
		public Infragistics.Windows.DataPresenter.RecordCollectionBase GroupsInternal { get; set; }
			public void UpdateRecordsWithPendingChanges(bool p1, bool p2) { }
		public ViewableRecordCollection ViewableRecords { get; set; }
		public void SetActiveRecordFromCurrentItem() { }
		public void VerifySort() { }
	}

	public partial class RecordPresenter
	{
		public static readonly System.Windows.DependencyProperty ExpansionIndicatorVisibilityProperty = System.Windows.DependencyProperty.Register("ExpansionIndicatorVisibility", typeof(System.Windows.Visibility), typeof(RecordPresenter), new System.Windows.FrameworkPropertyMetadata(System.Windows.Visibility.Collapsed));
		public static object TemplateRecordPresenterId { get; set; } = new object();
		public bool IsHeaderRecord { get; set; }
		public System.Windows.FrameworkElement TreeExpander { get; set; }
		public bool HasHeaderContent { get; set; }
		internal virtual void PrepareContainerForItem(object item, bool isUsedForHeaderOnly = false) { }
		public Infragistics.Windows.DataPresenter.FieldLayout FieldLayout { get; set; }
		public object NestedContent { get; set; }
		internal virtual ControlTemplate GetDefaultTemplateProperty( DependencyProperty templateProperty ) { return default; }
		internal virtual string GetRecordDescription( ) { return default; }
	}

	public enum RecordResizingArea
	{
		CellsOnly,
		RecordSelectorsOnly,
	}

	public partial class RecordSelector
	{
	}

	public enum RecordType
	{
		SummaryRecord,
		GroupByFieldLayout,
	}

	public partial class ReportLayoutInfo
	{
		public ReportLayoutInfo(double offset, double panelExtent, Infragistics.Windows.DataPresenter.FieldLayout fieldLayout) { }
	}

	public partial class ReportViewBase
	{
		public CellPageSpanStrategy CellPageSpanStrategy { get; set; }
	}

	public partial class SelectedCellCollection
	{
			public void InternalAddRange(Infragistics.Windows.DataPresenter.SelectedCellCollection cells) { }
		public void InternalSetList(Infragistics.Windows.DataPresenter.SelectedCellCollection cells) { }
	}

	public enum SelectedDataItemsScope
	{
		RecordsOnly,
		RecordsOrCells,
	}

	public partial class SelectedItemHolder
	{
		public SelectedItemHolder(Infragistics.Windows.DataPresenter.DataPresenterBase presenter)
		{
			this.Cells = new SelectedCellCollection();
			this.Records = new SelectedRecordCollection();
			this.Fields = new SelectedFieldCollection();
		}

		public SelectedCellCollection Cells { get; set; }
		public SelectedRecordCollection Records { get; set; }
		public SelectedFieldCollection Fields { get; set; }
		public bool HasCells { get { return this.Cells.Count > 0; } }
		public bool HasRecords { get { return this.Records.Count > 0; } }
		public bool HasFields { get { return this.Fields.Count > 0; } }
			public bool IsSelectionSameForItemType(System.Type p1, Infragistics.Windows.DataPresenter.SelectedItemHolder selected) { return default; }
		/// <summary>
		/// Clears the selected records, cells and fields.
		/// </summary>
		public void InternalClearSelection(bool p1, bool p2, bool p3, bool p4)
		{
			foreach (Record record in this.Records)
				record.IsSelected = false;

			foreach (Cell cell in this.Cells)
				cell.IsSelected = false;

			this.Records.Clear();
			this.Cells.Clear();
			this.Fields.Clear();
		}
	}

	public partial class SelectedRecordCollection
	{
			public void InternalAddRange(Infragistics.Windows.DataPresenter.SelectedRecordCollection records) { }
		public void InternalSetList(Infragistics.Windows.DataPresenter.SelectedRecordCollection records) { }
	}

	public enum SelectionDepthMode
	{
		Single,
		VisibleOnly,
	}

	public partial class SortedFieldsToCollectionViewSynchronizer
	{
		public bool EnsureGroupDescriptionsSynchronized() { return default; }
	}

	public enum SortEvaluationMode
	{
		UseCollectionView,
	}

	public partial class SortingAction
	{
		public SortingAction(Infragistics.Windows.DataPresenter.Field p1, bool isInGroupByArea, System.Windows.Input.ModifierKeys modifiers) { }
	}

	[Flags]
	public enum States : long
	{
		RecordFirstDisplayed = 0x20,
		RecordLastDisplayed = 0x40,
	}

	public partial class SummaryDefinition
	{
		public object Calculator { get; set; }
		public System.Windows.Input.Key Key { get; set; }
		public object SourceFieldName { get; set; }
		public string PositionFieldName { get; set; }
		public bool IsVisible { get; set; }
	}

	public partial class SummaryDefinitionCollection
	{
			public int SummariesVersion { get; set; }
			public void BumpSummariesVersion() { }
			public void BumpDataVersion() { }
	}

	public partial class SummaryDisplayAreaContext
	{
	}

	public partial class SummaryRecord
	{
		public SummaryDisplayAreaContext SummaryDisplayAreaContext { get; set; }
		public System.Collections.Generic.IEnumerable<SummaryResult> SummaryResults { get; set; }
	}

	public partial class SummaryResult
	{
		public Infragistics.Windows.DataPresenter.Field PositionFieldResolved { get; set; }
	}

	public partial class SummaryStringFormatsParser
	{
		public static bool IsValid(string value, out string errorMessage) { errorMessage = default; return default; }
		public static System.Collections.Generic.Dictionary<string, string> Parse(string stringFormats, out string error) { error = null; return default; }
	}

	public enum SummaryUIType
	{
		Default,
		MultiSelectForNumericsOnly,
	}

	public enum SupportDataErrorInfo
	{
		CellsOnly,
		RecordsAndCells,
	}

	public partial class TabularReportView
	{
		public double LevelIndentation { get; set; }
	}

	public partial class TemplateField
	{
		public static readonly System.Windows.DependencyProperty DisplayTemplateProperty = System.Windows.DependencyProperty.Register("DisplayTemplate", typeof(object), typeof(TemplateField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty DisplayTemplateSelectorProperty = System.Windows.DependencyProperty.Register("DisplayTemplateSelector", typeof(object), typeof(TemplateField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty EditTemplateProperty = System.Windows.DependencyProperty.Register("EditTemplate", typeof(object), typeof(TemplateField), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty EditTemplateSelectorProperty = System.Windows.DependencyProperty.Register("EditTemplateSelector", typeof(object), typeof(TemplateField), new System.Windows.FrameworkPropertyMetadata(default(object)));
	}

	public partial class TextFieldBase
	{
		public static readonly System.Windows.DependencyProperty NullTextProperty = System.Windows.DependencyProperty.Register("NullText", typeof(object), typeof(TextFieldBase), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty ValueToDisplayTextConverterProperty = System.Windows.DependencyProperty.Register("ValueToDisplayTextConverter", typeof(object), typeof(TextFieldBase), new System.Windows.FrameworkPropertyMetadata(default(object)));
	}

	public partial class TreeCellValuePresenter
	{
	}

	public enum TreeViewFilterResultsDisplayMode
	{
		ShowWithAncestors,
	}

	public enum UIOperation
	{
		FieldAutoSizing,
		FieldResizing,
		RecordResizing,
	}

	public partial class UnboundCell
	{
	}

	public partial class UnboundField
	{
		static UnboundField()
		{
			Field.BindingTypeProperty.OverrideMetadata(typeof(UnboundField), new System.Windows.FrameworkPropertyMetadata(BindingType.Unbound));
		}

		public UnboundField()
		{
			this._cachedBindingType = BindingType.Unbound;
		}

		public static readonly System.Windows.DependencyProperty BindingPathProperty = System.Windows.DependencyProperty.Register("BindingPath", typeof(System.Windows.PropertyPath), typeof(UnboundCell), new System.Windows.FrameworkPropertyMetadata(default(System.Windows.PropertyPath)));
		public static readonly System.Windows.DependencyProperty BindingModeProperty = System.Windows.DependencyProperty.Register("BindingMode", typeof(object), typeof(UnboundCell), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public System.Windows.PropertyPath BindingPath
		{
			get { return (System.Windows.PropertyPath)this.GetValue(BindingPathProperty); }
			set { this.SetValue(BindingPathProperty, value); }
		}
		public object Binding { get; set; }
		public object BindingMode
		{
			get { return this.GetValue(BindingModeProperty); }
			set { this.SetValue(BindingModeProperty, value); }
		}
	}

	public partial class ViewableRecordCollection
	{
		public Record this[int index] { get { return null; } }
		public int Count { get; set; }
		public int CountOfFixedRecordsOnBottom { get; set; }
		public int CountOfFixedRecordsOnTop { get; set; }
	}

	public partial class ViewBase
	{
		internal protected virtual bool IsAutoFitWidthSupported { get; set; }
		internal protected virtual bool IsAutoFitHeightSupported { get; set; }
		public bool IsLogicalFieldWidthResizingAllowed { get; set; }
			internal protected virtual System.Windows.Controls.Orientation LogicalOrientation { get; set; }
		public System.Windows.Controls.ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }
		public System.Windows.Controls.ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
		internal protected virtual bool IsGroupBySupported { get; set; }
		public bool IsLogicalFieldHeightResizingAllowed { get; set; }
		public bool HasLogicalOrientation { get; set; }
	}

	public enum ViewStateChangedAction
	{
		InvalidateMeasure,
		InvalidateFieldLayouts,
	}

	public partial class VirtualizingDataRecordCellPanel
	{
		public static void ApplyTemplateRecursively(System.Windows.Controls.Control child) { }
		public static System.Windows.Size GetTemplateItemSize(Infragistics.Windows.DataPresenter.Field p1, bool p2) { return default; }
		public FieldGridBagLayoutManager GetResizeLayoutManager() { return default; }
		public System.Windows.Size LayoutManagerSize { get; set; }
		public void InitializeCachedDimensions() { }
		public void ReleaseCachedDimensions() { }
		public sbyte GetScrollableViewport(double paddedPanelExtent, bool p2) { return default; }
	}

	public partial class VisibleDataBlock
	{
		public static System.Collections.Generic.List<VisibleDataBlock> Create(System.Collections.Generic.List<RecordPresenter> p1) { return default; }
		public RecordManager RecordManager { get; set; }
		public System.Collections.Generic.IList<Field> Fields { get; set; }
	}

	public enum ItemSizeType
	{
		Preferred,
		AutoFit,
		Fixed,
		AutoMode,
	}

	public enum LayoutManagerType
	{
		Record,
		Header,
	}

	public partial class CellCollection
	{
	}

	public partial class DataPresenterExportHelper
	{
		public bool CancelExport(Infragistics.Windows.DataPresenter.DataPresenterBase p1) { return default; }
		public object InternalStatusControl { get; set; }
	}

	internal static partial class GridUtilities
	{
		public static Infragistics.Windows.DataPresenter.RecordCollectionBase GetParentCollection(Infragistics.Windows.DataPresenter.RecordCollectionBase records) { return default; }
		public static void ValidateNotNull(object value, string paramName = null)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}
		public static bool AreKeysEqual(string p1, string propertyName) { return default; }
		public static Infragistics.Windows.DataPresenter.FieldGridBagLayoutManager CreateGridBagLayoutManager(Infragistics.Windows.DataPresenter.FieldLayout p1, Infragistics.Windows.DataPresenter.LayoutManagerType record) { return default; }
		public static bool ShouldSerialize(Infragistics.Windows.DependencyObjectNotifier p1) { return default; }
		public static void LogDebuggerError(string p1) { }
		public static System.Collections.Specialized.NotifyCollectionChangedEventArgs NotifyCollectionChangedEventArgs_Reset { get; set; }
		public static void NotifyCalcAdapter(Infragistics.Windows.DataPresenter.DataPresenterBase presenter, System.Windows.DependencyObject p2, string p3, object p4) { }
		public static double RoundToIntegralDevicePixel(double dpiFactor, double thickness) { return default; }
		public static System.Windows.Point AdjustPoint(System.Windows.Point point1, double dpiFactor, System.Windows.Thickness thickness) { return default; }
		public static Infragistics.Windows.DataPresenter.ViewBase GetView(Infragistics.Windows.DataPresenter.Field p1) { return default; }
		public static bool AreClose(double p1, double nearOffset) { return default; }
		public static Infragistics.Windows.DataPresenter.Field GetFieldFromControl(System.Windows.Controls.Control childCellElement) { return default; }
		public static Infragistics.Windows.DataPresenter.RecordManager GetFieldRecordManager(System.Windows.FrameworkElement resizableItem, Infragistics.Windows.DataPresenter.Field field, bool p3) { return default; }
		public static void Swap<T>(T[] items, int index1, int index2)
		{
			T item = items[index1];
			items[index1] = items[index2];
			items[index2] = item;
		}
		/// <summary>
		/// Sets the <paramref name="count"/> entries from <paramref name="start"/> on to the value.
		/// </summary>
		public static void SetValue(bool[] values, int start, int count, bool value)
		{
			for (int i = start; i < start + count && i < values.Length; i++)
				values[i] = value;
		}

		public static T[] ToArray<T>(System.Collections.Generic.IEnumerable<T> items)
		{
			return new System.Collections.Generic.List<T>(items).ToArray();
		}
		public static void LogDebuggerWarning(string p1) { }
		public static Infragistics.Windows.Controls.ExpansionIndicator GetExpansionIndicator(Infragistics.Windows.DataPresenter.RecordPresenter lastRecordPresenter) { return default; }
		public static void SwapValues(ref int outerIndex, ref int innerIndex) { }
		public static int Compare(Infragistics.Windows.DataPresenter.FixedFieldLocation fixedLocation, Infragistics.Windows.DataPresenter.FixedFieldLocation fixedLocation2) { return default; }
		public static bool IsNullOrEmpty(object value) { return default; }
		public static bool IncludesFixedButton(object p1) { return default; }
		public static bool IsLabelAboveBelowCell(object cellContentAlignmentResolved) { return default; }
		public static bool IsVariableHeightRecordMode(object recordSizingMode) { return default; }
		public static bool IsLabelLeftRightCell(object cellContentAlignmentResolved) { return default; }
		public static void SetCurrentValueIfSourceDefault(Infragistics.Windows.DataPresenter.Field p1, System.Windows.DependencyProperty dataContextProperty, object p3) { }
	}

}

