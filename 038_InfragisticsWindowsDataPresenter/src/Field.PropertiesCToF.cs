namespace Infragistics.Windows.DataPresenter
{
	#region Using directives..

	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls.Primitives;
	using System.Windows.Controls;
	using System.Collections;
	using System.Linq.Expressions;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Windows.Automation.Peers;
	using System.Windows.Data;
	using Infragistics.Windows.Automation.Peers.DataPresenter;
	using Infragistics.Windows.Editors;
	using Infragistics.Windows.Selection;
	using Infragistics.Windows.Automation.Peers;
	using System.Globalization;
	using Infragistics.Windows.Classification;
	using Infragistics.Windows.Controls;
	using Infragistics.Windows.Editors.Events;
	using Infragistics.Windows.Controls.Events;

	#endregion //Using directives..

	#region Field Class

    /// <summary>
    /// Represents a single column definition.
    /// </summary>
    /// <remarks>
    /// <para class="body">An instance of this class is used to define a single field in a <see cref="FieldLayout"/>.</para>
    /// </remarks>
	/// <seealso cref="FieldLayout"/>
	/// <seealso cref="DataPresenterBase.FieldLayouts"/>
    /// <seealso cref="UnboundField"/>
    /// <seealso cref="FieldLayout.Fields"/>
    /// <seealso cref="UnboundFieldSettings"/>
    /// <seealso cref="FieldSettings"/>
    /// <seealso cref="IdentifierField"/>
    /// <seealso cref="ExpansionField"/>
    /// <seealso cref="ParentExpansionField"/>
    /// <seealso cref="DataPresenterFieldValuesBase.Fields"/>
	public partial class Field : DependencyObjectNotifier, ISelectableItem
	{
		#region CellWidth

		/// <summary>
		/// Resolves the cell width in a fixed order. An explicit user resize size wins first, but
		/// only when the view's logical orientation is vertical or records use SizableSynchronized
		/// sizing. Next comes an absolute Width/Height. Then, if that length is auto, an auto-mode
		/// resize size is used. Last, CellWidth is read from the field's, the layout's and the
		/// presenter's FieldSettings. If nothing applies, DefaultCellWidth is returned when
		/// provideDefault is true; otherwise NaN is returned so the caller can tell that no level
		/// supplied a width.
		/// </summary>
		internal double GetCellWidthResolvedHelper( bool provideDefault )
		{
			// Uses the GetResizeSize method to get the size the user resized the field to.
			// 
			FieldSize resizeSize = GetResizeSize( false, true );
			if ( resizeSize.HasExplicitSize )
			{
				ViewBase view = GridUtilities.GetView( this );
				// With no view found, the orientation counts as vertical, so an explicit resize
				// size is honoured.
				Orientation viewOrientation = null != view ? view.LogicalOrientation : Orientation.Vertical;

				// In a horizontal logical orientation an explicit resize size is skipped unless
				// record sizing is SizableSynchronized; the width then comes from the checks
				// below.
				if ( Orientation.Vertical == viewOrientation
					|| null != this._owner && this._owner.DataRecordSizingModeResolved == DataRecordSizingMode.SizableSynchronized )
					return resizeSize.Value;
			}

			FieldLength widthOrHeight = this.GetWidthOrHeight( true );
			// An absolute width or height outranks every FieldSettings.CellWidth, but not an
			// explicit resize accepted above.
			if ( widthOrHeight.IsAbsolute )
				return widthOrHeight.Value;

			// An auto-mode resize size only stands in for an auto width or height. Any other
			// non-absolute length falls through to the settings.
			if ( widthOrHeight.IsAnyAuto && resizeSize.HasAutoModeSize )
				return resizeSize.Value;

			// NaN marks CellWidth as unset at each level, and the first level holding a number
			// wins. For example, a field value of 50 beats a layout value of 80.
			double cellWidth = double.NaN;

			if ( null != this._settings )
			{
				cellWidth = this._settings.CellWidth;
				if ( !double.IsNaN( cellWidth ) )
					return cellWidth;
			}

			FieldLayout fl = this.Owner;
			if ( null != fl )
			{
				if ( fl.HasFieldSettings )
				{
					cellWidth = fl.FieldSettings.CellWidth;
					if ( !double.IsNaN( cellWidth ) )
						return cellWidth;
				}

				DataPresenterBase dp = fl.DataPresenter;
				if ( null != dp && dp.HasFieldSettings )
				{
					cellWidth = dp.FieldSettings.CellWidth;
					if ( !double.IsNaN( cellWidth ) )
						return cellWidth;
				}
			}

			// Passing false lets callers tell "nothing set" (NaN) apart from the built-in default.
			if ( provideDefault )
				return DefaultCellWidth;

			return double.NaN;
		}

		#endregion // CellWidth

		#region CollapseWhenEmpty

		/// <summary>
		/// Returns the value of the <see cref="FieldSettings.CollapseWhenEmpty"/> resolved 
		/// from <see cref="Owner"/> <see cref="DataPresenterBase.FieldSettings"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.CollapseWhenEmpty"/>
		[Bindable(true)]
		[ReadOnly(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CollapseWhenEmptyResolved
		{
			get
			{
				// A null setting counts as unset, and true is used when no level sets
				// CollapseWhenEmpty.
				return this.GetResolvedValue<bool?>( FieldSettings.CollapseWhenEmptyProperty, null, true ).Value;
			}
		}
		#endregion //CollapseWhenEmpty

        #region Column

        private static bool OnValidateRowColumnSetting(object value)
        {
            // Negative row or column values fail validation, so WPF's SetValue throws for them. 0
            // is allowed and means automatic placement.
            return (int)value >= 0;
        }

		private static void OnRowOrColumnChange(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;

			// A collapsed field takes no space in the record layout, so moving it posts no
			// relayout. Nor does a field that is not attached to a data presenter.
			if (null != field &&
				null != field._owner &&
				null != field._owner.DataPresenter &&
				field.VisibilityResolved != Visibility.Collapsed)
			{
				field._owner.PostDelayedInvalidation(true);
			}
		}

        /// <summary>
        /// Gets or sets the column in which the field will be displayed in the container view
        /// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="Column"/> and <see cref="Row"/> properties define the logical position of the field
		/// within the recordlist area. These properties work in conjunction with the <see cref="ColumnSpan"/> and <see cref="RowSpan"/>
		/// properties which define the number of columns and rows used to present the field within the 
		/// record area.</p>
		/// <p class="body">By default, the Column and Row properties are set to zero. This value treats the cell as 'spanning'. When a field
		/// has a Column (or Row) value of zero this informs the <see cref="FieldLayout"/> manager that the field initially should be placed 
		/// at the right most position in the next 'row' (if the field was defined with a horizontal field orientation) or at the first position in the 
		/// next available 'column' (if the field was defined with a vertical orientation). If any other fields have been explicitly placed in a specific 
		/// cell resulting in all cells in the current row being full, the <see cref="FieldLayout"/> manager will move to the next row and starting placing cells 
		/// from left to right (or top down).</p>
		/// <p class="body">By explicitly listing the Setting the Column (or Row) property value to a value greater than zero the field will be 
		/// arranged sequentially with other fields arranged in that manner. If a field has been positioned in an explicit cell 
		/// and any cells exist to the right of it, those cells will no longer be considered spanned and should be filled in with the next explicity
		/// positioned field, or simply ignored, allowing that area of the record to be blank. Once fields have been explicitly placed, the application of
		/// spanned fields is unaffected, they will just be layed out in whatever open cells remain in the grid.</p>
		/// <p class="body">Note that, in the case of table based (flat) data records that are defined in the <see cref="FieldLayout"/> with a 
		/// <b>TableRecordViewMode</b> value of <see cref="Infragistics.Windows.DataPresenter.TableRecordViewMode.LabelsAsRecords"/> (or <b>VerticalFieldLayouts</b>)
		/// or datarecords with a <b>CardRecordViewMode</b> value of <see cref="Infragistics.Windows.DataPresenter.CardRecordViewMode.LabelsAsRecords"/>, setting the
		/// Column (or Row) property has different behavior. For example, in the case where the FieldLayout is using <see cref="Orientation.Vertical"/> field 
		/// orientation, setting the Column property to 1 for each of three different fields causes the first field to be the left most field in the record, the 
		/// second field to be next and the third to be on the right within the same record. The next record would begin with the first field at the left most 
		/// position and be followed by the other two. </p>
		/// <p class="body">However, for data records presented in <see cref="Orientation.Vertical"/> record orientation and a <b>TableRecordViewMode</b> value 
		/// of <see cref="Infragistics.Windows.DataPresenter.TableRecordViewMode.FieldLabelsAtFirstRecord"/> or with <b>CardRecordViewMode</b> value of
		/// <see cref="Infragistics.Windows.DataPresenter.CardRecordViewMode.FieldNamesAtLeftOfRecord"/>, setting the Column property to 1 for each of 
		/// three different fields, dictates that the three fields should be in the same position in three separate records. For example the first field will 
		/// appear at the top of the first record, the second field at the top of the second record and the third field at the top of the third record. The
		/// fourth record would begin with the first field again at the top of the record followed by the second field of that record and then the third field 
		/// of that record. Note that in orientations where this behavior exists, the property help text will indicate such in the 'Column' or 'Row' 
		/// summary text.</p>
		/// <p class="body">For more details on this operation please refer to the topic <b>Column vs Row and Spanning</b> in the 
		/// <b>Settings for GarnoZoDataPresenter -> Field Layouts and Fields -> Laying out Fields within a FieldLayout -> Column vs Row and Spanning</b>
		/// </p>
		/// <p class="body"><b>Right-to-Left considerations:</b> Unlike .NET 4.0 WPF and Silverlight, the WPF XamGrid and XamDataPresenter will adjust the column
		/// positions of fields when the view is RTL.  The column positions are indexes into a collection of columns and to compute the actual column
		/// for a field this index is offset by the total number of columns.  In LTR mode the columns are evaluated from left to right while in RTL mode they are 
		/// evaluated from right to left.  Thus in RTL the column value of '0' will mean the right most column and column indexes will stretch to the left.  While this 
		/// behavior is different from how .NET 4.0 handles it or Silverlight it is useful for layouts as it allows you to start your column indexes at 
		/// '0' each for whether the view is in LTR or RTL mode.</p>
		/// </remarks>
		/// <seealso cref="ColumnProperty"/>
		/// <seealso cref="Row"/>
		/// <seealso cref="RowSpan"/>
		/// <seealso cref="ColumnSpan"/>
		/// <seealso cref="FieldLayout"/>
		[Bindable(true)]
		public int Column
		{
			get
			{
				return (int)this.GetValue(Field.ColumnProperty);
			}
			set
			{
				this.SetValue(Field.ColumnProperty, value);
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Column"/> has a value assigned to it
		/// </summary>
		/// <remarks>
		/// <para class="body">This method returns true if the <see cref="Column"/> property has an explicitly
		/// assigned value in contrast to simply returning a default value if one of
		/// its parent objects contains a value.</para>
		/// </remarks>
		/// <seealso cref="FieldLayout.HasFieldSettings"/>
		/// <seealso cref="DataPresenterBase.HasFieldSettings"/>
		/// <seealso cref="Column"/>
		/// <seealso cref="ResetColumn"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeColumn()
		{
			// 0 is the default automatic placement, so only explicit positions of 1 or more are
			// serialized.
			return this.Column > 0;
		}

		/// <summary>
		/// Resets the <see cref="Column"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetColumn()
		{
			this.ClearValue(Field.ColumnProperty);
		}

        #endregion //Column

        #region ColumnSpan

        private static object OnCoerceRowColumnSpan(DependencyObject target, object value)
        {
            int intVal = (int)value;

            // Spans below 1 become 1; for example, 0 or -3 both give 1. Valid values are returned
            // as the original boxed object.
            return intVal < 1 ? 1 : value;
        }

        /// <summary>
        /// Gets or sets the number of columns in which the field will be displayed in the container view
        /// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="ColumnSpan"/> property is one property of a series of four that provides the ability to
		/// create very complex, yet intuitive layouts. The other three properties are: <see cref="Column"/>, <see cref="Row"/>, and <see cref="RowSpan"/>.
		/// The <see cref="Column"/> and <see cref="Row"/> properties specify the absolute position of the cell (field) within the record area and  
		/// the <see cref="ColumnSpan"/> and <see cref="RowSpan"/> properties work in conjunction with them to define the area or size of the cell.</p>
		/// <p class="body">The <see cref="FieldLayout"/> places field cells in a grid arrangement within the record area and each cell has a default size.
		/// The ColumnSpan property, together with the other three, allows the user to define spanned cell positions/sizes that are different from the default.</p>
		/// <p class="body">By default the ColumnSpan value is 1, which means that the cell will occupy only its default size, being only one column wide.
		/// Setting the property to a number greater than 1 will enlarge the width of the cell to accommodate the number of columns specified by the property.</p>
		/// <p class="body">For example, if a FieldLayout has only two fields: one defined with a Column/Row/ColumnSpan/RowSpan of 0/0/1/1 and the other
		/// of 0/1/3/1.  The first field would be displayed as a 1*1 cell in the TopLeft of the record and the second would appear as a cell starting at the
		/// second column, second row, but would be drawn as a 3*1 (Column/Row span 3/1) cell, occupying three horizontal cells in the second record row.</p>
		/// <p class="body">For more details on this operation please refer to the topic <b>Column vs Row and Spanning</b> in the 
		/// <b>Settings for GarnoZoDataPresenter -> Field Layouts and Fields -> Laying out Fields within a FieldLayout -> Column vs Row and Spanning</b>
		/// </p>
		/// </remarks>
		/// <seealso cref="ColumnSpanProperty"/>
		/// <seealso cref="Column"/>
		/// <seealso cref="Row"/>
		/// <seealso cref="RowSpan"/>
		/// <seealso cref="FieldLayout"/>
		[Bindable(true)]
		public int ColumnSpan
		{
			get
			{
				return (int)this.GetValue(Field.ColumnSpanProperty);
			}
			set
			{
				this.SetValue(Field.ColumnSpanProperty, value);
			}
		}


		/// <summary>
		/// Returns true if the <see cref="ColumnSpan"/> has a value assigned to it
		/// </summary>
		/// <remarks>
		/// <para class="body">This method returns true if the <see cref="ColumnSpan"/> property has an explicitly
		/// assigned value in contrast to simply returning a default value if one of
		/// its parent objects contains a value.</para>
		/// </remarks>
		/// <seealso cref="FieldLayout.HasFieldSettings"/>
		/// <seealso cref="DataPresenterBase.HasFieldSettings"/>
		/// <seealso cref="ColumnSpan"/>
		/// <seealso cref="ResetColumnSpan"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeColumnSpan()
		{
			return this.ColumnSpan >= 0;
		}

		/// <summary>
		/// Resets the <see cref="ColumnSpan"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetColumnSpan()
		{
			this.ClearValue(Field.ColumnSpanProperty);
		}

        #endregion //ColumnSpan

        #region Converter

		private static void OnConverterChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field column = target as Field;
			if (null != column)
			{
				// The converter is cached in a plain field so the getter and display code avoid a
				// dependency property lookup. A value that is not an IValueConverter is stored as
				// null.
				column._converter = e.NewValue as IValueConverter;

				// The owner is only notified once the field belongs to a data presenter; before
				// that, only the cached value changes.
				if (null != column.DataPresenter)
					column._owner.OnFieldConverterChanged(column);
			}
		}

        /// <summary>
        /// Gets or sets an object that implements the IValueConverter interface that will be applied to the cell when not in
		/// edit mode.
        /// </summary>
		/// <remarks>
		/// <p class="body"><b>Note:</b> When this property is set to a non-null value, it causes the
		/// <see cref="IValueConverter.Convert"/> method to be called when the value is retrieved from
		/// the underlying data item providing an oppoutunity to format the value.  It also causes the
		/// <see cref="IValueConverter.ConvertBack"/> method to be called when the editor's value is applied
		/// back to the underlying bound data item.  If application code sets both properties that directly affect
		/// the underlying editor (eg. <see cref="EditorType"/>) as well as this property (<see cref="Converter"/>) then
		/// the behavior is undefined.</p>
		/// <p class="body">When using the standard data editors (eg. <see cref="XamTextEditor"/>, their respective
		/// <see cref="ValueEditor.Converter"/> property is used (the <see cref="Converter"/> property is ignored)
		/// to perform the above described  conversions.  For custom editors, you may use the <see cref="Converter"/> 
		/// property to do the conversions but generally speaking this property is used to do conversion for display 
		/// purposes. By 'display purposes' it is meant that this property is used to do conversions only when in cell 
		/// view mode when the cell's editor is in a 'display' state.</p>
		/// <p class="body">This property is ignored when the <see cref="Field"/> is <see cref="Visibility">Hidden</see> in the
		/// containing datarecord due to the same data either being displayed in another field or a spanning cell.
		/// For instance you may have the following three fields: Last Name, First Name, Full Name.  The Full Name field
		/// is a bound field that happens to be a combination of the First Name and Last Name values.  To acheive this, 
		/// this property may be used to transform the Last Name value from 'Doe' to 'Doe, John'.  Reguardless of having
		/// a value converted, it will remain visible when the datarecord is in edit mode or when the Last Name field has focus.
		/// </p>
		/// </remarks>
		/// <seealso cref="ConverterProperty"/>
		/// <seealso cref="ConverterParameter"/>
		/// <seealso cref="ConverterCulture"/>
        [Bindable(true)]
		public IValueConverter Converter
		{
			get
			{
				return this._converter;
			}
			set
			{
				this.SetValue(Field.ConverterProperty, value);
			}
		}
		#endregion //Converter

		#region ConverterCulture

		private static void OnConverterCultureChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field column = target as Field;

			if (null != column)
			{
				column._converterCulture = e.NewValue as CultureInfo;
				// The cached cell text converter info depends on the culture, so it is dropped
				// here and rebuilt on next use.
				column._cachedCellTextConverterInfo = null;

				if (null != column.DataPresenter)
				{
					// Reading the resolved culture refreshes _converterCultureResolved, and may
					// raise ConverterCultureResolved, before the owner is told the converter
					// changed.
					CultureInfo culture = column.ConverterCultureResolved;
					column._owner.OnFieldConverterChanged(column);
				}
			}
		}

		/// <summary>
		/// This property allows you to set a culture specific specified on a field level in the editor.
		/// </summary>
		/// <remarks>
		/// <para class="body">For more information see the help for <see cref="XamMaskedEditor.BindingCulture"/>, <see cref="XamDateTimeEditor.BindingCulture"/>, <see cref="XamTextEditor.NumericType"/>, <see cref="XamPercentEditor.BindingCulture"/>, and <see cref="XamCurrencyEditor.BindingCulture"/>.</para>
		/// </remarks>
		[Bindable(true)]
		[TypeConverter(typeof(CultureInfoIetfLanguageTagConverter))]
		public CultureInfo ConverterCulture
		{
			get
			{
				return _converterCulture;
			}
			set
			{
				this.SetValue(ConverterCultureProperty, value);
			}
		}

		/// <summary>
		/// Returns the value of the <see cref="ConverterCulture"/> resolved 
		/// from this <see cref="Field"/>'s owner <b>FieldLayout.FieldSettings.DefaultConverterCulture</b>,
		/// <see cref="FieldSettings"/>, <see cref="DataPresenterBase.CultureInfo"/>
		/// or <see cref="CultureInfo.CurrentCulture"/> (in that order).
		/// </summary>
		/// <seealso cref="ConverterCulture"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="FieldSettings.DefaultConverterCulture"/>
		/// <seealso cref="DataPresenterBase.CultureInfo"/>
		/// <seealso cref="CultureInfo.CurrentCulture"/>
		[Browsable(false)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CultureInfo ConverterCultureResolved
		{
			get
			{
				CultureInfo newValue = this.ConverterCultureResolvedImpl;
				// CultureInfo is compared by reference here. A change is only raised when a
				// previously resolved culture existed, so the first resolution is silent.
				if (newValue != _converterCultureResolved)
				{
					CultureInfo oldValue = _converterCultureResolved;
					_converterCultureResolved = newValue;

					// We only need to notify when the 'UpdateLanguage binding' is initialized 
					if (null != oldValue)
						this.RaisePropertyChangedEvent("ConverterCultureResolved");
				}

				return _converterCultureResolved; 
			}
		}
		#endregion //ConverterCulture

		#region ConverterParameter

		private static void OnConverterParameterChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field column = target as Field;
			if (null != column)
			{
				// The parameter is cached like the converter itself, and the owner is notified
				// only once a data presenter exists.
				column._converterParameter = e.NewValue;

				if (null != column.DataPresenter)
					column._owner.OnFieldConverterChanged(column);
			}
		}

        /// <summary>
		/// A value that can be passed into a <see cref="Converter"/> object.
        /// </summary>
		/// <seealso cref="Converter"/>
		/// <seealso cref="ConverterCulture"/>
        [Bindable(true)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        [Browsable(false)]
		public object ConverterParameter
		{
			get
			{
				return this._converterParameter;
			}
			set
			{
				this.SetValue(Field.ConverterParameterProperty, value);
			}
		}
		#endregion //ConverterParameter

		#region DataContext

		private static void OnDataContextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;

			// The sender is expected to be a Field with settings. The data context is only pushed
			// into the settings when they carry a field binding. SetCurrentValue leaves any local
			// value or binding on the settings' DataContext in place.
			Debug.Assert( null != field._settings );
			if ( null != field._settings && field._settings.HasFieldBinding )
				field._settings.SetCurrentValue( DataContextProperty, e.NewValue );
		}

		/// <summary>
		/// Gets or sets the data context of the field.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizability(LocalizationCategory.NeverLocalize)]
		public object DataContext
		{
			get
			{
				return this.GetValue(DataContextProperty);
			}
			set
			{
				this.SetValue(DataContextProperty, value);
			}
		}

		#endregion //DataContext

		#region DataItemUpdateTriggerResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="DataItemUpdateTrigger"/> property as specified on the cell, <see cref="FieldSettings"/> or from the <see cref="DataPresenterBase.FieldSettings"/>.
		/// If none are specified, the default value will be <see cref="DataItemUpdateTrigger.OnLeaveCell"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property will check the following properties, in order, for a non-default value.
		/// <ol>
		/// <li><see cref="Field"/>.<see cref="FieldSettings"/>.<see cref="FieldSettings.DataItemUpdateTrigger"/></li>
		/// <li><see cref="FieldLayout"/>.<see cref="FieldLayout.FieldSettings"/>.<see cref="FieldSettings.DataItemUpdateTrigger"/></li>
		/// <li><see cref="DataPresenterBase"/>.<see cref="DataPresenterBase.FieldSettings"/>.<see cref="FieldSettings.DataItemUpdateTrigger"/></li>
		/// </ol>
		/// </para>
		/// </remarks>
		/// <seealso cref="FieldSettings.DataItemUpdateTrigger"/>
		/// <seealso cref="Field.FieldSettings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		public DataItemUpdateTrigger DataItemUpdateTriggerResolved
		{
			// The field's, the layout's and the presenter's settings are checked in that order,
			// and Default counts as unset at each level. The presenter is only reached through the
			// owner, so a field without an owner resolves to OnLeaveCell.
			get
			{
				DataItemUpdateTrigger resolvedUpdateTrigger;
				FieldSettings settings;

				// check field
				if ( null != this._settings )
				{
					resolvedUpdateTrigger = this._settings.DataItemUpdateTrigger;

					if ( resolvedUpdateTrigger != DataItemUpdateTrigger.Default )
						return resolvedUpdateTrigger;
				}

				// check FieldLayout
				if ( null != this._owner )
				{
					settings = this._owner.FieldSettingsIfAllocated;

					if ( null != settings )
					{
						resolvedUpdateTrigger = settings.DataItemUpdateTrigger;

						if ( resolvedUpdateTrigger != DataItemUpdateTrigger.Default )
							return resolvedUpdateTrigger;
					}

					// check DataPresenter
					DataPresenterBase dataPresenter = this._owner.DataPresenter;

					settings = null != dataPresenter
						? dataPresenter.FieldSettingsIfAllocated
						: null;

					if ( null != settings )
					{
						resolvedUpdateTrigger = settings.DataItemUpdateTrigger;

						if ( resolvedUpdateTrigger != DataItemUpdateTrigger.Default )
							return resolvedUpdateTrigger;
					}
				}

				return DataItemUpdateTrigger.OnLeaveCell;
			}
		}

		#endregion // DataItemUpdateTriggerResolved

		#region DataType

		private static bool OnValidateDataType(object value)
		{
			// Only non-null Type values pass, so setting DataType to null makes SetValue throw.
			Type type = value as Type;
			return null != type;
		}

        /// <summary>
        /// Gets or sets the <see cref="Type"/> which will be used by the <see cref="ValueEditor"/> used within a <see cref="CellValuePresenter"/>.
        /// </summary>
		/// <remarks>
		/// <para class="body">This property returns the <see cref="Type"/> that will be used by the <see cref="ValueEditor"/> that is 
		/// resolved for this field.</para>
		/// <para class="body">If a target data type is defined for this field (via the <see cref="DataType"/> property), 
		/// the <see cref="EditorTypeResolved"/> instance is initialized with a <see cref="ValueEditor.ValueType"/> equal to the <see cref="DataType"/> setting.</para>
		/// <p class="note"><b>Note:</b>If this value is not set, the field will attempt to resolve this value based on the 
		/// <see cref="DataRecord"/>'s underlying property or field type.</p>
		/// <p class="note"><b>Note:</b> The <see cref="DataType"/> property is not dependant on the <see cref="EditorType"/> property. Setting
		/// the <see cref="DataType"/> does not change those values of your underlying data, nor does it affect the native 
		/// type of the resolved editor used to edit that piece of data.  Rather the <see cref="Type"/> identified by the 
		/// <see cref="DataType"/> property is used as an indicator to the underlying data element <b>when the data is
		/// in edit mode</b> only (see <see cref="IsInEditMode"/>).</p>
		/// <p class="note">Examples: In a given data object if two different properties with a <see cref="Type"/> of string are both assigned to instances 
		/// of <see cref="XamMaskedEditor"/>, one of them may be assigned a <see cref="DataType"/> value of <see cref="String"/> while the other property
		/// may be assigned a <see cref="DataType"/> value of <see cref="DateTime"/>.  In these circumstances, when assigned initial values from the owning 
		/// <see cref="DataRecord"/>, the editor with the <see cref="DateTime"/> <see cref="DataType"/> value will display a formatted <see cref="DateTime"/>
		/// string while the other will display just the raw string.  When in edit mode, there would be '/' characters separating the date values when working 
		/// with a <see cref="DateTime"/> were as when working with the plain string
		/// there are no ancillary characters to parse.</p>
		/// <p class="note">When editing is completed, the editor will convert the data back to match the native data type of the property or throw an 
		/// exception if unable to do so.</p>
		/// </remarks>
		/// <seealso cref="DataTypeProperty"/>
		/// <seealso cref="FieldLayout.AllowNonCurrentlyBoundPropertiesAsFields"/>
		/// <seealso cref="DataPresenterBase.AllowUnboundFields"/>
		/// <seealso cref="Infragistics.Windows.Editors.ValueEditor.DefaultValueType"/>
		[Bindable(true)]
		public Type DataType
		{
			get
			{
				// The getter returns the cached type, not GetValue, so it reflects whatever was
				// last stored in _cachedDataType.
				return this._cachedDataType;
			}
			set
			{
				this.SetValue(Field.DataTypeProperty, value);
			}
		}

		/// <summary>
		/// Returns true if the <see cref="DataType"/> has been set
		/// </summary>
		/// <remarks>
		/// <para class="body">This method can be used to determine if the <see cref="DataType"/> property has been
		/// explicitly set to a non-default value..</para>
		/// </remarks>
		/// <seealso cref="DataType"/>
		/// <seealso cref="DataTypeProperty"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeDataType()
		{
			object defaultValue = Field.DataTypeProperty.GetMetadata(this).DefaultValue;

			// DataType counts as set only when it was explicitly assigned and differs from the
			// metadata default.
			return this._dataTypeExplicitySet && this._cachedDataType != defaultValue as Type;
		}
		#endregion //DataType

		#region DataValueChangedHistoryLimitResolved

		/// <summary>
		/// Returns the value of the <see cref="FieldSettings.DataValueChangedHistoryLimit"/> resolved 
		/// from <see cref="Owner"/> and the <see cref="DataPresenterBase.FieldSettings"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.DataValueChangedHistoryLimit"/>
		[Bindable(true)]
		[ReadOnly(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DataValueChangedHistoryLimitResolved
		{
			get
			{
				// null means "not yet resolved". Once computed, the limit is reused until the
				// cache field is cleared, and it falls back to 1 when no level sets it.
				if ( null == _cachedDataValueChangedHistoryLimitResolved )
					_cachedDataValueChangedHistoryLimitResolved = this.GetResolvedValue<int?>( FieldSettings.DataValueChangedHistoryLimitProperty, null, 1 );

				return _cachedDataValueChangedHistoryLimitResolved.Value;
			}
		}

		#endregion // DataValueChangedHistoryLimitResolved	
        
		#region DataValueChangedNotificationsActiveResolved

		/// <summary>
		/// Returns the value of the <see cref="FieldSettings.DataValueChangedNotificationsActive"/> resolved 
		/// from <see cref="Owner"/> and the <see cref="DataPresenterBase.FieldSettings"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.DataValueChangedNotificationsActive"/>
		[Bindable(true)]
		[ReadOnly(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DataValueChangedNotificationsActiveResolved
		{
			get
			{
				// This is cached the same way; the fallback is false, so notifications are off
				// unless some level turns them on.
				if ( null == _cachedDataValueChangedNotificationsActiveResolved )
					_cachedDataValueChangedNotificationsActiveResolved = this.GetResolvedValue<bool?>( FieldSettings.DataValueChangedNotificationsActiveProperty, null, false );

				return _cachedDataValueChangedNotificationsActiveResolved.Value;
			}
		}

		#endregion // DataValueChangedNotificationsActiveResolved

		#region DataValueChangedScopeResolved

		/// <summary>
		/// Returns the value of the <see cref="FieldSettings.DataValueChangedScope"/> resolved 
		/// from <see cref="Owner"/> and the <see cref="DataPresenterBase.FieldSettings"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.DataValueChangedScope"/>
		[Bindable(true)]
		[ReadOnly(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataValueChangedScope DataValueChangedScopeResolved
		{
			get
			{
				// Default counts as unset at every level; the fallback is OnlyRecordsInView. The
				// result is cached until the cache field is cleared.
				if ( null == _cachedDataValueChangedScopeResolved )
					_cachedDataValueChangedScopeResolved = this.GetResolvedValue<DataValueChangedScope>( FieldSettings.DataValueChangedScopeProperty, DataValueChangedScope.Default, DataValueChangedScope.OnlyRecordsInView );

				return _cachedDataValueChangedScopeResolved.Value;
			}
		}

		#endregion // DataValueChangedScopeResolved

		#region DefaultEditorType

		/// <summary>
		/// Gets the default editor type based on the Field's type. 
		/// </summary>
		/// <remarks>
		/// Anything derived from Field may override this property and 
		/// return an appropriate value for its editor.
		/// </remarks>
		protected virtual Type DefaultEditorType
		{
			get { return null; }
		}

		#endregion //DefaultEditorType

		#region DefaultEditAsType

		/// <summary>
		/// Overriden by the derived classes to return the default value for the <see cref="EditAsType"/> in the
		/// <see cref="EditAsTypeResolved"/> property.
		/// </summary>
		protected virtual Type DefaultEditAsType
		{
			get { return null;  }
		}

		#endregion //DefaultEditAsType

		#region DisallowModificationViaClipboard

        /// <summary>
		/// Gets or sets a value that determines if the data of the underlying DataRecord associated with the field can be modified via Paste operations performed on the grid.
        /// </summary>
		/// <remarks>
		/// <p class="body">Setting this property to <see langword="true"/> prohibits the associated <see cref="DataRecord"/>'s
		/// underlying data item(s) from being modified directly via the clipboard in a Paste operation.  Performing a programmatic
		/// data change or changing the data when the underlying editor for the field is in edit mode is still allowed.</p>
		/// </remarks>
		[Bindable(true)]
		public bool DisallowModificationViaClipboard
		{
			get
			{
				return (bool)this.GetValue(Field.DisallowModificationViaClipboardProperty);
			}
			set
			{
				this.SetValue(Field.DisallowModificationViaClipboardProperty, value);
			}
		}
		#endregion //DisallowModificationViaClipboard

        #region EditModeBehaviorOnDataUpdateResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="EditModeBehaviorOnDataUpdate"/> property as specified on the <see cref="FieldSettings"/> or from its <see cref="Owner"/> <see cref="DataPresenterBase.FieldSettings"/>.
		/// If none are specified the <see cref="EditModeBehaviorOnDataUpdate.UpdateEditValue"/> will be assumed.
		/// </summary>
		/// <seealso cref="FieldSettings.EditModeBehaviorOnDataUpdate"/>
		/// <seealso cref="Field.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		public EditModeBehaviorOnDataUpdate EditModeBehaviorOnDataUpdateResolved
		{
			get
			{
				// Default counts as unset on every level, and UpdateEditValue applies when none
				// sets a value.
				return this.GetResolvedValue<EditModeBehaviorOnDataUpdate>(FieldSettings.EditModeBehaviorOnDataUpdateProperty, EditModeBehaviorOnDataUpdate.Default, EditModeBehaviorOnDataUpdate.UpdateEditValue);
			}
		}
		#endregion // EditModeBehaviorOnDataUpdateResolved Property

		#region EditorStyle

		/// <summary>
		/// Gets or sets the style applied to the editor used within a <see cref="CellValuePresenter"/>.
		/// </summary>
		[Description("Description")]
		[Category("Behavior")]
		public Style EditorStyle
		{
			get
			{
				return (Style)this.GetValue(EditorStyleProperty);
			}
			set
			{
				this.SetValue(EditorStyleProperty, value);
			}
		}

        #endregion //EditorStyle

		#region EditorType

		/// <summary>
		/// Gets or sets the type that will be used within a <see cref="CellValuePresenter"/>
		/// </summary>
		/// <remarks>
		/// <para class="body">The editor specified should derive from <see cref="ValueEditor"/>.</para>
		/// </remarks>
		[Description("Description")]
		[Category("Behavior")]
		public Type EditorType
		{
			get
			{
				return (Type)this.GetValue(EditorTypeProperty);
			}
			set
			{
				this.SetValue(EditorTypeProperty, value);
			}
		}

		/// <summary>
		/// Gets the <see cref="Type"/> that will be used within a <see cref="CellValuePresenter"/>. It is resolved from:
		/// <list type="number">
		/// <item> the <see cref="EditorType"/> property or </item>
		/// <item> the <see cref="FieldLayout.FieldSettings"/>.<see cref="FieldSettings.EditorType"/> property or </item>
		/// <item> the <see cref="DataPresenterBase.FieldSettings"/>.<see cref="FieldSettings.EditorType"/> property or </item>
		/// <item> <see cref="Field"/><see cref="FieldSettings"/> property or </item>
		/// <item> <see cref="DefaultEditorType"/> property or </item>
		/// </list>
		/// If none is set <see cref="Infragistics.Windows.Editors.ValueEditor.GetDefaultEditorForType"/> method will be called 
		/// to determine the editor to use for the property.
		/// </summary>
		[Browsable(false)]
		[Bindable(false)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Type EditorTypeResolved
		{
			// Resolution order: the field's EditorType, then EditorType from the field's, the
			// layout's and the presenter's FieldSettings, then DefaultEditorType. As a last resort
			// the default editor for EditAsTypeResolved is looked up. The first non-null type
			// wins.
			get
			{
				Type type = null;

				// Check if EditorType property is Set first.
				type = this.EditorType; //<field editortype>
				if (type != null)
					return type;

				// Check if EditorType is set in the FieldSettings
				if ( null != this._settings )
                    type = this._settings.EditorType;

				if (type != null)
					return type;


				if ( null != this._owner )
				{
					if ( this._owner.HasFieldSettings )
					{
						type = this._owner.FieldSettings.EditorType;
					}

					if (type != null)
						return type;

					DataPresenterBase dataPresenter = this._owner.DataPresenter;

					if ( null != dataPresenter && dataPresenter.HasFieldSettings )
					{
						type = dataPresenter.FieldSettings.EditorType;
					}

					if (type != null)
						return type;
				}
				
				// A derived class's DefaultEditorType is only used when no EditorType is set on
				// any level.
				type = this.DefaultEditorType;
				if (type != null)
					return type;

				Type editAsType = this.EditAsTypeResolved;
				// The editor is derived from the resolved edit-as type, so an EditAsType or
				// DataType setting also picks the default editor.
				if (editAsType == null)
					return null;
					
				return ValueEditor.GetDefaultEditorForType(editAsType);
			}
		}
		#endregion // EditorType

        #region EditAsType

		/// <summary>
		/// Specifies the type that should be used to validate the data being edited.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is used by the data editors to determine whether the value being typed can
		/// be parsed by the specified type. This is used primarily to prevent unwanted values from being typed or in some 
		/// cases to pass in things such as negative numbers.</para>
		/// <para class="body">The value type may be specified on the Field with the <b>EditAsType</b> property or defaulted for a
		/// column using the <see cref="DefaultEditAsType"/>. If not, it may be specified on the FieldSettings or default to
		/// the <see cref="DataType"/>.</para>
		/// </remarks>
		/// <seealso cref="FieldSettings.EditAsType"/>
		/// <seealso cref="DataType"/>
		/// <seealso cref="EditorTypeResolved"/>
		[Description("Description")]
		[Category("Behavior")]
		public Type EditAsType
		{
			get
			{
				return (Type)this.GetValue(EditAsTypeProperty);
			}
			set
			{
				this.SetValue(EditAsTypeProperty, value);
			}
		}

		/// <summary>
		/// Returns the type used for editing the value of the cell.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property determines the type that will be used when validating
		/// input from an editor when constructing the underlying editor to edit the value of the cell. It returns the value of the <see cref="EditAsType"/> 
		/// property if it has been set or it uses the value of the <see cref="FieldSettings.EditAsType"/> for the <see cref="Owner"/> <see cref="FieldLayout"/>
		/// or <see cref="DataPresenterBase"/> as a second choice. If no <b>EditAsType</b> has been set the method will return the return value of
		/// the <see cref="DefaultEditAsType"/> if it is specified. If no value has been set, it returns the value of the <see cref="DataType"/> if it is set.</para>
		/// </remarks>
		/// <seealso cref="EditAsType"/>
		/// <seealso cref="DefaultEditAsType"/>
		/// <seealso cref="FieldSettings.EditAsType"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// <seealso cref="EditorTypeResolved"/>
		[Browsable(false)]
		[Bindable(false)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Type EditAsTypeResolved
		{
			get
			{
				// null means "not yet computed". Because the resolver always yields a type, the
				// first result stays cached until this field is reset to null, so later changes to
				// any of the sources are not seen here until then.
				if (this._cachedEditAsTypeResolved == null)
				{
					this._cachedEditAsTypeResolved = this.GetEditAsTypeResolvedInternal();
				}

				return this._cachedEditAsTypeResolved;
			}
		}

		/// <summary>
		/// Resolution order: the field's EditAsType, then EditAsType from the field's, the layout's
		/// and the presenter's FieldSettings. After that come DefaultEditAsType, then DataType,
		/// then string. DefaultEditAsType is consulted before DataType, so a derived class's
		/// default hides the bound data type. Example: with nothing set and a DataType of int the
		/// result is int; with no DataType either it is string. A null result is never returned.
		/// </summary>
		private Type GetEditAsTypeResolvedInternal()
		{
			Type type = null;

			type = this.EditAsType; //<Field EditAsType>
			if (null != type)
				return type;

			// check the FieldSettings of this field

			if ( null != this._settings )
                type = this._settings.EditAsType;

			// check the FieldSettings of the owner layout and (if not found) data presenter
			if ( null == type && null != this._owner )
			{
				if ( this._owner.HasFieldSettings )
				{
					type = this._owner.FieldSettings.EditAsType;
				}

				if ( null == type )
				{
					DataPresenterBase dp = this._owner.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
					{
						type = dp.FieldSettings.EditAsType;
					}
				}
			}

			// check the default value
			if ( type == null )
				type = this.DefaultEditAsType;

			if (null != type)
				return type;

			// check the DataType
			if ( null == type )
				type = this.DataType; //<field DataType>

			// This string fallback guarantees that the resolver never returns null.
			if ( null == type )
				type = typeof(string);

			return type;
		}

        #endregion //EditAsType

		#region CellVisibilityWhenGroupedResolved

		/// <summary>
		/// Gets the resolved setting of the <see cref="FieldSettings.CellVisibilityWhenGrouped"/> visibility from <see cref="Field"/> and its <see cref="DataPresenterBase.FieldSettings"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.CellVisibilityWhenGrouped"/>
		/// <seealso cref="Field.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		public Visibility CellVisibilityWhenGroupedResolved
		{
			get
			{
				// When field visibility overrides are being ignored, cells always stay visible
				// while grouped, whatever the settings say.
				if ( this._ignoreFieldVisibilityOverrides )
					return Visibility.Visible;

				Visibility? visibility = null;

				if ( null != this._settings )
					visibility = this._settings.CellVisibilityWhenGrouped;

				if ( !visibility.HasValue && null != this._owner )
				{
					if ( this._owner.HasFieldSettings )
						visibility = this._owner.FieldSettings.CellVisibilityWhenGrouped;

					if ( !visibility.HasValue )
					{
						DataPresenterBase dataPresenter = this._owner.DataPresenter;

						if ( null != dataPresenter && dataPresenter.HasFieldSettings )
							visibility = dataPresenter.FieldSettings.CellVisibilityWhenGrouped;
					}
				}

				// A null visibility on every level means Visible.
				return visibility.HasValue ? visibility.Value : Visibility.Visible;
			}
		}

		#endregion // CellVisibilityWhenGroupedResolved	

		#region ExcelStyleFilterSearchOperatorResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="ExcelStyleFilterSearchOperator"/> property as specified on the FieldSettings or from its FieldLayout.FieldSetting or from the DataPresenter.FieldSettings.
		/// </summary>
		/// <seealso cref="FieldSettings.DefaultExcelStyleFilterSearchOperator"/>
		/// <seealso cref="Field.FieldSettings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		public ExcelStyleFilterSearchOperator ExcelStyleFilterSearchOperatorResolved
		{
			get
			{
				// The resolved value is not cached because the user can set the
				// ExcelStyleFilterSearchOperator at runtime and DataPresenter.FieldSettings
				// property is read write.
				// 
				return this.GetResolvedValue<ExcelStyleFilterSearchOperator>( FieldSettings.ExcelStyleFilterSearchOperatorProperty,
					ExcelStyleFilterSearchOperator.Default, ExcelStyleFilterSearchOperator.Like );
			}
		}

		#endregion // ExcelStyleFilterSearchOperatorResolved

		#region ExpandableFieldRecordExpansionModeResolved

		/// <summary>
		/// Gets the resolved mode of expansion for the expandable field record.
		/// </summary>
		[Bindable(true)]
		[ReadOnly(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ExpandableFieldRecordExpansionMode ExpandableFieldRecordExpansionModeResolved
        {
			get
			{
				// A tree view layout always expands, regardless of any
				// ExpandableFieldRecordExpansionMode setting.
				if ( null != this._owner && this._owner.IsTreeView )
					return ExpandableFieldRecordExpansionMode.ExpandAlways;

				ExpandableFieldRecordExpansionMode mode = ExpandableFieldRecordExpansionMode.Default;

				if ( null != this._settings )
					mode = this._settings.ExpandableFieldRecordExpansionMode;

				if ( mode != ExpandableFieldRecordExpansionMode.Default )
					return mode;

				// Without a field-level value the layout supplies the default.
				// ShowExpansionIndicatorIfSiblingsExist is only used for a field without an owner.
				if ( null != this._owner )
					return this._owner.GetDefaultExpandableFieldRecordExpansionMode( this );

				return ExpandableFieldRecordExpansionMode.ShowExpansionIndicatorIfSiblingsExist;
			}
        }

		#endregion // ExpandableFieldRecordExpansionModeResolved

		#region ExpandableFieldRecordHeaderDisplayModeResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="ExpandableFieldRecordHeaderDisplayMode"/> property from the <see cref="Field"/>, its <see cref="FieldLayout"/> and then <see cref="DataPresenterBase"/>.
		/// </summary>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// <seealso cref="FieldSettings.ExpandableFieldRecordHeaderDisplayMode"/>
		/// <seealso cref="ExpandableFieldRecordExpansionModeResolved"/>
		[Bindable( true )]
		[ReadOnly( true )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ExpandableFieldRecordHeaderDisplayMode ExpandableFieldRecordHeaderDisplayModeResolved
		{
			get
			{
				// A tree view layout never shows the header, regardless of settings.
				if ( null != this._owner && this._owner.IsTreeView )
					return ExpandableFieldRecordHeaderDisplayMode.NeverDisplayHeader;

				ExpandableFieldRecordHeaderDisplayMode mode = ExpandableFieldRecordHeaderDisplayMode.Default;

				if ( null != this._settings )
					mode = this._settings.ExpandableFieldRecordHeaderDisplayMode;

				if ( mode != ExpandableFieldRecordHeaderDisplayMode.Default )
					return mode;

				// Without a field-level value the layout supplies the default. AlwaysDisplayHeader
				// is only used for a field without an owner.
				if ( null != this._owner )
					return this._owner.GetDefaultExpandableFieldRecordHeaderDisplayMode( this );

				return ExpandableFieldRecordHeaderDisplayMode.AlwaysDisplayHeader;
			}
		}

		#endregion // ExpandableFieldRecordHeaderDisplayModeResolved

		#region FilterCellEditorStyleResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="FilterCellEditorStyle"/> property as specified on the cell, <see cref="FieldSettings"/> or from its FieldLayout.FieldSettings or from the DataPresenter.FieldSettings.
		/// </summary>
		/// <seealso cref="FieldSettings.FilterCellEditorStyle"/>
		/// <seealso cref="Field.FieldSettings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		[Bindable( true )]
		[ReadOnly( true )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Style FilterCellEditorStyleResolved
		{
			get
			{
				// With no filter UI, no filter cell editor style is returned even if one is set at
				// some level.
				if ( FilterOperandUIType.None == this.FilterOperandUITypeResolved )
					return null;

				Style result = null;
				if ( null != _settings )
					result = _settings.FilterCellEditorStyle;

				if ( null != result )
					return result;

				if ( null != _owner )
				{
					if ( _owner.HasFieldSettings )
						result = _owner.FieldSettings.FilterCellEditorStyle;

					if ( null != result )
						return result;

					DataPresenterBase dp = _owner.DataPresenter;
					if ( null != dp && dp.HasFieldSettings )
						result = dp.FieldSettings.FilterCellEditorStyle;

					if ( null != result )
						return result;
				}

				// If the FilterOperandUIType is Use Field Editor then use the regular non-filter
				// editor style. Note that we want to check all the provided styles first before
				// doing that.
				//
				if ( FilterOperandUIType.UseFieldEditor == this.FilterOperandUITypeResolved )
					return this.EditorStyleResolved;

				return null;
			}
        }

        #endregion // FilterCellEditorStyleResolved

        #region FilterCellValuePresenterStyleResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="FieldSettings.FilterCellValuePresenterStyle"/> property as specified on the cell, <see cref="FieldSettings"/> or from its FieldLayout.FieldSettings or from the <see cref="DataPresenterBase.FieldSettings"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.FilterCellEditorStyle"/>
		/// <seealso cref="Field.FieldSettings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		[Bindable( true )]
		[ReadOnly( true )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Style FilterCellValuePresenterStyleResolved
		{
			// Field, layout and presenter settings are checked in that order. Unlike the editor
			// style, there is no fallback, so null is returned when none is set.
			get
			{
				Style result = null;
				if ( null != _settings )
					result = _settings.FilterCellValuePresenterStyle;

				if ( null != result )
					return result;

				if ( null != _owner )
				{
					if ( _owner.HasFieldSettings )
						result = _owner.FieldSettings.FilterCellValuePresenterStyle;

					if ( null != result )
						return result;

					DataPresenterBase dp = _owner.DataPresenter;
					if ( null != dp && dp.HasFieldSettings )
						result = dp.FieldSettings.FilterCellValuePresenterStyle;

					if ( null != result )
						return result;
				}

				return null;
			}
		}

		#endregion // FilterCellValuePresenterStyleResolved

		#region FilterClearButtonVisibilityResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="FilterClearButtonVisibility"/> property from the Field, FieldSettings and the DataPresenter.FieldSettings.
		/// </summary>
		/// <seealso cref="FieldSettings.FilterClearButtonVisibility"/>
		/// <seealso cref="Field.FieldSettings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		public Visibility FilterClearButtonVisibilityResolved
		{
			get
			{
				// An explicit FilterClearButtonVisibility on the field, the layout or the
				// presenter settings wins, in that order. Otherwise the value follows the layout's
				// FilterClearButtonLocationResolved.
				Visibility? visibility = null;

				if ( null != this._settings )
				{
					visibility = this._settings.FilterClearButtonVisibility;
					if ( null != visibility )
						return visibility.Value;
				}

				if ( null != this._owner )
				{
					FieldSettings settings = this._owner.FieldSettingsIfAllocated;

					if ( null != settings )
					{
						visibility = settings.FilterClearButtonVisibility;
						if ( null != visibility )
							return visibility.Value;
					}

					DataPresenterBase dataPresenter = this._owner.DataPresenter;
					settings = null != dataPresenter ? dataPresenter.FieldSettingsIfAllocated : null;
					if ( null != settings )
					{
						visibility = settings.FilterClearButtonVisibility;
						if ( null != visibility )
							return visibility.Value;
					}

					// Note that we have already consulted the FilterClearButtonVisibility property.
					//
					FilterClearButtonLocation buttonLocation = this._owner.FilterClearButtonLocationResolved;
					// The button is Visible only for FilterCell or RecordSelectorAndFilterCell;
					// any other location collapses it. A field without an owner skips this and
					// ends up Visible.
					visibility = FilterClearButtonLocation.FilterCell == buttonLocation
						|| FilterClearButtonLocation.RecordSelectorAndFilterCell == buttonLocation
						? Visibility.Visible : Visibility.Collapsed;
				}

				if ( null == visibility )
					return Visibility.Visible;

				return visibility.Value;
			}
		}

		#endregion // FilterClearButtonVisibilityResolved

		#region FilterConditionOptimizationThresholdResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="FieldSettings.FilterConditionOptimizationThreshold"/> property from the Field, FieldSettings and the DataPresenter.FieldSettings.
		/// </summary>
		/// <seealso cref="FieldSettings.FilterConditionOptimizationThreshold"/>
		/// <seealso cref="Field.FieldSettings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		public int FilterConditionOptimizationThresholdResolved
		{
			get
			{
				// null marks the threshold as unset. The fallback depends on the filter UI: 2 for
				// ExcelStyle and 3 for every other type, including None when filtering is off.
				return this.GetResolvedValue<int?>( FieldSettings.FilterConditionOptimizationThresholdProperty, null,
					FilterOperandUIType.ExcelStyle == this.FilterOperandUITypeResolved ? 2 : 3 ).Value;
			}
		}

		#endregion // FilterConditionOptimizationThresholdResolved	
        
		#region FilterEvaluationTriggerResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="FilterEvaluationTrigger"/> property as specified on the <see cref="FieldSettings"/> or from its <see cref="Owner"/> <see cref="FieldLayout.FieldSettings"/> or from its DataPresenter
		/// If none are specified the <see cref="FilterEvaluationTrigger.OnCellValueChange"/> will be assumed.
		/// </summary>
		/// <seealso cref="FieldSettings.FilterEvaluationTrigger"/>
		/// <seealso cref="Field.FieldSettings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		public FilterEvaluationTrigger FilterEvaluationTriggerResolved
		{
			// Default counts as unset on each level, and OnCellValueChange applies when no level
			// sets a trigger.
			get
			{
				FilterEvaluationTrigger resolvedFilterEvaluationTrigger;
				FieldSettings settings;

				// check field
				if ( null != this._settings )
				{
					resolvedFilterEvaluationTrigger = this._settings.FilterEvaluationTrigger;

					if ( resolvedFilterEvaluationTrigger != FilterEvaluationTrigger.Default )
						return resolvedFilterEvaluationTrigger;
				}

				// check FieldLayout
				if ( null != this._owner )
				{
					settings = this._owner.FieldSettingsIfAllocated;

					if ( null != settings )
					{
						resolvedFilterEvaluationTrigger = settings.FilterEvaluationTrigger;

						if ( resolvedFilterEvaluationTrigger != FilterEvaluationTrigger.Default )
							return resolvedFilterEvaluationTrigger;
					}

					// check DataPresenter
					DataPresenterBase dataPresenter = this._owner.DataPresenter;

					settings = null != dataPresenter
						? dataPresenter.FieldSettingsIfAllocated
						: null;

					if ( null != settings )
					{
						resolvedFilterEvaluationTrigger = settings.FilterEvaluationTrigger;

						if ( resolvedFilterEvaluationTrigger != FilterEvaluationTrigger.Default )
							return resolvedFilterEvaluationTrigger;
					}
				}

				return FilterEvaluationTrigger.OnCellValueChange;
			}
		}

		#endregion // FilterEvaluationTriggerResolved

		#region FilterOperandUITypeResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="FilterOperandUIType"/> property from the Field instance and the <see cref="DataPresenterBase.FieldLayouts">FieldLayout's</see> <see cref="FieldSettings"/>.
		/// </summary>
		public FilterOperandUIType FilterOperandUITypeResolved
		{
			get
			{
				// When record filtering is not allowed, the result is None regardless of any
				// FilterOperandUIType set on any level.
				if ( !this.AllowRecordFilteringResolved )
					return FilterOperandUIType.None;

				FilterOperandUIType resolvedFilterOperandUIType;
				FieldSettings settings;

				// check field
				if ( null != this._settings )
				{
					resolvedFilterOperandUIType = this._settings.FilterOperandUIType;

					if ( resolvedFilterOperandUIType != FilterOperandUIType.Default )
						return resolvedFilterOperandUIType;
				}

				// check FieldLayout
				if ( null != this._owner )
				{
					settings = this._owner.FieldSettingsIfAllocated;

					if ( null != settings )
					{
						resolvedFilterOperandUIType = settings.FilterOperandUIType;

						if ( resolvedFilterOperandUIType != FilterOperandUIType.Default )
							return resolvedFilterOperandUIType;
					}

					// check DataPresenter
					DataPresenterBase dataPresenter = this._owner.DataPresenter;

					settings = null != dataPresenter
						? dataPresenter.FieldSettingsIfAllocated
						: null;

					if ( null != settings )
					{
						resolvedFilterOperandUIType = settings.FilterOperandUIType;

						if ( resolvedFilterOperandUIType != FilterOperandUIType.Default )
							return resolvedFilterOperandUIType;
					}
				}

				// The cached default is refreshed first, so a stale default is never returned when
				// no level sets a value.
				VerifyRecordFilterRelatedCache();
				return _cachedDefaultFilterOperandUIType;
			}
		}

        #endregion // FilterOperandUITypeResolved

        #region FilterOperatorDefaultValueResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="FilterOperatorDefaultValue"/> property from the Field instance and the <see cref="DataPresenterBase.FieldLayouts">FieldLayout's</see> <see cref="FieldSettings"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.FilterOperatorDefaultValue"/>
		/// <seealso cref="Field.FilterOperatorDefaultValueResolved"/>
		/// <seealso cref="FieldSettings.FilterOperatorDropDownItems"/>
		/// <seealso cref="Field.FilterOperatorDropDownItemsResolved"/>
		public ComparisonOperator FilterOperatorDefaultValueResolved
		{
			get
			{
				// A null operator counts as unset on each level, so any explicit operator,
				// including the enum's first value, is kept.
				ComparisonOperator? resolvedFilterOperatorDefaultValue;
				FieldSettings settings;

				// check field
				if ( null != this._settings )
				{
					resolvedFilterOperatorDefaultValue = this._settings.FilterOperatorDefaultValue;

					if ( null != resolvedFilterOperatorDefaultValue )
						return resolvedFilterOperatorDefaultValue.Value;
				}

				// check FieldLayout
				if ( null != this._owner )
				{
					settings = this._owner.FieldSettingsIfAllocated;

					if ( null != settings )
					{
						resolvedFilterOperatorDefaultValue = settings.FilterOperatorDefaultValue;

						if ( null != resolvedFilterOperatorDefaultValue )
							return resolvedFilterOperatorDefaultValue.Value;
					}

					// check DataPresenter
					DataPresenterBase dataPresenter = this._owner.DataPresenter;

					settings = null != dataPresenter
						? dataPresenter.FieldSettingsIfAllocated
						: null;

					if ( null != settings )
					{
						resolvedFilterOperatorDefaultValue = settings.FilterOperatorDefaultValue;

						if ( null != resolvedFilterOperatorDefaultValue )
							return resolvedFilterOperatorDefaultValue.Value;
					}
				}

				// The same refresh applies before the cached default operator is read.
				VerifyRecordFilterRelatedCache();
				return this._cachedDefaultFilterOperatorDefaultValue;
			}
		}

		/// <summary>
		/// Gets the resolved value of the <see cref="FilterOperatorDropDownItems"/> property from the Field instance and the <see cref="DataPresenterBase.FieldLayouts">FieldLayout's</see> <see cref="FieldSettings"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.FilterOperatorDefaultValue"/>
		/// <seealso cref="Field.FilterOperatorDefaultValueResolved"/>
		/// <seealso cref="FieldSettings.FilterOperatorDropDownItems"/>
		/// <seealso cref="Field.FilterOperatorDropDownItemsResolved"/>
		public ComparisonOperatorFlags FilterOperatorDropDownItemsResolved
		{
			get
			{
				ComparisonOperatorFlags? resolvedFilterOperatorDropDownItems;
				FieldSettings settings;

				// check field
				if ( null != this._settings )
				{
					resolvedFilterOperatorDropDownItems = this._settings.FilterOperatorDropDownItems;

					if ( null != resolvedFilterOperatorDropDownItems )
						return resolvedFilterOperatorDropDownItems.Value;
				}

				// check FieldLayout
				if ( null != this._owner )
				{
					settings = this._owner.FieldSettingsIfAllocated;

					if ( null != settings )
					{
						resolvedFilterOperatorDropDownItems = settings.FilterOperatorDropDownItems;

						if ( null != resolvedFilterOperatorDropDownItems )
							return resolvedFilterOperatorDropDownItems.Value;
					}

					// check DataPresenter
					DataPresenterBase dataPresenter = this._owner.DataPresenter;

					settings = null != dataPresenter
						? dataPresenter.FieldSettingsIfAllocated
						: null;

					if ( null != settings )
					{
						resolvedFilterOperatorDropDownItems = settings.FilterOperatorDropDownItems;

						if ( null != resolvedFilterOperatorDropDownItems )
							return resolvedFilterOperatorDropDownItems.Value;
					}
				}

				// The same refresh applies before the cached default drop-down items are read.
				VerifyRecordFilterRelatedCache();
				return this._cachedDefaultFilterOperatorDropDownItems;
			}
		}

        #endregion // FilterOperatorDefaultValueResolved

		#region FilterOperatorVisibilityResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="FilterOperatorVisibility"/> property from the Field instance and the <see cref="DataPresenterBase.FieldLayouts">FieldLayout's</see> <see cref="FieldSettings"/>.
		/// </summary>
		/// <seealso cref="Field.FilterOperatorVisibilityResolved"/>
		/// <seealso cref="FieldSettings.FilterOperatorVisibility"/>
		public Visibility FilterOperatorVisibilityResolved
		{
			get
			{
				// No FieldSettings level is read here; the value comes only from the record filter
				// cache after it has been refreshed.
				VerifyRecordFilterRelatedCache();
				return this._cachedDefaultFilterOperatorVisibility;
			}
		}

		#endregion // FilterOperatorVisibilityResolved

		#region FilterStringComparisonTypeResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="FilterStringComparisonType"/> property as specified on the <see cref="FieldSettings"/> or from its <see cref="Owner"/> <see cref="FieldLayout.FieldSettings"/> or from its <see cref="DataPresenterBase"/>.
		/// If none are specified the <see cref="FieldSortComparisonType.CaseInsensitive"/> will be assumed.
		/// </summary>
		/// <seealso cref="FieldSettings.FilterStringComparisonType"/>
		/// <seealso cref="Field.FieldSettings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		public FieldSortComparisonType FilterStringComparisonTypeResolved
		{
			// Default counts as unset on each level, and CaseInsensitive applies when none sets a
			// comparison type.
			get
			{
				FieldSortComparisonType resolvedFilterStringComparisonType;
				FieldSettings settings;

				// check field
				if ( null != this._settings )
				{
					resolvedFilterStringComparisonType = this._settings.FilterStringComparisonType;

					if ( resolvedFilterStringComparisonType != FieldSortComparisonType.Default )
						return resolvedFilterStringComparisonType;
				}

				// check FieldLayout
				if ( null != this._owner )
				{
					settings = this._owner.FieldSettingsIfAllocated;

					if ( null != settings )
					{
						resolvedFilterStringComparisonType = settings.FilterStringComparisonType;

						if ( resolvedFilterStringComparisonType != FieldSortComparisonType.Default )
							return resolvedFilterStringComparisonType;
					}

					// check DataPresenter
					DataPresenterBase dataPresenter = this._owner.DataPresenter;

					settings = null != dataPresenter
						? dataPresenter.FieldSettingsIfAllocated
						: null;

					if ( null != settings )
					{
						resolvedFilterStringComparisonType = settings.FilterStringComparisonType;

						if ( resolvedFilterStringComparisonType != FieldSortComparisonType.Default )
							return resolvedFilterStringComparisonType;
					}
				}

				return FieldSortComparisonType.CaseInsensitive;
			}
		}
		#endregion // FilterStringComparisonTypeResolved

		#region FilterComparerResolved

		/// <summary>
		/// Returns the <see cref="FieldSettings.FilterComparer"/> resolved from <see cref="FieldLayout.FieldSettings"/> and <see cref="DataPresenterBase.FieldSettings"/> if one exists.
		/// </summary>
		public IComparer FilterComparerResolved
		{
			get
			{
				// The fallback is null, so callers must handle a missing comparer.
				return this.GetResolvedValue<IComparer>(FieldSettings.FilterComparerProperty, null, null);
			}
		}
		#endregion // FilterComparerResolved

		#region FilterEvaluatorResolved

		/// <summary>
		/// Returns the <see cref="FieldSettings.FilterEvaluator"/> resolved from <see cref="FieldLayout.FieldSettings"/> and <see cref="DataPresenterBase.FieldSettings"/> if one exists.
		/// </summary>
		public IFilterEvaluator FilterEvaluatorResolved
		{
			get
			{
				// The fallback is null, so callers must handle a missing evaluator.
				return this.GetResolvedValue<IFilterEvaluator>(FieldSettings.FilterEvaluatorProperty, null, null);
			}
		}
		#endregion // FilterEvaluatorResolved

		#region FixedLocation

		#region FixedButtonVisibility

		/// <summary>
		/// Gets the currently resolved value of the pin button visibility.  
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is read-only and is maintained internally.</para>
		/// </remarks>
		/// <seealso cref="FixedButtonVisibilityProperty"/>
		[Bindable( true )]
		[ReadOnly( true )]
		public Visibility FixedButtonVisibility
		{
			get
			{
				return ( Visibility )this.GetValue( Field.FixedButtonVisibilityProperty );
			}
		}

		#endregion //FixedButtonVisibility

		#region Coerce/OnChanged Callbacks

		/// <summary>
		/// Coerces FixedLocation. A mapped field always takes the FixedLocation of its mapped tree
		/// field and ignores the requested value. Otherwise the requested value is stored in
		/// _actualFixedLocation before any coercion. When the presenter does not support fixed
		/// fields, the effective value becomes FixedFieldLocationScrollable, but the request is
		/// still kept in _actualFixedLocation. The field is dereferenced without a null check, so
		/// the callback must only run on Field instances.
		/// </summary>
		private static object CoerceFixedLocation( DependencyObject d, object newValue )
		{
			Field field = d as Field;
			// The presenter is read before the mapped-field check but is only used when the field
			// is not mapped.
			DataPresenterBase dp = field.DataPresenter;
			
			if (field.IsFieldMapped)
				return field._mappedTreeField.FixedLocation;

			// This must stay ahead of the support check below. Otherwise a request made while
			// fixed fields are unsupported would be lost instead of being kept in
			// ActualFixedLocation.
			field._actualFixedLocation = ( FixedFieldLocation )newValue;

			// if the fields are being fixed and the control isn't allowing it then
			// set the property to the default value
			if ( null != dp && false == dp.IsFixedFieldsSupportedResolved )
				return FixedFieldLocationScrollable;

			return newValue;
		}

		/// <summary>
		/// This is the requested location, not the coerced one: it can differ from FixedLocation
		/// when fixing is unsupported. A mapped field reports the value held by its mapped tree
		/// field.
		/// </summary>
		internal FixedFieldLocation ActualFixedLocation
		{
			get
			{
				if (this.IsFieldMapped)
					return this._mappedTreeField._actualFixedLocation;

				return this._actualFixedLocation;
			}
		}

        /// <summary>
        /// Called when the value for the FixedLocation property has changed
        /// </summary>
        /// <param name="dependencyObject">Dependency object.</param>
        /// <param name="e">Dependency property chagned event args.</param>
        private static void OnFixedLocationChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
			// _cachedFixedLocation holds the effective value after coercion, while
			// _actualFixedLocation holds the requested one.
			Field field = (Field)dependencyObject;
			field._cachedFixedLocation = (FixedFieldLocation)e.NewValue;

			// if the value is being cleared then get the default value
			if (field.ReadLocalValue(e.Property) == DependencyProperty.UnsetValue)
				field._actualFixedLocation = (FixedFieldLocation)e.Property.GetMetadata(field).DefaultValue;

			field.VerifyFixedState();

			FieldLayout fl = field._owner;

			if (fl != null)
			{
				// The layout's fixed state is marked dirty every time the location changes, even
				// before the field is attached to a presenter.
				fl.DirtyFixedState();

				DataPresenterBase dp = fl.DataPresenter;

				// While customizations are being applied, neither the drag layout nor the
				// generated styles are touched.
				if (dp != null && !dp.IsApplyingCustomizations)
				{
					// The drag field layout is only flagged for re-creation outside field
					// initialization.
					if (!fl.IsInFieldInitialization)
						fl.ShouldCreateDragFieldLayout = true;

					// SuppressFixedLocationInvalidate lets a caller change the location without
					// scheduling asynchronous style regeneration.
					if (!field.GetFlag(FieldFlags.SuppressFixedLocationInvalidate))
						fl.InvalidateGeneratedStylesAsnyc(false, false);
				}
            }
        }

		#endregion //Coerce Callbacks
		#endregion //FixedLocation
	}

	#endregion // Field Class
}
