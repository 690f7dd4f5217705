using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using System.Linq;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Internal;
using System.Windows.Controls.Primitives;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Selection;


using System.Windows.Automation;
using Infragistics.Windows.Editors;
using System.Windows.Input;
using Infragistics.Shared;
using System.Data;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldLayout Class

	/// <summary>
	/// An object that describes how data is structured when displayed within a DataPresenterBase object.
	/// </summary>
	/// <remarks>
	/// <para class="body">This object defines how data is structured when displayed in the logical tree of the associated <see cref="DataPresenterBase"/> object. Essentially, the 'skeleton' for how data is layed out and displayed is contained within an object instance of this type.</para>
	/// <para class="body">The FieldLayout object itself knows very little about data binding and maintains collections of the more specific objects - containing that functionality - that define a given <see cref="DataPresenterBase"/> schema.</para>
	/// </remarks>
	/// <seealso cref="DataPresenterBase.FieldLayouts"/>
	/// <seealso cref="DataPresenterBase.FieldLayoutInitialized"/>
	/// <seealso cref="DataPresenterBase.FieldLayoutInitializing"/>
	/// <seealso cref="Field"/>
	/// <seealso cref="FieldCollection"/>
	/// <seealso cref="UnboundField"/>
	/// <seealso cref="UnboundField.BindingConverter"/>
	/// <seealso cref="UnboundField.BindingPath"/>
	/// <seealso cref="T:Infragistics.Windows.DataPresenter.Events.FieldLayoutInitializingEventArgs"/>
	/// <seealso cref="T:Infragistics.Windows.DataPresenter.Events.FieldLayoutInitializedEventArgs"/>
	public partial class FieldLayout : DependencyObjectNotifier
	{
        #region Methods

        #region Internal Methods

		#region LayoutPropertyDescriptorProvider

		/// <summary>
		/// Links one field layout to one data source provider. It keeps a per-field array of
		/// property descriptors that is rebuilt lazily whenever the field collection's version
		/// changes.
		/// </summary>
		internal class LayoutPropertyDescriptorProvider
		{
			#region Member Variables

			private FieldLayout							_fieldLayout;
			private PropertyDescriptorProvider			_provider;

			private FieldDescriptor[]					_fieldDescriptors;

			/// <summary>
			/// This holds the Fields.Version value that the cached descriptors were built against.
			/// When it does not match, the next access rebuilds the cache.
			/// </summary>
			private int									_fieldDescriptorVersion;

			// this is used for unbounddatafields whose binding path is non-null but
			// this object has a property descriptor with the path
			private string[]							_unboundFieldsWithPropertyDescriptor;
			/// <summary>
			/// This maps a property name to the unbound field that borrows that property. When
			/// several unbound fields use the same path, only the first one is kept.
			/// </summary>
			private Dictionary<string, Field>			_unboundFieldsWithPropertyDescriptorMap;

			#endregion //Member Variables

			#region Constructor

			internal LayoutPropertyDescriptorProvider( FieldLayout fieldLayout, PropertyDescriptorProvider provider )
			{
				_fieldLayout = fieldLayout;
				_provider = provider;
			}

			#endregion //Constructor

			#region Properties

			#region Private Properties

			private FieldDescriptor[] FieldDescriptors
			{
				get
				{
					this.VerifyFieldDescriptors();
					return _fieldDescriptors;
				}
			}

			#endregion //Private Properties

			#region Internal Properties

			internal FieldLayout FieldLayout
			{
				get { return _fieldLayout; }
			}

			internal PropertyDescriptorProvider Provider
			{
				get { return _provider; }
			}

			#endregion //Internal Properties

			#endregion //Properties

			#region Methods

			#region Internal Methods

			/// <summary>
			/// Stepping the version away from the value that was last verified forces the next
			/// VerifyFieldDescriptors call to rebuild the cache, even though the field collection
			/// itself has not changed.
			/// </summary>
			internal void Dirty()
			{
				_fieldDescriptorVersion--;
			}

			internal FieldDescriptor GetFieldDescriptor( Field field )
			{
				// A negative index, or a field owned by another layout, would read the wrong slot
				// or fall outside the array, so null is returned instead.
				int index = field.Index;

				if ( index < 0 || field.Owner != _fieldLayout )
					return null;

				// The array has one slot per field, indexed by Field.Index. A slot stays null when
				// no property matched that field.
				return this.FieldDescriptors[ index ];
			}

			internal bool HasPropertyDescriptorFor( Field field )
			{
				// This must run first, because the array and map it reads are replaced on every
				// rebuild.
				this.VerifyFieldDescriptors();

				int index = field.Index;

				// A slot is non-null only for an unbound field whose binding path names a data
				// property that has no field of its own.
				return _unboundFieldsWithPropertyDescriptor != null &&
					index >= 0 && index < _unboundFieldsWithPropertyDescriptor.Length &&
					null != _unboundFieldsWithPropertyDescriptor[index];
			}

			internal static bool HasPropertyDescriptorFor( UnboundCell cell )
			{
				Field field = cell.Field;
				DataRecord record = cell.Record;

				LayoutPropertyDescriptorProvider lpdp = null != record ? record.PropertyDescriptorProvider : null;

				return null != lpdp && lpdp.HasPropertyDescriptorFor( field );
			}

			/// <summary>
			/// Returns null when the record has no provider, when no unbound field borrows a
			/// property, or when the name is not in the map.
			/// </summary>
			internal static Field GetUnboundFieldWithPropertyDescriptor( DataRecord record, string propertyDescriptorName )
			{
				LayoutPropertyDescriptorProvider lpdp = record.PropertyDescriptorProvider;
				if ( null != lpdp )
				{
					lpdp.VerifyFieldDescriptors( );

					Dictionary<string, Field> map = lpdp._unboundFieldsWithPropertyDescriptorMap;
					Field field;
					if ( null != map && map.TryGetValue( propertyDescriptorName, out field ) )
						return field;
				}

				return null;
			}

			internal static bool HasUnboundFieldWithPropertyDescriptor( DataRecord record )
			{
				LayoutPropertyDescriptorProvider lpdp = record.PropertyDescriptorProvider;
				if ( null != lpdp )
				{
					lpdp.VerifyFieldDescriptors( );

					Dictionary<string, Field> map = lpdp._unboundFieldsWithPropertyDescriptorMap;
					return null != map && map.Count > 0;
				}

				return false;
			}

			#endregion //Internal Methods

			#region Private Methods

			/// <summary>
			/// This rebuilds the descriptor array whenever the field collection's version has moved
			/// on. Each data property maps to at most one field. After that, unbound fields bound
			/// by path are paired with properties that have no field of their own.
			/// </summary>
			internal void VerifyFieldDescriptors()
			{
				FieldCollection fields = _fieldLayout.Fields;

				if ( null != _fieldDescriptors && _fieldDescriptorVersion == fields.Version )
					return;

				// The version is stored before the rebuild. A rebuild that throws part way through
				// is therefore not retried until the version changes again.
				_fieldDescriptorVersion = fields.Version;

				int count = fields.Count;
				Field[] fieldsBuffer = new Field[count];
				((ICollection<Field>)fields).CopyTo( fieldsBuffer, 0 );

				FieldDescriptor[] oldFieldDescriptors = _fieldDescriptors;
				_fieldDescriptors = new FieldDescriptor[count];

				bool initializedFieldsUsingDataItem = false;

				PropertyDescriptorCollection propertyDescriptors = null;

				try
				{
					propertyDescriptors = _provider.GetProperties();
				}
				catch (Exception)
				{
					// If the provider throws an exception, continue with an 
					// empty collection.
					// 
					propertyDescriptors = new PropertyDescriptorCollection( null );
				}

				for ( int i = 0, count2 = propertyDescriptors.Count; i < count2; i++ )
				{
					PropertyDescriptor propertyDescriptor = propertyDescriptors[i];

					FieldDescriptor oldFieldDescriptor = null != oldFieldDescriptors && oldFieldDescriptors.Length > i ? oldFieldDescriptors[i] : null;

					FieldDescriptor newFieldDescriptor = null;
					Field matchedUnboundDataField = null;

					// The old descriptor is reused only when the PropertyDescriptor is the same
					// instance and its field is still in a collection. This skips the linear
					// search through the fields.
					if ( null != oldFieldDescriptor &&
						oldFieldDescriptor.PropertyDescriptor == propertyDescriptor &&
						null != oldFieldDescriptor.Field && oldFieldDescriptor.Field.Index >= 0 )
					{
						newFieldDescriptor = oldFieldDescriptors[i];
						matchedUnboundDataField = newFieldDescriptor.Field;

						fieldsBuffer[matchedUnboundDataField.Index] = null;
					}
					else
					{
						// The first unclaimed field that matches wins, so a later field with the
						// same match stays unmapped.
						for ( int j = 0; j < count; j++ )
						{
							Field field = fieldsBuffer[j];
							if ( null != field && field.DoesPropertyMatch( propertyDescriptor ) )
							{
								matchedUnboundDataField = field;
								fieldsBuffer[j] = null;
								break;
							}
						}
					}

					// first check to see if we can map to an existing field
					if ( null == newFieldDescriptor && null != matchedUnboundDataField )
					{
						newFieldDescriptor = new FieldDescriptor( matchedUnboundDataField, propertyDescriptor, _provider );

						if (!_fieldLayout.AutoGenerateFieldsResolved && _fieldLayout._fieldLayoutInitializedEventRaised &&
							matchedUnboundDataField.BindingType == BindingType.UseNameBinding &&
							!matchedUnboundDataField.IsPropertyDescriptorInitialized)
						{
							matchedUnboundDataField.DataType = propertyDescriptor.PropertyType;
							matchedUnboundDataField.InitializePropertyDescriptor( propertyDescriptor, true );
							initializedFieldsUsingDataItem = true;
						}

						// This runs for every matched field, including reused descriptors that are
						// being mapped afresh, so default labels follow the current provider.
						matchedUnboundDataField.InitializeDefaultLabel( _fieldLayout.GetLabelFromPropertyDescriptor( propertyDescriptor, this.Provider.Source ) );

					}

					if ( null != newFieldDescriptor )
					{
						_fieldDescriptors[ matchedUnboundDataField.Index ] = newFieldDescriptor;
					}
				}

				// These are cleared before the pass below. When no unbound field qualifies, both
				// stay null, and the HasPropertyDescriptorFor methods return false.
				_unboundFieldsWithPropertyDescriptor = null;
				_unboundFieldsWithPropertyDescriptorMap = null;

				// Now determine if there are any unbound data fields that want to use a property descriptor
				// but weren't bound.
				//
				for ( int i = 0; i < count; i++ )
				{
					Field unmappedField = fieldsBuffer[i];

					// Only fields left unclaimed by the pass above are considered. Fields that use
					// name binding are excluded here.
					if (null != unmappedField && unmappedField.BindingType != BindingType.UseNameBinding)
                    {
						// if the Binding was set, skip it
						PropertyPath propertyPath = unmappedField.GetValue(UnboundField.BindingPathProperty) as PropertyPath;

						// A field with an AlternateBinding supplies its value through that
						// binding, so it is not given a property descriptor.
						if (null != propertyPath && unmappedField.AlternateBinding == null)
						{
							string propertyName = propertyPath.Path;

							PropertyDescriptor propertyDescriptor = propertyDescriptors.Find( propertyName, false );

							if ( null != propertyDescriptor )
							{
								if (null == _unboundFieldsWithPropertyDescriptorMap ||
									false == _unboundFieldsWithPropertyDescriptorMap.ContainsKey( propertyName ))
								{
									// A property that already has its own field keeps that field.
									// Only properties without a field can be borrowed by an
									// unbound field.
									int index = fields.IndexOf(propertyName);

									// if we don't find a field in the collection that matches this
									// unbound field, initialize this field's property descriptor
									// to be the actual data property.
									if (index < 0)
									{
										if (null == _unboundFieldsWithPropertyDescriptorMap)
										{
											// The array is sized to the field count and indexed by
											// field position, matching the check in
											// HasPropertyDescriptorFor.
											_unboundFieldsWithPropertyDescriptor = new string[count];
											_unboundFieldsWithPropertyDescriptorMap = new Dictionary<string, Field>();
										}

										_unboundFieldsWithPropertyDescriptor[i] = propertyName;
										_unboundFieldsWithPropertyDescriptorMap[propertyName] = unmappedField;
									}
								}
							}
						}
					}
				}

				// Customizations are applied again because field data types may have just been set
				// from the data item.
				if ( initializedFieldsUsingDataItem )
				{
					Infragistics.Windows.DataPresenter.DataPresenterBase presenter = _fieldLayout != null ? _fieldLayout.DataPresenter : null;

					if (presenter != null)
						presenter.CustomizationsManager.ApplyCustomizations();
				}
			}

			#endregion //Private Methods

			#endregion //Methods
		}

		#endregion //LayoutPropertyDescriptorProvider

		#region FieldDescriptor

		/// <summary>
		/// Pairs a field with the property descriptor it reads. Where possible it also records the
		/// ADO.NET DataColumn behind that property.
		/// </summary>
		internal class FieldDescriptor
		{
			private Field						_field;
			private PropertyDescriptor			_propertyDescriptor;
			private DataColumn					_column;

			internal FieldDescriptor( Field field, PropertyDescriptor propertyDescriptor, PropertyDescriptorProvider provider )
			{
				_field = field;
				_propertyDescriptor = propertyDescriptor;

				DataColumnPropertyDescriptor dataColumnPropertyDescriptor = _propertyDescriptor as DataColumnPropertyDescriptor;
				
				if ( null != dataColumnPropertyDescriptor )
				{
					_column = dataColumnPropertyDescriptor.Column;
				}
				else
				{
					// When the descriptor is not a DataColumnPropertyDescriptor, the column is
					// looked up by property name in the view's table. If there is no such column,
					// DataColumn stays null.
					DataViewPropertyDescriptorProvider dataViewPropertyDescriptorProvider = provider as DataViewPropertyDescriptorProvider;
					
					if ( null != dataViewPropertyDescriptorProvider && 
						null != dataViewPropertyDescriptorProvider.View &&
						null != dataViewPropertyDescriptorProvider.View.Table )
					{
						DataColumnCollection columns = dataViewPropertyDescriptorProvider.View.Table.Columns;

						if ( null != columns && columns.Contains( propertyDescriptor.Name ) )
						{
							_column = columns[propertyDescriptor.Name];
						}
					}
				}
			}

			internal DataColumn DataColumn
			{
				get
				{
					return _column;
				}
			}

			internal Field Field
			{
				get
				{
					return _field;
				}
			}

			internal PropertyDescriptor PropertyDescriptor
			{
				get
				{
					return _propertyDescriptor;
				}
			}
		}

		#endregion //FieldDescriptor

		#region EnsureUniqueFieldPositions

		/// <summary>
		/// Ensures that no two visible fields are positioned in the same row/column layout.
		/// </summary>
		/// 
		/// <remarks>
		///		<para class="body">
        ///		This method ensures that no two visible fields are positioned in the same row/column layout by stretching the positions as necessary.
		///		</para>
		/// </remarks>
		public void EnsureUniqueFieldPositions()
		{
            // Positions are read into a LayoutInfo, stretched so that nothing overlaps, and
            // written back. Generated styles are invalidated only when something actually moved.
            LayoutInfo layoutInfo = this.GetFieldLayoutInfo(false, false);

			if (null != layoutInfo)
			{
				bool dirtyLayouts = layoutInfo.EnsureItemsDontOverlap();

                // This is written back even when nothing overlapped.
                this.SetFieldLayoutInfo( layoutInfo, true, false );

                if (dirtyLayouts)
                {
                    this.InvalidateGeneratedStylesAsnyc(false, false);
                }
			}
		}

		#endregion //EnsureUniqueFieldPositions

		#region ShowCustomFilterSelectionControl

		/// <summary>
		/// Displays the selection control used to build a custom <see cref="RecordFilter"/> condition.
		/// </summary>
		/// <param name="recordFilter">The <see cref="RecordFilter"/> that is currently specifying a <see cref="FilterComparisonOperator.Custom"/> <see cref="RecordFilterConditionCollection"/> and that is to be modified (or mapped to); the shared <see cref="RecordManager"/> whose data will be used to populate distinct value lists.</param>
		/// <param name="recordManager">The <see cref="RecordManager"/> used to populate any distinct value lists.</param>
		/// <exception cref="ArgumentNullException">The specified <paramref name="recordFilter"/> is null.</exception>
		/// <exception cref="ArgumentException">The specified <paramref name="recordFilter"/>'s <see cref="RecordFilter.Field"/> is not contained within the <see cref="Fields"/> collection.</exception>
		/// <seealso cref="RecordFilter"/>
		/// <seealso cref="RecordFilter.Field"/>
		/// <seealso cref="RecordFilterConditionCollection"/>
		/// <seealso cref="FilterComparisonOperator"/>
		/// <seealso cref="RecordManager"/>
		public void ShowCustomFilterSelectionControl(RecordFilter recordFilter, RecordManager recordManager)
		{
			// Checking for null first keeps recordFilter.Field from throwing a
			// NullReferenceException on the next line.
			GridUtilities.ValidateNotNull(recordFilter, "recordFilter");

			if (false == this.Fields.Contains(recordFilter.Field))
				throw new System.ArgumentException(DataPresenterBase.GetString("LE_MismatchedFieldLayoutInRecordFilter", recordFilter.Field.Name));

			CustomFilterSelectionControl customDialog = new CustomFilterSelectionControl(recordFilter, recordManager);
			CustomFilterSelectionControlOpeningEventArgs e = new CustomFilterSelectionControlOpeningEventArgs(recordFilter, customDialog);
			// Handlers can cancel the opening or change the control before any window is created.
			this.DataPresenter.RaiseCustomFilterSelectionControlOpening(e);

			if (e.Cancel)
				return;

			ToolWindow dialog = new ToolWindow();
			FrameworkElement c = this.DataPresenter;
			dialog.Content = customDialog;
			dialog.ResizeMode = ResizeMode.CanResizeWithGrip;
			dialog.Height = 380;

			// use the title property that will allow the language to specify the title
			dialog.SetBinding(ToolWindow.TitleProperty, Utilities.CreateBindingObject(CustomFilterSelectionControl.TitleDescriptionProperty, BindingMode.OneWay, customDialog));

			// Sharing the presenter's resources lets the dialog pick up the same styles and
			// templates.
			dialog.Resources = this.DataPresenter.Resources;
			dialog.WindowStartupLocation = ToolWindowStartupLocation.CenterOwnerWindow;

			// Focus is moved at Loaded priority through the dispatcher, so it happens after the
			// content is laid out and focusable. An immediate MoveFocus could find no element to
			// focus.
			dialog.Loaded += delegate(object sender, RoutedEventArgs args)
			{
				DispatcherOperationCallback setFocusDelegate = delegate(object param)
					{
						((ToolWindow)param).MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
						return null;
					};

				((ToolWindow)sender).Dispatcher.BeginInvoke(DispatcherPriority.Loaded, setFocusDelegate, sender);
			};

			dialog.Closing += delegate(object sender, System.ComponentModel.CancelEventArgs args)
			{
				ToolWindow dialogWindow = (ToolWindow)sender;
				CustomFilterSelectionControl customFilterSelectionControl = dialog.Content as CustomFilterSelectionControl;
				// The prompt appears only when the window is closed without a DialogResult, such
				// as with the close button, and only when there are unsaved edits. Answering No
				// keeps the dialog open.
				if (false == dialogWindow.DialogResult.HasValue && null != customFilterSelectionControl && customFilterSelectionControl.IsDirty)
				{
					// confirm the change
					MessageBoxResult result = Utilities.ShowMessageBox(
						this,
						customFilterSelectionControl.CancelMessageText,
						customFilterSelectionControl.CancelMessageTitle,
						MessageBoxButton.YesNo,
						MessageBoxImage.Warning);

					// cancel if they chose no
					if (MessageBoxResult.No == result)
					{
						args.Cancel = true;
					}
				}
			};

			dialog.ShowDialog(c, this.OnCustomFilterDialogClosed);
		}

		#endregion //ShowCustomFilterSelectionControl

        #endregion //Internal Methods

        #region Private Methods

        #region SynchronizeSummaryDefinitions

        /// <summary>
        /// This mirrors the summaries of the alignment layout, translating field names through the
        /// field map. When the existing clones already match, the collection is left untouched, so
        /// it does not fire change notifications or lose state.
        /// </summary>
        private void SynchronizeSummaryDefinitions()
        {
            if (this._alignmentFieldLayout == null)
                return;

            SummaryDefinitionCollection sourceSummaries = this._alignmentFieldLayout.SummaryDefinitionsIfAllocated;

            // With no source summaries, this layout's summaries are cleared. If this layout never
            // allocated a collection, none is created.
            if (sourceSummaries == null || sourceSummaries.Count == 0)
            {
                // Clear the summaries if the source layout has none.
                if (this._summaryDefinitions != null)
                    this._summaryDefinitions.Clear();

                return;
            }

            SummaryDefinitionCollection summaryDefinitions = this.SummaryDefinitions;

            // No need to synchronize summaries if the collections are equal
            bool areSame = sourceSummaries.Count == summaryDefinitions.Count;

            if (areSame)
            {
                // Clones are compared with their sources by position, calculator, key, mapped
                // source field and mapped position field. Any difference triggers a full rebuild.
                for (int i = 0; i < summaryDefinitions.Count; i++)
                {
                    SummaryDefinition sourceSummary = sourceSummaries[i];
                    SummaryDefinition summaryClone = summaryDefinitions[i];

                    if (sourceSummary.Calculator != summaryClone.Calculator ||
                        sourceSummary.Key != summaryClone.Key)
                    {
                        areSame = false;
                        break;
                    }

                    // The source summary's field name is translated into this layout's field
                    // before the comparison, because the clone stores the name of the mapped
                    // field.
                    Field sourceField = this.GetFieldFromMappedField(sourceSummary.SourceFieldName);

                    if (sourceField == null || sourceField.Name != summaryClone.SourceFieldName)
                    {
                        areSame = false;
                        break;
                    }

                    string sourcePositionFieldName = sourceSummary.PositionFieldName;
                    string clonePositionFieldName = summaryClone.PositionFieldName;

                    if (sourcePositionFieldName != clonePositionFieldName)
                    {
						// A position name that is set on only one side counts as a difference.
						if (string.IsNullOrEmpty(sourcePositionFieldName) ||
							string.IsNullOrEmpty(clonePositionFieldName))
						{
							areSame = false;
							break;
						}

                        Field sourcePositionField = this.GetFieldFromMappedField(sourcePositionFieldName);
                        Field clonePositionField = this.GetFieldFromMappedField(clonePositionFieldName);

						if (sourcePositionField == null || clonePositionField == null ||
							sourcePositionField != clonePositionField.MappedTreeField)
						{
							areSame = false;
							break;
						}
                    }

                    // IsVisible is copied in place instead of causing a rebuild. If a later entry
                    // differs, the collection is rebuilt anyway.
                    if (sourceSummary.IsVisible != summaryClone.IsVisible)
                        summaryClone.IsVisible = sourceSummary.IsVisible;
                }

                if (areSame)
                    return;
            }

            // Clearing happens before the field-map check. An empty map therefore leaves this
            // layout with no summaries.
            summaryDefinitions.Clear();

			// If the fieldmap does not exist, or is empty, there is nothing to synchronize.
			if (_fieldMap != null && _fieldMap.Count > 0)
            {
                foreach (SummaryDefinition sourceSummary in sourceSummaries)
                {
                    Field sourceField = this.GetFieldFromMappedField(sourceSummary.SourceFieldName);
                    
                    // A summary whose field has no mapped counterpart in this layout is dropped.
                    if (sourceField != null)
                    {
                        // Clone the summary and synchronize its SourceFieldName.
						SummaryDefinition summaryClone = DataPresenterExportControlBase.CloneHelper(sourceSummary, false) as SummaryDefinition;

                        summaryClone.SourceFieldName = sourceField.Name;

                        // Synchronize this summary's PositionFieldName if there is one.
                        string positionFieldName = sourceSummary.PositionFieldName;

						if (!string.IsNullOrEmpty(positionFieldName))
						{
							// When the summary is positioned under its own source field, it
							// follows that field's mapped name.
							if (positionFieldName == sourceField.Name)
							{
								summaryClone.PositionFieldName = sourceField.Name;
							}
							else
							{
								Field positionField = this.GetFieldFromMappedField(positionFieldName);

                            	// If the position field cannot be mapped, the clone keeps whatever
                            	// PositionFieldName the clone helper gave it.
                            	if (positionField != null)
                                	summaryClone.PositionFieldName = positionField.Name;
							}
						}
                        
                        // Add it to the cloned collection
                        summaryDefinitions.Add(summaryClone);
                    }
                }
            }
        }

        #endregion //SynchronizeSummaryDefinitions

        #region VerifyActiveCell

        private void VerifyActiveCell()
        {
            // sometimes we destroy data records which will result in the fields
            // being invalidated (e.g. AdjustForLayout). We can detect this
            // and also unbind the active cell in this way
            if ( null != this._presenter )
            {
                Cell activeCell = this._presenter.ActiveCell;

                // An active cell whose field is no longer valid is released, so the presenter does
                // not keep a cell from a discarded layout.
                if ( null != activeCell && !activeCell.Field.IsValid )
                    this._presenter.ActiveCell = null;
            }
        }

        #endregion //VerifyActiveCell

        #region VerifyFiltersAreSynchronized
        private void VerifyFiltersAreSynchronized()
        {
            FieldLayout alignmentFL = this.AlignmentFieldLayout;

            // The flag is set before synchronizing, so this runs once until something resets it,
            // and a reentrant call returns immediately.
            if (this._areFiltersSynchronized == true || alignmentFL == null)
                return;

            this._areFiltersSynchronized = true;

			this.RecordFilters.SynchronizeTreeFilters();
		}
        #endregion //VerifyFiltersAreSynchronized

        #region VerifyLayoutManagers

        /// <summary>
        /// Both managers are created once and never replaced here. The version check only limits
        /// how often they are created. Both managers are verified on every call.
        /// </summary>
        private void VerifyLayoutManagers()
        {
			if (_verifiedLayoutManagerVersion != LayoutManagerVersion)
			{
				_verifiedLayoutManagerVersion = LayoutManagerVersion;

				if (null == this._cellLayoutManager)
				{
					this._cellLayoutManager = GridUtilities.CreateGridBagLayoutManager(this, LayoutManagerType.Record);
				}

				if (null == this._labelLayoutManager)
				{
					this._labelLayoutManager = GridUtilities.CreateGridBagLayoutManager(this, LayoutManagerType.Header);
				}
			}

			// We need to verify both layout managers so the labels can 
			// leverage that layout.
			this._labelLayoutManager.VerifyLayout();

			this._cellLayoutManager.VerifyLayout();
        }

        #endregion // VerifyLayoutManagers

        #region Methods specific to AlignedFieldLayouts which sync values with main fieldlayout

		#region SynchronizeSortedFields

		/// <summary>
		/// This mirrors the alignment layout's sort and group-by descriptions. Each field is
		/// swapped for its mapped field, and descriptions whose field is not in the map are
		/// dropped.
		/// </summary>
		private void SynchronizeSortedFields()
		{
			if (this._alignmentFieldLayout == null)
				return;

			FieldSortDescriptionCollection sourceFSDS = this._alignmentFieldLayout.SortedFields;

			if ( sourceFSDS == null || sourceFSDS.Count == 0 )
			{
				// Clear the collection if the source layout has no field sort descriptions
				if ( this._sortedFields != null )
					this._sortedFields.Clear();

				return;
			}

			// No need to synchronize sorted fields if the collections are equal
			bool areSame = sourceFSDS.Count == this.SortedFields.Count;

			if ( areSame )
			{
				for (int i = 0; i < sourceFSDS.Count; i++)
				{
					FieldSortDescription fsdSource = sourceFSDS[i];
					// _sortedFields is non-null here, because the SortedFields getter used just
					// above allocates it.
					FieldSortDescription fsdClone = this._sortedFields[i];

                    if (fsdSource.Direction != fsdClone.Direction || fsdSource.IsGroupBy != fsdClone.IsGroupBy)
                    {
						areSame = false;
						break;
					}

					Field sourceField = fsdSource.Field;
					if (sourceField == null)
						sourceField = this.GetFieldFromMappedField(fsdSource.FieldName);

					Field cloneField = fsdClone.Field;
					if (cloneField == null)
						cloneField = this.GetFieldFromMappedField(fsdClone.FieldName);

					// Fields are resolved by object first and by name second. Two descriptions
					// count as the same only when the clone's field maps back to the source field.
					if (cloneField == null || sourceField == null || sourceField != cloneField.MappedTreeField)
					{
						areSame = false;
						break;
					}
				}

				if ( areSame )
					return;
			}

			// BeginUpdate and EndUpdate group the clear and the re-adds into one change. They must
			// stay paired, or later notifications stay suspended.
			this.SortedFields.BeginUpdate();

			// Clear the collection just in case anything got added earlier
			this.SortedFields.Clear();


			if ( this._fieldMap != null && this._fieldMap.Count > 0 )
			{
				// Iterate through the collection from the source layout, and regenerate the field sort descriptions.  This
				// way, the field may be swapped out for it's mapped field if this field layout is on one side of a 2d
				// grouping, or we will just use the same field if this field layout is a main vertical grouping layout.

				Field				mappedField;

				foreach ( FieldSortDescription sourceFSD in sourceFSDS )
				{
					// The lookup uses the source Field object, so a description whose Field is
					// null or not in the map is skipped.
					if (this._fieldMap.TryGetValue( sourceFSD.Field, out mappedField ) )
					{
						this.SortedFields.Add( new FieldSortDescription( mappedField.Name, sourceFSD.Direction, sourceFSD.IsGroupBy ) );
					}
				}
			}

			this.SortedFields.EndUpdate();
		}

		#endregion //SynchronizeSortedFields

		#endregion //Methods specific to AlignedFieldLayouts which sync values with main fieldlayout

        #endregion // Private Methods

        #endregion // Methods

		// internal helper class used when resolving/setting the labels
		private class LabelComparer : IEqualityComparer<object>
		{
			/// <summary>
			/// Two strings are equal when they match under a case-sensitive, culture-aware
			/// comparison. Any other values are equal only when they are the same reference. A
			/// string is never equal to a non-string.
			/// </summary>
			bool IEqualityComparer<object>.Equals(object x, object y)
			{
				string xString = x as string;
				string yString = y as string;

				if (xString != null)
				{
					if (yString == null)
						return false;

					return 0 == string.Compare(xString, yString, false);
				}

				return x == y;
			}

			int IEqualityComparer<object>.GetHashCode(object obj)
			{
				// A null obj throws here. Strings hash by their contents, which is consistent with
				// the case-sensitive comparison.
				return obj.GetHashCode();
			}
		}
    }

	#endregion //FieldLayout Class
}
