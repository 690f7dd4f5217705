using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	public partial class Field : DependencyObjectNotifier, ISelectableItem
	{
		#region FixedLocation

		/// <summary>
		/// Returns or sets the location in which the field is fixed within the record.
		/// </summary>
		/// <seealso cref="IsFixed"/>
		/// <seealso cref="IsFixedStateChanging"/>
		[Bindable(true)]
		public FixedFieldLocation FixedLocation
		{
			// A mapped field reports the mapped tree field's location, not its own. The setter
			// still writes this field's property.
			get
			{
				if (this.IsFieldMapped)
					return this._mappedTreeField.FixedLocation;

				return this._cachedFixedLocation;
			}
			set
			{
				this.SetValue(Field.FixedLocationProperty, value);
			}
		}

		/// <summary>
		/// Determines if the property is set to a value other than the default.
		/// </summary>
		/// <seealso cref="FixedLocation"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFixedLocation()
		{
			// Serialization is driven by the dependency property's value state, not by the cached
			// location returned by the getter.
			return Utilities.ShouldSerialize(Field.FixedLocationProperty, this);
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		/// <seealso cref="FixedLocation"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetFixedLocation()
		{
			this.ClearValue(Field.FixedLocationProperty);
		}

		#endregion //FixedLocation

		#region Format DependencyProperty

		/// <summary>
		/// Identifies the <see cref="Format"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(string), typeof(Field),
			new FrameworkPropertyMetadata(null,
			new PropertyChangedCallback(OnFormatChanged)));

		/// <summary>
		/// Each editor-related property forwards its new value with an id, so one shared routine
		/// handles all of them.
		/// </summary>
		private static void OnFormatChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;
			Field.OnEditorPropChangedCallback(field, Field.EditorPropId.Format, e.NewValue);
		}

		/// <summary>
		/// Returns/Sets the default 'Format' passed to the data cell when editing.
		/// </summary>
		/// <remarks>
		/// <para class="body">The format can be controlled at several levels. If null, it will call the parent cell to see if the format is specified there.</para>
		/// <para class="body">If none of the above provides the format, it will use the DataType associated with the column to determine what the default format will be.
		/// if the datatype is an enum, it will get the list of enum values and concatenate the values into a string and use that as the format.</para>
		/// </remarks>
		public string Format
		{
			get
			{
				return (string)this.GetValue(Field.FormatProperty);
			}
			set
			{
				this.SetValue(Field.FormatProperty, value);
			}
		}

		#endregion //Format

		#region FormatProvider DependencyProperty

		/// <summary>
		/// Identifies the <see cref="FormatProvider"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FormatProviderProperty = DependencyProperty.Register("FormatProvider", typeof(IFormatProvider), typeof(Field),
			new FrameworkPropertyMetadata(null,
			new PropertyChangedCallback(OnFormatProviderChanged)));

		private static void OnFormatProviderChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;
			Field.OnEditorPropChangedCallback(field, Field.EditorPropId.FormatProvider, e.NewValue);
		}

		/// <summary>
		/// Returns/Sets the default 'FormatProvider' passed to the data cell when editing.
		/// </summary>
		public IFormatProvider FormatProvider
		{
			get
			{
				return (IFormatProvider)this.GetValue(Field.FormatProviderProperty);
			}
			set
			{
				this.SetValue(Field.FormatProviderProperty, value);
			}
		}

		#endregion //FormatProvider

		#region GroupByComparerResolved

		/// <summary>
		/// Returns the resolved int value for the field's GroupByComparer (considering any <see cref="Settings"/>, <see cref="FieldSettings"/> and <see cref="FieldLayoutSettings"/>).
		/// </summary>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Field.GroupByComparer"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Settings.GroupByComparer"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldSettings.GroupByComparer"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldLayoutSettings.GroupByComparer"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		public IComparer GroupByComparerResolved
		{
			// Same order as the other resolved settings: field settings, then layout settings,
			// then grid settings. Null means no comparer was set at any level, and no built-in
			// comparer is supplied.
			get
			{
				IComparer result = null;

				if (null != this._settings)
					result = this._settings.GroupByComparer;

				if (null != result)
					return result;

				FieldLayout owner = this._owner;

				if (null != owner)
				{
					if (owner.HasFieldSettings)
					{
						result = owner.FieldSettings.GroupByComparer;
						if (null != result)
							return result;
					}

					DataPresenterBase dp = owner.DataPresenter;
					if (null != dp && dp.HasFieldSettings)
					{
						result = dp.FieldSettings.GroupByComparer;
						if (null != result)
							return result;
					}
				}

				//comparer not resolved
				return null;
			}
		}

		#endregion //GroupByComparerResolved

		#region GroupByEvaluatorResolved

		/// <summary>
		/// Returns the resolved value for the field's GroupByEvaluator (considering any <see cref="Settings"/>, <see cref="FieldSettings"/> and <see cref="FieldLayoutSettings"/>).
		/// </summary>
		[Browsable(false)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IGroupByEvaluator GroupByEvaluatorResolved
		{
			// The first resolved evaluator is cached and returned from then on. A later change to
			// any settings level is not seen until _cachedGroupByEvaluator is cleared.
			get
			{
				if (null == this._cachedGroupByEvaluator)
				{
					this._cachedGroupByEvaluator = this.InternalGroupByEvaluatorResolved;
				}

				return this._cachedGroupByEvaluator;
			}
		}

		/// <summary>
		/// Unlike the comparer, this never returns null: when no settings level supplies an
		/// evaluator, the factory builds one for this field.
		/// </summary>
		private IGroupByEvaluator InternalGroupByEvaluatorResolved
		{
			get
			{
				IGroupByEvaluator result = null;

				if (null != this._settings)
					result = this._settings.GroupByEvaluator;

				if (null != result)
					return result;

				FieldLayout owner = this._owner;

				if (null != owner)
				{
					if (owner.HasFieldSettings)
					{
						result = owner.FieldSettings.GroupByEvaluator;
						if (null != result)
							return result;
					}

					DataPresenterBase dp = owner.DataPresenter;
					if (null != dp && dp.HasFieldSettings)
					{
						result = dp.FieldSettings.GroupByEvaluator;
						if (null != result)
							return result;
					}
				}
				else
					return GroupByEvaluatorFactory.CreateEvaluator(this);

				// comparer not resolved
				return GroupByEvaluatorFactory.CreateEvaluator(this);
			}
		}

		#endregion //GroupByEvaluatorResolved

		#region GroupByMode

		/// <summary>
		/// Identifies the <see cref="GroupByMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty GroupByModeProperty = DependencyProperty.Register("GroupByMode", typeof(FieldGroupByMode), typeof(Field),
			new FrameworkPropertyMetadata(FieldGroupByMode.Default));

		/// <summary>
		/// Returns/sets the mode used by the <see cref="Field"/> when grouping by that field. This is only used when:
		/// <para/>1. not specified on the Field itself
		/// <para/>2. not specified in <see cref="FieldLayoutSettings"/> or <see cref="Settings"/>
		/// <para/>3. not determinated by the <see cref="GroupByEvaluatorBase.GroupByMode"/>.
		/// The <see cref="GroupByModeResolved"/> will take all this into consideration and return the mode to be used.
		/// <para class="note"><b>Note:</b> the <see cref="GroupByEvaluatorBase.GroupByMode"/> take precedence over this value. 
		/// Since built-in values (such as string, numbers and DateTime) are mapped to use aspecific built-in GroupByEvaluator, modifying the GroupByMode will not have any effect for such a property unless you set the <see cref="Settings.GroupByEvaluator"/>(or <see cref="FieldSettings"/>) directly.</para>
		/// </summary>
		/// <seealso cref="GroupBySettings"/>
		/// <seealso cref="GroupByModeResolved"/>
		/// <seealso cref="Field.GroupByMode"/>
		/// <seealso cref="GroupBySettings.DefaultGroupByEvaluator"/>
		/// <seealso cref="IGroupByEvaluator"/>
		/// <seealso cref="FieldSettings.GroupByMode"/>
		/// <seealso cref="FieldLayoutSettings.GroupByMode"/>
		/// <seealso cref="Settings.GroupByMode"/>
		/// <seealso cref="Settings.GroupByEvaluator"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Field.GroupByEvaluator"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Settings.GroupByEvaluator"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldSettings.GroupByEvaluator"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldLayoutSettings.GroupByEvaluator"/>
		[Bindable(true)]
		public FieldGroupByMode GroupByMode
		{
			get
			{
				return (FieldGroupByMode)this.GetValue(Field.GroupByModeProperty);
			}
			set
			{
				this.SetValue(Field.GroupByModeProperty, value);
			}
		}

		#endregion //GroupByMode

		#region GroupByModeResolved

		/// <summary>
		/// Returns the resolved value for <see cref="GroupByMode"/> (taking into consideration settings on the field, the settings object and any default) 
		/// unless the GroupByEvaluator determines the mode itself.
		/// </summary>
		/// <seealso cref="Settings.GroupByEvaluator"/>
		/// <seealso cref="GroupBySettings.DefaultGroupByEvaluator"/>
		/// <seealso cref="FieldLayoutSettings.GroupByMode"/>
		/// <seealso cref="FieldSettings.GroupByMode"/>
		/// <seealso cref="Settings.GroupByMode"/>
		/// <seealso cref="Field.GroupByMode"/>
		/// <seealso cref="GroupByMode"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Bindable(true)]
		[ReadOnly(true)]
		public FieldGroupByMode GroupByModeResolved
		{
			// Default at any level defers to the next one, in the order field property, field
			// settings, layout settings, grid settings. If every level is Default, the edit type
			// decides: string gives Text, DateTime gives OutlookDate, and anything else gives
			// Value.
			get
			{
				FieldGroupByMode mode = this.GroupByMode;
				if (FieldGroupByMode.Default != mode)
					return mode;

				if (null != this._settings)
					mode = this._settings.GroupByMode;

				if (FieldGroupByMode.Default != mode)
					return mode;

				if (null != this._owner)
				{
					if (this._owner.HasFieldSettings)
					{
						mode = this._owner.FieldSettings.GroupByMode;

						if (FieldGroupByMode.Default != mode)
							return mode;
					}

					DataPresenterBase dp = this._owner.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
					{
						mode = dp.FieldSettings.GroupByMode;

						if (FieldGroupByMode.Default != mode)
							return mode;
					}
				}

				Type type = this.EditAsTypeResolvedUnderlying;

				if (type == typeof(string))
					return FieldGroupByMode.Text;

				if (type == typeof(DateTime))
					return FieldGroupByMode.OutlookDate;

				return FieldGroupByMode.Value;
			}
		}

		#endregion //GroupByModeResolved

		#region GroupByRecordPresenterStyleResolved

		/// <summary>
		/// Gets the resolved style for the <see cref="Field"/> to apply to the group-by records 
		/// that have this field as their <see cref="GroupByRecord.Field"/> value.
		/// </summary>
		/// <seealso cref="GroupByRecord.Field"/>
		/// <seealso cref="DataPresenterBase.GroupByRecordPresenterStyle"/>
		/// <seealso cref="FieldSettings.GroupByRecordPresenterStyle"/>
		/// <seealso cref="Settings.GroupByRecordPresenterStyle"/>
		[Browsable(false)]
		[Bindable(true)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style GroupByRecordPresenterStyleResolved
		{
			// The first non-null style wins, in the order field settings, layout settings, grid
			// settings. Null means the group-by record uses its normal style.
			get
			{
				Style style = null;

				if (null != this._settings)
					style = this._settings.GroupByRecordPresenterStyle;

				if (null != style)
					return style;

				if (null != this._owner)
				{
					if (this._owner.HasFieldSettings)
						style = this._owner.FieldSettings.GroupByRecordPresenterStyle;

					if (null != style)
						return style;

					DataPresenterBase dp = this._owner.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
						style = dp.FieldSettings.GroupByRecordPresenterStyle;

					if (null != style)
						return style;
				}

				return null;
			}
		}

		#endregion //GroupByRecordPresenterStyleResolved

		#region HasLabel

		/// <summary>
		/// Returns true if the <see cref="Label"/> is not null and if it is a string whether it has a length.
		/// </summary>
		[ReadOnly(true)]
		[Browsable(false)]
		public bool HasLabel
		{
			// An empty string counts as no label. Any other non-null object, including a
			// non-string element, counts as a label.
			get
			{
				return
					this._cachedLabel != null && 
					(!(this._cachedLabel is string) || ((string)this._cachedLabel).Length > 0)
					;
			}
		}

		#endregion //HasLabel

		#region HasSettings

		private FieldSettings _settings;

		/// <summary>
		/// Returns true if settings have been set on the <see cref="Field"/>.
		/// </summary>
		[ReadOnly(true)]
		public bool HasSettings
		{
			get
			{
				return this._settings != null;
			}
		}

		#endregion //HasSettings

		#region Height

		/// <summary>
		/// Identifies the <see cref="Height"/> property.
		/// </summary>
		public static readonly DependencyProperty HeightProperty = DependencyProperty.Register("Height", typeof(FieldLength?), typeof(Field),
				new FrameworkPropertyMetadata(null,
					new PropertyChangedCallback(Field.OnWidthHeightChanged)),
				null);
		
		/// <summary>
		/// Shared by Width and Height. It clears the cached resolved size for the dimension that
		/// changed, so the next read resolves again.
		/// </summary>
		private static void OnWidthHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Field field = (Field)d;

			bool isHeight = e.Property == Field.HeightProperty;

			if (isHeight)
				field._cachedHeight = null;
			else
				field._cachedWidth = null;

			if (null != field._explicitResizeInfo)
			{
				// Discards any explicit resize state for both values of the first argument. The
				// second argument is true when Width changed.
				field._explicitResizeInfo.ClearExplicit(true, isHeight == false);
				field._explicitResizeInfo.ClearExplicit(false, isHeight == false);
			}

			// The owner is told after the caches are cleared, so it reads the new size.
			if (null != field._owner)
				field._owner.OnFieldWidthHeightChanged();
		}

		/// <summary>
		/// Returns or sets the <see cref="FieldLength"/> for the height. Set to null to reset to the default value for the height.
		/// </summary>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Field.Height"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Field.WidthResolved"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Field.HeightResolved"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldLayout.LabelWidthResolved"/>
		[Bindable(true)]
		public FieldLength? Height
		{
			get
			{
				return (FieldLength?)this.GetValue(Field.HeightProperty);
			}
			set
			{
				this.SetValue(Field.HeightProperty, value);
			}
		}

		#endregion //Height

		#region HorizontalContentAlignment

		/// <summary>
		/// Identifies the <see cref="HorizontalContentAlignment"/> dependency property
		/// </summary>
		public static readonly DependencyProperty HorizontalContentAlignmentProperty = DependencyProperty.Register("HorizontalContentAlignment", typeof(HorizontalAlignment?), typeof(Field), new FrameworkPropertyMetadata(null,
			new PropertyChangedCallback(OnHorizontalContentAlignmentChanged)));

		private static void OnHorizontalContentAlignmentChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;

			Field.OnEditorPropChangedCallback(field, Field.EditorPropId.HorizontalContentAlignment, e.NewValue);
		}

		/// <summary>
		/// Returns or sets the <see cref="System.Windows.HorizontalAlignment"/> of the edit portion within a data cell 
		/// that this field represents.
		/// </summary>
		[TypeConverter(typeof(NullableConverter<HorizontalAlignment>))]
		public HorizontalAlignment? HorizontalContentAlignment
		{
			get
			{
				return (HorizontalAlignment?)(this.GetValue(Field.HorizontalContentAlignmentProperty));
			}
			set
			{
				this.SetValue(Field.HorizontalContentAlignmentProperty, value);
			}
		}

		#endregion HorizontalContentAlignment

		#region Index
		private int _index = -1;

		[ReadOnly(true)]
		public int Index
		{
			// Rebuilds the cached positions of every field in the owner's collection whenever this
			// field's cached position is out of range or points at another field. For example,
			// with fields A, B, C and B cached at 1, removing A leaves index 1 holding C, so the
			// scan reassigns B to 0 and C to 1.
			get
			{
				if (null == this._owner)
					return -1;

				FieldCollection fields = this._owner.Fields;

				int index = (int)this._index;

				if (index < 0 || index >= fields.Count || fields[index] != this)
				{
					// Reset first so that a field no longer in the owner's Fields collection
					// returns -1 after the scan instead of a stale position.
					this._index = -1;

					for (int i = 0, count = fields.Count; i < count; i++)
					{
						Field f = fields[i];
						f._index = i;
					}

					index = (int)this._index;
				}

				return index;
			}
		}
		#endregion //Index

		#region InvalidValueBehavior

		/// <summary>
		/// Identifies the <see cref="InvalidValueBehavior"/> dependency property
		/// </summary>
		public static readonly DependencyProperty InvalidValueBehaviorProperty = DependencyProperty.Register("InvalidValueBehavior", typeof(InvalidValueBehavior?), typeof(Field), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnInvalidValueBehaviorChanged)));

		private static void OnInvalidValueBehaviorChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;

			Field.OnEditorPropChangedCallback(field, Field.EditorPropId.InvalidValueBehavior, e.NewValue);
		}

		/// <summary>
		/// Returns or sets a value that indicates the behavior to use when validating a 
		/// value. <see cref="Editors.InvalidValueBehavior"/>
		/// </summary>
		[Bindable(true)]
		[TypeConverter(typeof(NullableConverter<InvalidValueBehavior>))]
		public InvalidValueBehavior? InvalidValueBehavior
		{
			get
			{
				return (InvalidValueBehavior?)(this.GetValue(Field.InvalidValueBehaviorProperty));
			}
			set
			{
				this.SetValue(Field.InvalidValueBehaviorProperty, value);
			}
		}

		#endregion // InvalidValueBehavior

		#region InvalidValueBehaviorResolved

		/// <summary>
		/// Returns the resolved <see cref="Editors.InvalidValueBehavior"/> for the <see cref="Field"/> which may be
		/// a locally specified value or a value from the <see cref="Settings"/>, <see cref="FieldSettings"/> or
		/// <see cref="DataPresenterBase.FieldSettings"/>.
		/// </summary>
		/// <see cref="FieldSettings.InvalidValueBehavior"/>
		/// <see cref="DataPresenterBase.FieldSettings"/>
		/// <see cref="Settings.InvalidValueBehavior"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		[Browsable(false)]
		[ReadOnly(true)]
		public InvalidValueBehavior InvalidValueBehaviorResolved
		{
			// The local value counts only when the editor property has been marked as set and is
			// not Default. A Default at any settings level falls through to the next, and Default
			// is returned if nothing else is set.
			get
			{
				InvalidValueBehavior ivb = Infragistics.Windows.Editors.InvalidValueBehavior.Default;

				if ( this.GetIsEditorPropSet( 1L << (int)Field.EditorPropId.InvalidValueBehavior ) )
				{
					InvalidValueBehavior? ivbLocal = this.InvalidValueBehavior;

					if (ivbLocal.HasValue && ivbLocal.Value != Infragistics.Windows.Editors.InvalidValueBehavior.Default)
						return ivbLocal.Value;
				}

				if (null != this._settings)
				{
					ivb = this._settings.InvalidValueBehavior;

					if (Infragistics.Windows.Editors.InvalidValueBehavior.Default != ivb)
						return ivb;
				}

				if (null != this._owner)
				{
					if (this._owner.HasFieldSettings)
					{
						ivb = this._owner.FieldSettings.InvalidValueBehavior;

						if (Infragistics.Windows.Editors.InvalidValueBehavior.Default != ivb)
							return ivb;
					}

					DataPresenterBase dp = this._owner.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
					{
						ivb = dp.FieldSettings.InvalidValueBehavior;

						if (Infragistics.Windows.Editors.InvalidValueBehavior.Default != ivb)
							return ivb;
					}
				}

				return Infragistics.Windows.Editors.InvalidValueBehavior.Default;
			}
		}
		#endregion // InvalidValueBehaviorResolved

		#region IsEnabled

		/// <summary>
		/// Identifies the <see cref="IsEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled",
			typeof(bool), typeof(Field),
			new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

		/// <summary>
		/// Returns or sets whether the field is enabled.
		/// </summary>
		/// <seealso cref="Field.IsEnabled"/>
		/// <seealso cref="IsEnabledInAddRecord"/>
		/// <seealso cref="IsTabStop"/>
		/// <seealso cref="IsTabStopInAddRecord"/>
		/// <seealso cref="IsReadOnly"/>
		[Bindable(true)]
		public bool IsEnabled
		{
			get
			{
				return (bool)this.GetValue(Field.IsEnabledProperty);
			}
			set
			{
				this.SetValue(Field.IsEnabledProperty, value);
			}
		}

		#endregion //IsEnabled

		#region IsEnabledInAddRecord

		/// <summary>
		/// Identifies the <see cref="IsEnabledInAddRecord"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsEnabledInAddRecordProperty = DependencyProperty.Register("IsEnabledInAddRecord", typeof(bool), typeof(Field),
			new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

		/// <summary>
		/// Returns or sets whether the field is enabled in the add record.
		/// </summary>
		/// <seealso cref="Field.IsEnabled"/>
		/// <seealso cref="IsEnabledInAddRecord"/>
		/// <seealso cref="IsTabStop"/>
		/// <seealso cref="IsTabStopInAddRecord"/>
		/// <seealso cref="IsReadOnly"/>
		[Bindable(true)]
		public bool IsEnabledInAddRecord
		{
			get
			{
				return (bool)this.GetValue(Field.IsEnabledInAddRecordProperty);
			}
			set
			{
				this.SetValue(Field.IsEnabledInAddRecordProperty, value);
			}
		}

		#endregion //IsEnabledInAddRecord

		#region IsExpandable

		/// <summary>
		/// Identifies the <see cref="IsExpandable"/> dependency property
		/// </summary>
		/// <seealso cref="IsExpandable"/>
		/// <seealso cref="IsExpandableResolved"/>
		/// <seealso cref="Record.IsExpandableResolved"/>
		/// <seealso cref="Field.HeightResolved"/>
		public static readonly DependencyProperty IsExpandableProperty = DependencyProperty.Register("IsExpandable", typeof(bool?), typeof(Field),
			new FrameworkPropertyMetadata(null,
			FrameworkPropertyMetadataOptions.Inherits,
			new PropertyChangedCallback(OnIsExpandableChanged)));

		private static void OnIsExpandableChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = (Field)target;
			field._cachedIsExpandable = (bool?)e.NewValue;
		}

		/// <summary>
		/// Returns or sets whether the field represents data of a type that implements <see cref="IEnumerable"/> and should have a 
		/// field-name element in the Xml or a cell with has/or can be expanded in the data area if the field is the <see cref="Field.IsPrimary"/> field.
		/// </summary>
		/// <seealso cref="IsExpandable"/>
		/// <seealso cref="IsExpandableResolved"/>
		/// <seealso cref="Record.IsExpandableResolved"/>
		/// <seealso cref="Field.HeightResolved"/>
		[Bindable(true)]
		[TypeConverter(typeof(NullableBoolConverter))]
		public bool? IsExpandable
		{
			get
			{
				return (bool?)this.GetValue(Field.IsExpandableProperty);
			}
			set
			{
				this.SetValue(Field.IsExpandableProperty, value);
			}
		}

		/// <summary>
		/// Returns true if the value of the <see cref="IsExpandable"/> property has been explicitly set. 
		/// </summary>
		/// <seealso cref="IsExpandable"/>
		/// <seealso cref="ResetIsExpandable"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeIsExpandable()
		{
			// Null means unset, so any explicit true or false is serialized.
			return null != this.IsExpandable;
		}

		/// <summary>
		/// Resets the value of the <see cref="IsExpandable"/> property to null.
		/// </summary>
		/// <seealso cref="IsExpandable"/>
		/// <seealso cref="ShouldSerializeIsExpandable"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetIsExpandable()
		{
			this.ClearValue(Field.IsExpandableProperty);
		}

	    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	    [Browsable(false)]
		[Bindable(true)]
		[ReadOnly(true)]
		public bool IsExpandableResolved
		{
			// A cached value, when present, overrides the default rule. Otherwise the field is
			// expandable only when both ExpandEnumerablesByDefault and _isExpandableByDefault are
			// true.
			get
			{
				if (_cachedIsExpandable.HasValue)
					return _cachedIsExpandable.Value;

				Type t = this.GetType();

				if (ExpandEnumerablesByDefault && _isExpandableByDefault)
				{
					return true;
				}

				return false;
			}
		}

		#endregion //IsExpandable

		#region IsFixed

		private static readonly DependencyPropertyKey IsFixedPropertyKey =
			DependencyProperty.RegisterReadOnly("IsFixed", typeof(bool), typeof(Field),
			new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="IsFixed"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsFixedProperty =
			IsFixedPropertyKey.DependencyProperty;

		/// <summary>
		/// Indicates whether the field is currently fixed within a record (read-only).
		/// </summary>
		/// <seealso cref="IsFixedStateChanging"/>
		/// <seealso cref="FieldLayoutSettings.AllowFixedFields"/>
		/// <seealso cref="FixedLocation"/>
		[Bindable(true)]
		[ReadOnly(true)]
		public bool IsFixed
		{
			get
			{
				return (bool)this.GetValue(Field.IsFixedProperty);
			}
		}

		#endregion //IsFixed

		#region IsFixedStateChanging

		private static readonly DependencyPropertyKey IsFixedStateChangingPropertyKey =
			DependencyProperty.RegisterReadOnly("IsFixedStateChanging", typeof(bool), typeof(Field),
			new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="IsFixedStateChanging"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsFixedStateChangingProperty =
			IsFixedStateChangingPropertyKey.DependencyProperty;

		/// <summary>
		/// Indicates whether the <see cref="IsFixed"/> state of the field is being changed (read-only).
		/// </summary>
		[Bindable(true)]
		[ReadOnly(true)]
		public bool IsFixedStateChanging
		{
			get
			{
				return (bool)this.GetValue(Field.IsFixedStateChangingProperty);
			}
		}

		#endregion //IsFixedStateChanging

		#region IsGroupBy

		private static readonly DependencyPropertyKey IsGroupByPropertyKey = DependencyProperty.RegisterReadOnly("IsGroupBy",
			typeof(bool), typeof(Field),
			new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="IsGroupBy"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsGroupByProperty = IsGroupByPropertyKey.DependencyProperty;

		private bool _isGroupBy;

		/// <summary>
		/// Indicates whether this field is being used as a <see cref="FieldLayout.SortedFields"/> where <see cref="GroupBySortField.IsGroupBy"/> is set to true.
		/// </summary>
		/// <seealso cref="GroupBySortField.IsGroupBy"/>
		[Bindable(true)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsGroupBy
		{
			get
			{
				return this._isGroupBy;
			}
		}
		#endregion IsGroupBy

		#region IsPlaceholderForTreeView

		/// <summary>
		/// Returns true of this field is used as a placeholder for the fields exposed by the tree view items (read-only).
		/// </summary>
		public virtual bool IsPlaceholderForTreeView
		{
			// Virtual. A derived field that returns true skips the label-change notifications.
			get { return false; }
		}

		#endregion //IsPlaceholderForTreeView

		#region IsPrimary
		private bool _isPrimary;

		/// <summary>
		/// Returns or sets whether the field is the primary field of a field layout.
		/// </summary>
		/// <remarks>
		/// <para class="body">Attempting to set the Primary property to false if it was true will reset <see cref="FieldLayout.PrimaryField"/> to null.</para>
		/// </remarks>
		/// <seealso cref="FieldLayout.PrimaryField"/>
		/// <seealso cref="CellValuePresenter.IsPrimaryField"/>
		/// <seealso cref="Field.IsPrimary"/>
		/// <seealso cref="Record.IsFirstCellWhenCellSelectionFirst"/>
		[Bindable(true)]
		public bool IsPrimary
		{
			get
			{
				if (null != this._owner)
					return this == this._owner.PrimaryField;

				return this._isPrimary;
			}
			// The local flag is stored even when an owner exists. Once attached, the getter
			// ignores it and asks the owner's PrimaryField.
			set
			{
				this._isPrimary = value;
				// The resolved cell content alignment is cached and can depend on the primary
				// role, so it must be recomputed.
				this._cachedCellContentAlignmentResolved = null;

				if (null != this._owner)
				{
					if (value)
					{
						// Only a field that is in the owner's Fields collection can become
						// primary. Otherwise an ArgumentException is thrown, after the local flag
						// has already been set.
						if (this._owner.Fields.Contains(this) == false)
							throw new System.ArgumentException(DataPresenterBase.GetString("LE_ArgumentException_15"));

						this._owner.PrimaryField = this;
					}
					else
					{
						// Clearing the flag on a field that is not the current primary leaves the
						// owner's PrimaryField as it is.
						if (this._owner.PrimaryField == this)
							this._owner.PrimaryField = null;
					}
				}
			}
		}

		/// <summary>
		/// Determines if the property is set to a value other than the default.
		/// </summary>
		/// <remarks>
		/// <p class="body">ShouldSerialze is used by the property grid at design-time to determine when a property is no longer equal to its default value.
		/// Additionally, it is used by the XamlSerializer when generating design-time xaml to determine if a property should be emitted.</p>
		/// </remarks>
		/// <seealso cref="Field.IsPrimary"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeIsPrimary()
		{
			// Reflects the local flag, not the owner's PrimaryField.
			return this._isPrimary;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		/// <seealso cref="Field.IsPrimary"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetIsPrimaryField()
		{
			this.IsPrimary = false;
		}
		#endregion //IsPrimary

		#region IsReadOnly

		/// <summary>
		/// Identifies the <see cref="IsReadOnly"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool?), typeof(Field), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnIsReadOnlyChanged)));


		private static void OnIsReadOnlyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;

			Field.OnEditorPropChangedCallback(field, Field.EditorPropId.IsReadOnly, e.NewValue);
		}

		/// <summary>
		/// Returns or sets a value indicating if the editor is readonly.
		/// </summary>
		[TypeConverter(typeof(NullableBoolConverter))]
		public bool? IsReadOnly
		{
			get
			{
				return (bool?)(this.GetValue(Field.IsReadOnlyProperty));
			}
			set
			{
				this.SetValue(Field.IsReadOnlyProperty, value);
			}
		}

		#endregion // IsReadOnly

		#region IsScrollTipField

		private bool _isScrollTip;

		/// <summary>
		/// Returns or sets whether the field is used for scrolltips.
		/// </summary>
		/// <remarks>
		/// <para class="body">Attempting to set the IsScrollTipField property to false if it was true will reset <see cref="FieldLayout.ScrollTipField"/> to null.</para>
		/// </remarks>
		/// <seealso cref="ScrollTooltipBehavior"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldLayout.ScrollTipField"/>
		[Bindable(true)]
		public bool IsScrollTipField
		{
			get
			{
				if (null != this._owner)
					return this == this._owner.ScrollTipField;

				return this._isScrollTip;
			}
			// Mirrors IsPrimary: the local flag is stored, and the owner's ScrollTipField becomes
			// the source of truth once attached.
			set
			{
				this._isScrollTip = value;

				if (null != this._owner)
				{
					if (value)
					{
						// Only a member of the owner's Fields collection can be the scroll-tip
						// field.
						if (this._owner.Fields.Contains(this) == false)
							throw new System.ArgumentException(DataPresenterBase.GetString("LE_ArgumentException_16"));

						this._owner.ScrollTipField = this;
					}
					else
					{
						// Only clears the owner's ScrollTipField if it currently refers to this
						// field.
						if (this._owner.ScrollTipField == this)
							this._owner.ScrollTipField = null;
					}
				}
			}
		}
		/// <summary>
		/// Determines if the property is set to a value other than the default.
		/// </summary>
		/// <remarks>
		/// <p class="body">ShouldSerialze is used by the property grid at design-time to determine when a property is no longer equal to its default value.
		/// Additionally, it is used by the XamlSerializer when generating design-time xaml to determine if a property should be emitted.</p>
		/// </remarks>
		/// <seealso cref="Field.IsScrollTipField"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeIsScrollTipField()
		{
			return this._isScrollTip;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		/// <seealso cref="Field.IsScrollTipField"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetIsScrollTipFieldField()
		{
			this.IsScrollTipField = false;
		}
		#endregion //IsScrollTipField

		#region IsSelected

		private bool _selected;
		/// <summary>
		/// Routes a requested selection change through the data presenter's selection logic and
		/// returns the field's actual selection state, so the stored value can differ from what was
		/// requested. For example, a selection strategy may leave the field unselected.
		/// </summary>
		private static object OnCoerceIsSelected(DependencyObject target, object value)
		{
			Field field = target as Field;

			if (null != field && value is bool)
			{
				// An unchanged request returns early without calling into the data presenter.
				if (field._selected == (bool)value)
					return field._selected;

				// A field with no owner keeps the requested value as it is, because there is no
				// presenter to consult.
				if (null == field.Owner)
					return value;

				DataPresenterBase dp = field.Owner.DataPresenter;

				if (null != dp)
				{
					bool isSingleSelect = true;

					SelectionStrategyBase selectionStrategy = field.Owner.GetSelectionStrategyForItem(field);

					if (null != selectionStrategy)
						isSingleSelect = selectionStrategy.IsSingleSelect;

					// Single or multiple selection comes from the owner's strategy for this field.
					// Without a strategy, single selection is assumed.
					bool pivotItemSet = dp.InternalSelectItem(field, isSingleSelect, (bool)value);

					// The pivot is moved to this field only when the selection call reports a
					// pivot and this field is then the only selected field.
					if (pivotItemSet && dp.SelectedItems.Fields.Count == 1)
						((ISelectionHost)dp).SetPivotItem(field, false);

					// Returns _selected, which the selection call has updated, not the requested
					// value.
					return field._selected;
				}
			}

			// Reached when the target is not a Field, the value is not a bool, or the owner has no
			// data presenter. All of these coerce to false.
			return false;
		}

		/// <summary>
		/// Returns or sets whether the field is selected.
		/// </summary>
		/// <remarks>
		/// <p class="body">Depending on the <see cref="DataPresenterBase.SelectionType"/>, <see cref="DataPresenterBase.SelectionStrategyField"/> and 
		/// <see cref="FieldSettings.SelectionStrategy"/> this property may not remain true after it was set.</p>
		/// </remarks>
		/// <seealso cref="DataPresenterBase.SelectionType"/>
		/// <seealso cref="DataPresenterBase.SelectionTypeField"/>
		/// <seealso cref="ISelectableItem"/>
		/// <seealso cref="FieldSettings.SelectionStrategy"/>
		/// <seealso cref="DataPresenterBase.SelectionStrategyField"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		public bool IsSelected
		{
			get
			{
				return this._selected;
			}
			set
			{
				// The stored result comes from the selection coercion, so reading IsSelected right
				// after setting it can give the opposite value.
				this.SetValue(Field.IsSelectedProperty, KnownBoxes.FromValue(value));
			}
		}
		#endregion //IsSelected

		#region IsTabStop

		/// <summary>
		/// Identifies the <see cref="IsTabStop"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsTabStopProperty = DependencyProperty.Register("IsTabStop", typeof(bool), typeof(Field),
			new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

		/// <summary>
		/// Returns or sets whether the field is a tab stop (i.e. focus can be set to the cell for that field).
		/// </summary>
		/// <seealso cref="Field.IsEnabled"/>
		/// <seealso cref="IsEnabledInAddRecord"/>
		/// <seealso cref="IsTabStop"/>
		/// <seealso cref="IsTabStopInAddRecord"/>
		/// <seealso cref="IsReadOnly"/>
		[Bindable(true)]
		public bool IsTabStop
		{
			get
			{
				return (bool)this.GetValue(Field.IsTabStopProperty);
			}
			set
			{
				this.SetValue(Field.IsTabStopProperty, value);
			}
		}

		#endregion //IsTabStop

		#region IsTabStopInAddRecord

		/// <summary>
		/// Identifies the <see cref="IsTabStopInAddRecord"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsTabStopInAddRecordProperty = DependencyProperty.Register("IsTabStopInAddRecord", typeof(bool), typeof(Field),
			new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

		/// <summary>
		/// Returns or sets whether the field is a tab stop (i.e. focus can be set to the cell for that field) in the add record.
		/// </summary>
		/// <seealso cref="Field.IsEnabled"/>
		/// <seealso cref="IsEnabledInAddRecord"/>
		/// <seealso cref="IsTabStop"/>
		/// <seealso cref="IsTabStopInAddRecord"/>
		/// <seealso cref="IsReadOnly"/>
		[Bindable(true)]
		public bool IsTabStopInAddRecord
		{
			get
			{
				return (bool)this.GetValue(Field.IsTabStopInAddRecordProperty);
			}
			set
			{
				this.SetValue(Field.IsTabStopInAddRecordProperty, value);
			}
		}

		#endregion //IsTabStopInAddRecord

		#region IsTreeField

		private static readonly DependencyPropertyKey IsTreeFieldPropertyKey =
			DependencyProperty.RegisterReadOnly("IsTreeField", typeof(bool), typeof(Field),
			new FrameworkPropertyMetadata(KnownBoxes.FalseBox,
				new PropertyChangedCallback(OnIsTreeFieldChanged)));

		/// <summary>
		/// Identifies the <see cref="IsTreeField"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsTreeFieldProperty =
			IsTreeFieldPropertyKey.DependencyProperty;

		/// <summary>
		/// Keeps the getter's cache in step with the read-only property. _wasEverTreeField is only
		/// ever set here, never cleared, so it stays true after the field stops being a tree field.
		/// </summary>
		private static void OnIsTreeFieldChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;
			field._cachedIsTreeField = (bool)e.NewValue;

			if (field._cachedIsTreeField)
				field._wasEverTreeField = true;
		}

		/// <summary>
		/// Returns true if this field is a tree field. 
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This is a read-only property.</para>
		/// </remarks>
		public bool IsTreeField
		{
			get
			{
				return this._cachedIsTreeField;
			}

			// The property is registered read-only, so it can be set only through its key.
			internal set
			{
				this.SetValue(IsTreeFieldPropertyKey, KnownBoxes.FromValue(value));
			}
		}

		#endregion //IsTreeField

		#region IsUnbound

		/// <summary>
		/// Returns true if the <see cref="Field"/> has no binding source.
		/// </summary>
		/// <seealso cref="BindingType"/>
		[Bindable(true)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Obsolete("Use BindingType instead", false)] 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool IsUnbound
		{
			// This base field always reports bound. The property is virtual.
			get
			{
				return false;
			}
		}
		#endregion //IsUnbound

		#region Label

		/// <summary>
		/// Replaces the marker default value with the label supplied through
		/// InitializeDefaultLabel, or with null if none was supplied. Any other value passes
		/// through unchanged.
		/// </summary>
		private static object CoerceLabel(DependencyObject target, object value)
		{
			if (value == DefaultValueMarker.Instance)
			{
				Field field = target as Field;

				if (null != field)
				{
					if (field._defaultLabel != DefaultValueMarker.Instance)
						return field._defaultLabel;
				}

				return null;
			}

			return value;
		}

		/// <summary>
		/// Keeps _cachedLabel in step with the property and tells the owner only when something
		/// visible changed. The Label getter reads the cache, not the dependency property.
		/// </summary>
		private static void OnLabelChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			Field field = (Field)dependencyObject;

			object newLabel = e.NewValue;
			object oldValue = field._cachedLabel;

			// The marker means no explicit label, so the default label applies. If there is no
			// default label either, the marker left in _defaultLabel is replaced with null.
			if (newLabel == DefaultValueMarker.Instance)
			{
				if (field._defaultLabel == DefaultValueMarker.Instance)
					field._defaultLabel = null;
				else 
					field._cachedLabel = field._defaultLabel;

				// Re-coercing turns the marker into the default label, or into null, through
				// CoerceLabel.
				field.CoerceValue(Field.LabelProperty);
			}
			else
			{
				field._cachedLabel = newLabel;
			}

			// Derived placeholder fields return here, after caching the label but without any
			// notifications.
			if (field.IsPlaceholderForTreeView)
			{
				// NOTE: breaking out of the method is ok since the value is cached and used
				// wherever we'd use the LabelResolved and the below logic is to notify certain
				// features of potential changes.
				return;
			}

			int newCount = Utilities.GetLineCount(field._cachedLabel as string);

			// Nothing is reported when both the line count and the label value are unchanged.
			if (field._labelLineCount == newCount && object.Equals(oldValue, field._cachedLabel))
				return;

			if (null != field._owner)
			{
				field._owner.OnLabelChanged();

				// InternalVersion is bumped only when the number of label lines changes. A new
				// text with the same line count reaches the owner and auto-size notifications but
				// does not bump this version.
				if (newCount != field._labelLineCount)
					field._owner.InternalVersion++;

				field._owner.AutoSizeInfo.OnLabelChanged(field);
			}

			// Stored after the comparison above, so the next change is compared against this
			// label's line count.
			field._labelLineCount = newCount;

			field.BumpLayoutItemVersion();
		}

		/// <summary>
		/// Identifies the <see cref="Field.Label"/> dependency property.
		/// </summary>
		/// <seealso cref="Field.LabelProperty"/>
		/// <seealso cref="FieldSettings.Label"/>
		public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(object), typeof(Field),
			new FrameworkPropertyMetadata(DefaultValueMarker.Instance,
			new PropertyChangedCallback(OnLabelChanged), new CoerceValueCallback(CoerceLabel)));

		/// <summary>
		/// Returns or sets the text displayed for a column header, row selector or group-by row
		/// </summary>
		/// <remarks>
		/// <p class="body">If <see cref="ColumnChooserLabel"/> is null the text used for a column chooser item is the <see cref="Label"/>.
		/// Similarly, if a <see cref="Field"/> is not bound to the root level record presenter, but is bound to some nested level the <see cref="HeaderLabelAreaLabel"/>
		/// is used (if non null) and if it is null then the <see cref="Field.Label"/> is used. </p>
		/// </remarks>
		/// <seealso cref="Field.LabelProperty"/>
		/// <seealso cref="FieldSettings.Label"/>
		[Bindable(true)]
		public object Label
		{
			get
			{
				return this._cachedLabel;
			}
			set
			{
				this.SetValue(Field.LabelProperty, value);
			}
		}

		/// <summary>
		/// The default label only shows while no explicit label is set. Coercing again makes an
		/// already-applied marker pick up the new default at once.
		/// </summary>
		internal void InitializeDefaultLabel(object value)
		{
			this._defaultLabel = value;
			this.CoerceValue(LabelProperty);
		}

		/// <summary>
		/// Determines if the property is set to a value other than the default.
		/// </summary>
		/// <remarks>
		/// <p class="body">ShouldSerialze is used by the property grid at design-time to determine when a property is no longer equal to its default value.
		/// Additionally, it is used by the XamlSerializer when generating design-time xaml to determine if a property should be emitted.</p>
		/// </remarks>
		/// <seealso cref="Label"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeLabel()
		{
			// Local is the highest BaseValueSource, so only a label set directly on the field is
			// serialized. A default label or a style-supplied label is not.
			BaseValueSource source = DependencyPropertyHelper.GetValueSource(this, Field.LabelProperty).BaseValueSource;

			return source >= BaseValueSource.Local;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		/// <seealso cref="Label"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetLabel()
		{
			this.ClearValue(Field.LabelProperty);
		}

		#endregion //Label

		#region LabelClickActionResolved

		/// <summary>
		/// Returns the resolved label click action for the field.
		/// If a null or <see cref="LabelClickAction.Default"/> LabelClickAction is specified at any of 
		/// the <see cref="DataPresenterBase"/>, <see cref="FieldLayout"/>, <see cref="FieldSettings"/>
		/// or <see cref="DataPresenterField"/> objects then that action is returned, otherwise if the field
		/// value can be converted to an IComparable value or provided a non-null <see cref="Settings.SortComparer"/>
		/// the <see cref="LabelClickAction.SortByMultipleFields"/> is returned.
		/// </summary>
		/// <seealso cref="LabelClickAction"/>
		/// <seealso cref="DataPresenterBase.LabelClickAction"/>
		/// <seealso cref="FieldLayout.LabelClickAction"/>
		/// <seealso cref="FieldSettings.LabelClickAction"/>
		/// <seealso cref="Settings.LabelClickAction"/>
		/// <seealso cref="DataPresenterBase.ItemLabelClick"/>
		/// <seealso cref="ItemLabelClickEventArgs"/>
		[Browsable(false)]
		[Bindable(true)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LabelClickAction LabelClickActionResolved
		{
			// Resolution order: the field's own settings first, then the owner's default for this
			// field. If the action is still Default, a data type that is not IComparable gives
			// Nothing, unless the field's settings supply a SortComparer. Any other Default
			// becomes SortByMultipleFields.
			get
			{
				LabelClickAction action = LabelClickAction.Default;

				if (null != this._settings)
					action = this._settings.LabelClickAction;

				if (LabelClickAction.Default == action && null != this._owner)
					action = this._owner.GetDefaultLabelClickAction(this);

				if (LabelClickAction.Default == action)
				{
					// True when there are no field settings or they have no SortComparer. Only
					// then does the data type's comparability decide.
					if (null != this._settings == false || null == this._settings.SortComparer)
					{
						// Type.IsAssignableFrom returns false for a null type, so an unset cached
						// data type also resolves to Nothing here.
						if (!typeof(IComparable).IsAssignableFrom(this._cachedDataTypeUnderlying))
							action = LabelClickAction.Nothing;
					}
				}

				if (LabelClickAction.Default == action)
					action = LabelClickAction.SortByMultipleFields;

				// This is checked after all defaulting, so an explicit SortByMultipleFields from
				// settings is also turned off under the collection-view sort mode, except for
				// name-bound fields.
				if (LabelClickAction.SortByMultipleFields == action)
				{
					BindingType bindingType = _cachedBindingType;

					// Prevent the sorting when the UseCollectionView sort mode is being used since sorting is not
					// done by DP in such a scenario.
					//
					if (BindingType.UseNameBinding != bindingType && null != _owner &&
						SortEvaluationMode.UseCollectionView == _owner.SortEvaluationModeResolvedDefault)
					{
						action = LabelClickAction.Nothing;
					}
				}

				return action;
			}
		}
		#endregion //LabelClickActionResolved

		#region LabelHeightResolved

		/// <summary>
		/// Gets the resolved height for the <see cref="Field.Label"/> within the <see cref="FieldLabelPresenter"/>.
		/// </summary>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Field.HeightResolved"/>
	 	/// <seealso cref="Infragistics.Windows.DataPresenter.Field.Height"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Field.LabelMaxHeightResolved"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldSettings.LabelHeight"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldLayoutSettings.LabelHeight"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.DataPresenterBase.FieldSettings"/>
		[Browsable(false)]
		[Bindable(true)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double LabelHeightResolved
		{
			// With an owner, the height comes from the laid-out template item, clamped to the
			// resolved max. For example, a template height of 40 and a max height of 25 give 25,
			// while the default infinite max leaves 40. Without an owner, it falls back to the
			// settings-based value.
			get
			{
				if (null != this._owner)
				{
					// The line heights may not be sized to the content anchored, but the
					// label height may be due to a MaxHeight so account for that when getting the height.
					//
					Size templateSize = VirtualizingDataRecordCellPanel.GetTemplateItemSize(this, true);
					double maxHeight = this.LabelMaxHeightResolved;

					if (!double.IsNaN(maxHeight) && templateSize.Height > maxHeight)
						templateSize.Height = maxHeight;

					return templateSize.Height;
				}

				return this.LabelHeightResolvedInternal;
			}
		}

	    /// <summary>
	    /// Returns NaN whenever the label should be sized by layout: no settings-based height, a
	    /// row span over 1, or a record sized to content in a vertical layout. Otherwise an
	    /// explicit cell height or the default label height is used.
	    /// </summary>
	    internal double LabelHeightResolvedInternal
	    {
	        get
	        {
	            double value = this.GetLabelHeightResolvedHelper(false, false);

	            if (!double.IsNaN(value))
	                return value;

	            // A label spanning several rows gets no fixed height of its own.
	            if (_cellPosition.RowSpan > 1)
	                return double.NaN;

	            FieldLayout layout = this.Owner;

	            bool isFieldSizedToContent = true;

	            // A horizontal layout never counts as sized to content here, so it goes on to the
	            // cell height or the default height.
	            if (null != layout)
	            {
	                // if the record isn't even in Y, then don't go checking other stuff
	                if (layout.IsHorizontal)
	                    isFieldSizedToContent = false;
	                else
	                    isFieldSizedToContent = layout.IsDataRecordSizedToContent;
	            }

	            // only if the field labels were sized to content
	            if (isFieldSizedToContent)
	                return double.NaN;

	            // The false argument asks for an explicit height only. NaN means none was set, so
	            // the default height is used.
	            value = this.GetCellHeightResolvedHelper(false);

	            // if we found an explicit height for this field in the cellheight then use it
	            if (!double.IsNaN(value))
	                return value;

	            return this.GetDefaultHeight(true);
	        }
	    }

		/// <summary>
		/// Label height priority: an explicit user resize (only in a horizontal logical
		/// orientation), then an absolute field length when cell and label heights are synced, then
		/// an auto-mode resize size, then LabelHeight from the field's settings, then the layout's
		/// settings, then the grid's settings. NaN means unresolved at each step.
		/// </summary>
		internal double GetLabelHeightResolvedHelper(bool provideDefault, bool forceDefault)
		{
			FieldSize resizeSize = this.GetResizeSize(true, false);

			if (resizeSize.HasExplicitSize)
			{
				ViewBase view = GridUtilities.GetView(this);
				// Without a view, the orientation is treated as vertical, so an explicit resize
				// size is ignored.
				Orientation orientation = view == null ? Orientation.Vertical : view.LogicalOrientation;

				if (Orientation.Horizontal == orientation) // line labels in cardview can't be sized
					return resizeSize.Value;
			}

			// The false argument selects the dimension that is compared against label height here.
			// An absolute value wins only when SyncCellLabelHeight is on.
			FieldLength width = this.GetWidthOrHeight(false);

			if (width.IsAbsolute && this.SyncCellLabelHeight)
				return width.Value;

			if (width.IsAnyAuto && resizeSize.HasAutoModeSize)
				return resizeSize.Value;

			// check the settings off the field
			double height = double.NaN;

			if (null != this._settings)
			{
				height = this._settings.LabelHeight;

				if (!double.IsNaN(height))
					return height;
			}

			FieldLayout layout = this._owner;

			if (null != layout)
			{
				if (layout.HasFieldSettings)
				{
					height = layout.FieldSettings.LabelHeight;

					if (!double.IsNaN(height))
						return height;
				}

				DataPresenterBase dp = layout.DataPresenter;

				if (null != dp && dp.HasFieldSettings)
				{
					height = dp.FieldSettings.LabelHeight;

					if (!double.IsNaN(height))
						return height;
				}
			}

			// With provideDefault false, the caller gets NaN and must handle it. With forceDefault
			// also set, a NaN default becomes FallbackDefaultHeight, so the result is never NaN.
			if (provideDefault)
			{
				// Should always return our default height if that's the requested default.
				height = GetDefaultHeight(true);

				if (forceDefault && double.IsNaN(height))
					return FallbackDefaultHeight;

				return height;
			}

			return double.NaN;
		}
		#endregion //LabelHeightResolved

		#region LabelMaxHeightResolved

		/// <summary>
		/// Returns the resolved max height for the <see cref="Field.Label"/> within a <see cref="FieldLabelPresenter"/>.
		/// </summary>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Field.LabelHeightResolved"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldSettings.LabelHeight"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldLayoutSettings.LabelHeight"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.DataPresenterBase.FieldSettings"/>
		[Browsable(false)]
		[Bindable(true)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double LabelMaxHeightResolved
		{
			// Settings chain for the label's max height. It returns PositiveInfinity when no level
			// sets a value, so callers can compare against it without a NaN check.
			get
			{
				double value = Double.NaN;

				if (null != this._settings)
				{
					value = this._settings.LabelMaxHeight;

					if (!double.IsNaN(value))
						return value;
				}

				FieldLayout layout = this._owner;

				if (null != layout)
				{
					if (layout.HasFieldSettings)
					{
						value = layout.FieldSettings.LabelMaxHeight;

						if (!double.IsNaN(value))
							return value;
					}

					DataPresenterBase dp = layout.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
					{
						value = dp.FieldSettings.LabelMaxHeight;

						if (!double.IsNaN(value))
							return value;
					}
				}

				return double.PositiveInfinity;
			}
		}
		#endregion //LabelMaxHeightResolved

		#region LabelMaxWidthResolved

		/// <summary>
		/// Returns the resolved max width for the <see cref="Field.Label"/> within a <see cref="FieldLabelPresenter"/>.
		/// </summary>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Field.LabelMaxHeightResolved"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldSettings.LabelMaxWidth"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldLayoutSettings.LabelMaxWidth"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.DataPresenterBase.FieldSettings"/>
		[Browsable(false)]
		[Bindable(true)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double LabelMaxWidthResolved
		{
			// Same chain as the max height. PositiveInfinity means the width is unbounded.
			get
			{
				double value = Double.NaN;

				if (null != this._settings)
				{
					value = this._settings.LabelMaxWidth;

					if (!double.IsNaN(value))
						return value;
				}

				FieldLayout layout = this._owner;

				if (null != layout)
				{
					if (layout.HasFieldSettings)
					{
						value = layout.FieldSettings.LabelMaxWidth;

						if (!double.IsNaN(value))
							return value;
					}

					DataPresenterBase dp = layout.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
					{
						value = dp.FieldSettings.LabelMaxWidth;

						if (!double.IsNaN(value))
							return value;
					}
				}

				return double.PositiveInfinity;
			}
		}
		#endregion //LabelMaxWidthResolved

		#region LabelMinHeightResolved

		/// <summary>
		/// Returns the resolved min height for the <see cref="Field.Label"/> within a <see cref="FieldLabelPresenter"/>.
		/// </summary>
		/// <seealso cref="Infragistics.Windows.DataPresenter.Field.LabelMaxHeightResolved"/>
		/// <seealso cref="LabelMinWidthResolved"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldSettings.LabelMinHeight"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.FieldLayoutSettings.LabelMinHeight"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.DataPresenterBase.FieldSettings"/>
		[Browsable(false)]
		[Bindable(true)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double LabelMinHeightResolved
		{
			// Same chain. It falls back to 0 rather than NaN, so the unset minimum never exceeds
			// the unset maximum.
			get
			{
				double value = Double.NaN;

				if (null != this._settings)
				{
					value = this._settings.LabelMinHeight;

					if (!double.IsNaN(value))
						return value;
				}

				FieldLayout layout = this._owner;

				if (null != layout)
				{
					if (layout.HasFieldSettings)
					{
						value = layout.FieldSettings.LabelMinHeight;

						if (!double.IsNaN(value))
							return value;
					}

					DataPresenterBase dp = layout.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
					{
						value = dp.FieldSettings.LabelMinHeight;

						if (!double.IsNaN(value))
							return value;
					}
				}

				return 0;
			}
		}
		#endregion //LabelMinHeightResolved
	}
}
