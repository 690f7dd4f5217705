/*
 * Instance and static helpers for a data presenter field: copying settings from another field,
 * tracking position, fixing, selection and group-by state, setting up filter cell editors and
 * validating what users type into them, and pooling recycled presenters. The static
 * ProcessFieldSettingsPropertyChanged turns a FieldSettings property change into cleared field
 * caches, bumped layout and presenter versions, invalidations, and "…Resolved" property change
 * notifications that generated style bindings listen to. Editor settings are tracked as bit flags
 * in _editorPropsSetBits and _editorPropsChangedBits, indexed into _EditorPropInfos.
 * InitializeFrom walks these bits to copy values, and SynchronizeEditorProperty walks them to push
 * changes onto a live editor. Several methods clear cached resolved values
 * (_cachedEditAsTypeResolved, _cachedWidth, _cachedGroupByEvaluator and others), which forces them
 * to be computed again on the next read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Controls;
using Infragistics.Collections;
using Infragistics.Windows.Helpers;
using Markup = System.Windows.Markup;
using System.Globalization;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Windows.DataPresenter.Internal;
using System.Text;
using System.Windows.Automation.Peers;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Editors;

using System.Runtime.CompilerServices;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Object that describes how a data field is displayed within a <see cref="RecordPresenter"/>.
	/// </summary>
    [StyleTypedProperty(Property="CellValuePresenterStyle", StyleTargetType=typeof(CellValuePresenter))]
	[StyleTypedProperty(Property="EditorStyle", StyleTargetType=typeof(ValueEditor))]
	public partial class Field : DependencyObjectNotifier, ISelectableItem
	{
		#region Methods

		#region Internal Methods

		/// <summary>
		/// Applies the resolved filter cell editor style first, then adjusts the editor for the
		/// resolved operand UI type. Only Combo and Disabled change anything; every other UI type
		/// leaves the editor as the style left it.
		/// </summary>
		internal void InitializeFilterCellEditor(ValueEditor editor)
		{
			this.SetFilterCellEditorStyle(editor);

			switch (this.FilterOperandUITypeResolved)
			{
				case FilterOperandUIType.Combo:
					// a recycled editor may still have IsEditable set to false
					XamComboEditor combo = editor as XamComboEditor;

					if (combo != null)
						combo.IsEditable = true;
					break;
				// Disabled operand UI turns the editor off but keeps it in the filter cell.
				case FilterOperandUIType.Disabled:
					editor.IsEnabled = false;					
					break;
			}	
		}

		/// <summary>
		/// Initializes the field's settings from another field.
		/// </summary>
		/// <param name="source">The field whose settings are copied.</param>
		protected internal virtual void InitializeFrom(Field source)
		{
			// DataContext is copied only when the source has a value from something other than its
			// metadata default, such as a local, inherited or style value, so a field whose source
			// never received one keeps its own.
			if ( DependencyPropertyHelper.GetValueSource(source, Field.DataContextProperty).BaseValueSource != BaseValueSource.Default )
				this.DataContext = source.DataContext;

            // set editor properties before the style so a trigger can change them for a different editor and we wouldn't want to revert back to the old one
			#region editor properties
			{
				// Walks the source's set-editor-property bits from bit 0 upward and removes each
				// set bit from the working copy, so the loop stops after the highest set bit. For
				// example, bits 0b101 copy index 0, skip index 1, copy index 2, and then stop
				// because the copy is zero.
				long remainingSetBits = source._editorPropsSetBits;
				int cntr = 0;
				while ( remainingSetBits != 0 )
				{
					long bitToCheckOff = 1L << cntr;
					if ( source.GetIsEditorPropSet( bitToCheckOff ) )
					{
						remainingSetBits &= ~bitToCheckOff;
                        
                        // The bit index is also the index into _EditorPropInfos, so the bit order
                        // and that table must stay aligned.
                        EditorPropertyInfo info = _EditorPropInfos[ cntr ];
						// find the Field or Editor property used to represent it
						DependencyProperty prop = info._fieldProperty != null ? info._fieldProperty : info._editorProperty;
						if ( prop != null )
							this.SetValue( prop, source.GetValue( prop ) );
					}

					cntr++;
				}
			}
			#endregion

			// Plain property copies follow. These run after the editor bits, so a value set here,
			// such as EditorType or EditorStyle, wins over anything the bit loop wrote.
			this.AllowEdit = source.AllowEdit;
            this.AllowFixing = source.AllowFixing;
			this.AllowGroupBy = source.AllowGroupBy;
			this.AllowHiding = source.AllowHiding;
			this.AllowRecordFiltering = source.AllowRecordFiltering;
			this.AllowResize = source.AllowResize;
			this.AlternateBinding = source.AlternateBinding;
			this.AlternateBindingRetentionMode = source.AlternateBindingRetentionMode;
			
            this.BindingType = source.BindingType;
			
			// CellBindings is only read on the source when it has bindings, so a source without
			// them does not allocate a collection on either field.
			if ( source.HasCellBindings )
				this.CellBindings.InitializeFrom( source.CellBindings );
                        
			this.CellValuePresenterStyle = source.CellValuePresenterStyle;
			this.Column = source.Column;
			this.ColumnSpan = source.ColumnSpan;
			this.Converter = source.Converter;
			this.ConverterCulture = source.ConverterCulture;
			this.ConverterParameter = source.ConverterParameter;
			this.DataType = source.DataType;
			this.EditAsType = source.EditAsType;
			this.EditorStyle = source.EditorStyle;
			this.EditorType = source.EditorType;
			this.GroupByMode = source.GroupByMode;

			this.IsEnabled = source.IsEnabled;
			this.IsEnabledInAddRecord = source.IsEnabledInAddRecord;
			this.IsExpandable = source.IsExpandable;
			this.IsPrimary = source.IsPrimary;
			this.IsScrollTipField = source.IsScrollTipField;
			this.IsTabStop = source.IsTabStop;
			this.IsTabStopInAddRecord = source.IsTabStopInAddRecord;

			// if the source has a default label, don't copy it
			if ( source.HasLabel )
				this.Label = source.Label;
			this.Name = source.Name;
			this.Tag = source.Tag;
			this.Row = source.Row;
			this.RowSpan = source.RowSpan;

			this.SummaryStringFormats = source.SummaryStringFormats;
			this.Visibility = source.Visibility;

			this.Height = source.Height;
			this.Width = source.Width;

			// The explicit-DataType flag is copied so this field treats DataType the same way as
			// the source does, whether given explicitly or derived.
			this._dataTypeExplicitySet = source._dataTypeExplicitySet;

			// Clears the cached EditAsType results because the EditAsType and DataType copied
			// above may resolve to different types.
			this._cachedEditAsTypeResolved = null;
			this._cachedEditAsTypeResolvedUnderlying = null;
			
			// Resets the cached notification behavior so it is resolved again from this field's
			// own settings.
			this._cachedNonSpecificNotificationBehavior = NonSpecificNotificationBehavior.Default;

			if ( source._explicitResizeInfo != null )
			{
				// The resize info is rebuilt around this field rather than shared, and only when
				// the source has one. Otherwise this field keeps whatever it already had.
				this._explicitResizeInfo = new FieldResizeInfo( this, source._explicitResizeInfo );

				// a copied field should behave like the source with regard to the
				// pending initial autosize
				this._hasPendingInitialAutoSize = source._hasPendingInitialAutoSize;
			}
		}

		/// <summary>
		/// Sets _isBoundToRootProperty only for an UnboundField whose path (BindingPath first, then
		/// the Path of a Binding) has exactly one segment. Every other field ends up false.
		/// </summary>
		internal void InitializeIsBoundToRootProperty()
		{
			this._isBoundToRootProperty = false;

			UnboundField field = this as UnboundField;

			if ( field != null )
			{
				// first look at the BindingPath property
				PropertyPath propPath = field.BindingPath;

				if ( propPath == null )
				{
					// next see if a Binding was set
					Binding binding = field.Binding as Binding;

					// if so get the Path
					if ( binding != null )
						propPath = binding.Path;
				}

				// if we found a path AND it has chars in it then parse the path and set the flag
				if ( propPath != null )
				{
					String path = propPath.Path;

					if ( path != null && path.Length > 0 )
					{
						// split the path by its special chars
						String[] pathTokens = path.Split(new char[] { '.', '[', '\0', '/' });

						// if there is only one entry in the array then it is bound to the root property
						this._isBoundToRootProperty = pathTokens.Length == 1;
					}
				}
			}
		}


		/// <summary>
		/// On the first call, a non-browsable descriptor collapses the field. A reinitialize call
		/// (from OnPropertyDescriptorChanged) leaves Visibility as it is. Both paths mark DataType
		/// as not explicitly set.
		/// </summary>
		internal void InitializePropertyDescriptor( PropertyDescriptor propertyDescriptor, bool reinitialize )
		{
			if (!reinitialize
				&& propertyDescriptor != null 
				&& false == propertyDescriptor.IsBrowsable )
			{
				this.Visibility = Visibility.Collapsed;
			}

			this._dataTypeExplicitySet = false;
			this._isPropertyDescriptorInitialized = true;
		}

		/// <summary>
		/// Changes state only when the value differs. It updates the _selected backing field before
		/// setting the IsSelected property, so anything reacting to IsSelected already sees the new
		/// _selected.
		/// </summary>
		internal void InternalSelect( bool value )
		{
			if ( _selected != value )
			{
				_selected = value;
				this.IsSelected = value;
			}
		}


		/// <summary>
		/// Maps the resolved AllowFixing to allowed locations. Far allows the far edge and
		/// Scrollable but not the near edge, and Near is the mirror of that. No, and any unlisted
		/// value, allow nothing.
		/// </summary>
		internal bool IsFixedLocationAllowed( FixedFieldLocation fixedFieldLocation )
		{
			switch ( this.AllowFixingResolved )
			{
				default:
				case AllowFieldFixing.No:
					return false;

				case AllowFieldFixing.Far:
					return fixedFieldLocation != FixedFieldLocation.FixedToNearEdge;

				case AllowFieldFixing.Near:
					return fixedFieldLocation != FixedFieldLocation.FixedToFarEdge;

				case AllowFieldFixing.NearOrFar:
					return true;
			}
		}

		/// <summary>
		/// The CellBindings notification is raised only once the field is attached to a layout that
		/// has a data presenter.
		/// </summary>
		internal void OnCellBindingsChanged()
		{
            try
            {
			    if ( null != _owner && null != _owner.DataPresenter )
			    {
				    this.OnPropertyChanged( "CellBindings" );
			    }
            }
            finally
            {
                // Clears the added/removed tracking lists in a finally block, so they are reset
                // even if a change handler throws and the next change starts with empty lists.
                if (_cellBindings != null)
                    _cellBindings.ClearAddedAndRemovedLists();
            }
		}

		/// <summary>
		/// Empties the pool of recycled CellValuePresenters, because presenters built for the
		/// previous view are not reused. It then recomputes IsFixed and the fixed button visibility
		/// and coerces FixedLocation against the new view.
		/// </summary>
		internal void OnCurrentViewChanged( bool formatSettingsChanged )
		{
			if ( _cachedCellValuePresenters != null )
				_cachedCellValuePresenters.Clear();

			this.VerifyFixedState();
			this.CoerceValue( FixedLocationProperty );
		}

		internal void OnFieldLayoutTemplatesGenerated()
		{
			this.VerifyFixedState();
		}

		/// <summary>
		/// Rebinds the field to a new property descriptor. The label comes from the owning layout
		/// (null without an owner), and provider.Source is read only in that case. Name, label and
		/// DataType are set before Initialize runs, and the final reinitialize call keeps the
		/// current Visibility.
		/// </summary>
		internal void OnPropertyDescriptorChanged( PropertyDescriptor pd, PropertyDescriptorProvider provider )
		{
			string label = null;

			if ( null != _owner )
				label = _owner.GetLabelFromPropertyDescriptor( pd, provider.Source );

			this.Name = pd.Name;
			this.InitializeDefaultLabel( label );
			this.DataType = pd.PropertyType;
			// Both explicit-set flags are cleared so the values just taken from the descriptor
			// count as derived rather than user-set.
			this._dataTypeExplicitySet = false;

			this._nameExplicitySet = false;

			this.Initialize();

			this.InitializePropertyDescriptor( pd, true );
		}

		/// <summary>
		/// called when a label click action is to be taken
		/// </summary>
		/// <param name="isInGroupByArea">true if the click occurred in the group by area</param>
		internal bool PerformLabelClickAction( bool isInGroupByArea )
		{
			// Only the four sorting actions do anything. Every other action returns false without
			// acting.
			LabelClickAction action = this.LabelClickActionResolved;

			// sort fields if we are supposed to
			switch ( action )
			{
				case LabelClickAction.SortByOneFieldOnly:
				case LabelClickAction.SortByMultipleFields:
				case LabelClickAction.SortByOneFieldOnlyTriState:
				case LabelClickAction.SortByMultipleFieldsTriState:
					DataPresenterBase dp = this.DataPresenter;

					if (null == dp)
						break;

					// Keyboard modifiers are read at click time and passed to the sorting action.
					// The action runs through the presenter's History, and its result is returned.
					SortingAction sorting = new SortingAction( this, isInGroupByArea, Keyboard.Modifiers );
					return dp.History.PerformAction(sorting, null);
			}

			return false;
		}

		/// <summary>
		/// Does nothing when the field has no owning layout. Otherwise it asks the layout for a
		/// delayed invalidation.
		/// </summary>
		private void PostDelayedInvalidation( )
		{
			if ( null != _owner )
				_owner.PostDelayedInvalidation( true );
		}
		/// <summary>
		/// Bumps the presenter's scroll count recalc version, then posts a delayed layout
		/// invalidation, then notifies listeners of IsExpandableResolved.
		/// </summary>
		private void ProcessIsExpandableChanged( )
		{
			DataPresenterBase dp = this.DataPresenter;

			if ( null != dp )
				dp.BumpScrollCountRecalcVersion();

			this.PostDelayedInvalidation();

			this.RaisePropertyChangedEvent("IsExpandableResolved");
		}

		/// <summary>
		/// Processes a property that changed on a FieldSettings object.
		/// </summary>
		/// <param name="e">PropertyChangedEventArgs object with the name of the changed property.</param>
		/// <param name="settings">The FieldSettings object</param>
		/// <param name="settingsOwner">The object that owns the FieldSettings object.</param>
		/// <param name="firstPassForPresenterFlag">True on the first pass for the data presenter for this property change.</param>
		/// <param name="firstPassForFieldLayoutFlag">True on the first pass for the field layout for this property change.</param>
		/// <param name="field">The field whose settings are affected (can be null).</param>
		/// <param name="fieldLayout">The field layout to which the changed settings are applicable (can be null).</param>
		/// <param name="presenter">The data presenter (can be null).</param>
		internal static void ProcessFieldSettingsPropertyChanged( System.ComponentModel.PropertyChangedEventArgs e
			, FieldSettings settings
			, object settingsOwner
			, bool firstPassForPresenterFlag
			, bool firstPassForFieldLayoutFlag
			, Field field
			, FieldLayout fieldLayout
			, DataPresenterBase presenter)
		{
			// The switch only decides three things: whether the group-by area style version is
			// bumped, whether "<PropertyName>Resolved" is raised on the field, and which extra
			// resolved names are raised. All three are applied after the switch, in that order.
			bool presenterIsInitialized = presenter != null && presenter.IsInitialized;
			bool propertyAffectsRecordPresenter = false;
			bool bumpGroupByAreaStyleVersion = false;
			List<string> resolvedPropertyNameList = new List<string>();

			// Group-by area style bumping starts on for presenter-level or layout-level settings
			// and off for field-level ones. Many cases below override this starting value.
			if ( settingsOwner is DataPresenterBase ||
				settingsOwner is FieldLayout )
			{
				bumpGroupByAreaStyleVersion = true;
			}

			switch ( e.PropertyName )
			{
				case "AllowGroupBy":
					// The presenter bumps its own group-by area style here, and the flag is then
					// turned off so the shared step after the switch does not bump it a second
					// time.
					if ( presenter != null )
					{
						// Bump the style version of the GroupByArea
						if ( firstPassForPresenterFlag )
							presenter.BumpGroupByAreaStyleVersion();
					}
					propertyAffectsRecordPresenter = true;
					bumpGroupByAreaStyleVersion = false;
					break;
				case "CellValuePresenterStyleSelector":
					if ( field != null )
					{
						// Caches whether any StyleSelector resolves for this field. The
						// resolved-style notification is raised only when the field owns the
						// changed settings.
						field._hasCellValuePresenterStyleSelector = field.GetResolvedValue<StyleSelector>(FieldSettings.CellValuePresenterStyleSelectorProperty, null, null) != null;

						if (field == settingsOwner)
							field.RaisePropertyChangedEvent("CellValuePresenterStyleResolved");
					}
					break;
				case "EditorStyleSelector":
					if ( field != null )
					{
						field._hasEditorStyleSelector = field.GetResolvedValue<StyleSelector>(FieldSettings.EditorStyleSelectorProperty, null, null) != null;

						if (field == settingsOwner)
							field.RaisePropertyChangedEvent("EditorStyleResolved");
					}
					break;
				case "LabelPresenterStyleSelector":
					if ( field != null && field == settingsOwner )
						field.RaisePropertyChangedEvent("LabelPresenterStyleResolved");
					break;

				case "CellValuePresenterStyle":
				case "ExpandedCellStyle":
				case "GroupByRecordPresenterStyle":
				case "LabelPresenterStyle":
					propertyAffectsRecordPresenter = true;
					break;

				// Bumping the layout item version makes the field's cached layout item be rebuilt.
				// For CellContentAlignment, the cached resolved alignment is also cleared.
				case "LayoutDisplayMode":
				case "IsExpandable":
				case "CellContentAlignment":
					if ( presenter != null && firstPassForPresenterFlag )
					{
						bumpGroupByAreaStyleVersion = true;
					}
					if ( null != field )
					{
						if (e.PropertyName == "CellContentAlignment")
							field._cachedCellContentAlignmentResolved = null;

						// The current layout item cached on the field must be refreshed.  
						field.BumpLayoutItemVersion();
					}
					propertyAffectsRecordPresenter = true;
					break;
				

				#region Dimension Constraint Properties
				// In the dimension cases, the first ProcessSizeChange flag is true for cell sizes
				// and false for label sizes, and the second is true for width and false for
				// height. Restrict and ClearExplicit use the opposite first flag (true for label),
				// with the same width/height flag.
				case "CellMaxWidth":
                    if (field != null)
                    {
                        // The resolved maximum is read once and used both to process the size
                        // change and as the new upper bound on an explicit resize. NaN leaves the
                        // lower bound as it is.
                        double oldResolvedValue = field.CellMaxWidthResolved;
                        field.ProcessSizeChange(true, true, SizeChangeType.Max, oldResolvedValue);

                        if (field._explicitResizeInfo != null)
                            field._explicitResizeInfo.Restrict(false, true, Double.NaN, oldResolvedValue);
                    }

					propertyAffectsRecordPresenter = true;
					break;

				case "CellMinWidth":
                    if (field != null)
                    {
                        // The minimum cases mirror the maximum cases: the resolved minimum becomes
                        // the lower bound, and NaN leaves the upper bound as it is.
                        double newResolvedValue = field.CellMinWidthResolved;
                        field.ProcessSizeChange(true, true, SizeChangeType.Min, newResolvedValue);

                        if (field._explicitResizeInfo != null)
                            field._explicitResizeInfo.Restrict(false, true, newResolvedValue, Double.NaN);
                    }

					propertyAffectsRecordPresenter = true;
					break;

				case "CellWidth":
                    if (field != null)
                    {
                        // A new CellWidth setting discards any width the user set by resizing the
                        // cell. The size change is then processed with the newly resolved width.
                        if (field._explicitResizeInfo != null)
                            field._explicitResizeInfo.ClearExplicit(false, true);

                        field.ProcessSizeChange(true, true, Field.SizeChangeType.Size, field.CellWidthResolvedInternal);
                    }

					propertyAffectsRecordPresenter = true;
					break;

				case "LabelMaxWidth":
                    if (field != null)
                    {
                        double oldResolvedValue = field.LabelMaxWidthResolved;
                        field.ProcessSizeChange(false, true, SizeChangeType.Max, oldResolvedValue);

                        if (field._explicitResizeInfo != null)
                            field._explicitResizeInfo.Restrict(true, true, Double.NaN, oldResolvedValue);
                    }

					propertyAffectsRecordPresenter = true;
					break;

				case "LabelMinWidth":
                    if (field != null)
                    {
                        double newResolvedValue = field.LabelMinWidthResolved;
                        field.ProcessSizeChange(false, true, SizeChangeType.Min, newResolvedValue);

                        if (field._explicitResizeInfo != null)
                            field._explicitResizeInfo.Restrict(true, true, newResolvedValue, Double.NaN);
                    }

					propertyAffectsRecordPresenter = true;
					break;

				case "LabelWidth":
                    if (field != null)
                    {
                        if (field._explicitResizeInfo != null)
                            field._explicitResizeInfo.ClearExplicit(true, true);

                        field.ProcessSizeChange(false, true, SizeChangeType.Size, field.LabelWidthResolvedInternal);
                    }

					propertyAffectsRecordPresenter = true;
					break;

                // Height cases follow the same pattern as the width cases, with false as the
                // width/height flag.
                case "CellHeight":
                    {
                        if (field != null)
                        {
                            if (field._explicitResizeInfo != null)
                                field._explicitResizeInfo.ClearExplicit(false, false);

                            field.ProcessSizeChange(true, false, Field.SizeChangeType.Size, field.CellHeightResolvedInternal);
                        }

                        propertyAffectsRecordPresenter = true;
                    }
					break;

                case "CellMaxHeight":
                    {
                        if (field != null)
                        {
                            double oldResolvedValue = field.CellMaxHeightResolved;
                            // The value passed here is the same resolved maximum that was stored
                            // in oldResolvedValue just above.
                            field.ProcessSizeChange(true, false, SizeChangeType.Max, field.CellMaxHeightResolved);

                            if (field._explicitResizeInfo != null)
                                field._explicitResizeInfo.Restrict(false, false, Double.NaN, oldResolvedValue);
                        }

                        propertyAffectsRecordPresenter = true;
                    }
					break;

                case "CellMinHeight":
                    {
                        if (field != null)
                        {
                            double newResolvedValue = field.CellMinHeightResolved;
                            field.ProcessSizeChange(true, false, SizeChangeType.Min, newResolvedValue);

                            if (field._explicitResizeInfo != null)
                                field._explicitResizeInfo.Restrict(false, false, newResolvedValue, Double.NaN);
                        }

                        propertyAffectsRecordPresenter = true;
                    }
					break;

				case "LabelHeight":
                    if (field != null)
                    {
                        if (field._explicitResizeInfo != null)
                            field._explicitResizeInfo.ClearExplicit(true, false);

                        field.ProcessSizeChange(false, false, Field.SizeChangeType.Size, field.LabelHeightResolvedInternal);
                    }

					propertyAffectsRecordPresenter = true;
					break;

				case "LabelMaxHeight":
                    if (field != null)
                    {
                        double oldResolvedValue = field.LabelMaxHeightResolved;
                        field.ProcessSizeChange(false, false, SizeChangeType.Max, oldResolvedValue);

                        if (field._explicitResizeInfo != null)
                            field._explicitResizeInfo.Restrict(true, false, Double.NaN, oldResolvedValue);
                    }

					propertyAffectsRecordPresenter = true;
					break;

				case "LabelMinHeight":
                    if (field != null)
                    {
                        double newResolvedValue = field.LabelMinHeightResolved;
                        field.ProcessSizeChange(false, false, SizeChangeType.Min, newResolvedValue);

                        if (field._explicitResizeInfo != null)
                            field._explicitResizeInfo.Restrict(true, false, newResolvedValue, Double.NaN);
                    }

					propertyAffectsRecordPresenter = true;
					break;
				#endregion

				case "InvalidValueBehavior":
					propertyAffectsRecordPresenter = true;
					break;

				case "LabelClickAction":
					propertyAffectsRecordPresenter = true;
					break;

				// Besides refreshing resolved values, this marks the field chooser's list as
				// stale. It does so only once per presenter pass.
				case "AllowSummaries":
				case "AllowHiding":
					propertyAffectsRecordPresenter = true;
					bumpGroupByAreaStyleVersion = false;
					// refresh the list of fields that can be displayed in the field chooser to reflect
					// the change in the value for this field
					if ( firstPassForPresenterFlag && presenter != null )
						presenter.DirtyFieldChooserFields();
					break;

				// SummaryUIType also changes AllowSummariesResolved, so that name is queued for a
				// separate notification.
				case "SummaryUIType":
					propertyAffectsRecordPresenter = true;
					bumpGroupByAreaStyleVersion = false;

					resolvedPropertyNameList.Add("AllowSummariesResolved");
					break;

				case "SummaryDisplayArea":
					// Only the summary definitions version is bumped, and only if the layout has
					// already allocated summary definitions.
					if ( fieldLayout != null && firstPassForFieldLayoutFlag)
					{
						if ( fieldLayout.SummaryDefinitionsIfAllocated != null)
							fieldLayout.SummaryDefinitionsIfAllocated.BumpSummariesVersion();
					}
					bumpGroupByAreaStyleVersion = false;
					break;

				case "AllowFixing":
					{
						bumpGroupByAreaStyleVersion = false;

						// Marks the layout's fixed state dirty when a specific field is involved
						// or on the layout's first pass. Its internal version is bumped only on
						// the first pass or when a Field owns the settings.
						if (fieldLayout != null && (field != null | firstPassForFieldLayoutFlag))
						{
							fieldLayout.DirtyFixedState();

							// Bump the layout version if settings on the fieldlayout or a field
							// were changed
							if (firstPassForFieldLayoutFlag || settingsOwner is Field)
								fieldLayout.InternalVersion++;
						}

						if (field != null)
						{
							field.VerifyFixedState();

							propertyAffectsRecordPresenter = true;
						}
					}
					break;

				#region Auto Resize Events

				
				// This case reads fieldLayout.AutoSizeInfo on the layout's first pass without
				// checking it for null, so callers passing that flag also pass the layout.
				case "AutoSizeOptions":
				case "AutoSizeScope":
					bumpGroupByAreaStyleVersion = false;
					if ( firstPassForFieldLayoutFlag )
					{
						fieldLayout.AutoSizeInfo.OnAutoSizeSettingsChanged();
					}
					break;

				case "Width":
				case "Height":
					{
						bumpGroupByAreaStyleVersion = false;
						if (field != null)
						{
							// Clears only the cached value for the dimension that changed. It then
							// discards explicit resizes of both the label and the cell in that
							// dimension.
							bool isWidthProperty = (e.PropertyName == "Width");

							// reverify the resolved value
							if (isWidthProperty)
								field._cachedWidth = null;
							else
								field._cachedHeight = null;

							// clear any explicit size from a previous resize
							if (field._explicitResizeInfo != null)
							{
								field._explicitResizeInfo.ClearExplicit(true, isWidthProperty);
								field._explicitResizeInfo.ClearExplicit(false, isWidthProperty);
							}
						}

						if (firstPassForFieldLayoutFlag)
						{
							fieldLayout.OnFieldWidthHeightChanged();
						}
					}
					break;
				#endregion //Auto Resize Events

				case "EditAsType":
				case "FilterOperatorDefaultValue":
				case "FilterOperatorDropDownItems":
					
					// Of these three properties, only EditAsType bumps the group-by area style.
					// That assignment replaces the starting value set before the switch.
					bumpGroupByAreaStyleVersion = e.PropertyName == "EditAsType";

					propertyAffectsRecordPresenter = true;

					if (field != null)
					{
						// Clearing the cached EditAsType results and the filter cache makes both
						// be resolved again from the new setting.
						field._cachedEditAsTypeResolved = null;
						field._cachedEditAsTypeResolvedUnderlying = null;

						field.DirtyRecordFilterRelatedCache(true);
					}

					if (firstPassForFieldLayoutFlag && fieldLayout != null)
					{
						// bump the InternalVersion to force a reload so the 
						// filter records are reloaded
						fieldLayout.InternalVersion++;
					}
					break;

				case "AllowRecordFiltering":
				case "FilterClearButtonVisibility":
				case "FilterEvaluationTrigger":
				case "FilterOperandUIType":
				case "FilterStringComparisonType":
					bumpGroupByAreaStyleVersion = false;
					propertyAffectsRecordPresenter = true;

					// On the layout's first pass, bumping the special records version resets the
					// filter records, and the internal version bump forces a reload.
					if (firstPassForFieldLayoutFlag && fieldLayout != null)
					{						
						// bump the special records version so the
						// corresponding special records are reset
						fieldLayout.BumpSpecialRecordsVersion();

						fieldLayout.InternalVersion++;
					}

					// AllowRecordFiltering also changes FilterOperandUITypeResolved, so that name
					// is queued. FilterStringComparisonType instead makes the layout re-evaluate
					// its record filters.
					if (e.PropertyName == "AllowRecordFiltering")
						resolvedPropertyNameList.Add("FilterOperandUITypeResolved");
					else if (fieldLayout != null && e.PropertyName == "FilterStringComparisonType")
						fieldLayout.BumpRecordFilterVersion();

					if (field != null)
					{
						if ("FilterOperandUIType" == e.PropertyName)
						{
							field.DirtyRecordFilterRelatedCache(true);							
						}
					}
					break;

				case "FilterComparer":
				case "FilterEvaluator":
					propertyAffectsRecordPresenter = true;
					bumpGroupByAreaStyleVersion = false;

					// A new comparer or evaluator changes filter results, so the layout's record
					// filter version is bumped once per layout pass.
					if (firstPassForFieldLayoutFlag && fieldLayout != null)
					{
						fieldLayout.BumpRecordFilterVersion();
					}
					break;
				case "FilterCellValuePresenterStyle":
				case "FilterCellEditorStyle":
					propertyAffectsRecordPresenter = true;
					break;

				case "EditorType":
				case "EditorStyle":
					// When the change comes from the layout or presenter settings on the layout's
					// first pass, the generated styles are refreshed. When it comes from the
					// field's own settings, the field's resolved value is refreshed instead.
					if (firstPassForFieldLayoutFlag && null != fieldLayout)
					{
						// The fieldlayout or the dp settings (i.e. the settingsowner) changed.
						bumpGroupByAreaStyleVersion = true;
					}						
					else if (null != field && field == settingsOwner)
					{
						propertyAffectsRecordPresenter = true;
					}
					break;

				case "SupportDataErrorInfo":
					propertyAffectsRecordPresenter = true;

					if (firstPassForPresenterFlag && null != presenter)
					{
						bumpGroupByAreaStyleVersion = true;
					}

					// Resets the cached resolved SupportDataErrorInfo so the next read resolves it
					// again from settings.
					if (field != null)
						field._cachedSupportDataErrorInfoResolved = -1;
					break;

				case "GroupByEvaluator":				
				case "SortComparisonType":
				case "GroupByMode":
					{
						// The cached evaluator depends on all three settings. Changing
						// SortComparisonType or GroupByMode also raises GroupByEvaluatorResolved,
						// for example GroupByModeResolved followed by GroupByEvaluatorResolved.
						if (field != null)
							field._cachedGroupByEvaluator = null;

						propertyAffectsRecordPresenter = true;

						if("GroupByEvaluator" != e.PropertyName)
							resolvedPropertyNameList.Add("GroupByEvaluatorResolved");						
					}
					break;

				#region Data Value Changed
				case "DataValueChangedScope":
				case "DataValueChangedNotificationsActive":
				case "DataValueChangedHistoryLimit":
					bumpGroupByAreaStyleVersion = false;

					{
						// Recounts data-value-changed tracking across the layout's fields, then
						// clears the field's three cached resolved values so they are read again.
						if (null != fieldLayout)
							fieldLayout.Fields.RefreshDataValueChangedCounts();
					}

					if (field != null)
					{
						field._cachedDataValueChangedHistoryLimitResolved = null;
						field._cachedDataValueChangedNotificationsActiveResolved = null;
						field._cachedDataValueChangedScopeResolved = null;
					}
					break;
				#endregion //Data Value Changed

				#region Expandable Field Row Layout

                case "ExpandableFieldRecordExpansionMode":
                case "ExpandableFieldRecordHeaderDisplayMode":
                    // Nothing happens here without a presenter. With one, the scroll count version
                    // is bumped and the resolved value is refreshed.
                    if (presenter != null)
                    {
                        presenter.BumpScrollCountRecalcVersion();

                        propertyAffectsRecordPresenter = true;
                    }
                    break;
				#endregion 

				#region AllowCollapseEmptyCells
				case "AllowCollapseEmptyCells":
				{
					bumpGroupByAreaStyleVersion = false;

					propertyAffectsRecordPresenter = true;
					// This case uses fieldLayout without a null check on the layout's first pass,
					// bumping its layout manager version.
					if ( firstPassForFieldLayoutFlag )
					{
						fieldLayout.BumpLayoutManagerVersion();
					}
                    break;
				}
				#endregion //AllowCollapseEmptyCells

				case "NonSpecificNotificationBehavior":
					bumpGroupByAreaStyleVersion = false;
					propertyAffectsRecordPresenter = true;

					if (field != null )
						field._cachedNonSpecificNotificationBehavior = NonSpecificNotificationBehavior.Default;
					break;

				default:
					// These filter-related names are matched by string in the default branch. They
					// refresh the resolved value but never bump the group-by area style.
					if ("FilterLabelIconDropDownType" == e.PropertyName ||
						"FilterConditionOptimizationThreshold" == e.PropertyName ||
						"ExcelStyleFilterSearchOperator" == e.PropertyName)
					{
						propertyAffectsRecordPresenter = true;
						bumpGroupByAreaStyleVersion = false;
					}
					break;
			}

			// The group-by area style is bumped at most once per presenter pass. Without a layout,
			// all of the presenter's generated styles are invalidated asynchronously. With a
			// layout, only that layout posts a delayed invalidation.
			if (bumpGroupByAreaStyleVersion && presenter != null && firstPassForPresenterFlag)
			{
				presenter.BumpGroupByAreaStyleVersion();

				if (null == fieldLayout)
				{
					presenter.InvalidateGeneratedStylesAsync(true);
				}
				else
				{
					fieldLayout.PostDelayedInvalidation(true);
				}
			}

			// need to propagate out property changes based on the field itself so generated style bindings are updated
			if (propertyAffectsRecordPresenter && field != null)
				field.RaisePropertyChangedEvent(e.PropertyName + "Resolved");

			// Extra resolved names queued by the cases are raised after the main notification, in
			// the order they were added.
			if (field != null)
			{
				foreach (string propertyName in resolvedPropertyNameList)
					field.RaisePropertyChangedEvent(propertyName);
			}
		}

		/// <summary>
		/// A null sequence does nothing. Otherwise every field raises the same property name.
		/// </summary>
		internal static void RaisePropertyChangedEventHelper( IEnumerable<Field> fields, string propertyName )
		{
			if ( fields != null )
			{
				foreach( Field f in fields )
					f.RaisePropertyChangedEvent( propertyName );
			}
		}

		/// <summary>
		/// Resets the manager with null and empty rectangles before pooling it. Only one manager is
		/// kept, and further released managers are not stored.
		/// </summary>
		internal void ReleaseCPLayoutManager( CPGridBagLayoutManager lm )
		{
			lm.Initialize( null, Rect.Empty, Rect.Empty, Rect.Empty );

			// cache it if we don't have one cached yet
			if ( null == _cachedCPLayoutManager )
				_cachedCPLayoutManager = lm;
		}

		/// <summary>
		/// Creates the pool the first time it is needed, even for a null presenter. Presenters are
		/// reused last-in first-out, and OnCurrentViewChanged empties the pool.
		/// </summary>
		internal void ReleaseCellValuePresenter( CellValuePresenter presenter )
		{
			if ( null == _cachedCellValuePresenters )
				_cachedCellValuePresenters = new Stack<CellValuePresenter>();

			if ( null != presenter )
				_cachedCellValuePresenters.Push( presenter );
		}

		/// <summary>
		/// Works like the CellValuePresenter pool, but for label presenters.
		/// </summary>
		internal void ReleaseLabelPresenter( LabelPresenter presenter )
		{
			if ( null == _cachedLabelPresenters )
				_cachedLabelPresenters = new Stack<LabelPresenter>();

			if ( null != presenter )
				_cachedLabelPresenters.Push( presenter );
		}

		internal void SetActualPosition(FieldPosition position, bool ensureItemDoesntOverlap)
		{
			// With an owning layout, the position goes into the layout's LayoutInfo rather than
			// into Row and Column. Without one, the four position properties are set directly.
			FieldLayout fl = this.Owner;

            if (fl != null)
			{
				// If the layout has no current layout info, a fresh one is created for it and
				// stored back below.
				LayoutInfo layoutInfo = fl.GetFieldLayoutInfo(true, false);

				if (layoutInfo == null)
					layoutInfo = new LayoutInfo(fl);

				ItemLayoutInfo itemInfo;

				if (layoutInfo.TryGetValue(this, out itemInfo))
				{
					itemInfo.SetPosition(position);
				}
				else
				{
					layoutInfo.Add(this, itemInfo = ItemLayoutInfo.Create(this, position));
				}

				// Updates the time stamp that records an explicit position set for this item. When
				// requested, other items are then moved so they do not overlap this one.
				itemInfo.UpdateExplicitSetPositionTimeStamp();

				if (ensureItemDoesntOverlap)
					layoutInfo.EnsureItemDoesntOverlap(this);

				fl.SetFieldLayoutInfo(layoutInfo, true, false);

				// Sets the layout info back on the layout and starts an asynchronous regeneration
				// of the layout's styles so the new position is shown.
				fl.InvalidateGeneratedStylesAsnyc(false, false);
			}
            else
            {
				this.Row = position.Row;
				this.Column = position.Column;
				this.RowSpan = position.RowSpan;
				this.ColumnSpan = position.ColumnSpan;
            }
		}

		internal void SetFilterCellEditorStyle( ValueEditor editor )
		{
            if (null == editor)
                return;

			Style style = this.FilterCellEditorStyleResolved;

			if ( null != style )
			{
				// set the style
				editor.SetValue( FrameworkElement.StyleProperty, style );
			}
			else
			{
				// With no resolved style, only a locally set Style is cleared, so a recycled
				// editor does not keep the previous field's filter style. A style from any other
				// source is left alone.
				object localValue = editor.ReadLocalValue(FrameworkElement.StyleProperty);

				if (localValue != DependencyProperty.UnsetValue)
					editor.ClearValue(FrameworkElement.StyleProperty);
			}
		}

		internal void SetGridPositions(ref FieldLayoutTemplateGenerator.RowColInfo rcInfo, 
			ref FieldLayoutTemplateGenerator.SpanInfo spanInfo)
		{
            // Writes the same position into _cellPosition and into the field's LayoutConstraint so
            // both stay in step.
            _cellPosition.Column = rcInfo.Column;
            _cellPosition.ColumnSpan = spanInfo.ColumnSpan;
			_cellPosition.Row = rcInfo.Row;
			_cellPosition.RowSpan = spanInfo.RowSpan;

			// update the grid bag constraint based on the position.
			GridBagConstraint gbc = this.LayoutConstraint;
			gbc.Column = rcInfo.Column;
			gbc.ColumnSpan = spanInfo.ColumnSpan;
			gbc.Row = rcInfo.Row;
			gbc.RowSpan = spanInfo.RowSpan;
		}

		internal void SetFixedLocation( FixedFieldLocation fixedLocation )
		{
			// preserve the existing flag state while we are setting
			// the value in code since this call shouldn't dirty the layout.
			bool origFlag = this.GetFlag( FieldFlags.SuppressFixedLocationInvalidate );

			this.SetFlag( FieldFlags.SuppressFixedLocationInvalidate, true );

			try
			{
				this.FixedLocation = fixedLocation;
			}
			finally
			{
				this.SetFlag( FieldFlags.SuppressFixedLocationInvalidate, origFlag );
			}
		}

		/// <summary>
		/// IsGroupBy is raised only on an actual change. VisibilityResolved is raised whenever
		/// grouped cells are not Visible, even if the group-by state did not change.
		/// </summary>
		internal void SetIsGroupBy( bool isGroupBy )
		{
			if ( this._isGroupBy != isGroupBy )
			{
				this._isGroupBy = isGroupBy;

				this.RaisePropertyChangedEvent("IsGroupBy");
			}
            // reinit if the visibility is dependent on whether 
            // it is a groupby
            //
            if (this.CellVisibilityWhenGroupedResolved != Visibility.Visible)
				this.RaisePropertyChangedEvent("VisibilityResolved");
		}

		/// <summary>
		/// Sets only the backing field and raises no change notification.
		/// </summary>
		internal void SetIsPrimaryInternal( bool isPrimary )
		{
			this._isPrimary = isPrimary;
		}        

		/// <summary>
		/// Returns true without building an error for empty values and for ready-made conditions,
		/// special operands or commands. Other values must pass the operator's own check. For
		/// quantitative operators without a custom evaluator, the value must also convert to the
		/// field's comparison type.
		/// </summary>
		internal bool IsFilterCellEntryValid( object value, ComparisonOperator currentOperator, out Exception error )
		{
			error = null;

			if ( GridUtilities.IsNullOrEmpty( value ) )
				return true;

			if ( value is ICondition || value is SpecialFilterOperandBase || value is ICommand )
				return true;

			string errorMessage = null;
			// The culture and format resolved for this field's filter entries are used for both
			// the operator check and the type conversion.
			CultureInfo culture = FilterConditionEvaluationContextBase.FilterValueEntryBase.GetCulture( this );
			string format = FilterConditionEvaluationContextBase.FilterValueEntryBase.GetFormat( this );

			if ( !ComparisonCondition.IsCompareValueValid( currentOperator, value, culture, format, ref error ) )
				return false;

			if ( ComparisonCondition.IsQuantitativeComparison( currentOperator ) && null == this.FilterEvaluatorResolved )
			{
				Type valueType = FilterConditionEvaluationContextBase.GetValueTypeForQuantitativeFilterComparison( this );
				ValueConstraint constraint = new ValueConstraint();

				if ( !constraint.Validate( value, valueType, ValueConstraintFlags.All, culture, format, ref errorMessage ) )
				{
					// the entered text may still be convertible through the cell text converter
					if ( !string.IsNullOrEmpty( value as string ) )
					{
						CellTextConverterInfo converterInfo = CellTextConverterInfo.GetCachedConverter( this );

						if ( converterInfo != null )
						{
							Exception conversionError;
							converterInfo.ConvertDisplayText( value as string, out conversionError );

							if ( conversionError == null )
								return true;
						}
					}

					// Otherwise the message from the failed constraint check is wrapped in an
					// ArgumentException and returned in error.
					error = new ArgumentException( errorMessage );
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Only for an UnboundField with a non-null binding: throws when BindingPath is set or
		/// BindingMode differs from its default. BindingPath is reported first when both apply.
		/// </summary>
		internal void ValidateBindingSetting( BindingBase binding )
		{
			if ( binding != null )
			{
				UnboundField field = this as UnboundField;

				if ( field != null )
				{
					string conflictingProperty = null;

					if ( field.BindingPath != null )
						conflictingProperty = "BindingPath";
					else if ( !object.Equals( field.BindingMode, UnboundField.BindingModeProperty.DefaultMetadata.DefaultValue ) )
						conflictingProperty = "BindingMode";

					if ( conflictingProperty != null )
						throw new InvalidOperationException( DataPresenterBase.GetString( "LE_InvalidOperationException_26B", new object[] { conflictingProperty } ) );
				}
			}
		}

		/// <summary>
		/// Recomputes IsFixed and the fixed button visibility. Without an owning layout, or when
		/// the presenter lacks fixed field support, both stay false or hidden.
		/// </summary>
		internal void VerifyFixedState()
		{
			bool isFixed = false;
			bool showFixedButton = false;
			FieldLayout fl = this.Owner;

			if ( fl != null )
			{
				isFixed = this.FixedLocation != FixedFieldLocation.Scrollable;

				DataPresenterBase dp = fl.DataPresenter;

				if ( dp == null || !dp.IsFixedFieldsSupportedResolved )
					isFixed = false;
				else if ( this.AllowFixingResolved != AllowFieldFixing.No && GridUtilities.IncludesFixedButton( fl.GetFixedFieldUITypeResolved( isFixed, true ) ) )
					showFixedButton = true;
			}

			// Passing UnsetValue to SetValue clears the local value, so false or hidden is the
			// property's default rather than a stored value.
			this.SetValue( IsFixedPropertyKey, isFixed ? KnownBoxes.TrueBox : DependencyProperty.UnsetValue );
			this.SetValue( FixedButtonVisibilityPropertyKey, showFixedButton ? KnownBoxes.VisibilityVisibleBox : DependencyProperty.UnsetValue );
		}

		#endregion // Internal Methods

		#region Protected Methods

		/// <summary>
		/// Synchronizes the changed editor settings of the field with the specified editor.
		/// </summary>
		/// <param name="propertyName">The name of the changed property.</param>
		/// <param name="editor">The editor to update.</param>
		/// <param name="isInFilterCell">True if the editor is used in a filter cell.</param>
		protected internal virtual void SynchronizeEditorProperty( string propertyName, ValueEditor editor, bool isInFilterCell )
		{
			// For a field that was ever a tree field, editor setting 22 is cleared on the editor
			// while the field itself has no bit for it.
			if ( _wasEverTreeField && ( _editorPropsSetBits & ( 1L << 22 ) ) == 0L )
				this.ClearEditorProperty( editor, 22 );

			// The tree-field check above runs before this early return, so it applies even when no
			// editor setting has changed.
			if ( _editorPropsChangedBits == 0L )
				return;

			long remainingChangedBits = _editorPropsChangedBits;

			// A filter cell returns early unless it uses the field's editor. When it does, bit 26
			// is removed from the changed bits, so that setting is never pushed to a filter cell
			// editor.
			if ( isInFilterCell )
			{
				// filter cells only pick up the settings when they use the field's editor
				if ( this.FilterOperandUITypeResolved != FilterOperandUIType.UseFieldEditor )
					return;

				long excludedBit = 1L << 26;

				if ( this.GetIsEditorPropChanged( excludedBit ) )
					remainingChangedBits &= ~excludedBit;
			}

			// Walks the changed bits from bit 0 upward. Each one is set on the editor if the field
			// has it set, or cleared otherwise. For example, changed bits 0b110 with set bits
			// 0b010 set index 1 and clear index 2.
			int cntr = 0;
			while ( remainingChangedBits != 0 )
			{
				long bitToCheckOff = 1L << cntr;

				if ( ( remainingChangedBits & bitToCheckOff ) != 0L )
				{
					remainingChangedBits &= ~bitToCheckOff;

					if ( this.GetIsEditorPropSet( bitToCheckOff ) )
						this.SetEditorProperty( editor, cntr );
					else
						this.ClearEditorProperty( editor, cntr );
				}

				cntr++;
			}
		}

		#endregion // Protected Methods

		#region Public Methods

		/// <summary>
		/// Returns true if the object should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerialize()
		{
			// always need to serialize if the field isn't auto-generated
			if (false == _autoGenerated)
				return true;

			// check each exposed property individually
			if (this.ShouldSerializeSettings() ||
				this.ShouldSerializeColumnSpan() ||
				this.ShouldSerializeColumn() ||
				this.ShouldSerializeDataType() ||
				this.ShouldSerializeIsExpandable() ||
				this.ShouldSerializeIsPrimary() ||
				this.ShouldSerializeLabel() ||
				this.ShouldSerializeName() ||
				this.ShouldSerializeRow() ||
				this.ShouldSerializeRowSpan() ||
				this.ShouldSerializeVisibility())
				return true;

			return GridUtilities.ShouldSerialize(this);
		}

		#endregion // Public Methods

		#endregion // Methods
	}
}
