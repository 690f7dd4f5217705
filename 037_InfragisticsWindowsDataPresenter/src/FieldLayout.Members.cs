// Members of FieldLayout that its files use and no piece defines.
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
	partial class FieldLayout
	{
		public void InvalidateGeneratedStylesAsnyc(bool p1, bool p2) { this.OnLayoutChanged(); }
		public bool IsTreeView { get; set; }
		internal TemplateDataRecordCache TemplateDataRecordCache { get; set; }
		/// <summary>
		/// Whether fields are generated from the data's properties: the layout's settings, else the presenter's, else true.
		/// </summary>
		public bool AutoGenerateFieldsResolved
		{
			get { return this.GetResolvedValue<bool>(FieldLayoutSettings.AutoGenerateFieldsProperty, true, true); }
		}
		internal bool _fieldLayoutInitializedEventRaised;
		public string GetLabelFromPropertyDescriptor(System.ComponentModel.PropertyDescriptor propertyDescriptor, object source) { return propertyDescriptor.DisplayName; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase DataPresenter
		{
			get { return this._presenter; }
			set { this._presenter = value; }
		}
		public bool IsHorizontal { get; set; }
		public System.Collections.Generic.IEnumerable<Field> GetAllFields(bool p1) { return this.Fields; }
		internal Infragistics.Windows.DataPresenter.FieldLayout _alignmentFieldLayout;
		internal SummaryDefinitionCollection _summaryDefinitions;
		public Infragistics.Windows.DataPresenter.SummaryDefinitionCollection SummaryDefinitions { get; set; }
		public Infragistics.Windows.DataPresenter.Field GetFieldFromMappedField(object sourceFieldName) { return default; }
		internal System.Collections.Generic.Dictionary<Infragistics.Windows.DataPresenter.Field, Infragistics.Windows.DataPresenter.Field> _fieldMap;
		internal DataPresenterBase _presenter;
		public Infragistics.Windows.DataPresenter.FieldLayout AlignmentFieldLayout { get; set; }
		internal bool _areFiltersSynchronized;
		internal int _verifiedLayoutManagerVersion;
		public int LayoutManagerVersion { get; set; }
		internal Infragistics.Windows.DataPresenter.FieldGridBagLayoutManager _cellLayoutManager;
		internal Infragistics.Windows.DataPresenter.FieldGridBagLayoutManager _labelLayoutManager;
		internal FieldSortDescriptionCollection _sortedFields;
		public FieldSortDescriptionCollection SortedFields { get; set; }
		internal Infragistics.Windows.DataPresenter.LayoutInfo _fieldLayoutInfo;
		internal FieldCollection _fields;
		internal int _totalColumnsGenerated;
		internal int _totalRowsGenerated;
		internal bool _cachedHasSeparateHeader;
		internal static readonly System.Windows.DependencyPropertyKey HasSeparateHeaderPropertyKey = System.Windows.DependencyProperty.RegisterReadOnly("HasSeparateHeader", typeof(bool), typeof(FieldLayout), new System.Windows.FrameworkPropertyMetadata(false));
		public bool ShouldSerializeSettings() { return default; }
		public bool ShouldSerializeDescription() { return default; }
		public bool ShouldSerializeFields() { return default; }
		public bool ShouldSerializeFieldSettings() { return default; }
		public bool ShouldSerializeRecordFilters() { return default; }
		public bool ShouldSerializeSummaryDefinitions() { return default; }
		public bool ShouldSerializeKey() { return default; }
		internal AutoFitState? _autoFitState;
		internal Infragistics.Windows.DataPresenter.FieldLayoutTemplateGenerator _styleGenerator;
		public void InvalidateGeneratedStyles(bool p1, bool p2) { this.OnLayoutChanged(); }
		internal System.Collections.Generic.List<System.WeakReference> _propertyDescriptorProviders;
		internal bool _areTreeFieldMappingsDirty;
		public bool IsInitialized { get; set; }
		internal bool _isVerifyingTreeMappings;
		public int GroupByVersion { get; set; }
		public bool HasFieldSettings { get; set; }
		public FieldSettings FieldSettings { get; set; }
		public static readonly System.Windows.DependencyProperty GridColumnWidthVersionProperty = System.Windows.DependencyProperty.Register("GridColumnWidthVersion", typeof(int), typeof(FieldLayout), new System.Windows.FrameworkPropertyMetadata(0));
		public Infragistics.Windows.DataPresenter.ChildRecordsDisplayOrder ChildRecordsDisplayOrderResolved { get; set; }
		internal Infragistics.Windows.DataPresenter.PlaceholderField[] _placeholderFields;
		internal int _placeholderFieldsVersion;
		internal object _autoSizeInfo;
		public Infragistics.Windows.DataPresenter.Field ParentField { get; set; }
		internal Infragistics.Windows.DataPresenter.Field _treeField;
		public Infragistics.Windows.DataPresenter.Field TreeField { get; set; }
		internal Infragistics.Windows.DataPresenter.FieldLayoutSettings _settings;
		public static readonly System.Windows.DependencyProperty InternalVersionProperty = System.Windows.DependencyProperty.Register("InternalVersion", typeof(int), typeof(FieldLayout), new System.Windows.FrameworkPropertyMetadata(default(int)));
		internal Infragistics.Windows.DataPresenter.LayoutInfo _autoGeneratedPositions;
		public Infragistics.Windows.Selection.SelectionStrategyBase GetSelectionStrategyForItem(Infragistics.Windows.DataPresenter.Field field) { return default; }
		public void BumpLayoutItemVersion(bool p1 = false)
		{
			this.LayoutItemVersion++;
			this.OnLayoutChanged();
		}
		public void DirtyFixedState() { }
		public void BumpRecordIndentVersion() { }
		internal object _fieldCollectionChangePending;
		internal bool? _hasUnboundFieldsWithoutBindings;
		internal bool _isInFieldInitialization;
		internal bool _areFieldsInitialized;
		public static readonly System.Windows.DependencyProperty DataContextProperty = System.Windows.FrameworkElement.DataContextProperty.AddOwner(typeof(FieldLayout));
		public object DataContext
		{
			get { return this.GetValue(DataContextProperty); }
			set { this.SetValue(DataContextProperty, value); }
		}
		internal Infragistics.Windows.DataPresenter.FieldSettings _cachedFieldSettings;
		private void OnFieldSettingsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			this.RaisePropertyChangedEvent("FieldSettings");
		}
		public void ProcessFieldLayoutSettingsPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e, object settings, Infragistics.Windows.DataPresenter.FieldLayout p3, bool p4, Infragistics.Windows.DataPresenter.FieldLayout p5, Infragistics.Windows.DataPresenter.DataPresenterBase presenterBase) { }
		public int LayoutItemVersion { get; set; }
		public bool IsDataRecordSizedToContent { get; set; }
		internal System.Collections.Generic.IEnumerable<Field> _pendingFieldsToRefresh;
		public void BumpRecordFilterVersion() { }
		public int MaxFieldsToAutoGenerateResolved { get { return int.MaxValue; } }
		public void OnPropertyDescriptorAdded(System.ComponentModel.PropertyDescriptor value, Infragistics.Windows.DataPresenter.PropertyDescriptorProvider provider)
		{
			this.PropertyDescriptorAddedHelper(value, provider, this.AutoGenerateFieldsResolved, true);
		}

		/// <summary>
		/// A field defined before the data arrived takes the property of its name; otherwise, when auto-generating and no field
		/// has the name yet, a field is added for the property.
		/// </summary>
		public void InitializeFieldHelper(System.ComponentModel.PropertyDescriptor propertyDescriptor, object source, Infragistics.Windows.DataPresenter.Field[] existingFields, bool autoGenerate, ref int autoGeneratedCount)
		{
			string label = this.GetLabelFromPropertyDescriptor(propertyDescriptor, source);

			foreach (Field existing in existingFields)
			{
				if (existing.DoesPropertyMatch(propertyDescriptor))
				{
					existing.InitializeFromPropertyDescriptor(propertyDescriptor, label);
					return;
				}
			}

			if (false == autoGenerate || null != this.Fields[propertyDescriptor.Name] || autoGeneratedCount >= this.MaxFieldsToAutoGenerateResolved)
				return;

			Field field = new Field();
			field.AutoGenerated = true;
			field.InitializeFromPropertyDescriptor(propertyDescriptor, label);
			this.Fields.Add(field);
			autoGeneratedCount++;
		}
		public bool IsAutoFit { get; set; }
		public void BumpRecordSelectorNumberSizeVersionAsync() { }
		public Infragistics.Windows.DataPresenter.AutoFitMode AutoFitModeResolved { get; set; }
		public Infragistics.Windows.DataPresenter.CellPresentation CellPresentation { get; set; }
		public bool UseCellPresenters { get; set; }
		public Infragistics.Windows.DataPresenter.FieldLayoutTemplateGenerator StyleGenerator { get; set; }
		public Infragistics.Windows.DataPresenter.DataRecord TemplateDataRecord { get; set; }
		public bool WasRemovedFromCollection { get; set; }
		public System.Windows.Size ExpansionIndicatorSize { get; set; }
		public Infragistics.Windows.DataPresenter.SummaryDefinitionCollection SummaryDefinitionsIfAllocated { get; set; }
		public int InternalVersion
		{
			get { return (int)this.GetValue(InternalVersionProperty); }
			set { this.SetValue(InternalVersionProperty, value); }
		}
		public AutoSizeFieldLayoutInfo AutoSizeInfo
		{
			get
			{
				if (this._autoSizeInfo == null)
					this._autoSizeInfo = new AutoSizeFieldLayoutInfo();

				return (AutoSizeFieldLayoutInfo)this._autoSizeInfo;
			}
		}
		public void OnFieldWidthHeightChanged() { }
		public void BumpSpecialRecordsVersion() { }
		public void BumpLayoutManagerVersion() { }
		public Infragistics.Windows.DataPresenter.AutoArrangeCells AutoArrangeCellsResolved { get; set; }
		public void FlipFieldPositions()
		{
			if (this._fieldLayoutInfo != null)
				this._fieldLayoutInfo.FlipFieldPositions();

			if (this._autoGeneratedPositions != null)
				this._autoGeneratedPositions.FlipFieldPositions();

			this.OnLayoutChanged();
		}
		public Infragistics.Windows.DataPresenter.AddNewRecordLocation AddNewRecordLocationResolved { get; set; }
		public object GetFixedFieldUITypeResolved(bool isFixed, bool p2) { return default; }
		public int TotalColumnsGenerated { get; set; }
		public int TotalRowsGenerated { get; set; }
		public bool IsAutoFitWidth { get; set; }
		public bool IsAutoFitHeight { get; set; }
		public object TemplateGroupByRecord { get; set; }
		public bool IsGridBagAutoFitWidth { get; set; }
		public bool IsGridBagAutoFitHeight { get; set; }
		public object RecordResizingAreaResolved { get; set; }
		public Infragistics.Windows.DataPresenter.DataRecordSizingMode DataRecordSizingModeResolved { get; set; }
		public object FieldResizingAreaResolved { get; set; }
		public bool IsInFieldInitialization { get; set; }
		public bool ShouldCreateDragFieldLayout { get; set; }
		public bool IsDefault { get; set; }
		public bool IsInitialRecordLoaded { get; set; }
		public Infragistics.Windows.DataPresenter.SupportDataErrorInfo SupportDataErrorInfoResolvedDefault { get; set; }
		public Infragistics.Windows.DataPresenter.FieldGridBagLayoutManager LabelLayoutManager { get; set; }
		public Infragistics.Windows.DataPresenter.LabelLocation LabelLocationResolved { get; set; }
		public bool HasStarFieldsX { get; set; }
		public bool HasStarFieldsY { get; set; }
		public int TemplateVersion { get; set; }
		public void EnsureStyleGeneratorInitialized() { }
		public Infragistics.Windows.Resizing.ResizingMode ResizingModeResolved { get; set; }
			public Infragistics.Windows.DataPresenter.Field PrimaryField { get; set; }
		public Infragistics.Windows.DataPresenter.Field ScrollTipField { get; set; }
		public void OnLabelChanged() { }
		public Infragistics.Windows.DataPresenter.LabelClickAction GetDefaultLabelClickAction(Infragistics.Windows.DataPresenter.Field p1) { return default; }
		public Infragistics.Windows.DataPresenter.SortEvaluationMode SortEvaluationModeResolvedDefault { get; set; }
		public void OnFieldConverterChanged(Infragistics.Windows.DataPresenter.Field column) { }
		public Infragistics.Windows.DataPresenter.FieldSettings FieldSettingsIfAllocated { get; set; }
		public Infragistics.Windows.DataPresenter.ExpandableFieldRecordExpansionMode GetDefaultExpandableFieldRecordExpansionMode(Infragistics.Windows.DataPresenter.Field p1) { return default; }
		public Infragistics.Windows.DataPresenter.ExpandableFieldRecordHeaderDisplayMode GetDefaultExpandableFieldRecordHeaderDisplayMode(Infragistics.Windows.DataPresenter.Field p1) { return default; }
		public Infragistics.Windows.DataPresenter.FilterClearButtonLocation FilterClearButtonLocationResolved { get; set; }
		public void OnFieldVisibilityChanged(Infragistics.Windows.DataPresenter.Field p1) { }
		public bool HasRecordFilters { get; set; }
		public Infragistics.Windows.DataPresenter.AllowFieldMoving AllowFieldMovingResolved { get; set; }
		public System.Windows.TextAlignment GetDefaultLabelTextAlignment(Infragistics.Windows.DataPresenter.Field p1) { return default; }
		public System.Windows.TextTrimming GetDefaultLabelTextTrimming(Infragistics.Windows.DataPresenter.Field p1) { return default; }
		public System.Windows.TextWrapping GetDefaultLabelTextWrapping(Infragistics.Windows.DataPresenter.Field p1) { return default; }
		public Infragistics.Windows.DataPresenter.SummaryUIType GetDefaultSummaryUIType(Infragistics.Windows.DataPresenter.Field p1) { return default; }
		public bool GetDefaultAllowGroupBy(Infragistics.Windows.DataPresenter.Field p1, bool? p2) { return default; }
			public int Index { get; set; }

		private RecordFilterCollection _recordFilters;

		/// <summary>
		/// The fields of the layout; a field added here is initialized with this layout as its owner.
		/// </summary>
		public FieldCollection Fields
		{
			get
			{
				if (_fields == null)
					_fields = new FieldCollection(this);

				return _fields;
			}
		}

		/// <summary>
		/// The record filters of the layout.
		/// </summary>
		public RecordFilterCollection RecordFilters
		{
			get
			{
				if (_recordFilters == null)
					_recordFilters = new RecordFilterCollection();

				return _recordFilters;
			}
		}

		/// <summary>
		/// The layout info holding the fields' positions: the auto-generated positions or the current ones.
		/// </summary>
		internal LayoutInfo GetFieldLayoutInfo(bool allowCreate, bool autoGenerated)
		{
			LayoutInfo info = autoGenerated ? _autoGeneratedPositions : _fieldLayoutInfo;

			if (info == null && allowCreate && !autoGenerated)
				info = _fieldLayoutInfo = new LayoutInfo(this);

			return info;
		}

		/// <summary>
		/// The data the layout was generated for (an item type, list or element name); null for a layout defined in XAML or code.
		/// </summary>
		internal object _generatedForKey;

		/// <summary>
		/// Whether records whose data the provider describes use this layout: a generated layout serves the data it was generated
		/// for, a defined one any data that has a property for each of its fields bound by name.
		/// </summary>
		internal bool Matches(PropertyDescriptorProvider provider)
		{
			if (this._generatedForKey != null)
				return object.Equals(this._generatedForKey, provider.Key);

			PropertyDescriptorCollection properties = provider.GetProperties();

			foreach (Field field in this.Fields)
			{
				if (field.BindingType == BindingType.UseNameBinding && null == properties.Find(field.Name, false))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Initializes the fields from the provider's properties (generating them where the settings say so) the first time
		/// data reaches the layout, between the FieldLayoutInitializing and FieldLayoutInitialized events.
		/// </summary>
		internal void InitializeFields(PropertyDescriptorProvider provider)
		{
			if (this._areFieldsInitialized)
				return;

			if (this._presenter != null)
				this._presenter.RaiseFieldLayoutInitializingEvent(this);

			Field[] existingFields = GridUtilities.ToArray<Field>(this.Fields);
			bool autoGenerate = this.AutoGenerateFieldsResolved;
			int autoGeneratedCount = 0;

			foreach (PropertyDescriptor propertyDescriptor in provider.GetProperties())
				this.InitializeFieldHelper(propertyDescriptor, provider.Source, existingFields, autoGenerate, ref autoGeneratedCount);

			this._areFieldsInitialized = true;
			this.IsInitialized = true;
			this.EnsureFieldPositions();

			if (this._presenter != null)
				this._presenter.RaiseFieldLayoutInitializedEvent(this);

			this._fieldLayoutInitializedEventRaised = true;
		}

		/// <summary>
		/// Gives every field shown in the cell area a position in the layout info (new fields take the next free cell) and
		/// drops the positions of removed fields.
		/// </summary>
		internal void EnsureFieldPositions()
		{
			this.GetFieldLayoutInfo(true, false).EnsureNewItemsDontOverlapHelper();
		}

		/// <summary>
		/// Tells the elements showing the layout (TemplateVersion) that field positions, visibility or the fields changed.
		/// </summary>
		internal void OnLayoutChanged()
		{
			this.TemplateVersion++;
			this.RaisePropertyChangedEvent("TemplateVersion");
		}
	}
}
