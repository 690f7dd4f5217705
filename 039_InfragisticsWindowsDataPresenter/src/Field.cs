/*
 * Resolves a data presenter field's internal state: its mapping to another field in a tree view,
 * its navigation indexes, its converter cultures and its cached resolved settings. It also drives
 * auto-sizing, passes editor properties to editors, clones fields and performs label-click
 * sorting. When a field is mapped through MappedTreeField, the navigation index and width/height
 * getters forward to the mapped field, and that field's fixed-state values are copied onto this
 * one. Initialize attaches the field to a single FieldLayout and resets the cached resolved
 * values. Editor properties set on the field are tracked in the _editorPropsSetBits bitmask, which
 * InitializeEditorProperties, ClearEditorProperties and InitializeFrom walk bit by bit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Infragistics.Collections;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	public partial class Field : FieldItem, ISelectableItem
	{
		#region Internal Properties

		#region IsFieldMapped

		/// <summary>
		/// True when a mapped tree field exists and is not the shared UnMappedField sentinel.
		/// Reading MappedTreeField makes the owner verify its tree mappings first, unlike
		/// IsFieldMapped_NoVerify.
		/// </summary>
		internal override bool IsFieldMapped
		{
			get
			{
				return this.MappedTreeField != null && _mappedTreeField != _UnMappedField;
			}
		}

		#endregion //IsFieldMapped

		#region IsFieldMapped_NoVerify

		/// <summary>
		/// Same test as IsFieldMapped, but it reads the backing field directly, so it never calls
		/// the owner's VerifyTreeMappings. The MappedTreeField setter uses this form while it
		/// changes the mapping.
		/// </summary>
		internal override bool IsFieldMapped_NoVerify
		{
			get
			{
				return _mappedTreeField != null && _mappedTreeField != _UnMappedField;
			}
		}

		#endregion //IsFieldMapped_NoVerify

		#region IsSortOrGroupBy

		/// <summary>
		/// True if the field has any sort status other than NotSorted, or if it is grouped by.
		/// </summary>
		internal bool IsSortOrGroupBy
		{
			get
			{
				return this.SortStatus != SortStatus.NotSorted || this.IsGroupBy;
			}
		}

		#endregion //IsSortOrGroupBy

		#region IsValid

		/// <summary>
		/// A field counts as valid only while its Index is non-negative; for example, an Index of
		/// -1 makes it invalid.
		/// </summary>
		internal override bool IsValid
		{
			get
			{
				return this.Index >= 0;
			}
		}

		#endregion //IsValid

		#region IsTreeViewExpander

		internal bool IsTreeViewExpander
		{
			get
			{
				// A field with no owner is never the tree field.
				bool isTreeField = _owner != null && _owner.TreeField == this;

				// Writes IsTreeField only when the fresh result differs from the cached value, so
				// repeated reads don't set the property again.
				if (isTreeField != _cachedIsTreeField)
					this.IsTreeField = isTreeField;

				return isTreeField;
			}
		}

		#endregion //IsTreeViewExpander

		#region LastFilterOperator

		/// <summary>
		/// Plain nullable storage for a comparison operator; nothing is validated or raised on set.
		/// </summary>
		internal ComparisonOperator? LastFilterOperator
		{
			get
			{
				return _lastFilterOperator;
			}
			set
			{
				_lastFilterOperator = value;
			}
		}

		#endregion //LastFilterOperator

		#region MappedTreeField

		/// <summary>
		/// The getter calls the owner's VerifyTreeMappings before it returns the backing field,
		/// which may be null, UnMappedField or a real field.
		/// </summary>
		internal override FieldItem MappedTreeField
		{
			get
			{
				if (_owner != null)
					_owner.VerifyTreeMappings();

				return _mappedTreeField;
			}
			set
			{
				// Assigning the same value does nothing, which also keeps the handler from being
				// attached twice.
				if (_mappedTreeField == value)
					return;

				// Detaches from the previous target: removes this field from the target's
				// back-reference list and stops listening for its property changes. Null and the
				// sentinel are skipped, because no handler was attached to them.
				if (this.IsFieldMapped_NoVerify)
				{
					if (_mappedTreeField._fieldsMappedToThisField != null && _mappedTreeField._fieldsMappedToThisField.Contains(this))
						_mappedTreeField._fieldsMappedToThisField.Remove(this);

					_mappedTreeField.PropertyChanged -= new PropertyChangedEventHandler(this.OnMappedFieldPropertyChanged);
				}

				// A value that isn't a Field becomes null here, which counts as unmapped.
				_mappedTreeField = value as Field;

				if (this.IsFieldMapped_NoVerify)
				{
					_mappedTreeField.PropertyChanged += new PropertyChangedEventHandler(this.OnMappedFieldPropertyChanged);

					// The target's list of fields mapped to it is created on the first field that
					// maps to it.
					if (_mappedTreeField._fieldsMappedToThisField == null)
						_mappedTreeField._fieldsMappedToThisField = new WeakList<Field>();

					_mappedTreeField._fieldsMappedToThisField.Add(this);

					// Mirrors the target's fixed state onto this field; these three values are
					// cleared again when the mapping is removed.
					this.SetValue(FieldItem.IsFixedPropertyKey, _mappedTreeField.IsFixed);
					this.SetValue(FieldItem.FixedButtonVisibilityPropertyKey, _mappedTreeField.FixedButtonVisibility);
					this.SetValue(FieldItem.FixedLocationProperty, _mappedTreeField.FixedLocation);
				}
				else
				{
					// Unmapped: clears the mirrored values so the field's own value sources apply
					// again.
					this.ClearValue(FieldItem.IsFixedPropertyKey);
					this.ClearValue(FieldItem.FixedButtonVisibilityPropertyKey);
					this.ClearValue(FieldItem.FixedLocationProperty);
				}
			}
		}

		#endregion //MappedTreeField

		#region MappedTreeField_NoVerify

		/// <summary>
		/// Reads the backing field without verifying the owner's mappings.
		/// </summary>
		internal override FieldItem MappedTreeField_NoVerify
		{
			get
			{
				return _mappedTreeField;
			}
		}

		#endregion //MappedTreeField_NoVerify

		#region NavigationIndex

		internal int NavigationIndex
		{
			get
			{
				// A mapped field reports its target's navigation index, so both report the same
				// position.
				if (this.IsFieldMapped)
					return _mappedTreeField.NavigationIndex;

				// When a style generator exists, its grid field map refreshes the cached index,
				// given the previous value. Otherwise the last cached value is returned unchanged.
				if (_owner != null && _owner.StyleGenerator != null)
					_navigationIndex = _owner.StyleGenerator.GridFieldMap.GetNavigationIndex(this, _navigationIndex);

				return _navigationIndex;
			}
		}

		#endregion //NavigationIndex

		#region NavigationIndexCompressedCell

		internal int NavigationIndexCompressedCell
		{
			get
			{
				// Same scheme as NavigationIndex, but it uses the cell field map of the owner's
				// template data record cache.
				if (this.IsFieldMapped)
					return _mappedTreeField.NavigationIndexCompressedCell;

				if (_owner != null && _owner.TemplateDataRecordCache != null)
					_navigationIndexCompressedCell = _owner.TemplateDataRecordCache.CellFieldMap.GetNavigationIndex(this, _navigationIndexCompressedCell);

				return _navigationIndexCompressedCell;
			}
		}

		#endregion //NavigationIndexCompressedCell

		#region NavigationIndexCompressedLabel

		internal int NavigationIndexCompressedLabel
		{
			get
			{
				// Same scheme, using the label field map of the template data record cache.
				if (this.IsFieldMapped)
					return _mappedTreeField.NavigationIndexCompressedLabel;

				if (_owner != null && _owner.TemplateDataRecordCache != null)
					_navigationIndexCompressedLabel = _owner.TemplateDataRecordCache.LabelFieldMap.GetNavigationIndex(this, _navigationIndexCompressedLabel);

				return _navigationIndexCompressedLabel;
			}
		}

		#endregion //NavigationIndexCompressedLabel

		#region InternalVersion

		/// <summary>
		/// Backed by InternalVersionProperty; BumpVersion increments it.
		/// </summary>
		internal int InternalVersion
		{
			get
			{
				return (int)this.GetValue(InternalVersionProperty);
			}
			set
			{
				this.SetValue(InternalVersionProperty, value);
			}
		}

		#endregion //InternalVersion

		#region IsEditAsTypeNumeric

		internal bool IsEditAsTypeNumeric
		{
			get
			{
				// The resolved edit-as type is passed through CoreUtilities.GetUnderlyingType
				// before the numeric test.
				Type editAsType = this.EditAsTypeResolved;

				return Utilities.IsNumericType(CoreUtilities.GetUnderlyingType(editAsType));
			}
		}

		#endregion //IsEditAsTypeNumeric

		#region IsExpandableByDefault

		internal bool IsExpandableByDefault
		{
			get
			{
				return _isExpandableByDefault;
			}
		}

		#endregion //IsExpandableByDefault

		#region IsPropertyDescriptorInitialized

		internal bool IsPropertyDescriptorInitialized
		{
			get
			{
				return _isPropertyDescriptorInitialized;
			}
		}

		#endregion //IsPropertyDescriptorInitialized

		#region PropertyDescriptorVersion

		internal int PropertyDescriptorVersion
		{
			get
			{
				return _propertyDescriptorVersion;
			}
		}

		#endregion //PropertyDescriptorVersion

		#region SupportDataErrorInfoResolved

		/// <summary>
		/// Tri-state cache: -1 means not yet computed, 0 means no explicit setting, 1 means true
		/// and 2 means false.
		/// </summary>
		internal bool SupportDataErrorInfoResolved
		{
			get
			{
				// Computed once per cache reset; Initialize sets the cache back to -1 when the
				// owner changes.
				if (-1 == _cachedSupportDataErrorInfoResolved)
				{
					bool? setting = this.GetResolvedValue<bool?>(FieldSettings.SupportDataErrorInfoProperty, null, null);

					if (!setting.HasValue)
						_cachedSupportDataErrorInfoResolved = 0;
					else
						_cachedSupportDataErrorInfoResolved = setting.Value ? 1 : 2;
				}

				// An explicit field-level value wins; for example, a cached 2 returns false
				// without consulting the layout.
				if (_cachedSupportDataErrorInfoResolved != 0)
					return 1 == _cachedSupportDataErrorInfoResolved;

				// With no explicit setting, the layout's default decides, and only CellsOnly and
				// RecordsAndCells enable it. With no owner the result is false.
				FieldLayout fieldLayout = _owner;

				if (fieldLayout != null)
				{
					SupportDataErrorInfo layoutDefault = fieldLayout.SupportDataErrorInfoResolvedDefault;

					return SupportDataErrorInfo.CellsOnly == layoutDefault || SupportDataErrorInfo.RecordsAndCells == layoutDefault;
				}

				return false;
			}
		}

		#endregion //SupportDataErrorInfoResolved

		#region UnMappedField

		/// <summary>
		/// Shared sentinel that marks a field as explicitly unmapped, created on first read. The
		/// double-checked lock lets concurrent first reads end up with one instance.
		/// </summary>
		internal static Field UnMappedField
		{
			get
			{
				if (_UnMappedField == null)
				{
					lock (typeof(DefaultValueMarker))
					{
						if (_UnMappedField == null)
							_UnMappedField = new Field();
					}
				}

				return _UnMappedField;
			}
		}

		#endregion //UnMappedField

		#region ConverterUICultureResolvedImpl

		internal CultureInfo ConverterUICultureResolvedImpl
		{
			get
			{
				// Fallback chain: the field's own converter culture, then the presenter's
				// DefaultConverterUICulture, then null when there is no owner or presenter.
				CultureInfo culture = _converterCulture;

				if (culture != null)
					return culture;

				if (_owner != null)
				{
					DataPresenterBase dataPresenter = _owner.DataPresenter;

					if (dataPresenter != null)
						return dataPresenter.DefaultConverterUICulture;
				}

				return null;
			}
		}

		#endregion //ConverterUICultureResolvedImpl

		#endregion //Internal Properties

		#region Private Properties

		#region ConverterCultureResolvedImpl

		private CultureInfo ConverterCultureResolvedImpl
		{
			get
			{
				// Same fallback chain as ConverterUICultureResolvedImpl, but it ends at the
				// presenter's DefaultConverterCulture.
				CultureInfo culture = _converterCulture;

				if (culture != null)
					return culture;

				if (_owner != null)
				{
					DataPresenterBase dataPresenter = _owner.DataPresenter;

					if (dataPresenter != null)
						return dataPresenter.DefaultConverterCulture;
				}

				return null;
			}
		}

		#endregion //ConverterCultureResolvedImpl

		#region DefaultCellHeight

		private double DefaultCellHeight
		{
			get
			{
				return this.GetDefaultHeight(false);
			}
		}

		#endregion //DefaultCellHeight

		#region DefaultCellWidth

		private double DefaultCellWidth
		{
			get
			{
				return this.GetDefaultWidth(false);
			}
		}

		#endregion //DefaultCellWidth

		#endregion //Private Properties

		#region Public Methods

		#region CalculateAutoSizeExtent

		/// <summary>
		/// Calculates the extent the field would need to display its contents using the resolved auto size options and scope.
		/// </summary>
		/// <returns>The calculated extent or NaN if it could not be calculated.</returns>
		public double CalculateAutoSizeExtent()
		{
			return this.CalculateAutoSizeExtent(this.AutoSizeOptionsResolved, this.AutoSizeScopeResolved);
		}

		/// <summary>
		/// Calculates the extent the field would need to display its contents.
		/// </summary>
		/// <param name="options">The items to consider when calculating the extent.</param>
		/// <param name="scope">The records to consider when calculating the extent.</param>
		/// <returns>The calculated extent or NaN if it could not be calculated.</returns>
		public double CalculateAutoSizeExtent(FieldAutoSizeOptions options, FieldAutoSizeScope scope)
		{
			// Prepares for an explicit auto-size before measuring. NaN means the private
			// calculation returned false, for example because leaving edit mode was refused.
			this.PrepareForExplicitAutoSizeOperation();

			AutoSizeFieldHelper helper;

			if (!this.CalculateAutoSizeExtent(options, scope, out helper))
				return double.NaN;

			// The helper holds the measured extents; this reads the one for this field.
			return helper.GetExtent(this);
		}

		#endregion //CalculateAutoSizeExtent

		#region GetMappedFieldInTree

		/// <summary>
		/// Returns the field in the specified field layout that this field is mapped to in a tree view.
		/// </summary>
		/// <param name="fieldLayout">The field layout to search.</param>
		/// <returns>The mapped field or null.</returns>
		public Field GetMappedFieldInTree(FieldLayout fieldLayout)
		{
			// A null layout throws. An uninitialized target layout or field only logs a debugger
			// error and returns null.
			CoreUtilities.ValidateNotNull(fieldLayout, "fieldLayout");

			if (fieldLayout.DataPresenter == null)
			{
				GridUtilities.LogDebuggerError("Can't get mapped field in tree from a fieldLayout that hasn't been initialized.");
				return null;
			}

			DataPresenterBase dataPresenter = _owner != null ? _owner.DataPresenter : null;

			if (_owner == null || dataPresenter == null)
			{
				GridUtilities.LogDebuggerError(string.Format("Can't get mapped field in tree from a field that hasn't been initialized:, Field: {0}", this.Name));
				return null;
			}

			// Searching the field's own layout returns the field itself.
			if (_owner == fieldLayout)
				return this;

			// Both layouts must belong to the same data presenter, otherwise this throws.
			if (fieldLayout.DataPresenter != dataPresenter)
				throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_29"));

			// When the owner is a default layout, the target layout is asked directly which of its
			// fields maps to this one.
			if (_owner.IsDefault)
				return fieldLayout.GetFieldFromMappedField(this) as Field;

			// Otherwise goes through this field's mapping. Unmapped (null or the sentinel) yields
			// null, the alignment layout returns the mapped field itself, and any other layout is
			// asked for its field mapped to the same target.
			FieldItem mappedField = this.MappedTreeField;

			if (mappedField == null || mappedField == UnMappedField)
				return null;

			if (fieldLayout == _owner.AlignmentFieldLayout)
				return mappedField as Field;

			return fieldLayout.GetFieldFromMappedField(mappedField) as Field;
		}

		#endregion //GetMappedFieldInTree

		#region GetPropertyDescriptor

		/// <summary>
		/// Returns the property descriptor of this field for the specified record.
		/// </summary>
		/// <param name="dataRecord">The record whose property descriptor is returned.</param>
		public PropertyDescriptor GetPropertyDescriptor(DataRecord dataRecord)
		{
			// Delegates to the record, so a null record throws NullReferenceException.
			return dataRecord.GetPropertyDescriptor(this);
		}

		#endregion //GetPropertyDescriptor

		#region PerformAutoSize

		/// <summary>
		/// Resizes the field to fit its contents using the resolved auto size options and scope.
		/// </summary>
		public void PerformAutoSize()
		{
			this.PerformAutoSize(this.AutoSizeOptionsResolved, this.AutoSizeScopeResolved);
		}

		/// <summary>
		/// Resizes the field to fit its contents.
		/// </summary>
		/// <param name="options">The items to consider when calculating the extent.</param>
		/// <param name="scope">The records to consider when calculating the extent.</param>
		public void PerformAutoSize(FieldAutoSizeOptions options, FieldAutoSizeScope scope)
		{
			this.PrepareForExplicitAutoSizeOperation();
			// Public calls are never recorded for undo: addToUndo is passed as false.
			this.PerformAutoSize(options, scope, false);
		}

		#endregion //PerformAutoSize

		#endregion //Public Methods

		#region Internal Methods

		#region PerformAutoSize

		/// <summary>
		/// Measures the field, then resizes its items in the label layout manager. Returns without
		/// change when measuring fails or the current view does not allow logical field width
		/// resizing.
		/// </summary>
		internal void PerformAutoSize(FieldAutoSizeOptions options, FieldAutoSizeScope scope, bool addToUndo)
		{
			AutoSizeFieldHelper helper;

			if (!this.CalculateAutoSizeExtent(options, scope, out helper))
				return;

			FieldLayout fieldLayout = this.Owner;
			DataPresenterBase dataPresenter = fieldLayout.DataPresenter;
			ViewBase view = dataPresenter.CurrentViewInternal;

			if (!view.IsLogicalFieldWidthResizingAllowed)
				return;

			bool isHorizontal = fieldLayout.IsHorizontal;
			FieldGridBagLayoutManager layoutManager = fieldLayout.LabelLayoutManager;
			// The layout manager's preferred size is the starting available area.
			Size availableSize = layoutManager.CalculatePreferredSize();
			bool autoFitHeight = fieldLayout.IsGridBagAutoFitHeight;
			bool autoFitWidth = fieldLayout.IsGridBagAutoFitWidth;

			// For auto-fit layouts, the available height and/or width is replaced by the auto-fit
			// cell area of a DataRecordPresenter of this field's layout found under the data
			// presenter. If none is found, the preferred size is kept.
			if (autoFitHeight || autoFitWidth)
			{
				Utilities.DependencyObjectSearchCallback<DataRecordPresenter> callback = new Utilities.DependencyObjectSearchCallback<DataRecordPresenter>(
					(DataRecordPresenter rp) => rp.FieldLayout == this.Owner);

				DataRecordPresenter recordPresenter = Utilities.GetDescendantFromType<DataRecordPresenter>(dataPresenter, true, callback,
					new Type[] { typeof(RecordCellAreaBase), typeof(GroupByAreaBase) });

				if (recordPresenter != null)
				{
					if (autoFitHeight)
						availableSize.Height = recordPresenter.AutoFitCellAreaHeight;

					if (autoFitWidth)
						availableSize.Width = recordPresenter.AutoFitCellAreaWidth;
				}
			}

			// A rectangle at the origin with the available size serves as the layout context for
			// the auto-size pass.
			object layoutContext = new Rect(availableSize);

			// The cell and label items of this field are sized together; either one may be missing
			// from the layout manager.
			List<FieldLayoutItemBase> items = new List<FieldLayoutItemBase>();
			FieldLayoutItemBase cellItem = layoutManager.GetLayoutItem(this, true);
			FieldLayoutItemBase labelItem = layoutManager.GetLayoutItem(this, false);

			if (cellItem != null)
				items.Add(cellItem);

			if (labelItem != null)
				items.Add(labelItem);

			Dictionary<ILayoutItem, Size> preferredSizes = helper.GetPreferredSizes(layoutManager, items);
			Dictionary<ILayoutItem, bool> resizedWidths, resizedHeights;

			Dictionary<ILayoutItem, Size> newSizes = layoutManager.PerformAutoSize(CalcSizeLayoutContainer.Instance, layoutContext, preferredSizes,
				autoFitWidth, autoFitHeight, out resizedWidths, out resizedHeights);

			// A vertical layout passes the resized-widths map and a horizontal one the
			// resized-heights map, with the orientation flag inverted to match.
			layoutManager.ResizeItems(newSizes, !isHorizontal, null, addToUndo, ItemSizeType.ExplicitAutoSize, !isHorizontal ? resizedWidths : resizedHeights);
		}

		#endregion //PerformAutoSize

		#region BumpPropertyDescriptorVersion

		internal void BumpPropertyDescriptorVersion()
		{
			// Increments the descriptor version and raises a change for PropertyDescriptorVersion.
			_propertyDescriptorVersion++;
			this.RaisePropertyChangedEvent("PropertyDescriptorVersion");
		}

		#endregion //BumpPropertyDescriptorVersion

		#region BumpVersion

		/// <summary>
		/// Requires Owner and its DataPresenter to be non-null, otherwise this throws
		/// NullReferenceException.
		/// </summary>
		internal void BumpVersion()
		{
			this.InternalVersion++;
			this.Owner.DataPresenter.InvalidateItemsHost();
		}

		#endregion //BumpVersion

		#region ClearEditorProperties

		/// <summary>
		/// Clears the properties that were set on the editor from this field.
		/// </summary>
		/// <param name="editor">The editor whose properties are cleared.</param>
		/// <param name="isInFilterCell">True if the editor is used in a filter cell.</param>
		protected internal virtual void ClearEditorProperties(ValueEditor editor, bool isInFilterCell)
		{
			// When the field was ever a tree field and bit 22 is not set, editor property 22 is
			// cleared anyway.
			if (_wasEverTreeField && (_editorPropsSetBits & (1L << 22)) == 0L)
				this.ClearEditorProperty(editor, 22);

			// Nothing more to clear when no editor property bits are set.
			if (_editorPropsSetBits == 0L)
				return;

			long remainingBits = _editorPropsSetBits;

			// A filter cell only gets the field's editor properties when its operand UI uses the
			// field editor, and even then the bit 67108864 is left out.
			if (isInFilterCell)
			{
				if (this.FilterOperandUITypeResolved != FilterOperandUIType.UseFieldEditor)
					return;

				long excludedBit = 67108864L;

				if (this.GetIsEditorPropSet(excludedBit))
					remainingBits &= ~excludedBit;
			}

			// Walks bits from 0 upward and clears each set bit as it is handled, so the loop stops
			// right after the highest set bit. For example, bits 0b101 call ClearEditorProperty
			// for indexes 0 and 2 and exit after index 2.
			int index = 0;

			while (remainingBits != 0L)
			{
				long bit = 1L << index;

				if ((remainingBits & bit) != 0L)
				{
					remainingBits &= ~bit;
					this.ClearEditorProperty(editor, index);
				}

				index++;
			}
		}

		#endregion //ClearEditorProperties

		#region Clone

		internal Field Clone(bool includeSettings)
		{
			// Creates an instance of the runtime type, so subclasses clone as themselves.
			// Activator throws if that type has no public parameterless constructor.
			Field clone = Activator.CreateInstance(this.GetType()) as Field;

			clone.InitializeFrom(this);

			// Settings are deep-copied only on request, and only when the field has settings.
			if (includeSettings && this.HasSettings)
				clone.Settings = DataPresenterExportControlBase.CloneHelper(this.Settings, true) as FieldSettings;

			return clone;
		}

		#endregion //Clone

		#region ConvertValue

		internal object ConvertValue(object value, DataRecord record)
		{
			// Without a converter the value passes through unchanged. Otherwise the target type is
			// the cell's resolved edit-as type when the record already has an allocated cell, else
			// the field's own type.
			if (_converter != null)
			{
				Cell cell = record != null ? record.GetCellIfAllocated(this) : null;
				Type targetType = cell != null ? cell.EditAsTypeResolved : this.EditAsTypeResolved;
				object parameter = this.GetConverterParameterResolved(record);

				return _converter.Convert(value, targetType, parameter, this.ConverterCultureResolved);
			}

			return value;
		}

		#endregion //ConvertValue

		#region DirtyCellContentAlignmentCache

		internal override void DirtyCellContentAlignmentCache()
		{
			// Drops the cached cell content alignment.
			_cachedCellContentAlignmentResolved = null;
		}

		#endregion //DirtyCellContentAlignmentCache

		#region DirtyRecordFilterRelatedCache

		internal void DirtyRecordFilterRelatedCache(bool verify)
		{
			// Marks the filter-related cache dirty; with verify set and an owner present,
			// VerifyRecordFilterRelatedCache runs right away.
			_isFilterRecordCacheDirty = true;

			if (verify && _owner != null)
				this.VerifyRecordFilterRelatedCache();
		}

		#endregion //DirtyRecordFilterRelatedCache

		#region DoesPropertyMatch

		internal bool DoesPropertyMatch(PropertyDescriptor pd)
		{
			// Only fields using name binding can match, and names are compared with ordinal,
			// case-sensitive string equality.
			if (pd == null || _cachedBindingType != BindingType.UseNameBinding)
				return false;

			return this.Name == pd.Name;
		}

		#endregion //DoesPropertyMatch

		#region GetConverterParameterResolved

		internal object GetConverterParameterResolved(DataRecord record)
		{
			// An explicit ConverterParameter wins; otherwise the record itself, which may be null,
			// becomes the parameter.
			object parameter = this.ConverterParameter;

			if (parameter == null)
				parameter = record;

			return parameter;
		}

		#endregion //GetConverterParameterResolved

		#region GetWidthOrHeight

		internal override FieldLength GetWidthOrHeight(bool width)
		{
			// A mapped field reports its target's width or height.
			if (this.IsFieldMapped)
				return _mappedTreeField.GetWidthOrHeight(width);

			return base.GetWidthOrHeight(width);
		}

		#endregion //GetWidthOrHeight

		#region GetCellValuePresenter

		internal CellValuePresenter GetCellValuePresenter()
		{
			this.VerifyLayoutVersion();

			bool isTreeViewExpander = this.IsTreeViewExpander;

			// Reuses a pooled presenter when it is the kind this field needs now. On a mismatch,
			// the popped presenter and the rest of the pool are discarded and a new one of the
			// right kind is created. For example, a pooled CellValuePresenter on a field that is
			// now the tree expander empties the pool and returns a new TreeCellValuePresenter.
			if (_cachedCellValuePresenters != null && _cachedCellValuePresenters.Count > 0)
			{
				CellValuePresenter cachedPresenter = _cachedCellValuePresenters.Pop();

				if (isTreeViewExpander)
				{
					if (cachedPresenter is TreeCellValuePresenter)
						return cachedPresenter;
				}
				else if (!(cachedPresenter is TreeCellValuePresenter))
				{
					return cachedPresenter;
				}

				_cachedCellValuePresenters.Clear();
			}

			if (isTreeViewExpander)
				return new TreeCellValuePresenter();

			return new CellValuePresenter();
		}

		#endregion //GetCellValuePresenter

		#region GetFieldSettingsStyleResolved

		internal Style GetFieldSettingsStyleResolved(Func<FieldSettings, Style> fieldSettingsGetter, Func<Field, Style> fieldGetter = null)
		{
			// Resolution order: the fieldGetter result, then the field's own settings, the owning
			// layout's settings and the data presenter's settings. The first non-null style wins,
			// and the result is null if none has one.
			Style style = fieldGetter != null ? fieldGetter(this) : null;

			if (style == null)
			{
				if (_settings != null)
					style = fieldSettingsGetter(_settings);

				if (style == null)
				{
					FieldLayout fieldLayout = this.Owner;

					if (fieldLayout != null)
					{
						if (fieldLayout.HasFieldSettings)
							style = fieldSettingsGetter(fieldLayout.FieldSettings);

						if (style == null)
						{
							DataPresenterBase dataPresenter = fieldLayout.DataPresenter;

							if (dataPresenter != null && dataPresenter.HasFieldSettings)
								style = fieldSettingsGetter(dataPresenter.FieldSettings);
						}
					}
				}
			}

			return style;
		}

		#endregion //GetFieldSettingsStyleResolved

		#region GetIsEditingAllowed

		internal bool GetIsEditingAllowed(DataRecord record)
		{
			// A null record means editing is not allowed; otherwise the record decides.
			if (record == null)
				return false;

			return record.GetIsEditingAllowed(this);
		}

		#endregion //GetIsEditingAllowed

		#region GetResolvedValue

		internal override T GetResolvedValue<T>(DependencyProperty property, T defaultValue, T defaultResolvedValue)
		{
			// A field-level setting overrides only when it differs from defaultValue. An equal
			// value, or no settings, falls through to the base resolution.
			if (_settings != null)
			{
				T value = (T)_settings.GetValue(property);

				if (!object.Equals(defaultValue, value))
					return value;
			}

			return base.GetResolvedValue<T>(property, defaultValue, defaultResolvedValue);
		}

		#endregion //GetResolvedValue

		#region Initialize

		internal override void Initialize(FieldLayout owner)
		{
			// A field belongs to at most one layout, so assigning a different owner throws.
			// base.Initialize still runs when the owner is unchanged, but the rest is skipped.
			if (_owner != null && _owner != owner)
				throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_9"));

			base.Initialize(owner);

			if (owner == _owner)
				return;

			_owner = owner;

			// Cached resolved values are reset on an owner change; -1 marks the
			// SupportDataErrorInfo cache as not computed.
			_cachedCellContentAlignmentResolved = null;
			_cachedCellTextConverterInfo = null;
			_cachedDataValueChangedHistoryLimitResolved = null;
			_cachedDataValueChangedNotificationsActiveResolved = null;
			_cachedDataValueChangedScopeResolved = null;
			_cachedEditAsTypeResolved = null;
			_cachedEditAsTypeResolvedUnderlying = null;
			_cachedSupportDataErrorInfoResolved = -1;

			// A tree-view placeholder takes the mapped field's name and skips the rest of
			// initialization.
			if (this.IsPlaceholderForTreeView)
			{
				this.Name = this.MappedTreeField.Name;
				return;
			}

			// Passes the owner's DataContext, or null, through SetCurrentValueIfSourceDefault.
			GridUtilities.SetCurrentValueIfSourceDefault(this, DataContextProperty, _owner != null ? _owner.DataContext : null);

			if (_owner != null)
			{
				if (_cellBindings != null)
					_cellBindings.ClearAddedAndRemovedLists();

				// Settings that carry a field binding receive the field's DataContext.
				if (_settings != null && _settings.HasFieldBinding)
					_settings.SetCurrentValue(DataContextProperty, this.DataContext);

				// Applies the field's primary and scroll-tip flags to the new owner.
				if (_isPrimary)
					_owner.PrimaryField = this;

				if (_isScrollTip)
					_owner.ScrollTipField = this;

				// When the owner is already initialized and no real default label exists, a label
				// is built from a non-empty name.
				if (_owner.IsInitialized)
				{
					if (this.DefaultLabel == null || this.DefaultLabel == (object)DefaultValueMarker.Instance)
					{
						string name = this.Name;

						if (name != null && name.Length > 0)
							this.InitializeDefaultLabel(name);
					}
				}

				// Verifies the filter cache now that an owner exists, then raises the Owner
				// change.
				this.DirtyRecordFilterRelatedCache(true);

				this.OnPropertyChanged("Owner");
			}
		}

		#endregion //Initialize

		#region InitializeEditorProperties

		/// <summary>
		/// Sets the properties of the editor that were set on this field.
		/// </summary>
		/// <param name="editor">The editor to initialize.</param>
		/// <param name="isInFilterCell">True if the editor is used in a filter cell.</param>
		protected internal virtual void InitializeEditorProperties(ValueEditor editor, bool isInFilterCell)
		{
			// Same bit walk as ClearEditorProperties, but each set property is applied to the
			// editor. Property 22 is still cleared, not set, when the field was ever a tree field
			// and its bit is unset.
			if (_wasEverTreeField && (_editorPropsSetBits & (1L << 22)) == 0L)
				this.ClearEditorProperty(editor, 22);

			if (_editorPropsSetBits == 0L)
				return;

			long remainingBits = _editorPropsSetBits;

			if (isInFilterCell)
			{
				if (this.FilterOperandUITypeResolved != FilterOperandUIType.UseFieldEditor)
					return;

				long excludedBit = 67108864L;

				if (this.GetIsEditorPropSet(excludedBit))
					remainingBits &= ~excludedBit;
			}

			int index = 0;

			while (remainingBits != 0L)
			{
				long bit = 1L << index;

				if ((remainingBits & bit) != 0L)
				{
					remainingBits &= ~bit;
					this.SetEditorProperty(editor, index);
				}

				index++;
			}
		}

		#endregion //InitializeEditorProperties

		#region InitializeFilterCellEditor

		internal void InitializeFilterCellEditor(ValueEditor editor)
		{
			// Applies the filter cell style first. Combo then makes a XamComboEditor editable and
			// leaves other editor types alone, and Disabled disables the editor.
			this.SetFilterCellEditorStyle(editor);

			switch (this.FilterOperandUITypeResolved)
			{
				case FilterOperandUIType.Combo:
					XamComboEditor comboEditor = editor as XamComboEditor;

					if (comboEditor != null)
						comboEditor.IsEditable = true;
					break;

				case FilterOperandUIType.Disabled:
					editor.IsEnabled = false;
					break;
			}
		}

		#endregion //InitializeFilterCellEditor

		#region InitializeFrom

		/// <summary>
		/// Copies the settings of the specified field item to this field.
		/// </summary>
		/// <param name="source">The item to copy from.</param>
		protected internal override void InitializeFrom(FieldItem source)
		{
			// The base copy runs first; a source that isn't a Field stops after it.
			base.InitializeFrom(source);

			Field sourceField = source as Field;

			if (sourceField == null)
				return;

			// DataContext is copied only when the source holds it from a non-default value source.
			if (DependencyPropertyHelper.GetValueSource(source, DataContextProperty).BaseValueSource != BaseValueSource.Default)
				this.DataContext = sourceField.DataContext;

			// Copies each editor property marked as set on the source, using the field-side
			// property when the info defines one, else the editor-side one.
			long remainingBits = sourceField._editorPropsSetBits;
			int index = 0;

			while (remainingBits != 0L)
			{
				long bit = 1L << index;

				if (sourceField.GetIsEditorPropSet(bit))
				{
					remainingBits &= ~bit;

					EditorPropertyInfo info = _EditorPropInfos[index];
					DependencyProperty property = info._fieldProperty != null ? info._fieldProperty : info._editorProperty;

					if (property != null)
						this.SetValue(property, sourceField.GetValue(property));
				}

				index++;
			}

			this.AllowEdit = sourceField.AllowEdit;
			this.AllowGroupBy = sourceField.AllowGroupBy;
			this.AllowRecordFiltering = sourceField.AllowRecordFiltering;
			this.AlternateBinding = sourceField.AlternateBinding;
			this.AlternateBindingRetentionMode = sourceField.AlternateBindingRetentionMode;
			this.BindingType = sourceField.BindingType;

			if (sourceField.HasCellBindings)
				this.CellBindings.InitializeFrom(sourceField.CellBindings);

			this.CellValuePresenterStyle = sourceField.CellValuePresenterStyle;
			this.Converter = sourceField.Converter;
			this.ConverterCulture = sourceField.ConverterCulture;
			this.ConverterParameter = sourceField.ConverterParameter;
			this.DataType = sourceField.DataType;
			this.EditAsType = sourceField.EditAsType;
			this.EditorStyle = sourceField.EditorStyle;
			this.EditorType = sourceField.EditorType;
			this.GroupByMode = sourceField.GroupByMode;
			this.IsEnabled = sourceField.IsEnabled;
			this.IsEnabledInAddRecord = sourceField.IsEnabledInAddRecord;
			this.IsExpandable = sourceField.IsExpandable;
			this.IsPrimary = sourceField.IsPrimary;
			this.IsScrollTipField = sourceField.IsScrollTipField;
			this.IsTabStop = sourceField.IsTabStop;
			this.IsTabStopInAddRecord = sourceField.IsTabStopInAddRecord;
			this.SummaryStringFormats = sourceField.SummaryStringFormats;

			// The edit-as caches are cleared because EditAsType and DataType were just copied; the
			// notification behavior cache goes back to Default.
			_dataTypeExplicitySet = sourceField._dataTypeExplicitySet;
			_cachedEditAsTypeResolved = null;
			_cachedEditAsTypeResolvedUnderlying = null;
			_cachedNonSpecificNotificationBehavior = NonSpecificNotificationBehavior.Default;
			_cellOverallPosition = sourceField._cellOverallPosition;
		}

		#endregion //InitializeFrom

		#region InitializeIsBoundToRootProperty

		internal void InitializeIsBoundToRootProperty()
		{
			// Only an UnboundField can be bound to a root property; every other field gets false.
			_isBoundToRootProperty = false;

			UnboundField unboundField = this as UnboundField;

			if (unboundField == null)
				return;

			// Uses BindingPath, falling back to the Path of a Binding.
			PropertyPath path = unboundField.BindingPath;

			if (path == null)
			{
				Binding binding = unboundField.Binding as Binding;

				if (binding != null)
					path = binding.Path;
			}

			if (path != null)
			{
				string pathString = path.Path;

				if (pathString != null && pathString.Length > 0)
				{
					// Splits on '.', '[', NUL and '/'; a single part means a direct property. For
					// example, "Price" is root-bound, while "Order.Price" and "Items[0]" are not.
					string[] parts = pathString.Split(new char[] { '.', '[', '\0', '/' });

					_isBoundToRootProperty = parts.Length == 1;
				}
			}
		}

		#endregion //InitializeIsBoundToRootProperty

		#region InitializePropertyDescriptor

		internal void InitializePropertyDescriptor(PropertyDescriptor propertyDescriptor, bool reinitialize)
		{
			// On first initialization, a non-browsable descriptor collapses the field, while
			// reinitialization leaves Visibility alone. In both cases DataType counts as not
			// explicitly set, and the descriptor is marked initialized.
			if (!reinitialize && propertyDescriptor != null && !propertyDescriptor.IsBrowsable)
				this.Visibility = Visibility.Collapsed;

			_dataTypeExplicitySet = false;
			_isPropertyDescriptorInitialized = true;
		}

		#endregion //InitializePropertyDescriptor

		#region InternalSelect

		internal void InternalSelect(bool value)
		{
			// Sets IsSelected only when the private flag changes, keeping the two in step.
			if (_selected != value)
			{
				_selected = value;
				this.IsSelected = value;
			}
		}

		#endregion //InternalSelect

		#region OnCellBindingsChanged

		internal void OnCellBindingsChanged()
		{
			// Raises the CellBindings change only when the field is attached to a layout that has
			// a presenter. The finally block clears the bindings' added and removed lists in
			// either case.
			try
			{
				if (_owner == null || _owner.DataPresenter == null)
					return;

				this.OnPropertyChanged("CellBindings");
			}
			finally
			{
				if (_cellBindings != null)
					_cellBindings.ClearAddedAndRemovedLists();
			}
		}

		#endregion //OnCellBindingsChanged

		#region OnCurrentViewChanged

		internal override void OnCurrentViewChanged(bool formatSettingsChanged)
		{
			// Drops the pooled cell value presenters before the base handles the view change.
			if (_cachedCellValuePresenters != null)
				_cachedCellValuePresenters.Clear();

			base.OnCurrentViewChanged(formatSettingsChanged);
		}

		#endregion //OnCurrentViewChanged

		#region PerformLabelClickAction

		internal bool PerformLabelClickAction(bool isInGroupByArea)
		{
			// Only the four sort actions do anything: each one builds a SortingAction with the
			// current keyboard modifiers, runs it through the presenter's history and returns its
			// result. Other actions, or a missing presenter, return false.
			switch (this.LabelClickActionResolved)
			{
				case LabelClickAction.SortByOneFieldOnly:
				case LabelClickAction.SortByMultipleFields:
				case LabelClickAction.SortByOneFieldOnlyTriState:
				case LabelClickAction.SortByMultipleFieldsTriState:
					{
						DataPresenterBase dataPresenter = this.DataPresenter;

						if (dataPresenter == null)
							return false;

						SortingAction action = new SortingAction(this, isInGroupByArea, Keyboard.Modifiers);

						return dataPresenter.History.PerformAction(action, null);
					}

				default:
					return false;
			}
		}

		#endregion //PerformLabelClickAction

		#endregion //Internal Methods

		#region Private Methods

		#region CalculateAutoSizeExtent

		/// <summary>
		/// Throws when the field has no layout or the layout has no presenter, and returns false
		/// when leaving edit mode is refused. Otherwise it returns the helper's Calculate result
		/// over the presenter's records at this layout's nesting depth.
		/// </summary>
		private bool CalculateAutoSizeExtent(FieldAutoSizeOptions options, FieldAutoSizeScope scope, out AutoSizeFieldHelper helper)
		{
			helper = new AutoSizeFieldHelper(this, options, scope);

			FieldLayout fieldLayout = this.Owner;

			if (fieldLayout == null)
				throw new InvalidOperationException(DataPresenterBase.GetString("LE_NotInFieldLayoutFields"));

			DataPresenterBase dataPresenter = fieldLayout.DataPresenter;

			if (dataPresenter == null)
				throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_5"));

			if (!helper.ExitEditModeIfNeeded())
				return false;

			AutoSizeCalculationFlags flags = AutoSizeCalculationFlags.RecalculateRecords | AutoSizeCalculationFlags.UseTemplateRecordAsFallback;

			return helper.Calculate(dataPresenter.Records, AutoSizeFieldHelper.GetNestingDepth(fieldLayout), flags, null);
		}

		#endregion //CalculateAutoSizeExtent

		#region PostDelayedInvalidation

		private void PostDelayedInvalidation()
		{
			// Does nothing without an owner.
			if (_owner != null)
				_owner.PostDelayedInvalidation(true);
		}

		#endregion //PostDelayedInvalidation

		#region ProcessIsExpandableChanged

		private void ProcessIsExpandableChanged()
		{
			// Bumps the presenter's scroll count recalc version, posts a delayed invalidation and
			// raises IsExpandableResolved.
			DataPresenterBase dataPresenter = this.DataPresenter;

			if (dataPresenter != null)
				dataPresenter.BumpScrollCountRecalcVersion();

			this.PostDelayedInvalidation();

			this.RaisePropertyChangedEvent("IsExpandableResolved");
		}

		#endregion //ProcessIsExpandableChanged

		#endregion //Private Methods
	}
}
