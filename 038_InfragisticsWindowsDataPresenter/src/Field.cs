/*
 * Registers every dependency property that Field exposes in one static constructor, then builds a
 * lookup table that pairs each editor-related property with its counterpart on the editor or on a
 * specialized field type. Many properties are not new registrations but existing ones from
 * FieldSettings, ValueEditor or FrameworkElement attached to Field with AddOwner. That way a value
 * set on a Field and a value set on those types use the same property identifier. The instance
 * fields start out matching the registered defaults, and all constructors chain to the
 * parameterless one, so Initialize always runs before a name, data type or label is applied.
 */
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;
using Infragistics.Windows.Editors;
using System;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;
using Infragistics.Controls.Layout;
using Infragistics.Windows.Selection.Events;
using Infragistics.Windows.DataPresenter.Calculations;
using System.Globalization;
using System.Security;
using System.Windows.Controls.Primitives;

namespace Infragistics.Windows.DataPresenter
{
	public partial class Field : DependencyObjectNotifier, ISelectableItem
	{
		/// <summary>
		/// Statements here run in dependency order: DEFAULT_DATA_TYPE is used as DataTypeProperty's
		/// default, and the editor table below reads the property identifiers, so moving a step
		/// earlier would hand null into a registration or a table entry.
		/// </summary>
		static Field()
		{
			// Assigned first because both DataTypeProperty's default and the instance fields
			// _cachedDataType and _cachedDataTypeUnderlying read it. The static constructor
			// finishes before any instance exists, so those readers see typeof(object) and not
			// null.
			DEFAULT_DATA_TYPE = typeof(object);
			sampleData = null;

			// Editor-level properties are attached with an explicit null default, so a Field
			// carries no value of its own until one is set. The changed callback then lets the
			// field react when one is assigned.
			AcceptsArrowKeysInEditModeProperty = ValueEditor.AcceptsArrowKeysInEditModeProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnAcceptsArrowKeysInEditModeChanged)));

			AlternateBindingRetentionModeProperty = DependencyProperty.Register("AlternateBindingRetentionMode",
				typeof(BindingRetentionMode), typeof(Field), new FrameworkPropertyMetadata(BindingRetentionMode.AutoRelease));

			// These FieldSettings properties are re-owned without a default value. WPF's metadata
			// merge therefore supplies the default from the original registration, and every
			// change goes through the shared OnPromotedPropertyChanged handler.
			AllowEditProperty = FieldSettings.AllowEditProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPromotedPropertyChanged), null));

			AllowFixingProperty = FieldSettings.AllowFixingProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPromotedPropertyChanged), null));

			AllowGroupByProperty = FieldSettings.AllowGroupByProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPromotedPropertyChanged), null));

			AllowHidingProperty = FieldSettings.AllowHidingProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPromotedPropertyChanged), null));

			AllowRecordFilteringProperty = FieldSettings.AllowRecordFilteringProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPromotedPropertyChanged), null));

			AllowResizeProperty = FieldSettings.AllowResizeProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPromotedPropertyChanged), null));

			AlwaysValidateProperty = ValueEditor.AlwaysValidateProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnAlwaysValidateChanged)));

			// CoerceBindingType can replace a requested value before OnBindingTypeChanged sees it.
			// UseNameBinding is the value reported while nothing has been set.
			BindingTypeProperty = DependencyProperty.Register("BindingType",
				typeof(BindingType), typeof(Field), new FrameworkPropertyMetadata(BindingType.UseNameBinding,
					new PropertyChangedCallback(OnBindingTypeChanged), new CoerceValueCallback(CoerceBindingType)));

			CalculationSettingsProperty = DependencyProperty.Register("CalculationSettings",
				typeof(FieldCalculationSettings), typeof(Field), new FrameworkPropertyMetadata(null,
					new PropertyChangedCallback(OnCalculationSettingsChanged)));

			CellValuePresenterStyleProperty = FieldSettings.CellValuePresenterStyleProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnCellValuePresenterStyleChanged)));

			// Row and Column share one validate callback and one change handler. A value the
			// validator rejects makes WPF throw an ArgumentException at the SetValue call, and the
			// stored value is left unchanged.
			ColumnProperty = DependencyProperty.Register("Column",
				typeof(int), typeof(Field), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnRowOrColumnChange)),
				new ValidateValueCallback(OnValidateRowColumnSetting));

			// Spans default to 1 and run through OnCoerceRowColumnSpan, not a validator. An
			// unsuitable span is adjusted rather than refused, and a change to any of the four
			// position properties goes through OnRowOrColumnChange.
			ColumnSpanProperty = DependencyProperty.Register("ColumnSpan",
				typeof(int), typeof(Field), new FrameworkPropertyMetadata(1, new PropertyChangedCallback(OnRowOrColumnChange),
					new CoerceValueCallback(OnCoerceRowColumnSpan)));

			ConverterProperty = DependencyProperty.Register("Converter",
				typeof(IValueConverter), typeof(Field), new FrameworkPropertyMetadata(null,
					new PropertyChangedCallback(OnConverterChanged)));

			ConverterCultureProperty = DependencyProperty.Register("ConverterCulture",
				typeof(CultureInfo), typeof(Field), new FrameworkPropertyMetadata(null,
					new PropertyChangedCallback(OnConverterCultureChanged)));

			ConverterParameterProperty = DependencyProperty.Register("ConverterParameter",
				typeof(object), typeof(Field), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnConverterParameterChanged)));

			// DataType has a validator but no change callback; its default is the same
			// DEFAULT_DATA_TYPE the cached type fields start with.
			DataTypeProperty = DependencyProperty.Register("DataType",
				typeof(Type), typeof(Field), new FrameworkPropertyMetadata(DEFAULT_DATA_TYPE),
				new ValidateValueCallback(OnValidateDataType));

			DisallowModificationViaClipboardProperty = DependencyProperty.Register("DisallowModificationViaClipboard",
				typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

			EditorStyleProperty = FieldSettings.EditorStyleProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPromotedPropertyChanged), null));

			EditorTypeProperty = FieldSettings.EditorTypeProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPromotedPropertyChanged), null));

			EditAsTypeProperty = FieldSettings.EditAsTypeProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPromotedPropertyChanged), null));

			// Read-only registrations return a key. Only code holding
			// FixedButtonVisibilityPropertyKey can set the value, while the public identifier
			// taken from it on the next line supports reads and bindings.
			FixedButtonVisibilityPropertyKey = DependencyProperty.RegisterReadOnly("FixedButtonVisibility",
				typeof(Visibility), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.VisibilityCollapsedBox));

			// Taken from the key so the public identifier and the write key name the same
			// property.
			FixedButtonVisibilityProperty = FixedButtonVisibilityPropertyKey.DependencyProperty;

			FixedLocationProperty = DependencyProperty.Register("FixedLocation",
				typeof(FixedFieldLocation), typeof(Field), new FrameworkPropertyMetadata(FixedFieldLocation.Scrollable,
					new PropertyChangedCallback(OnFixedLocationChanged), new CoerceValueCallback(CoerceFixedLocation)));

			FixedFieldLocationScrollable = FixedFieldLocation.Scrollable;

			FormatProperty = ValueEditor.FormatProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnFormatChanged)));

			FormatProviderProperty = ValueEditor.FormatProviderProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnFormatProviderChanged)));

			GroupByModeProperty = FieldSettings.GroupByModeProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPromotedPropertyChanged), null));

			HeightProperty = FieldSettings.HeightProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnWidthHeightChanged)));

			HorizontalContentAlignmentProperty = DependencyProperty.Register("HorizontalContentAlignment",
				typeof(HorizontalAlignment?), typeof(Field), new FrameworkPropertyMetadata(null,
					new PropertyChangedCallback(OnHorizontalContentAlignmentChanged)));

			InvalidValueBehaviorProperty = DependencyProperty.Register("InvalidValueBehavior",
				typeof(InvalidValueBehavior?), typeof(Field), new FrameworkPropertyMetadata(null,
					new PropertyChangedCallback(OnInvalidValueBehaviorChanged)));

			IsEnabledProperty = DependencyProperty.Register("IsEnabled",
				typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

			IsEnabledInAddRecordProperty = DependencyProperty.Register("IsEnabledInAddRecord",
				typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

			IsExpandableProperty = DependencyProperty.Register("IsExpandable",
				typeof(bool?), typeof(Field), new FrameworkPropertyMetadata(null));

			IsFixedPropertyKey = DependencyProperty.RegisterReadOnly("IsFixed",
				typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

			IsFixedProperty = IsFixedPropertyKey.DependencyProperty;

			IsFixedStateChangingPropertyKey = DependencyProperty.RegisterReadOnly("IsFixedStateChanging",
				typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

			IsFixedStateChangingProperty = IsFixedStateChangingPropertyKey.DependencyProperty;

			IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly",
				typeof(bool?), typeof(Field), new FrameworkPropertyMetadata(null,
					new PropertyChangedCallback(OnIsReadOnlyChanged)));

			IsSelectedProperty = DependencyProperty.Register("IsSelected",
				typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.FalseBox, null,
					new CoerceValueCallback(OnCoerceIsSelected)));

			IsTabStopProperty = DependencyProperty.Register("IsTabStop",
				typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

			IsTabStopInAddRecordProperty = DependencyProperty.Register("IsTabStopInAddRecord",
				typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

			IsTreeFieldPropertyKey = DependencyProperty.RegisterReadOnly("IsTreeField",
				typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.FalseBox,
					new PropertyChangedCallback(OnIsTreeFieldChanged)));

			IsTreeFieldProperty = IsTreeFieldPropertyKey.DependencyProperty;

			IsUnboundPropertyKey = DependencyProperty.RegisterReadOnly("IsUnbound",
				typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

			IsUnboundProperty = IsUnboundPropertyKey.DependencyProperty;

			// Label defaults to DefaultValueMarker.Instance, a shared marker object rather than
			// null, so a label explicitly set to null is kept apart from one never set.
			// CoerceLabel is applied before OnLabelChanged runs.
			LabelProperty = DependencyProperty.Register("Label",
				typeof(object), typeof(Field), new FrameworkPropertyMetadata(DefaultValueMarker.Instance,
					new PropertyChangedCallback(OnLabelChanged), new CoerceValueCallback(CoerceLabel)));

			// Name defaults to string.Empty, the same value _cachedName starts with, so the cache
			// and the property agree before any name is set.
			NameProperty = DependencyProperty.Register("Name",
				typeof(string), typeof(Field), new FrameworkPropertyMetadata(string.Empty,
					new PropertyChangedCallback(OnNameChanged)));

			RowProperty = DependencyProperty.Register("Row",
				typeof(int), typeof(Field), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnRowOrColumnChange)),
				new ValidateValueCallback(OnValidateRowColumnSetting));

			RowSpanProperty = DependencyProperty.Register("RowSpan",
				typeof(int), typeof(Field), new FrameworkPropertyMetadata(1, new PropertyChangedCallback(OnRowOrColumnChange),
					new CoerceValueCallback(OnCoerceRowColumnSpan)));

			SortStatusPropertyKey = DependencyProperty.RegisterReadOnly("SortStatus",
				typeof(Infragistics.Windows.Controls.SortStatus), typeof(Field),
				new FrameworkPropertyMetadata(Infragistics.Windows.Controls.SortStatus.NotSorted,
					new PropertyChangedCallback(OnSortStatusChanged)));

			SortStatusProperty = SortStatusPropertyKey.DependencyProperty;

			SortStatusGroupByPropertyKey = DependencyProperty.RegisterReadOnly("SortStatusGroupBy",
				typeof(Infragistics.Windows.Controls.SortStatus), typeof(Field),
				new FrameworkPropertyMetadata(Infragistics.Windows.Controls.SortStatus.NotSorted,
					new PropertyChangedCallback(OnSortStatusGroupByChanged)));

			SortStatusGroupByProperty = SortStatusGroupByPropertyKey.DependencyProperty;

			SummaryStringFormatsProperty = DependencyProperty.Register("SummaryStringFormats",
				typeof(string), typeof(Field), new FrameworkPropertyMetadata(null,
					new PropertyChangedCallback(OnSummaryStringFormatsChanged)),
				new ValidateValueCallback(ValidateSummaryStringFormats));

			// Tag is borrowed from FrameworkElement without new metadata, so Field gets the same
			// property identifier and FrameworkElement's default.
			TagProperty = FrameworkElement.TagProperty.AddOwner(typeof(Field));

			// The cast picks the FrameworkPropertyMetadata overload that takes a
			// PropertyChangedCallback. A bare null would match both that and the overload taking a
			// default value, so the call would not compile. The result is a property with a null
			// default and no change handler.
			ToolTipProperty = DependencyProperty.Register("ToolTip",
				typeof(object), typeof(Field), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

			ValueConstraintProperty = ValueEditor.ValueConstraintProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnValueConstraintChanged)));

			ValueToTextConverterProperty = ValueEditor.ValueToTextConverterProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnValueToTextConverteChanged)));

			VerticalContentAlignmentProperty = DependencyProperty.Register("VerticalContentAlignment",
				typeof(VerticalAlignment?), typeof(Field), new FrameworkPropertyMetadata(null,
					new PropertyChangedCallback(OnVerticalContentAlignmentChanged)));

			VisibilityProperty = DependencyProperty.Register("Visibility",
				typeof(Visibility), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.VisibilityVisibleBox,
					new PropertyChangedCallback(OnVisibilityChanged)));

			WidthProperty = FieldSettings.WidthProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnWidthHeightChanged)));

			// InternalVersionProperty is shared with FieldLayout through AddOwner, so the same
			// identifier can be read on either type.
			InternalVersionProperty = FieldLayout.InternalVersionProperty.AddOwner(typeof(Field));

			// Field is not a FrameworkElement, so DataContext is attached here with its own
			// metadata. A data context set on a Field then reaches OnDataContextChanged.
			DataContextProperty = FrameworkElement.DataContextProperty.AddOwner(typeof(Field),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDataContextChanged)));

			// Each entry pairs an editor id with two properties: first the one on ValueEditor,
			// Control or a specific editor, then the matching one on Field or on a field type such
			// as TextField, ComboBoxField, MaskedTextField, DateTimeField or TemplateField.
			// Referencing those other types here also triggers their own static initialization,
			// which registers the properties named in the table.
			EditorPropertyInfo[] infos = new EditorPropertyInfo[]
			{
				new EditorPropertyInfo(EditorPropId.AcceptsArrowKeysInEditMode, ValueEditor.AcceptsArrowKeysInEditModeProperty, AcceptsArrowKeysInEditModeProperty),
				new EditorPropertyInfo(EditorPropId.AlwaysValidate, ValueEditor.AlwaysValidateProperty, AlwaysValidateProperty),
				new EditorPropertyInfo(EditorPropId.Format, ValueEditor.FormatProperty, FormatProperty),
				new EditorPropertyInfo(EditorPropId.FormatProvider, ValueEditor.FormatProviderProperty, FormatProviderProperty),
				new EditorPropertyInfo(EditorPropId.HorizontalContentAlignment, Control.HorizontalContentAlignmentProperty, HorizontalContentAlignmentProperty),
				new EditorPropertyInfo(EditorPropId.InvalidValueBehavior, ValueEditor.InvalidValueBehaviorProperty, InvalidValueBehaviorProperty),
				new EditorPropertyInfo(EditorPropId.IsReadOnly, ValueEditor.IsReadOnlyProperty, IsReadOnlyProperty),
				new EditorPropertyInfo(EditorPropId.ValueConstraint, ValueEditor.ValueConstraintProperty, ValueConstraintProperty),
				new EditorPropertyInfo(EditorPropId.ValueToTextConverter, ValueEditor.ValueToTextConverterProperty, ValueToTextConverterProperty),
				new EditorPropertyInfo(EditorPropId.VerticalContentAlignment, Control.VerticalContentAlignmentProperty, VerticalContentAlignmentProperty),
				new EditorPropertyInfo(EditorPropId.NullText, TextEditorBase.NullTextProperty, TextFieldBase.NullTextProperty),
				new EditorPropertyInfo(EditorPropId.ValueToDisplayTextConverter, TextEditorBase.ValueToDisplayTextConverterProperty, TextFieldBase.ValueToDisplayTextConverterProperty),
				new EditorPropertyInfo(EditorPropId.AcceptsReturn, XamTextEditor.AcceptsReturnProperty, TextField.AcceptsReturnProperty),
				new EditorPropertyInfo(EditorPropId.AcceptsTab, XamTextEditor.AcceptsTabProperty, TextField.AcceptsTabProperty),
				new EditorPropertyInfo(EditorPropId.HorizontalScrollbarVisibility, XamTextEditor.HorizontalScrollBarVisibilityProperty, TextField.HorizontalScrollBarVisibilityProperty),
				new EditorPropertyInfo(EditorPropId.TextAlignment, XamTextEditor.TextAlignmentProperty, TextField.TextAlignmentProperty),
				new EditorPropertyInfo(EditorPropId.TextWrapping, XamTextEditor.TextWrappingProperty, TextField.TextWrappingProperty),
				new EditorPropertyInfo(EditorPropId.VerticalScrollbarVisibility, XamTextEditor.VerticalScrollBarVisibilityProperty, TextField.VerticalScrollBarVisibilityProperty),
				new EditorPropertyInfo(EditorPropId.IsThreeState, XamCheckEditor.IsThreeStateProperty, CheckBoxField.IsThreeStateProperty),
				new EditorPropertyInfo(EditorPropId.ComboBoxStyle, XamComboEditor.ComboBoxStyleProperty, ComboBoxField.ComboBoxStyleProperty),
				new EditorPropertyInfo(EditorPropId.DisplayMemberPath, XamComboEditor.DisplayMemberPathProperty, ComboBoxField.DisplayMemberPathProperty),
				new EditorPropertyInfo(EditorPropId.DisplayValueSource, XamComboEditor.DisplayValueSourceProperty, ComboBoxField.DisplayValueSourceProperty),
				new EditorPropertyInfo(EditorPropId.DropDownButtonDisplayMode, XamComboEditor.DropDownButtonDisplayModeProperty, ComboBoxField.DropDownButtonDisplayModeProperty),
				new EditorPropertyInfo(EditorPropId.DropDownButtonStyle, XamComboEditor.DropDownButtonStyleProperty, ComboBoxField.DropDownButtonStyleProperty),
				new EditorPropertyInfo(EditorPropId.DropDownResizeMode, XamComboEditor.DropDownResizeModeProperty, ComboBoxField.DropDownResizeModeProperty),
				new EditorPropertyInfo(EditorPropId.IsEditable, XamComboEditor.IsEditableProperty, ComboBoxField.IsEditableProperty),
				new EditorPropertyInfo(EditorPropId.ItemsSource, XamComboEditor.ItemsSourceProperty, ComboBoxField.ItemsSourceProperty),
				new EditorPropertyInfo(EditorPropId.LimitToList, XamComboEditor.LimitToListProperty, ComboBoxField.LimitToListProperty),
				new EditorPropertyInfo(EditorPropId.MaxDropDownHeight, XamComboEditor.MaxDropDownHeightProperty, ComboBoxField.MaxDropDownHeightProperty),
				new EditorPropertyInfo(EditorPropId.MaxDropDownWidth, XamComboEditor.MaxDropDownWidthProperty, ComboBoxField.MaxDropDownWidthProperty),
				new EditorPropertyInfo(EditorPropId.MinDropDownWidth, XamComboEditor.MinDropDownWidthProperty, ComboBoxField.MinDropDownWidthProperty),
				new EditorPropertyInfo(EditorPropId.PreDropDownAreaTemplate, XamComboEditor.PreDropDownAreaTemplateProperty, ComboBoxField.PreDropDownAreaTemplateProperty),
				new EditorPropertyInfo(EditorPropId.PostDropDownAreaTemplate, XamComboEditor.PostDropDownAreaTemplateProperty, ComboBoxField.PostDropDownAreaTemplateProperty),
				new EditorPropertyInfo(EditorPropId.ValuePath, XamComboEditor.ValuePathProperty, ComboBoxField.ValuePathProperty),
				new EditorPropertyInfo(EditorPropId.AllowShiftingAcrossSections, XamMaskedEditor.AllowShiftingAcrossSectionsProperty, MaskedTextField.AllowShiftingAcrossSectionsProperty),
				new EditorPropertyInfo(EditorPropId.AutoFillDate, XamMaskedEditor.AutoFillDateProperty, MaskedTextField.AutoFillDateProperty),
				new EditorPropertyInfo(EditorPropId.ClipMode, XamMaskedEditor.ClipModeProperty, MaskedTextField.ClipModeProperty),
				new EditorPropertyInfo(EditorPropId.DataMode, XamMaskedEditor.DataModeProperty, MaskedTextField.DataModeProperty),
				new EditorPropertyInfo(EditorPropId.DisplayMode, XamMaskedEditor.DisplayModeProperty, MaskedTextField.DisplayModeProperty),
				new EditorPropertyInfo(EditorPropId.Mask, XamMaskedEditor.MaskProperty, MaskedTextField.MaskProperty),
				new EditorPropertyInfo(EditorPropId.PadChar, XamMaskedEditor.PadCharProperty, MaskedTextField.PadCharProperty),
				new EditorPropertyInfo(EditorPropId.PromptChar, XamMaskedEditor.PromptCharProperty, MaskedTextField.PromptCharProperty),
				new EditorPropertyInfo(EditorPropId.SelectAllBehavior, XamMaskedEditor.SelectAllBehaviorProperty, MaskedTextField.SelectAllBehaviorProperty),
				new EditorPropertyInfo(EditorPropId.SpinButtonDisplayMode, XamMaskedEditor.SpinButtonDisplayModeProperty, MaskedTextField.SpinButtonDisplayModeProperty),
				new EditorPropertyInfo(EditorPropId.SpinButtonStyle, XamMaskedEditor.SpinButtonStyleProperty, MaskedTextField.SpinButtonStyleProperty),
				new EditorPropertyInfo(EditorPropId.SpinIncrement, XamMaskedEditor.SpinIncrementProperty, MaskedTextField.SpinIncrementProperty),
				new EditorPropertyInfo(EditorPropId.SpinWrap, XamMaskedEditor.SpinWrapProperty, MaskedTextField.SpinWrapProperty),
				new EditorPropertyInfo(EditorPropId.TabNavigation, XamMaskedEditor.TabNavigationProperty, MaskedTextField.TabNavigationProperty),
				new EditorPropertyInfo(EditorPropId.TrimFractionalZeros, XamMaskedEditor.TrimFractionalZerosProperty, MaskedTextField.TrimFractionalZerosProperty),
				new EditorPropertyInfo(EditorPropId.AllowDropDown, XamDateTimeEditor.AllowDropDownProperty, DateTimeField.AllowDropDownProperty),
				new EditorPropertyInfo(EditorPropId.DisplayTemplate, TemplateEditor.DisplayDataTemplateProperty, TemplateField.DisplayTemplateProperty),
				new EditorPropertyInfo(EditorPropId.DisplayTemplateSelector, TemplateEditor.DisplayDataTemplateSelectorProperty, TemplateField.DisplayTemplateSelectorProperty),
				new EditorPropertyInfo(EditorPropId.EditTemplate, TemplateEditor.EditDataTemplateProperty, TemplateField.EditTemplateProperty),
				new EditorPropertyInfo(EditorPropId.EditTemplateSelector, TemplateEditor.EditDataTemplateSelectorProperty, TemplateField.EditTemplateSelectorProperty)
			};

			// Sized to the 54 entries listed above. Every entry's index must fall within 0 to 53,
			// or type initialization fails with an index exception. Two entries sharing an index
			// would leave one slot null.
			_EditorPropInfos = new EditorPropertyInfo[54];

			// The loop moves entries from list order to index order, so later lookups can go
			// straight to an id's slot instead of searching the list; for example, an entry whose
			// _index is 7 is stored in _EditorPropInfos[7].
			for (int i = 0; i < infos.Length; i++)
			{
				EditorPropertyInfo info = infos[i];
				_EditorPropInfos[(int)info._index] = info;
			}
		}

		/// <summary>
		/// Starts as the same marker as LabelProperty's default, so a field with no computed
		/// default label is recognizable by comparing against DefaultValueMarker.Instance.
		/// </summary>
		private object _defaultLabel = DefaultValueMarker.Instance;
		private FieldGridPosition _cellPosition = new FieldGridPosition();
		/// <summary>
		/// Both cached types begin equal to DataTypeProperty's default, so reads of the cache
		/// before DataType is ever set agree with the property value.
		/// </summary>
		private Type _cachedDataType = DEFAULT_DATA_TYPE;
		private Type _cachedDataTypeUnderlying = DEFAULT_DATA_TYPE;
		private string _cachedName = string.Empty;
		/// <summary>
		/// -1 lies outside the range of valid array or collection indexes, so it cannot be mistaken
		/// for an assigned position.
		/// </summary>
		private int _templateCellIndex = -1;
		/// <summary>
		/// Starts true, so the filter record cache is treated as stale on its first use.
		/// </summary>
		private bool _isFilterRecordCacheDirty = true;
		/// <summary>
		/// Internal so other types in the assembly can clear it. A new field starts with its
		/// initial auto-size still pending, and the version counter next to it starts at 1.
		/// </summary>
		internal bool _hasPendingInitialAutoSize = true;
		private int _autoSizeVersion = 1;
		/// <summary>
		/// An int starting at -1 rather than a bool, so the field has a starting state apart from
		/// whatever values are stored once resolved.
		/// </summary>
		private int _cachedSupportDataErrorInfoResolved = -1;

		/// <summary>
		/// Every other constructor chains here, so Initialize runs exactly once and before any
		/// property set by an overload. Change callbacks such as OnNameChanged therefore always see
		/// an initialized field.
		/// </summary>
		public Field()
		{
			this.Initialize();
		}

		/// <summary>
		/// Sets Name after this() has run Initialize; the assignment goes through the dependency
		/// property, so OnNameChanged fires for it.
		/// </summary>
		public Field(string name)
			: this()
		{
			this.Name = name;
		}

		/// <summary>
		/// The chain runs in the order Initialize, Name, DataType. Overload resolution prefers this
		/// constructor over the (string, object) one whenever the second argument is statically a
		/// Type or the null literal, because Type converts to object. So new Field("Amount",
		/// typeof(decimal)) sets DataType, and new Field("Amount", null) sets DataType to null,
		/// which OnValidateDataType must then accept or reject.
		/// </summary>
		public Field(string name, Type dataType)
			: this(name)
		{
			this.DataType = dataType;
		}

		/// <summary>
		/// Chosen only when the second argument's static type is not Type. A Type held in an object
		/// variable therefore becomes the label, not the data type. The label passes through
		/// CoerceLabel before OnLabelChanged runs.
		/// </summary>
		public Field(string name, object label)
			: this(name)
		{
			this.Label = label;
		}
	}
}
