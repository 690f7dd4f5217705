/*
 * Supplies the nested helper types and private plumbing that Field uses for sizing,
 * editor-property tracking, cell virtualization and filter defaults. FieldResizeInfo keeps four
 * size slots, one for each pair of label or cell with width or height. Each real change made
 * through SetSize bumps the field's layout item version and raises a resolved-size property
 * change. Each editor-mapped property has one bit per EditorPropId in two long masks, one for
 * "changed" and one for "set", which OnEditorPropChangedCallback updates. Default widths and
 * heights fall back through the owner's TemplateDataRecordCache, and the filter defaults are
 * rebuilt only when the filter cache is marked dirty.
 */
using System;
using System.Windows;
using Infragistics.Windows.Editors;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using Infragistics.Windows.Primitives;
using System.Windows.Media;
using Infragistics.Windows.Selection;
using Infragistics.Windows.DataPresenter.Events;
using System.Collections.Generic;
using System.Collections;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Internal;

namespace Infragistics.Windows.DataPresenter
{
	public partial class Field : DependencyObjectNotifier, ISelectableItem
	{
		#region FieldGridPosition Class

		/// <summary>
		/// Helper class for returning the position (in a grid row/column) of a field
		/// </summary>
		internal class FieldGridPosition
		{
			internal int Row;
			internal int Column;
			internal int RowSpan;
			internal int ColumnSpan;

			/// <summary>
			/// Returns a string representation of the position.
			/// </summary>
			/// <returns></returns>
			public override string ToString()
			{
				// Produces "row,column,rowSpan,columnSpan"; for example, row 1, column 2 and spans
				// 1 and 3 give "1,2,1,3".
				return string.Format("{0},{1},{2},{3}", this.Row, this.Column, this.RowSpan, this.ColumnSpan);
			}

			/// <summary>
			/// True only when all four values are zero, so row 0, column 0 with a span of 1 does
			/// not count as empty.
			/// </summary>
			internal bool IsEmpty
			{
				get
				{
					return this.Row == 0 &&
						this.Column == 0 &&
						this.RowSpan == 0 &&
						this.ColumnSpan == 0;
				}
			}
		}
		#endregion //FieldGridPosition

		#region ResizeValues Class

		private class ResizeValues
		{
			/// <summary>
			/// All four dimensions start as NaN until they are assigned.
			/// </summary>
			internal double LabelResizeWidth = double.NaN;
			internal double LabelResizeHeight = double.NaN;
			internal double CellResizeWidth = double.NaN;
			internal double CellResizeHeight = double.NaN;
		}

		#endregion //ResizeValues Class

		#region FieldResizeInfo Class

		/// <summary>
		/// Holds one FieldSize per combination of label or cell with width or height, and reports
		/// every change back to its owning field.
		/// </summary>
		internal class FieldResizeInfo
		{
			private Field _field;
			private FieldSize _labelWidth;
			private FieldSize _labelHeight;
			private FieldSize _cellWidth;
			private FieldSize _cellHeight;

			#region Constructor

			internal FieldResizeInfo(Field field)
			{
				GridUtilities.ValidateNotNull(field);

				_field = field;
				// A new instance starts with all four slots empty.
				_labelWidth = _labelHeight = _cellWidth = _cellHeight = FieldSize.Empty;
			}

			/// <summary>
			/// Copies the four sizes directly into the new instance without raising any change
			/// notification.
			/// </summary>
			internal FieldResizeInfo(Field field, FieldResizeInfo initializeFrom)
				: this(field)
			{
				GridUtilities.ValidateNotNull(initializeFrom);

				_cellHeight = initializeFrom._cellHeight;
				_cellWidth = initializeFrom._cellWidth;
				_labelHeight = initializeFrom._labelHeight;
				_labelWidth = initializeFrom._labelWidth;
			}
			#endregion //Constructor

            #region Miscellaneous Properties

            internal Field Field
			{
				get { return _field; }
			}

			#endregion //Miscellaneous Properties

			#region Methods

			/// <summary>
			/// Empties the chosen slot only when it holds an auto-mode size, and leaves explicit
			/// sizes alone.
			/// </summary>
			internal void ClearAuto(bool label, bool width)
			{
				if(this.GetSize(label, width).HasAutoModeSize)
					this.SetSize(label, width, FieldSize.Empty);
			}

			/// <summary>
			/// The counterpart of ClearAuto: empties the slot only when it holds an explicit size.
			/// </summary>
			internal void ClearExplicit(bool label, bool width)
			{
				if( this.GetSize(label, width).HasExplicitSize )
					this.SetSize(label, width, FieldSize.Empty);
			}

			public FieldResizeInfo Clone()
			{
				// A shallow copy, so the clone refers to the same Field as the original.
				return (FieldResizeInfo)this.MemberwiseClone();
			}

            #region GetHashCode/Equals

			/// <summary>
			/// Every member that Equals compares goes into the hash, so equal instances always hash
			/// alike.
			/// </summary>
			public override int GetHashCode()
			{
				return _field.GetHashCode() |
					_cellHeight.GetHashCode() |
					_cellWidth.GetHashCode() |
					_labelHeight.GetHashCode() |
					_labelWidth.GetHashCode();
			}

			public override bool Equals(object obj)
			{
				FieldResizeInfo info = obj as FieldResizeInfo;
				// Two instances are equal only when they belong to the same field and all four
				// sizes match.
				return info != null
					&& _field == info._field
					&& _cellHeight.Equals(info._cellHeight)
					&& _cellWidth.Equals(info._cellWidth)
					&& _labelHeight.Equals(info._labelHeight)
					&& _labelWidth.Equals(info._labelWidth);
			}

			#endregion //GetHashCode/Equals

			/// <summary>
			/// Maps the two flags to a slot: (true, true) is label width, (true, false) is label
			/// height, (false, true) is cell width and (false, false) is cell height.
			/// </summary>
			internal FieldSize GetSize(bool label, bool width)
			{
				if (label)
				{
					if (width)
						return _labelWidth;
					else
						return _labelHeight;
				}
				else
				{
					if (width)
						return _cellWidth;
					else
						return _cellHeight;
				}
			}

			internal void InitializeFrom(FieldResizeInfo resizeInfo)
			{
				// Returns without notifying when the two instances are already equal, which avoids
				// a needless layout version bump.
				if (this.Equals(resizeInfo))
					return;

				_cellHeight		= resizeInfo._cellHeight;
				_cellWidth		= resizeInfo._cellWidth;
				_labelHeight	= resizeInfo._labelHeight;
				_labelWidth		= resizeInfo._labelWidth;

				// An empty property name tells INotifyPropertyChanged listeners that every
				// property may have changed.
				this.OnPropertyChanged(string.Empty);
			}

			private void OnPropertyChanged(string propertyName)
			{
				// The version is bumped before the event is raised, so handlers already see the
				// new layout item version.
				_field.BumpLayoutItemVersion();
				_field.RaisePropertyChangedEvent(propertyName);
			}

			internal void Reset()
			{
				// Replaces each non-auto-mode size with a NaN size and keeps auto-mode sizes; no
				// change notification is raised.
				ResetNonAutoMode(ref _cellHeight);
				ResetNonAutoMode(ref _cellWidth);
				ResetNonAutoMode(ref _labelHeight);
				ResetNonAutoMode(ref _labelWidth);
			}

			private static void ResetNonAutoMode(ref FieldSize size)
			{
				// reset all but auto mode
				if (size.Type != ItemSizeType.AutoMode)
					size = new FieldSize(double.NaN);
			}

			/// <summary>
			/// Restricts the field size to a minimum or maximum value.
			/// </summary>
			/// <param name="label"></param>
			/// <param name="width"></param>
			/// <param name="min"></param>
			/// <param name="max"></param>
			internal void Restrict(bool label, bool width, double min, double max)
			{
				FieldSize size = GetSize(label, width);
				double original = size.Value;
				// Example: a value of 500 with min 20 and max 300 becomes 300, and it is stored
				// with the slot's original size type.
				double newValue = RestrictHelper(original, min, max);

				// if the value has actually changed, set it
				if (!newValue.Equals(original))
					this.SetSize(label, width, new FieldSize(newValue, size.Type));
			}

			/// <summary>
			/// A NaN value passes through unchanged, and a NaN bound is skipped. Max is applied
			/// after min, so when min is greater than max, max wins: with a value of 40, min 50 and
			/// max 30, the result is 30.
			/// </summary>
			internal static double RestrictHelper(double val, double min, double max)
			{
				if (double.IsNaN(val))
					return val;

				if (!double.IsNaN(min))
					val = Math.Max(min, val);

				if (!double.IsNaN(max))
					val = Math.Min(max, val);

				return val;
			}

			/// <summary>
			/// Routes the new size to the chosen slot along with the name of the matching resolved
			/// property.
			/// </summary>
			internal void SetSize(bool label, bool width, FieldSize size)
			{
				if (label)
				{
					if (width)
						this.SetSize(ref _labelWidth, size, "LabelWidthResolved");
					else
						this.SetSize(ref _labelHeight, size, "LabelHeightResolved");
				}
				else
				{
					if (width)
						this.SetSize(ref _cellWidth, size, "CellWidthResolved");
					else
						this.SetSize(ref _cellHeight, size, "CellHeightResolved");
				}
			}

			private void SetSize(ref FieldSize member, FieldSize newValue, string propertyName)
			{
				// only set if it doesn't equal what we already have
				if (member.Equals(newValue) == false)
				{
                    // Switching a slot between auto and non-auto sizing also bumps the owning
                    // layout's layout manager version, besides the usual item version bump.
                    if (member.IsAuto != newValue.IsAuto && _field._owner != null)
                        _field._owner.BumpLayoutManagerVersion();

					member = newValue;
					OnPropertyChanged(propertyName);
				}
			}

			#endregion //Methods
		}
		#endregion //FieldResizeInfo Class

		#region DefaultValueMarker Class

		internal class DefaultValueMarker
		{
			/// <summary>
			/// One shared instance, so callers can recognise the marker by reference.
			/// </summary>
			internal static DefaultValueMarker Instance = new DefaultValueMarker();

			public override string ToString()
			{
				return string.Empty;
			}
		}

		#endregion //DefaultValueMarker Class

		#region StringCellValueEqualityComparer Class

		/// <summary>
		/// Compares two strings with the supplied StringComparer, so with
		/// StringComparer.OrdinalIgnoreCase "abc" equals "ABC". Any other pair falls back to
		/// object.Equals.
		/// </summary>
		private class StringCellValueEqualityComparer : IEqualityComparer
		{
			private StringComparer _comparer;

			internal StringCellValueEqualityComparer(StringComparer comparer)
			{
				_comparer = comparer;
			}

			bool IEqualityComparer.Equals(object x, object y)
			{
				if (x is string && y is string)
					return _comparer.Equals(x, y);

				return object.Equals(x, y);
			}

			int IEqualityComparer.GetHashCode(object obj)
			{
				// Hashing also goes through the StringComparer, so strings that compare equal get
				// the same hash code.
				return _comparer.GetHashCode(obj);
			}
		}

		#endregion //StringCellValueEqualityComparer Class

		#region Editor property storage

		/// <summary>
		/// Links one EditorPropId to the matching editor and field dependency properties, and to
		/// the bit that stands for it in the field's long masks.
		/// </summary>
		private struct EditorPropertyInfo : IComparable<EditorPropertyInfo>
		{
			internal readonly long _bit;
			internal readonly short _index;
			internal readonly DependencyProperty _editorProperty;
			internal readonly DependencyProperty _fieldProperty;

			internal EditorPropertyInfo(
				EditorPropId propId, 
				DependencyProperty editorProperty,
				DependencyProperty fieldProperty)
			{
				_index = (short)propId;
				// Example: Format has index 20, so its bit is 1L << 20.
				_bit = 1L << _index;
				_editorProperty = editorProperty;
				_fieldProperty = fieldProperty;
			}

			public int CompareTo(EditorPropertyInfo other)
			{
				// Ordering by bit follows ordering by id, because each bit is 1 shifted left by
				// the id.
				return _bit.CompareTo(other._bit);
			}
		}

		/// <summary>
		/// The ids are used as shift counts into long masks, so every id must stay below 64.
		/// LastValueMarker, at 54, is the count of real ids.
		/// </summary>
		internal enum EditorPropId : short
		{
			AcceptsArrowKeysInEditMode,
			AcceptsReturn, 
			AcceptsTab, 
			AllowDropDown, 
			AllowShiftingAcrossSections, 
			AlwaysValidate, 
			AutoFillDate, 
			ClipMode, 
			ComboBoxStyle, 
			DataMode, 
			DisplayMemberPath, 
			DisplayMode, 
			DisplayTemplate, 
			DisplayTemplateSelector, 
			DisplayValueSource, 
			DropDownButtonDisplayMode, 
			DropDownButtonStyle, 
			DropDownResizeMode, 
			EditTemplate, 
			EditTemplateSelector, 
			Format, 
			FormatProvider, 
			HorizontalContentAlignment, 
			HorizontalScrollbarVisibility, 
			InvalidValueBehavior, 
			IsEditable, 
			IsReadOnly, 
			IsThreeState, 
			ItemsSource, 
			LimitToList, 
			Mask, 
			MaxDropDownHeight, 
			MaxDropDownWidth, 
			MinDropDownWidth, 
			NullText, 
			PadChar, 
			PreDropDownAreaTemplate, 
			PromptChar, 
			PostDropDownAreaTemplate, 
			SelectAllBehavior, 
			SpinButtonDisplayMode, 
			SpinButtonStyle, 
			SpinIncrement, 
			SpinWrap, 
			TabNavigation, 
			TextWrapping, 
			TextAlignment, 
			TrimFractionalZeros, 
			ValueConstraint,
			ValueToTextConverter, 
			ValueToDisplayTextConverter, 
			ValuePath, 
			VerticalContentAlignment, 
			VerticalScrollbarVisibility,

			LastValueMarker
		}

		#endregion //Editor property storage

		#region FieldFlags

		/// <summary>
		/// Each member is a single bit in _fieldFlags, read by GetFlag and written by SetFlag.
		/// </summary>
		[Flags]
		private enum FieldFlags : int
		{
			CellVirtualized = 1,
			LabelVirtualized = 2,
			FilterCellVirtualized = 4,
			IsInLayout = 8,
			SuppressFixedLocationInvalidate = 16,
		}

		#endregion //FieldFlags

		#region SizeChangeType

		private enum SizeChangeType : int
		{
			Min,
			Max,
			Size,
		}

		#endregion //SizeChangeType

		#region Methods

		/// <summary>
		/// Drops the cached element keys and presenters whenever the owner's internal or template
		/// version changes, so they are rebuilt against the current layout.
		/// </summary>
		private void VerifyLayoutVersion()
		{
			FieldLayout fl = _owner;
			// With no owner the version becomes -1, so gaining or losing an owner also invalidates
			// the caches.
			int layoutVersion = fl != null
				? fl.InternalVersion + fl.TemplateVersion
				: -1;

			if (_layoutVersion != layoutVersion)
			{
				_layoutVersion = layoutVersion;

				_cellElementKey = null;
				_labelElementKey = null;
				_filterCellElementKey = null;

				if (_cachedCellValuePresenters != null)
					_cachedCellValuePresenters.Clear();

				if (_cachedLabelPresenters != null)
					_cachedLabelPresenters.Clear();
			}
		}

		/// <summary>
		/// Caches the data type and its underlying type, and clears both edit-as caches so they are
		/// worked out again for the new type.
		/// </summary>
		private void CacheDataType(Type dataType)
		{
			_cachedDataType = dataType;
			_cachedDataTypeUnderlying = CoreUtilities.GetUnderlyingType(_cachedDataType);
			_cachedEditAsTypeResolved = null;
			_cachedEditAsTypeResolvedUnderlying = null;
		}

		private void ClearEditorProperty(ValueEditor editor, int propIndex)
		{
			// for the tree field the horizontal content alignment of the editor
			// is kept at Stretch instead of being cleared
			if (EditorPropId.HorizontalContentAlignment == (EditorPropId)propIndex && this.IsTreeField)
			{
				editor.SetValue(ValueEditor.HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch);
				return;
			}

			// The entry in _EditorPropInfos at the same index names the editor property to clear.
			editor.ClearValue(_EditorPropInfos[propIndex]._editorProperty);
		}

		/// <summary>
		/// Builds one sample value per common type, which GetDefaultDataForType looks up by type.
		/// </summary>
		private static Hashtable CreateDefaultDataTable()
		{
			Hashtable table = new Hashtable(20);
			table[typeof(DateTime)]		= DateTime.MaxValue;
			table[typeof(DayOfWeek)]	= DayOfWeek.Wednesday;
			table[typeof(Int32)]		= Int32.MaxValue;
			table[typeof(UInt32)]		= UInt32.MaxValue;
			table[typeof(Int16)]		= Int16.MaxValue;
			table[typeof(UInt16)]		= UInt16.MaxValue;
			table[typeof(Int64)]		= Int64.MaxValue;
			table[typeof(UInt64)]		= UInt64.MaxValue;
			table[typeof(Single)]		= 9999.889f;
			table[typeof(Double)]		= 999999.8999999999d;
			table[typeof(Decimal)]		= 9999999.8999999999m;
			table[typeof(Byte)]			= Byte.MaxValue;
			table[typeof(SByte)]		= SByte.MaxValue;
			table[typeof(String)]		= "Text";
			table[typeof(Color)]		= Colors.White;
			table[typeof(Boolean)]		= false;
			return table;
		}

		/// <summary>
		/// Resolves whether cells may be virtualized. Report controls and the tree field of a tree
		/// view never are. Otherwise the first AllowCellVirtualization value found on the field's
		/// settings, then the layout's settings, then the data presenter's settings decides, and an
		/// explicit false stops the search. A null value at every level falls through to the editor
		/// check.
		/// </summary>
		private bool GetAllowCellVirtualizationResolved(Orientation? orientation)
		{
			DataPresenterBase dp = null;

			if (_owner != null)
				dp = _owner.DataPresenter;

			// the report control never virtualizes cells
			if (dp != null && dp.IsReportControl)
				return false;

			Nullable<bool> tempVal = default(Nullable<bool>);

			if (_settings != null)
				tempVal = _settings.AllowCellVirtualization;
            
            if (dp != null && dp.IsTreeView && _owner.TreeField == this)
                return false;
			
			if (!tempVal.HasValue && _owner != null)
			{
				if (_owner.HasFieldSettings)
					tempVal = _owner.FieldSettings.AllowCellVirtualization;

				if (!tempVal.HasValue && dp != null)
				{
					if (dp.HasFieldSettings)
						tempVal = dp.FieldSettings.AllowCellVirtualization;
				}
			}

			if (tempVal != null && tempVal.Value == false)
				return false;

            // When the editor does not allow virtualization in this orientation,
            // ForceCellVirtualization resolves with a default of false and must be true to keep
            // virtualization. Placeholder fields for tree views keep it regardless.
            if (null != _owner && !_owner.TemplateDataRecordCache.EditorAllowsVirtualization(this, orientation))
            {
                DependencyProperty forceVirtualizationProperty = FieldSettings.ForceCellVirtualizationProperty;
                Nullable<bool> forceVirtualization = default(Nullable<bool>);

                forceVirtualization = this.GetResolvedValue<Nullable<bool>>(forceVirtualizationProperty, forceVirtualization, false);

                if (!forceVirtualization.Value && !this.IsPlaceholderForTreeView)
                {
                    return false;
                }
            }

			return true;
		}

		/// <summary>
		/// Builds the sample table on first use. A type with no entry yields null.
		/// </summary>
		internal static object GetDefaultDataForType(Type type, Type dataType)
		{
			if (sampleData == null)
				sampleData = Field.CreateDefaultDataTable();

			object data = null;
			// When a string field displays another data type, that type's sample is used as text;
			// for example, type string with data type int gives Int32.MaxValue formatted as a
			// string.
			if (dataType != null && dataType != type && type == typeof(string))
			{
				data = sampleData[dataType];
				if (data != null)
					data = data.ToString();
			}

			if (data == null)
				data = sampleData[type];

			return data;
		}

        /// <summary>
        /// Chooses a default height in this order: no owner gives the fallback. Auto-fit height
        /// gives NaN, or 0 for a horizontal star-sized field. While the template cache is
        /// initializing, the result is NaN when sample data exists for the edit type and the
        /// fallback otherwise. During template generation, a vertical layout gives NaN and a
        /// horizontal one the fallback. Otherwise the cached measured height is used.
        /// </summary>
        private double GetDefaultHeight(bool isLabel)
        {

            if (null != _owner)
            {
                if (_owner.IsAutoFitHeight)
                {
                    if (_owner.IsHorizontal)
                    {
                        FieldLength width = this.GetWidthOrHeight(false);

                        if (width.IsStar)
                            return 0;
                    }
                    return double.NaN;
                }

                double height;
                // Despite its name, this is true while the template record cache is initializing.
                bool isCachePopulated = _owner.TemplateDataRecordCache.IsInitializingCache;
                if (isCachePopulated)
                {
                    if ( GetDefaultDataForType(this.EditAsTypeResolved, this.DataType) != null )
                    {
                        return double.NaN;
                    }

                    return FallbackDefaultHeight;
                }

                // If we are generating templates then we should return NaN
                if (null != _owner.StyleGenerator && _owner.StyleGenerator.IsGeneratingTemplates)
                {
                    if (_owner.IsHorizontal == false)
                        return double.NaN;

                    return FallbackDefaultHeight;
                }

                if (isLabel)
                {
                    height = _owner.TemplateDataRecordCache.GetLabelPresenterHeight(this);
                    if (!double.IsNaN(height))
                        return height;

                    // A label with no cached height gets 0.
                    return 0;

                }
                
                height = _owner.TemplateDataRecordCache.GetCellValuePresenterHeight(this);

                bool allowVirt = this.GetAllowCellVirtualizationResolved(Orientation.Vertical);
                if (!double.IsNaN(height))
                {
                    // Non-virtualized cells get at least 16; for example, a cached height of 12
                    // becomes 16.
                    if (!allowVirt)
                        height = Math.Max(16, height);
                    return height;
                }

                // When no height is cached, non-virtualized cells use the fallback, while
                // virtualized cells use 0.
                if (!allowVirt)
                    return FallbackDefaultHeight;

                // if we aren't fixed, we can return 0 so the height is totally virtualized
                return 0;
            }

            return FallbackDefaultHeight;
        }

        /// <summary>
        /// Starts from the fallback width. A star width under auto-fit width in a vertical layout
        /// gives 0. In card view, labels take the label presenter width from the cache, and every
        /// other case asks the cache with the fallback as its default.
        /// </summary>
        private double GetDefaultWidth(bool isLabel)
		{
			double result = FallbackDefaultWidth;

			if (_owner != null && _owner.IsAutoFitWidth && !_owner.IsHorizontal)
			{
				FieldLength width = this.GetWidthOrHeight(true);

				if (width.IsStar)
					return 0;
			}

			TemplateDataRecordCache cache = _owner != null ? _owner.TemplateDataRecordCache : null;

			if (cache != null)
			{
				if (isLabel && _owner != null && _owner.CellPresentation == CellPresentation.CardView)
				{
					result = cache.GetLabelPresenterWidth(this);
					return result;
				}

				double width = cache.GetDefaultCellWidth(this, result);

				result = width;
			}

			return result;
		}

		private bool GetFlag(FieldFlags flag)
		{
			// True when the flag's bit is set in _fieldFlags.
			return (flag & _fieldFlags) != 0;
		}

		private bool GetIsEditorPropChanged(long flag)
		{
            // For a mask with several bits, the result is true only when all of them are set.
            return flag == (_editorPropsChangedBits & flag);
		}

		private bool GetIsEditorPropSet(long flag)
		{
			return flag == (_editorPropsSetBits & flag);
		}

		/// <summary>
		/// Invoked when a field property that maps to an editor property has been changed
		/// </summary>
		/// <param name="field">The field whose property has changed.</param>
		/// <param name="propId">An enumeration for the editor property id.</param>
		/// <param name="newValue">The new value of the property.</param>
		internal static void OnEditorPropChangedCallback(Field field, EditorPropId propId, object newValue)
		{
			if (null == field)
				return;

			// properties that affect the conversion of the cell value to text
			// invalidate the cached converter
			switch (propId)
			{
				case EditorPropId.Format:
				case EditorPropId.FormatProvider:
				case EditorPropId.Mask:
				case EditorPropId.ValueToTextConverter:
				case EditorPropId.ValueToDisplayTextConverter:
					field._cachedCellTextConverterInfo = null;
					break;
			}

			// Example: setting Mask (id 30) to null sets bit 1L << 30 in the changed mask and
			// clears it in the set mask.
			long bit = 1L << (short)propId;

            field.SetIsEditorPropChanged(bit, true);
            field.SetIsEditorPropSet(bit, null != newValue);

            // Remembers which editor property changed last.
            field._lastEditorPropChanged = propId;
		}

        /// <summary>
        /// Keeps this field's fixed-position state in step with the mapped tree field by copying
        /// each changed value. The read-only properties are written through their property keys.
        /// </summary>
        private void OnMappedFieldPropertyChanged(
            object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ActualPosition":
                    // ActualPosition is not copied; the change is only re-raised on this field.
                    this.OnPropertyChanged(e.PropertyName);
                    break;
                case "FixedLocation":
                    base.SetValue(Field.FixedLocationProperty, _mappedTreeField.FixedLocation);
                    break;
                case "IsFixed":
                    base.SetValue(Field.IsFixedPropertyKey, _mappedTreeField.IsFixed);
                    break;
                case "IsFixedStateChanging":
                    base.SetValue(Field.IsFixedStateChangingPropertyKey, _mappedTreeField.IsFixedStateChanging);
                    break;
                case "FixedButtonVisibility":
                    base.SetValue(Field.FixedButtonVisibilityPropertyKey, _mappedTreeField.FixedButtonVisibility);
                    break;
            }
        }

        protected internal virtual bool IsFieldEquatable(Field field)
		{
			// Only fields of exactly the same runtime type match by default; a derived type may
			// narrow this further.
			return this.GetType() == field.GetType();
		}

		private void OnNewSettings()
		{
			// when we get a new settings object just listen to property changes on the object
			if (_settings != null)
			{
				// Every change on the new settings object is routed to
				// ProcessFieldSettingsPropertyChanged.
				_settings.PropertyChanged += new PropertyChangedEventHandler(OnSettingsPropertyChanged);

				// Settings with a field binding receive this field's DataContext, but only once
				// the field has an owner.
				if (_settings.HasFieldBinding && _owner != null)
					_settings.SetCurrentValue(Field.DataContextProperty, this.DataContext);
			}
		}

		/// <summary>
		/// Invoked when a property defined on the field has been changed or when a matching property
		/// is changed on the resolved settings objects.
		/// </summary>
        private static void OnPromotedPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
            ProcessResolvedFieldPropertyChanged(target as Field, e);
		}

		private void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
            this.ProcessFieldSettingsPropertyChanged(e);
		}

		private void PrepareForExplicitAutoSizeOperation()
		{
			FieldLayout fl = _owner;

			if (null != fl)
			{
				// make sure the style generator and its templates are resolved
				// before an autofit so the auto sizing calculations are accurate
				fl.EnsureStyleGeneratorInitialized();
				fl.VerifyStyleGeneratorTemplates();
			}
		}

        private void ProcessFieldSettingsPropertyChanged(PropertyChangedEventArgs e)
	    {
	        FieldLayout fl = Owner;
            DataPresenterBase dp = fl != null ? fl.DataPresenter : null;

            // Hands off to the broader overload, passing this field's settings along with flags
            // that say whether a layout and a data presenter are present.
            ProcessFieldSettingsPropertyChanged(e, _settings, this, dp != null, fl != null, this, fl, dp);
	    }

        private static void ProcessResolvedFieldPropertyChanged(Field field, DependencyPropertyChangedEventArgs e)
        {
            // Changes are ignored until the field belongs to a layout that is hosted by a data
            // presenter.
            if (null == field || null == field.Owner ||
                null == field.Owner.DataPresenter)
            {
                return;
            }

            // The dependency property's name is turned into a PropertyChangedEventArgs, so these
            // changes take the same path as settings changes.
            field.ProcessFieldSettingsPropertyChanged(new PropertyChangedEventArgs(e.Property.Name));
        }

		private void ProcessSizeChange(bool isCell, bool isWidth, SizeChangeType changeType, double value)
		{
			// Only the layout item version is bumped, and only when the owner has a style
			// generator.
			if (_owner != null  && _owner.StyleGenerator != null)
			{
				BumpLayoutItemVersion();
			}
		}

        #region SetEditorProperty

        private void SetEditorProperty(ValueEditor editor, int propIndex)
		{
            EditorPropertyInfo epi = _EditorPropInfos[propIndex];
            // GetValue returns the field's effective value, including a default, and that value is
            // copied to the editor.
            object value = GetValue(epi._fieldProperty);
			editor.SetValue(epi._editorProperty, value);
		}

        private void SetFlag(FieldFlags flag, bool value)
        {
            // Sets or clears the flag's bits in _fieldFlags without touching the other flags.
            if (value)
                _fieldFlags |= flag;
            else
                _fieldFlags &= ~flag;
        }

        private void SetIsEditorPropChanged(long flag, bool value)
        {
            if (value)
                _editorPropsChangedBits |= flag;
            else
                _editorPropsChangedBits &= ~flag;
        }

        private void SetIsEditorPropSet(long flag, bool value)
        {
            if (value)
                _editorPropsSetBits |= flag;
            else
                _editorPropsSetBits &= ~flag;
        }

		#endregion //SetEditorProperty

		private void VerifyRecordFilterRelatedCache()
		{
			// Rebuilds the cached filter defaults only when they are marked dirty, then raises
			// change notifications for the four resolved filter properties.
			if (_isFilterRecordCacheDirty)
			{
				const ComparisonOperatorFlags supportsWildcards = (ComparisonOperatorFlags)0x300000;

				// The flag is cleared before the resolved properties are read below, so any call
				// back into this method returns at once instead of recursing.
				_isFilterRecordCacheDirty = false;

				_cachedDefaultFilterOperatorVisibility = Visibility.Visible;

				Type type = this.EditAsTypeResolved;
				Type underlyingType = CoreUtilities.GetUnderlyingType(type);

				_cachedDefaultFilterOperatorDropDownItems = ComparisonCondition.GetCompatibleComparisonOperators(
					type, ref _cachedDefaultFilterOperatorDefaultValue);

				// Numeric and DateTime types use a combo. Booleans use the field editor and hide
				// the operator. Every other type also uses a combo.
				if (this.IsEditAsTypeNumeric || typeof(DateTime) == underlyingType)
					_cachedDefaultFilterOperandUIType = FilterOperandUIType.Combo;
				else
				if (typeof(bool) == underlyingType)
				{
					_cachedDefaultFilterOperandUIType = FilterOperandUIType.UseFieldEditor;
					_cachedDefaultFilterOperatorVisibility = Visibility.Collapsed;
				}
				else
					_cachedDefaultFilterOperandUIType = FilterOperandUIType.Combo;

				ComparisonOperatorFlags defaultValueFlag = ComparisonCondition.GetComparisonOperatorFlag(
					this.FilterOperatorDefaultValueResolved);

				// The resolved default operator is always added to the available operators.
				_cachedDefaultFilterOperatorDropDownItems |= defaultValueFlag;

				// operators that rely on wildcards are only kept when the field editor
				// used for the operand is a text editor
				if ((_cachedDefaultFilterOperatorDropDownItems & supportsWildcards) != 0 && FilterOperandUIType.UseFieldEditor == this.FilterOperandUITypeResolved &&
					typeof(XamTextEditor) != this.EditorTypeResolved)
				{
					// The supportsWildcards operators are removed when the operand is edited with
					// a field editor other than XamTextEditor.
					_cachedDefaultFilterOperatorDropDownItems &= ~supportsWildcards;
				}

				var dropDownItems = this.FilterOperatorDropDownItemsResolved;
				var items = ComparisonCondition.GetComparisonOperators(dropDownItems);

				int count = items.Length;

				// If the count is 1 or less then we don't want to show the operator.
				if (count <= 1)
				{
					_cachedDefaultFilterOperatorVisibility = Visibility.Collapsed;
				}

				// If the default operator is not in the list of ones being shown,
				// use a compatible one from that list.
				if ((ComparisonCondition.GetComparisonOperatorFlag(_cachedDefaultFilterOperatorDefaultValue) & dropDownItems) == 0)
				{
					// The replacement comes from the resolved drop-down items, so the default is
					// always an operator that can be shown.
					_cachedDefaultFilterOperatorDefaultValue = ComparisonCondition.GetCompatibleComparisonOperator(type, dropDownItems);
				}

				// filters are not shown in a report
				var dp = _owner != null ? _owner.DataPresenter : null;
				if (dp != null && dp.IsReportControl)
				{
					_cachedDefaultFilterOperatorVisibility = Visibility.Collapsed;
					_cachedDefaultFilterOperandUIType = FilterOperandUIType.None;
				}

				// These properties are raised after every cached value is in place, so listeners
				// read a consistent set.
				this.RaisePropertyChangedEvent("FilterOperatorDropDownItemsResolved");
				this.RaisePropertyChangedEvent("FilterOperatorDefaultValueResolved");
				this.RaisePropertyChangedEvent("FilterOperandUITypeResolved");
				this.RaisePropertyChangedEvent("FilterOperatorVisibilityResolved");
			}
		}
        #endregion //Methods

		#region ISelectableItem

		bool ISelectableItem.IsDraggable
		{
			get
			{
				// A field can be dragged only while it has an owner whose resolved field-moving
				// setting is not No.
				return null != _owner && AllowFieldMoving.No != _owner.AllowFieldMovingResolved;
			}
		}

		bool ISelectableItem.IsSelectable
		{
			get { return true; }
		}

		bool ISelectableItem.IsSelected
		{
			get { return this.IsSelected; }
		}

		bool ISelectableItem.IsTabStop
		{
			// Fields are selectable but never take part in tab navigation.
			get { return false; }
		}

		#endregion //ISelectableItem
    }
}
