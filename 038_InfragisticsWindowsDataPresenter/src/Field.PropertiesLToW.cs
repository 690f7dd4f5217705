using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using System.Windows.Controls;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Windows.Selection;
using System.ComponentModel;
using Infragistics.Windows.Internal;
using System.Windows.Automation.Peers;
using Infragistics.Controls.Layouts;
using Infragistics.Collections;
using Infragistics.Collections.Calculations;
using Infragistics.Windows.Themes;
using i=Infragistics;

namespace Infragistics.Windows.DataPresenter
{
	public partial class Field : DependencyObjectNotifier, ISelectableItem
	{
		#region Properties

		#region Public

		#region LabelMinWidthResolved

		/// <summary>
		/// Returns the resolved minimum width of the <see cref="Field"/>'s label taking into account any settings
		/// on its <see cref="FieldLayout"/> or associated <see cref="DataPresenterBase"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The field's own <see cref="FieldSettings.LabelMinWidth"/> is used if it is not Double.NaN. Otherwise the 
		/// FieldSettings of the owning <see cref="FieldLayout"/> and then those of the <see cref="DataPresenterBase"/> are tested. If 
		/// none of them provides a value then zero is returned.
		/// </para>
		/// </remarks>
		/// <seealso cref="FieldSettings.LabelMinWidth"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public double LabelMinWidthResolved
		{
			get
			{
				double value = Double.NaN;
				// Resolution order is field settings, then layout settings, then control settings;
				// NaN means "not set" at each level, so an explicit 0 stops the search.
				if ( null != this._settings )
				{
					value = this._settings.LabelMinWidth;
					if ( false == Double.IsNaN( value ) )
						return value;
				}

				FieldLayout fields = this.Owner;

				if ( null != fields )
				{
					if (fields.HasFieldSettings)
					{
						value = fields.FieldSettings.LabelMinWidth;
						if (false == Double.IsNaN(value))
							return value;
					}

					DataPresenterBase dp = fields.DataPresenter;
					if ( null != dp && dp.HasFieldSettings)
					{
						value = dp.FieldSettings.LabelMinWidth;
						if (false == Double.IsNaN(value))
							return value;
					}
				}

				// No level set a value, so there is no minimum.
				return 0;
			}
		}
		#endregion //LabelMinWidthResolved

		#region LabelTextAlignmentResolved

		/// <summary>
		/// Returns the resolved value for the <see cref="FieldSettings.LabelTextAlignment"/> of a <see cref="Field"/> label taking into acccount any settings
		/// on the <see cref="FieldLayout"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.LabelTextAlignment"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public TextAlignment LabelTextAlignmentResolved
		{
			get
			{
				if ( null != this._settings )
				{
					TextAlignment? value = this._settings.LabelTextAlignment;
					if ( value.HasValue )
						return value.Value;
				}

				// The layout decides the default here, so a field without a layout falls back to
				// Left.
				if ( null != this._owner )
					return this._owner.GetDefaultLabelTextAlignment( this );

				return TextAlignment.Left;
			}
		}
		#endregion //LabelTextAlignmentResolved

		#region LabelTextTrimmingResolved

		/// <summary>
		/// Returns the resolved value for the <see cref="FieldSettings.LabelTextTrimming"/> of a <see cref="Field"/> label taking into acccount any settings
		/// on the <see cref="FieldLayout"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.LabelTextTrimming"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public TextTrimming LabelTextTrimmingResolved
		{
			get
			{
				if ( null != this._settings )
				{
					TextTrimming? value = this._settings.LabelTextTrimming;
					if ( value.HasValue )
						return value.Value;
				}

				// The layout supplies the default; without a layout the label is not trimmed.
				if ( null != this._owner )
					return this._owner.GetDefaultLabelTextTrimming( this );

				return TextTrimming.None;
			}
		}
		#endregion //LabelTextTrimmingResolved

		#region LabelTextWrappingResolved

		/// <summary>
		/// Returns the resolved value for the <see cref="FieldSettings.LabelTextWrapping"/> of a <see cref="Field"/> label taking into acccount any settings
		/// on the <see cref="FieldLayout"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.LabelTextWrapping"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public TextWrapping LabelTextWrappingResolved
		{
			get
			{
				if ( null != this._settings )
				{
					TextWrapping? value = this._settings.LabelTextWrapping;
					if ( value.HasValue )
						return value.Value;
				}

				// The layout supplies the default; without a layout the label does not wrap.
				if ( null != this._owner )
					return this._owner.GetDefaultLabelTextWrapping( this );

				return TextWrapping.NoWrap;
			}
		}
		#endregion //LabelTextWrappingResolved

		#region LabelWidthResolved

		/// <summary>
		/// Gets the label width that should be used to display the specified field. Returns <see cref="Double.NaN"/> if there is no resolved label width.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public double LabelWidthResolved
		{
			get
			{
				if (null != _owner)
				{
					// When owned, the label width follows the measured template item size, capped
					// by the resolved label max width when that is a number.
					Size templateItemSize = VirtualizingDataRecordCellPanel.GetTemplateItemSize(this, true);

					double max = this.LabelMaxWidthResolved;
					if (!double.IsNaN(max) && templateItemSize.Width > max)
						templateItemSize.Width = max;

					return templateItemSize.Width;
				}
				else
				{
					// Without an owner there is no template to measure, so the width is resolved
					// from settings alone.
					return this.LabelWidthResolvedInternal;
				}
			}
		}

		internal double LabelWidthResolvedInternal
		{
			get
			{
				// An explicit resize, synced absolute width or label width setting wins over any
				// cell-based width.
				double cellWidth = this.GetLabelWidthResolvedHelper(false, false);

				if (!double.IsNaN(cellWidth))
					return cellWidth;

				if (this._cellPosition.ColumnSpan > 1)
					// DefaultCellWidth calculations don't support spanning more than one column.
					return Double.NaN;

				FieldLayout fl = this.Owner;

				// Treated as sized to content when there is no layout, so an unowned field gets
				// NaN unless an explicit label width was found.
				bool isDataRecordSized = true;
				if ( fl != null )
				{
                    // In a vertical layout the label width falls back to the cell width; in a
                    // horizontal one it does so only when records are not sized to content.
                    if (!fl.IsHorizontal)
						isDataRecordSized = false;
                    else
					isDataRecordSized = fl.IsDataRecordSizedToContent;
				}

				if ( isDataRecordSized )
					return Double.NaN;

				// use the field's own resolved cell width if it has one
				cellWidth = this.GetCellWidthResolvedHelper(false);

				if (!double.IsNaN(cellWidth))
					return cellWidth;

				return this.DefaultCellWidth;
			}
		}

		internal double GetLabelWidthResolvedHelper(bool provideDefault, bool forceDefault)
		{
			// The resize size belongs to the cell, so it stands for the label only when labels sit
			// beside cells (vertical logical orientation, also assumed when there is no view).
			FieldSize resizeSize = this.GetResizeSize(true, true);
			if (resizeSize.HasExplicitSize)
			{
				ViewBase view = GridUtilities.GetView(this);
				Orientation labelLocation = view != null ? view.LogicalOrientation : Orientation.Vertical;

				// The resizeSize represents the resize size/mode of the cell.  
				// So if the label is vertical i.e. on the side then return the 
				// resize size.  Otherwise we need to see what the current label
				// size is for the label since the resize size shouldn't apply
				if (Orientation.Vertical == labelLocation)
					return resizeSize.Value;
			}

			FieldLength width = GetWidthOrHeight(true);

			// An absolute width counts for the label only when cell and label widths are kept in
			// sync.
			if ( width.IsAbsolute && this.SyncCellLabelWidth)
				return width.Value;

			// An auto width that the user has auto-sized keeps the auto-sized value.
			if ( width.IsAnyAuto && resizeSize.HasAutoModeSize )
			{
				return resizeSize.Value;
			}

			// then check the field settings
			double value = Double.NaN;
			if ( null != _settings )
			{
				value = _settings.LabelWidth;

				if ( false == double.IsNaN( value ) )
					return value;
			}

			// then check the fieldlayout
			FieldLayout fl = this.Owner;
			if ( null != fl )
			{
				if (fl.HasFieldSettings)
				{
					value = fl.FieldSettings.LabelWidth;
					if (false == Double.IsNaN(value))
						return value;
				}

				DataPresenterBase dp = fl.DataPresenter;
				if ( null != dp && dp.HasFieldSettings)
				{
					value = dp.FieldSettings.LabelWidth;
					if (false == Double.IsNaN(value))
						return value;
				}
			}

			// With provideDefault false the caller gets NaN, so it can tell "no setting" from a
			// computed default.
			if (provideDefault)
			{
				value = this.GetDefaultWidth(true);

				// forceDefault guarantees a number: a NaN default becomes FallbackDefaultWidth.
				if (forceDefault && double.IsNaN(value))
					return FallbackDefaultWidth;

				return value;
			}

			return Double.NaN;
		}

		#endregion //LabelWidthResolved

		#region Name

		private static void OnNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;
			// Don't know how it could be null but doing this to remove some FxCop warnings about cast before null check.
			if (field != null)
			{
				// Any change, including clearing, counts as explicit; ShouldSerializeName also
				// needs a non-empty name.
				field._nameExplicitySet = true;

				// A tree view placeholder is not registered in the layout's field collection, so
				// the name only drives its label.
				if (field.IsPlaceholderForTreeView)
				{
					field._cachedName = e.NewValue as string;
					field._defaultLabel = e.NewValue as string;
					((DependencyObject)field).CoerceValue(LabelProperty);

					return;
				}

				FieldLayout fieldLayout = field._owner;
				if (fieldLayout != null)
				{
					// The field collection is told before _cachedName changes, with both old and
					// new names passed in.
					fieldLayout.Fields.OnFieldNameChanged(field, e.NewValue as string, e.OldValue as string);
				}

				field._cachedName = (string)field.GetValue(NameProperty);

				// The label follows the name only while it was never set (marker) or still equals
				// the old name; a label the user changed is left alone.
				if (field._defaultLabel == (object)Field.DefaultValueMarker.Instance ||
					field._defaultLabel is string && String.Compare((string)e.OldValue, (string)field._defaultLabel) == 0)
				{
					field._defaultLabel = field._cachedName;
					((DependencyObject)field).CoerceValue(LabelProperty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the name of the field as it must apper in the item(s) bound to the <see cref="DataPresenterBase"/> derived 
		/// control
		/// </summary>
		/// <seealso cref="Label"/>
		/// <seealso cref="LabelProperty"/>
		public string Name
		{
			get
			{
				return this._cachedName;
			}
			set
			{
				SetValue(NameProperty, value);
			}
		}
		/// <summary>
		/// Returns true if the <see cref="Name"/> property was explicitly set.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeName()
		{
			return this._nameExplicitySet && null != this._cachedName && this._cachedName.Length > 0;
		}

		/// <summary>
		/// Resets the <see cref="Name"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetName()
		{
			if (this.ShouldSerializeName())
				this.ClearValue(NameProperty);
		}
		#endregion //Name

		#region NonSpecificNotificationBehaviorResolved

		/// <summary>
		/// Returns the resolved value of the <see cref="FieldSettings.NonSpecificNotificationBehavior"/> setting for this field.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The field's own settings are checked first, then the FieldSettings of the owning <see cref="FieldLayout"/> and then those of the 
		/// <see cref="DataPresenterBase"/>. If none of them provides a value other than <b>Default</b> then <b>RefreshValue</b> is returned. 
		/// The resolved value is cached.
		/// </para>
		/// </remarks>
		/// <seealso cref="FieldSettings.NonSpecificNotificationBehavior"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ReadOnly( true )]
		public NonSpecificNotificationBehavior NonSpecificNotificationBehaviorResolved
		{
			get
			{
				// Default doubles as "not computed yet"; the resolver never returns Default, so
				// the value is resolved once and then kept.
				if (this._cachedNonSpecificNotificationBehavior == NonSpecificNotificationBehavior.Default)
				{
					this._cachedNonSpecificNotificationBehavior = this.GetNonSpecificNotificationBehaviorResolvedInternal();
				}

				return this._cachedNonSpecificNotificationBehavior;
			}
		}

		private NonSpecificNotificationBehavior GetNonSpecificNotificationBehaviorResolvedInternal()
		{
			// Each level overrides only while the value is still Default.
			NonSpecificNotificationBehavior value = NonSpecificNotificationBehavior.Default;

			if (null != this._settings)
				value = this._settings.NonSpecificNotificationBehavior;

			if (value == NonSpecificNotificationBehavior.Default )
			{
				FieldLayout fl = this._owner;

				if (null != fl)
				{
					if (fl.HasFieldSettings)
					{
						value = fl.FieldSettings.NonSpecificNotificationBehavior;
					}

					if (value == NonSpecificNotificationBehavior.Default)
					{
						DataPresenterBase dp = fl.DataPresenter;

						if (null != dp && dp.HasFieldSettings)
						{
							value = dp.FieldSettings.NonSpecificNotificationBehavior;
						}
					}
				}
			}

			// No level chose a behavior, so RefreshValue is used.
			if (value == NonSpecificNotificationBehavior.Default)
				value = NonSpecificNotificationBehavior.RefreshValue;

			return value;
		}
		#endregion //NonSpecificNotificationBehaviorResolved

		#region Owner

		/// <summary>
		/// The FieldLayout this Field is a member of
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public FieldLayout Owner
		{
			get
			{
				return this._owner;
			}
		}
		#endregion //Owner

		#region Row

		/// <summary>
		/// Gets or sets the row in a layout-based UI in which this field is located [see CardView]. 
		/// </summary>
		[Bindable( true )]
		public int Row
		{
			get
			{
				return (int)this.GetValue( RowProperty );
			}
			set
			{
				this.SetValue( RowProperty, value );
			}
		}
		/// <summary>
		/// Returns true if the <see cref="Row"/> property was explicitly set.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeRow()
		{
			// Only a row above 0 is written out.
			return this.Row > 0;
		}
		/// <summary>
		/// Resets the <see cref="Row"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetRow()
		{
			this.ClearValue( RowProperty );
		}
		#endregion //Row

		#region RowSpan

		/// <summary>
		/// Gets or sets the number of rows over which this field spans in a
		/// layout-based UI [see CardView]
		/// </summary>
		[Bindable( true )]
		public int RowSpan
		{
			get
			{
				return (int)this.GetValue( RowSpanProperty );
			}
			set
			{
				this.SetValue( RowSpanProperty, value );
			}
		}
		/// <summary>
		/// Returns true if the <see cref="RowSpan"/> property was explicitly set.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeRowSpan()
		{
			// Written out for any non-negative span.
			return this.RowSpan >= 0;
		}
		/// <summary>
		/// Resets the <see cref="RowSpan"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetRowSpan()
		{
			this.ClearValue( RowSpanProperty );
		}
		#endregion //RowSpan

		#region Settings

		/// <summary>
		/// Gets or sets the <see cref="FieldSettings"/> applied directly to the field. NOTE: When no instance has been assigned, this property 
		/// creates one on first access unless the owning <see cref="DataPresenterBase"/> is in design mode.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public FieldSettings Settings
		{
			get
			{
				// We should not automatically lazy instantiate the FieldSettings in design mode. This
				// was causing serialization issues because upon deserialization, the defaults from the
				// grid are applied to this field which was the wrong behavior.
				//
				if (null == this._settings)
				{
					// Lazy creation is skipped only when the owning control is known to be in
					// design mode; an unowned field always gets settings.
					if (this._owner == null || null == this._owner.DataPresenter ||
						!DesignerProperties.GetIsInDesignMode(this._owner.DataPresenter))
					{
						this._settings = new FieldSettings();
						this.OnNewSettings();
					}
				}

				return _settings;
			}
			set
			{
				if (value != this._settings)
				{
					// detach the listener from the old settings so it doesn't keep this field alive
					if (null != this._settings)
						this._settings.PropertyChanged -= new PropertyChangedEventHandler(OnSettingsPropertyChanged);

					this._settings = value;

					if (null != this._settings )
						this.OnNewSettings();

					// invalidate the cached edit as type
					this._cachedEditAsTypeResolved = null;
					// Also do the underlying
					this._cachedEditAsTypeResolvedUnderlying = null;

					// Filter-related caches depend on these settings too.
					this.DirtyRecordFilterRelatedCache(true);
				}
			}
		}

		/// <summary>
		/// Reads the field without the getter's lazy creation, so checking settings never allocates
		/// them.
		/// </summary>
		internal FieldSettings SettingsIfAllocated
		{
			get
			{
				return this._settings;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Settings"/> property was explicitly set.
		/// </summary>
		public bool ShouldSerializeSettings()
		{
			return null != this._settings && this._settings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="Settings"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetSettings()
		{
			// Assigning null runs the setter, which unhooks the old settings and clears the
			// caches.
			this.Settings = null;
		}
		#endregion //Settings	
    
		#region SortComparerResolved

		/// <summary>
		/// Returns the resolved value for the <see cref="FieldSettings.SortComparer"/> of the <see cref="Field"/> taking into account any settings
		/// on its <see cref="FieldLayout"/> or associated <see cref="DataPresenterBase"/>.
		/// </summary>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// <seealso cref="FieldSettings.SortComparer"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ReadOnly( true )]
		public IComparer SortComparerResolved
		{
			get
			{
				IComparer value = null;
				// A null comparer at a level means "not set", so the next level is tried.
				if (null != this._settings)
					value = this._settings.SortComparer;

				if (null != value)
					return value;

				FieldLayout fl = this.Owner;

				if (null != fl)
				{
					if (fl.HasFieldSettings)
					{
						value = fl.FieldSettings.SortComparer;
						if (null != value)
							return value;
					}

					DataPresenterBase dp = fl.DataPresenter;
					if (null != dp && dp.HasFieldSettings)
					{
						value = dp.FieldSettings.SortComparer;
						if (null != value)
							return value;
					}
				}

				// No comparer was set at any level.
				return null;
			}
		}
		#endregion //SortComparerResolved

		#region SortComparisonTypeResolved

		/// <summary>
		/// Returns the resolved value for the <see cref="FieldSettings.SortComparisonType"/> of the <see cref="Field"/> taking into account any settings
		/// on its <see cref="FieldLayout"/> or associated <see cref="DataPresenterBase"/>.
		/// </summary>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// <seealso cref="FieldSettings.SortComparisonType"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public FieldSortComparisonType SortComparisonTypeResolved
		{
			get
			{
				FieldSortComparisonType value = FieldSortComparisonType.Default;
				if (null != this._settings)
					value = this._settings.SortComparisonType;

				if (FieldSortComparisonType.Default != value)
					return value;

				FieldLayout fl = this.Owner;

				if (null != fl)
				{
					if (fl.HasFieldSettings)
					{
						value = fl.FieldSettings.SortComparisonType;

						if (FieldSortComparisonType.Default != value)
							return value;
					}

					DataPresenterBase dp = fl.DataPresenter;
					if (null != dp && dp.HasFieldSettings)
					{
						value = dp.FieldSettings.SortComparisonType;

						if (FieldSortComparisonType.Default != value)
							return value;
					}
				}

				// With no level choosing a comparison type, sorting is case-sensitive.
				return FieldSortComparisonType.CaseSensitive;
			}
		}
		#endregion //SortComparisonTypeResolved

		#region SortStatus
		private static void OnSortStatusChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
		{
			Field f = target as Field;

			// The value is cached so the getter avoids a dependency property lookup.
			f._cachedSortStatus = (SortStatus)e.NewValue;
		}

		/// <summary>
		/// Indicates that a field has been sorted. This is a read-only value.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public SortStatus SortStatus
		{
			internal set
			{
				this.SetValue( SortStatusPropertyKey, value );
			}
			get
			{
				return this._cachedSortStatus;
			}
		}
		#endregion //SortStatus

		#region SortStatusGroupBy
		private static void OnSortStatusGroupByChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
		{
			Field f = target as Field;

			f._cachedSortStatusGroupBy = (SortStatus)e.NewValue;
		}

		/// <summary>
		/// Indicates that a field has been sorted for a grouped field. This is a read-only value.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public SortStatus SortStatusGroupBy
		{
			internal set
			{
				this.SetValue( SortStatusGroupByPropertyKey, value );
			}
			get
			{
				return this._cachedSortStatusGroupBy;
			}
		}
		#endregion //SortStatusGroupBy
    
		#region SummaryStringFormats

		/// <summary>
		/// Called when the value of the <see cref="SummaryStringFormats"/> has changed.
		/// </summary>
		/// <param name="target">The <see cref="Field"/> for which the <see cref="SummaryStringFormats"/> has changed.</param>
		/// <param name="e">Arguments containing the old and new value.</param>
		private static void OnSummaryStringFormatsChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;

			// Dropping the parsed dictionary makes GetSummaryStringFormat parse the new string on
			// next use.
			field._cachedSummaryStringFormats = null;
		}

		/// <summary>
		/// Gets or sets a string that allows simple per calculator string formatting of the summary results for the <see cref="Field"/>. [Read/Write]
		/// </summary>
		/// <value>
		/// <para class="body">
		/// A string in the form of <b>Calculator1:formatstring;Calculator2:formatstring;Calculator3:formatstring...</b> which will allow the display of the summary result for the 
		/// <see cref="Field"/> to be formatted per calculator.
		/// </para>
		/// </value>
		[Bindable(true)]
		public string SummaryStringFormats
		{
			get
			{
				return (string)this.GetValue(Field.SummaryStringFormatsProperty);
			}
			set
			{
				this.SetValue(Field.SummaryStringFormatsProperty, value);
			}
		}

		private static bool ValidateSummaryStringFormats(object objVal)
		{
			string value = (string)objVal;

			// Null, empty or whitespace strings are always accepted.
			if (!string.IsNullOrWhiteSpace(value))
			{
				string errorMessage;

				if (!SummaryStringFormatsParser.IsValid(value, out errorMessage))
				{
					// A parser error message becomes an ArgumentException; without a message the
					// value is rejected by returning false.
					if (!string.IsNullOrEmpty(errorMessage))
						throw new ArgumentException(errorMessage);

					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets the format string associated with the summary for the specified calculator.
		/// </summary>
		/// <param name="calculatorName">The name of the calculator.</param>
		/// <returns>Returns a string containing the format string for the calculator or null if no format was specified.</returns>
		internal string GetSummaryStringFormat(string calculatorName)
		{
			// Parsed lazily once per string value; an empty string leaves the cache null, so it is
			// checked again on each call.
			if (this._cachedSummaryStringFormats == null)
			{
				string stringFormats = this.SummaryStringFormats;

				if (!string.IsNullOrEmpty(stringFormats))
				{
					string error;
					this._cachedSummaryStringFormats = SummaryStringFormatsParser.Parse(stringFormats, out error);
				}
			}

			string format;
			// A calculator absent from the string has no format, and null is returned.
			if (this._cachedSummaryStringFormats != null && this._cachedSummaryStringFormats.TryGetValue(calculatorName, out format))
				return format;

			return null;
		}

		/// <summary>
		/// Returns true if a value has been 
		/// explicitly set for <see cref="SummaryStringFormats"/> property. 
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeSummaryStringFormats()
		{
			return Utilities.ShouldSerialize(Field.SummaryStringFormatsProperty, this);
		}

		/// <summary>
		/// Resets the <see cref="SummaryStringFormats"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSummaryStringFormats()
		{
			this.ClearValue(Field.SummaryStringFormatsProperty);
		}

		#endregion //SummaryStringFormats

		#region SummaryUITypeResolved

		/// <summary>
		/// Returns the resolved value for the <see cref="FieldSettings.SummaryUIType"/> of a <see cref="Field"/> taking into acccount any settings
		/// on the <see cref="FieldLayout"/>.
		/// </summary>
		/// <seealso cref="FieldSettings.SummaryUIType"/>
		/// <seealso cref="FieldLayout.GetDefaultSummaryUIType"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public SummaryUIType SummaryUITypeResolved
		{
			get
			{
				if ( null != this._settings )
				{
					SummaryUIType value = this._settings.SummaryUIType;

					if ( SummaryUIType.Default != value )
						return value;
				}

				// The layout supplies the default; without a layout the fallback is
				// MultiSelectForNumericsOnly.
				if ( null != this._owner )
					return this._owner.GetDefaultSummaryUIType( this );

				return SummaryUIType.MultiSelectForNumericsOnly;
			}
		}
		#endregion //SummaryUITypeResolved

		#region Tag

		/// <summary>
		/// Gets or sets the <see cref="Tag"/> value associated with the field.
		/// </summary>
		/// <remarks>
		/// The <b>Tag</b> property may be used to store any value the developer chooses to
		/// associate with the <see cref="Field"/>.
		/// </remarks>
		[Localizability(LocalizationCategory.NeverLocalize)]
		[CloneBehavior(CloneBehavior.ShareInstance)]
		public object Tag
		{
			get
			{
				return this.GetValue( TagProperty );
			}

			set
			{
				SetValue(TagProperty, value);
			}
		}
		#endregion //Tag

		#region ToolTip

		/// <summary>
		/// Gets or sets the tooltip for the field header. This is a dependency property. 
		/// </summary>
		/// <seealso cref="Field.ToolTipProperty"/>
		[Bindable( true )]
		public object ToolTip
		{
			get
			{
				return (object)this.GetValue( ToolTipProperty );
			}
			set
			{
				SetValue(ToolTipProperty, value);
			}
		}
		#endregion //ToolTip

		#region ValueConstraint

		private static void OnValueConstraintChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
		{
			Field.OnEditorPropChangedCallback( target as Field, EditorPropId.ValueConstraint, e.NewValue );
		}

		/// <summary>
		/// Returns or sets a <see cref="Infragistics.Windows.Editors.ValueConstraint"/> object which is used to validate or coerce the value being entered inside the editor.
		/// </summary>
		/// <value>
		/// The constraint object responsible for the validation and/or coercion of user data for
		/// this field.
		/// </value>
		/// <seealso cref="ValueConstraint"/>
		public ValueConstraint ValueConstraint
		{
			get { return (ValueConstraint)GetValue(ValueConstraintProperty); }
			set { SetValue(ValueConstraintProperty, value); }
		}
		#endregion ValueConstraint

		#region ValueToTextConverter

		private static void OnValueToTextConverteChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
		{
			Field.OnEditorPropChangedCallback( target as Field, EditorPropId.ValueToTextConverter, e.NewValue );
		}

		/// <summary>
		/// Returns or sets an object which can be used to convert a non-string cell value to a string and convert it back.
		/// </summary>
		/// <value>
		/// The object which can be used to convert a non-string cell value to a string and convert
		/// it back.
		/// </value>
		/// <seealso cref="ValueToTextConverter"/>
		public System.Windows.Data.IValueConverter ValueToTextConverter
		{
			get { return (System.Windows.Data.IValueConverter)GetValue(ValueToTextConverterProperty); }
			set { SetValue(ValueToTextConverterProperty, value); }
		}
		#endregion ValueToTextConverter

		#region VerticalContentAlignment

		private static void OnVerticalContentAlignmentChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
		{
			Field.OnEditorPropChangedCallback( target as Field, EditorPropId.VerticalContentAlignment, e.NewValue );
		}

		/// <summary>
		/// Returns or sets the Vertical alignment of the cell content if the content doesn't fill the entire cell
		/// </summary>
		/// <value>
		/// The Vertical alignment of the cell content if the content doesn't fill the entire cell.
		/// </value>
		/// <seealso cref="VerticalContentAlignment"/>
		[TypeConverter(typeof(NullableConverter<VerticalAlignment>))]
		public VerticalAlignment? VerticalContentAlignment
		{
			get { return (VerticalAlignment?)GetValue(VerticalContentAlignmentProperty); }
			set { SetValue(VerticalContentAlignmentProperty, value); }
		}
		#endregion //VerticalContentAlignment

		#region Visibility

		private static void OnVisibilityChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			Field field = (Field)dependencyObject;
			Visibility visibility = (Visibility)e.NewValue;
            // The cache serves the Visibility getter and VisibilityResolved without a property
            // lookup.
            field._cachedVisibility = visibility;

			// Layout items are versioned, so layout is rebuilt for the new visibility.
			field.BumpLayoutItemVersion();
			// VisibilityResolved depends on Visibility, so its listeners are told too.
			field.RaisePropertyChangedEvent( "VisibilityResolved" );
		}

		/// <summary>
		/// Gets or sets a value that specifies if the element associated with the proprty is displayed [Read/Write]
		/// </summary>
		[Bindable( true )]
		public Visibility Visibility
		{
            get
            {
                return this._cachedVisibility;
            }
			set
			{
				SetValue(VisibilityProperty, value);
			}
		}
		/// <summary>
		/// Returns true if the <see cref="Visibility"/> property was explicitly set.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeVisibility()
		{
			// Only non-default (non-Visible) values are written out.
			return Visibility != Visibility.Visible;
		}
		/// <summary>
		/// Resets the <see cref="Visibility"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetVisibility()
		{
			this.ClearValue( VisibilityProperty );
		}
		#endregion //Visibility

		#region VisibilityResolved 
		/// <summary>
		/// Gets the resolved visibility for the field. NOTE: Just because a field is visible doesn't mean that it is visible to the user - there may be multiple records with different settings.
		/// </summary>
		/// <remarks>
		/// <p class="body">This readonly property returns the fields visibility using the following logic:</p>
		/// <ol>
		/// <li>If the field is marked as unmapped then <see cref="System.Windows.Visibility.Collapsed"/> is returned.</li>
		/// <li>If the field is mapped to another field then that field's resolved visibility is returned.</li>
		/// <li>If the field is grouped and its <see cref="Visibility"/> is not collapsed, then the resolved cell visibility 
		/// when grouped is returned unless it is <see cref="System.Windows.Visibility.Visible"/>.</li>
		/// <li>Otherwise the field's <see cref="Visibility"/> property is returned.</li>
		/// </ol>
		/// </remarks>
		/// <seealso cref="Visibility"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public Visibility VisibilityResolved
		{
			get
			{
				// The unmapped marker is checked before the null test, so an unmapped field is
				// always collapsed.
				if (UnMappedField == this._mappedTreeField)
					return Visibility.Collapsed;

				if (null != this._mappedTreeField)
					return this._mappedTreeField.VisibilityResolved;

				// Grouping cannot show a field that is collapsed; it can only hide a visible one
				// further.
				if (this._isGroupBy && Visibility.Collapsed != _cachedVisibility)
				{
					Visibility newValue = this.CellVisibilityWhenGroupedResolved;

					if (Visibility.Visible != newValue)
						return newValue;
				}

				return _cachedVisibility;
			}
		}
		#endregion //VisibilityResolved
    
		#region Width

		/// <summary>
		/// The width of the field
		/// </summary>
		[Bindable( true )]
		public FieldLength? Width
		{
			get
			{
				return (FieldLength?)this.GetValue( WidthProperty );
			}
			set
			{
				SetValue(WidthProperty, value);
			}
		}
		#endregion //Width

		#endregion //Public

		#region Internal

		#region ExpandEnumerablesByDefault

		/// <summary>
		/// Returns true if IEnumerable fields are to be expanded by default.
		/// </summary>
		protected virtual bool ExpandEnumerablesByDefault
		{
			get { return true; }
		}
		#endregion //ExpandEnumerablesByDefault

		#region AllowUnGrouping

		internal bool AllowUnGrouping
		{
			get
			{
				bool? value = null;

				if (null != this._settings)
					value = this._settings.AllowGroupBy;

				if (value.HasValue)
					return value.Value;

				if (null != this._owner)
					return this._owner.GetDefaultAllowGroupBy(this, !this._isPropertyDescriptorInitialized ? (bool?)true : null);

				return true;
			}
		}
		#endregion //AllowUnGrouping

		#region AutoSizeOptionsResolved

		/// <summary>
		/// Returns the resolved auto size options for the field cells. If the field is mapped, the options of the field it is mapped to are returned.
		/// </summary>
		internal FieldAutoSizeOptions AutoSizeOptionsResolved
		{
			get
			{
				// A mapped field shares its auto-size state with the field it is mapped to.
				if (this.IsFieldMapped)
					return this._mappedTreeField.AutoSizeOptionsResolved;

				// A null result at every level becomes All.
				return this.GetResolvedValue<FieldAutoSizeOptions?>(FieldSettings.AutoSizeOptionsProperty, null, FieldAutoSizeOptions.All).Value;
			}
		}
		#endregion //AutoSizeOptionsResolved

		#region AutoSizeScopeResolved

		/// <summary>
		/// Returns the resolved auto size scope for the field. 
		/// </summary>
		internal FieldAutoSizeScope AutoSizeScopeResolved
		{
			get 
			{
				if (this.IsFieldMapped)
					return this._mappedTreeField.AutoSizeScopeResolved;

				FieldAutoSizeScope autoSizeScope = (FieldAutoSizeScope)GetResolvedValue(FieldSettings.AutoSizeScopeProperty, FieldAutoSizeScope.Default, FieldAutoSizeScope.RecordsInView);

				if (autoSizeScope == FieldAutoSizeScope.RecordsInView)
				{
					FieldLayout fl = this.Owner;
					DataPresenterBase dp = fl != null ? fl.DataPresenter : null;

					// A report control has no scrolling viewport, so records in view widens to all
					// viewable records.
					if (dp != null && dp.IsReportControl)
						return FieldAutoSizeScope.ViewableRecords;
				}

				return autoSizeScope;
			}
		} 
		#endregion //AutoSizeScopeResolved	
    
		#region AutoSizeVersion

		/// <summary>
		/// Gets or sets the version number of the auto sizing. If the field is mapped, the version of the field it is mapped to is used instead. 
		/// </summary>
		internal int AutoSizeVersion
		{
			get
			{
				if (this.IsFieldMapped)
				{
					return this._mappedTreeField.AutoSizeVersion;
				}

				return _autoSizeVersion;
			}

			set
			{
				// Setting a mapped field writes the version onto its target so both read the same
				// value.
				if (this.IsFieldMapped)
				{
					this._mappedTreeField.AutoSizeVersion = value;
					return;
				}

				_autoSizeVersion = value;
			}
		} 
		#endregion //AutoSizeVersion

		#region CellContentAlignmentBinding
		internal Binding CellContentAlignmentBinding
		{
			get
			{
				if (null == this._cellContentAlignmentBinding)
				{
					this._cellContentAlignmentBinding = Utilities.CreateBindingObject("CellContentAlignmentResolved", BindingMode.OneWay, this);
				}

				return _cellContentAlignmentBinding;
			}
		}
		#endregion //CellContentAlignmentBinding	
    
		#region CellElementKey

		internal CellElementKey CellElementKey
		{
			get
			{
				// Checked first so a key from an older layout version is dropped and rebuilt.
				this.VerifyLayoutVersion();

				if (null == _cellElementKey)
					_cellElementKey = new CellElementKey(this);

				return _cellElementKey;
			}
		}
		#endregion //CellElementKey
    
		#region CellLayoutItem

		internal FieldLayoutItem CellLayoutItem
		{
			get
			{
				if ( null == this._cellLayoutItem )
					this._cellLayoutItem = new FieldLayoutItem( this, false );

				return this._cellLayoutItem;
			}
		}
		#endregion //CellLayoutItem

		#region CellLayoutConstraint

		internal IGridBagConstraint CellLayoutConstraint
		{
			get
			{
				// The field may be mapped in combination with another field 
				// that is not mapped.
				//
				if (this.IsFieldMapped)
					return this._mappedTreeField.CellLayoutConstraint;

				// With cell presenters the cell uses its own layout item; otherwise it shares the
				// field's constraint.
				if (_owner != null && _owner.UseCellPresenters)
					return this.CellLayoutItem;

				return LayoutConstraint;
			}
		}
		#endregion //CellLayoutConstraint

		#region CellPresenterStyleResolved

		internal Style CellPresenterStyleResolved
		{
			get { return this.GetFieldSettingsStyleResolved(fs => fs.CellPresenterStyle, null); }
		}
		#endregion //CellPresenterStyleResolved

		#region CellValuePresenterStyleResolved

		internal Style CellValuePresenterStyleResolved
		{
			get { return this.GetFieldSettingsStyleResolved(fs => fs.CellValuePresenterStyle, f => f.CellValuePresenterStyle); }
		}
		#endregion //CellValuePresenterStyleResolved		
    
		#region DataPresenter

		internal DataPresenterBase DataPresenter
		{
			get
			{
				FieldLayout fl = this._owner;

				if (null == fl)
					return null;

				return fl.DataPresenter;
			}
		}
		#endregion //DataPresenter

		#region DataTypeUnderlying

		internal Type DataTypeUnderlying
		{
			get { return this._cachedDataTypeUnderlying; }
		}
		#endregion DataTypeUnderlying

		#region EditAsTypeResolvedUnderlying

		internal Type EditAsTypeResolvedUnderlying
		{
			get
			{
				if ( this._cachedEditAsTypeResolvedUnderlying == null )
				{
					this._cachedEditAsTypeResolvedUnderlying = CoreUtilities.GetUnderlyingType(this.EditAsTypeResolved );
				}

				return this._cachedEditAsTypeResolvedUnderlying;
			}
		}
		#endregion //EditAsTypeResolvedUnderlying

		#region EditorStyleResolved

		internal Style EditorStyleResolved
		{
			get { return this.GetFieldSettingsStyleResolved(fs => fs.EditorStyle, f => f.EditorStyle); }
		}
		#endregion //EditorStyleResolved

		#region ExcelStyleFilterUniqueValueComparer

		internal IEqualityComparer ExcelStyleFilterUniqueValueComparer
		{
			get
			{
				// only use the IEqualityComparer if we are doing a string 
				// comparison and we are filtering with the filter comparer.
				if (this.FilterStringComparisonTypeResolved != FieldSortComparisonType.CaseInsensitive ||
					this.DataType != typeof(string))
					return null;

				// A new comparer is created on each access.
				return new StringCellValueEqualityComparer(StringComparer.CurrentCultureIgnoreCase);
			}
		}
		#endregion //ExcelStyleFilterUniqueValueComparer

		#region FilterCellElementKey

		internal FilterCellElementKey FilterCellElementKey
		{
			get
			{
				// Checked first so a key from an older layout version is dropped and rebuilt.
				this.VerifyLayoutVersion();

				if (null == _filterCellElementKey)
					_filterCellElementKey = new FilterCellElementKey(this);

				return _filterCellElementKey;
			}
		}
		#endregion //FilterCellElementKey

		#region FilterEditAsTypeResolved

		internal Type FilterEditAsTypeResolved
		{
			get
			{
				switch (this.FilterOperandUITypeResolved)
				{
					// Combo and drop-down filters edit as object so list items of any type can be
					// chosen.
					case FilterOperandUIType.Combo:
					case FilterOperandUIType.DropDownList:
						return typeof(object);
					case FilterOperandUIType.UseFieldEditor:
						return this.EditAsTypeResolved;
					default:
						// Other filter UIs edit the operand as text.
						return typeof(string);
				}
			}
		}
		#endregion //FilterEditAsTypeResolved

		#region FilterEditorTypeResolved

		internal Type FilterEditorTypeResolved
		{
			get
			{
				switch (this.FilterOperandUITypeResolved )
				{
					case FilterOperandUIType.Combo:
					case FilterOperandUIType.DropDownList:
						return typeof( XamComboEditor );

					case FilterOperandUIType.UseFieldEditor:
						return this.EditorTypeResolved;
				}

				// All other filter UIs use a text editor.
				return typeof( XamTextEditor  );
			}
		}
		#endregion //FilterEditorTypeResolved
		
		#region FilterLabelIconDropDownTypeResolved

		internal FilterLabelIconDropDownType FilterLabelIconDropDownTypeResolved
		{
			get { return this.GetResolvedValue<FilterLabelIconDropDownType>(FieldSettings.FilterLabelIconDropDownTypeProperty, FilterLabelIconDropDownType.Default, FilterLabelIconDropDownType.SingleSelect); }
		}
		#endregion //FilterLabelIconDropDownTypeResolved
	
		#region GridPosition

		internal FieldGridPosition GridPosition
		{
			get 
			{
				if (this.IsFieldMapped)
					return this._mappedTreeField.GridPosition;

				return this._cellPosition; 
			}
		} 
		#endregion //GridPosition

		#region HasCellBindings

		internal bool HasCellBindings
		{
			get
			{
				return (this._cellBindings != null && this._cellBindings.Count > 0);
			}
		}
		#endregion HasCellBindings

		#region HasCvpBindings

		internal bool HasCvpBindings
		{
			get
			{
				return (this._cellBindings != null && this._cellBindings.CvpBindingCount > 0);
			}
		}
		#endregion HasCvpBindings

		#region HasCellEditorBindings

		internal bool HasCellEditorBindings
		{
			get
			{
				return (this._cellBindings != null && this._cellBindings.EditorBindingCount > 0);
			}
		}
		#endregion HasCellEditorBindings

		#region HasCellValuePresenterStyleSelector

		internal bool HasCellValuePresenterStyleSelector
		{
			get { return this._hasCellValuePresenterStyleSelector; }
		}
		#endregion //HasCellValuePresenterStyleSelector		

		#region HasEditorStyleSelector

		internal bool HasEditorStyleSelector
		{
			get { return this._hasEditorStyleSelector; }
		}
		#endregion //HasEditorStyleSelector

		#region HasFormula

		internal bool HasFormula
		{
			// An empty formula counts as none.
			get { return this._calculationSettings != null && string.IsNullOrEmpty(this._calculationSettings.Formula) == false; }
		}
		#endregion //HasFormula

		#endregion //Internal

		#endregion //Properties
	}
}
