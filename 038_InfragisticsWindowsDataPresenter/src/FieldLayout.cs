using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Diagnostics;
using System.Security.Permissions;
using System.Windows.Threading;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Automation.Peers;
using Infragistics.Windows.Automation.Peers.DataPresenter;
using Infragistics.Windows.DataPresenter.Extensibility;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Media;
using System.Collections;
using Infragistics.Windows.Licensing;
using System.Linq;
using System.Reflection.Emit;
using Infragistics.Windows.DataPresenter.FieldLayoutPanels;
using System.Text;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Themes;
using System.Windows.Input;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldLayout Class

	/// <summary>
	/// Object that represents a collection of fields to be shown in a grid, its layout and associated settings.
	/// </summary>
	/// <seealso cref="Field"/>
	/// <seealso cref="FieldCollection"/>
	/// <seealso cref="FieldName"/>
	/// <seealso cref="FieldLayoutCollection"/>
	/// <seealso cref="FieldLayoutSettings"/>
	public partial class FieldLayout : DependencyObjectNotifier
	{
		#region Private Methods

		#region VerifyTreeMappings

		/// <summary>
		/// Rebuilds the tree-view mapping from the default layout's fields onto this layout's
		/// fields. Matching runs in passes: label against label, then this field's label against a
		/// default field's name, then name against name. Every default field left unmatched that is
		/// visible and valid gets a PlaceholderField, so each mapped layout lines up with the
		/// default layout's columns.
		/// </summary>
		private void VerifyTreeMappingsImpl()
		{
			// Cleared first so that the early returns below also count as a completed
			// verification.
			_areTreeFieldMappingsDirty = false;

			FieldLayout defaultFieldLayout = _presenter.DefaultFieldLayout;

			// An alignment layout other than the current default layout is stale and is dropped
			// before anything else runs.
			if (null != _alignmentFieldLayout &&
				defaultFieldLayout != _alignmentFieldLayout)
				this.AlignmentFieldLayout = null;

			if (null == defaultFieldLayout)
			{
				if (null != _fieldMap)
					_fieldMap.Clear();

				// SSP 1/29/09 TFS13253
				// 
				if (null != _placeholderFields)
				{
					_placeholderFields = null;
					_placeholderFieldsVersion++;
				}

				return;
			}

			// SSP 1/13/09 TFS12528
			// Need to do this in case defaultFieldLayout == this.
			// 
			// --------------------------------------------------------------------------------------
			FieldCollection defaultFields = defaultFieldLayout.Fields;

			// Build a map of labels to fields.
			//
			Dictionary<object, Field> labelsToFields = new Dictionary<object, Field>( new LabelComparer( ) );
			// This loop runs even when the default layout is this layout, so that MappedTreeField
			// on every default field is reset before any mapping is rebuilt.
			for ( int i = 0, count = defaultFields.Count; i < count; i++ )
			{
				Field defaultField = defaultFields[i];

				// Expandable fields never take part in tree mapping, on either side.
				if ( defaultField.IsExpandableResolved )
					continue;

				object label = defaultField.Label;
				// A null or repeated label gets a fresh object key. The field can then never be
				// matched by label but still reaches the name map through labelsToFields.Values.
				// For example, two default fields both labelled "Id" leave only the first
				// matchable by label.
				if ( null == label || labelsToFields.ContainsKey( label ) )
					label = new object( );

				labelsToFields[label] = defaultField;

				// SSP 4/2/12 TFS95574
				// 
				defaultField.MappedTreeField = null;
			}
			// --------------------------------------------------------------------------------------

			// If the DefaultFieldLayout is this field layout or if this is not in tree view then
			// just clear the map and return.
			//
			if ( defaultFieldLayout == this || ! _presenter.IsTreeView )
			{
				// With no mapping in effect, placeholders are dropped and the version is bumped so
				// that consumers of the placeholder list refresh.
				_fieldMap = null;

				// SSP 1/29/09 TFS13253
				// 
				if ( null != _placeholderFields )
				{
					_placeholderFields = null;
					_placeholderFieldsVersion++;
				}

				return;
			}

			// Auto-size information depends on the mapping and is discarded before the mapping is
			// rebuilt.
			_autoSizeInfo = null;

			// Keep the reference to the old field map.
			//
			Dictionary<Field, Field> previousFieldMap = _fieldMap;
			// The old map and placeholders are kept so that placeholder instances can be reused
			// below instead of being recreated.
			PlaceholderField[] oldPlaceholderFields  = _placeholderFields;

			this._fieldMap = new Dictionary<Field, Field>( );					

			// Make sure the default field layout is set as the alignment field layout when shown in tree view.
			// This is very important.
			//
			this.AlignmentFieldLayout = defaultFieldLayout;

			List<Field> fieldsWithoutMatchingLabel = new List<Field>( );

			// Iterate over the fields. Find any fields that have matching labels and use those.
			// Fields that don't have matching labels are collected into a list which is iterated
			// over later to search for matching names.
			//
			foreach ( Field field in this.Fields )
			{
				if ( field.IsExpandableResolved )
					continue;

				// Fields with a null label never enter fieldsWithoutMatchingLabel, so they keep
				// whatever MappedTreeField they had and are never set to UnMappedField.
				if ( null != field.Label )
				{
					Field defaultField;
					if ( labelsToFields.TryGetValue( field.Label, out defaultField ) )
					{
						field.MappedTreeField = defaultField;

						// Removing the matched entry gives one-to-one mapping: a second field with
						// the same label cannot claim the same default field.
						labelsToFields.Remove( field.Label );

						_fieldMap.Add( defaultField, field );
					}
					else
					{
						fieldsWithoutMatchingLabel.Add( field );
					}
				}
			}

			// Go through the labelsToFields map and build a map of names to fields.
			//
			Dictionary<string, Field> namesToFields = new Dictionary<string, Field>( StringComparer.Ordinal );
			// Only default fields that the label pass left unclaimed are candidates for the name
			// passes. Names are compared ordinally, so matching is case-sensitive.
			foreach ( Field defaultField in labelsToFields.Values )
				namesToFields[defaultField.Name] = defaultField;

			// If there are any fields left in the fieldsWithoutMatchingLabel list then iterate over
			// them and find any matching name.
			//
			if ( fieldsWithoutMatchingLabel.Count > 0 )
			{
				Field defaultField;

				// Now we go through all the fields without matching labels and see if their
				// label matches any names of the fields in the default field layout. If so
				// then that field is considered fully mapped.
				//
				for ( int i = 0; i < fieldsWithoutMatchingLabel.Count; i++ )
				{
					Field field = fieldsWithoutMatchingLabel[i];

					Debug.Assert( field.Label is string 
						, "We shouldn't be trying to map fields whose label is not a string." );

					string label = field.Label as string;
					if ( null != label && namesToFields.TryGetValue( label, out defaultField ) )
					{
						field.MappedTreeField = defaultField;
						namesToFields.Remove( label );

						_fieldMap.Add( defaultField, field );

						// The index is decremented after RemoveAt so that the element shifted into
						// slot i is not skipped.
						fieldsWithoutMatchingLabel.RemoveAt( i-- );
					}
				}

				// If there are more fields left then go through them and see if their names match.
				//
				if ( fieldsWithoutMatchingLabel.Count > 0 )
				{
					for ( int i = 0; i < fieldsWithoutMatchingLabel.Count; i++ )
					{
						Field field = fieldsWithoutMatchingLabel[i];
						string name = field.Name;

						if ( namesToFields.TryGetValue( name, out defaultField ) )
						{
							field.MappedTreeField = defaultField;
							namesToFields.Remove( name );

							_fieldMap.Add( defaultField, field );

							fieldsWithoutMatchingLabel.RemoveAt( i-- );
						}
					}
				}
			}


			// For the rest of the unmapped fields set the _mappedField to Unmapped.
			//
			if ( fieldsWithoutMatchingLabel.Count > 0 )
			{
				// Anything still unmatched is marked with the UnMappedField sentinel rather than
				// null. Null was the reset state given to default fields above.
				foreach ( Field field in fieldsWithoutMatchingLabel )
				{
					field.MappedTreeField = Field.UnMappedField;
				}
			}

			// A layout with nothing mapped gets only a debugger diagnostic. The rest of the method
			// still runs, so placeholders may still be generated.
			if ( _fieldMap.Count == 0 )
			{
				Field fl = this.ParentField;

				StringBuilder builder = new StringBuilder( );
				builder.Append( string.Format( "There are no fields in FieldLayout: '{0}'", this ) );

				if ( null != fl )
					builder.Append( string.Format( " (from parent field: '{0}')", fl ) );

				builder.Append( " that map to fields in the default FieldLayout. " );
				builder.Append( Environment.NewLine );

				if ( null != fl )
				{
					builder.Append( string.Format( "  - To collapse these records set the {0} Field's Visibility property to 'Collapsed'. ", fl.Name ) );
					builder.Append( Environment.NewLine );
				}

				builder.Append( "  - To map a field from this FieldLayout set its 'Label' property so that it matches a field's Label or Name in the default FieldLayout." );
				builder.Append( Environment.NewLine );

				GridUtilities.LogDebuggerError( builder.ToString( ) );
			}

			// Finally, gather all the unmapped fields into a map and compare that with the existing
			// list of tree unmapped fields to determine whether we need to re-generate the list.
			//
			if ( namesToFields.Count > 0 )
			{
				// The values are copied to a list because namesToFields is modified while the loop
				// runs. Collapsed or invalid default fields get no placeholder.
				List<Field> fields = new List<Field>( namesToFields.Values );
				for ( int i = 0; i < fields.Count; i++ )
				{
					Field unmappedDefaultField = fields[i];
					Visibility visibility = unmappedDefaultField.VisibilityResolved;
					if ( visibility == Visibility.Collapsed || ! unmappedDefaultField.IsValid )
						namesToFields.Remove( unmappedDefaultField.Name );
				}
			}


			// SSP 3/25/09 TFS16292
			// Update existing placeholder fields if necessary otherwise create new ones.
			// 
			bool canUseExistingPlaceholderFields = false;
			if ( null != oldPlaceholderFields && oldPlaceholderFields.Length > 0 )
			{
				// Existing placeholders are reused only when both the count and the set of default
				// fields they stand for are unchanged. This avoids churning the placeholder
				// version.
				if ( oldPlaceholderFields.Length == namesToFields.Count )
				{
					// If the collections have the same content, then use the existing placeholder
					// fields.
					canUseExistingPlaceholderFields = true;
					for ( int i = 0; i < oldPlaceholderFields.Length; i++ )
					{
						PlaceholderField placeholderField = oldPlaceholderFields[i];
						if ( ! namesToFields.ContainsValue( placeholderField.MappedTreeField ) )
						{
							canUseExistingPlaceholderFields = false;
							break;
						}
					}
				}

				if ( ! canUseExistingPlaceholderFields )
				{
					for ( int i = 0; i < oldPlaceholderFields.Length; i++ )
					{
						PlaceholderField placeholderField = oldPlaceholderFields[i];
						// Discarded placeholders get index -1 so they no longer claim a slot, even
						// if some are reused below through previousFieldMap.
						placeholderField.SetPlaceholderIndex( -1 );
					}
				}
			}

			if ( canUseExistingPlaceholderFields )
			{
				// _placeholderFields still equals oldPlaceholderFields here. Only the new
				// _fieldMap needs their entries added back.
				if ( null != _placeholderFields )
				{
					for ( int i = 0; i < _placeholderFields.Length; i++ )
					{
						PlaceholderField placeholderField = _placeholderFields[i];
						_fieldMap.Add( placeholderField.MappedTreeField, placeholderField );
					}
				}
			}
			else
			{
				if ( 0 == namesToFields.Count )
				{
					_placeholderFields = null;
				}
				else
				{
					_placeholderFields = new PlaceholderField[ namesToFields.Count ];

					int count = 0;
					foreach ( Field defaultField in namesToFields.Values )
					{
						PlaceholderField placeholderField;
						Field previousField;
						// A placeholder from the previous map is reused for the same default
						// field, so anything holding that instance stays valid.
						if ( null != previousFieldMap && previousFieldMap.TryGetValue( defaultField, out previousField )
						     && previousField.IsPlaceholderForTreeView )
						{
							placeholderField = previousField as PlaceholderField;
						}
						else
						{
							placeholderField = new PlaceholderField( this, defaultField );
						}

						_fieldMap.Add( defaultField, placeholderField );
						placeholderField.SetPlaceholderIndex( count );

						_placeholderFields[count] = placeholderField;
						count++;
					}
				}

				// SSP 8/17/12 - NAS12.2 Field Chooser Dialog
				// 
				_placeholderFieldsVersion++;
			}

			// Synchronize sorted fields as now depending on what fields have been mapped
			// to the alignment field layout, we may need to add or remove some field sort 
			// descriptions.
			//
			this.SynchronizeSortedFields( );

			// SSP 3/16/12 TFS99605
			//
			this.SynchronizeSummaryDefinitions( );

			// SSP 3/17/10 TFS26328
			// Fix the filters before we notify the RecordManager of new fields. That way the code
			// that notifies the RecordManager can take into acount the new filter field set.
			// Now after we re-generated the mapping. Check for existing filters and remap the
			// filters as necessary.
			// 
			this.VerifyFiltersAreSynchronized( );

			// Mapping of fields has changed, so notify all the records of it by bumping version
			// of FieldCollection. See comments in RecordManager.VerifyRecordLink for why we need
			// to do this.
			// 
			_fields.BumpVersion( );
		}

		#endregion // VerifyTreeMappings

		#region ClearCachedTreeField

		/// <summary>
		/// Forgets the cached tree field and marks tree mappings dirty. The old field's IsTreeField
		/// flag is cleared at once for a synchronous control; otherwise it is deferred and
		/// re-evaluated against the then-current TreeField.
		/// </summary>
		private void ClearCachedTreeField()
		{
			if (null != this._treeField)
			{
				Field oldTreeField = this._treeField;

				// This is called from synchronous path as well as asynchronous path and when it's
				// called from async path, we need to check whether this field is no longer
				// the designated tree field and clear the TreeNodeDescription stuff on it.
				//
				if (null != _presenter)
				{
					if (_presenter.IsSynchronousControl)
					{
						oldTreeField.IsTreeField = false;
					}
					else
					{
						// Use dispatcher to callback as this will queue up the action so there's no
						// need to worry about TreeField property getting set to another field.
						//
						this.Dispatcher.BeginInvoke(new Action(delegate
						{
							// This runs later on the dispatcher, so TreeField may have been set
							// back to the same field by then. A comparison is used instead of
							// simply clearing the flag.
							oldTreeField.IsTreeField = Object.ReferenceEquals(oldTreeField, this.TreeField);
						}));
					}
				}

				this._treeField = null;

				this._areTreeFieldMappingsDirty = true;
			}
			else if (null != this._presenter && this.IsInitialized)
			{
				// With no cached tree field, mappings become dirty only in tree view. This
				// assignment can also clear a pending dirty flag when the control is not in tree
				// view.
				this._areTreeFieldMappingsDirty = _presenter.IsTreeView;
			}
		}

		#endregion // ClearCachedTreeField	
    
		#region GetResolvedValue

		// SSP 7/23/08 BR34780
		// 
		private T GetResolvedValue<T>( DependencyProperty property, T defaultValue, T defaultResolvedValue )
		{
			if ( null != _settings )
			{
				T value = (T)_settings.GetValue( property );
				if ( ! object.Equals( defaultValue, value ) )
					return value;
			}

			FieldLayoutSettings settings = null != _presenter ? _presenter.FieldLayoutSettingsIfAllocated : null;
			if ( null != settings )
			{
				T value = (T)settings.GetValue( property );
				if ( ! object.Equals( defaultValue, value ) )
					return value;
			}

			return defaultResolvedValue;			
		}

		#endregion // GetResolvedValue

		#region HasStarFields

		/// <summary>
		/// Returns true if any field in the layout has a star width (width is true) or a star
		/// height (width is false).
		/// </summary>
		internal bool HasStarFields( bool width )
		{
			foreach ( Field field in this.Fields )
			{
				if ( field.IsInLayout )
				{
					LayoutValue layoutValue = field.GetWidthOrHeight( width );
					if ( layoutValue.IsStar )
						return true;
				}
			}

			return false;
		}

		#endregion // HasStarFields

		#region InitializeHeaderPresenter

		// SSP 4/3/08 - HeaderItems
		// 
		private void InitializeHeaderPresenter( HeaderPresenter headerPresenter )
		{
			// The version binding gives the header presenter a changing value whenever the
			// layout's InternalVersion changes.
			headerPresenter.Content = this;
			headerPresenter.SetBinding( HeaderPresenter.ContentTemplateProperty,
				Utilities.CreateBindingObject( "HeaderAreaTemplate", BindingMode.OneWay, this ) );

			// SSP 4/4/08
			// 
			// --------------------------------------------------------------------
			headerPresenter.SetBinding( HeaderPresenter.InternalVersionProperty,
				Utilities.CreateBindingObject( FieldLayout.InternalVersionProperty, BindingMode.OneWay, this ) );
			// --------------------------------------------------------------------
		}

		#endregion // InitializeHeaderPresenter

		#region InvalidateCellContentAlignmentResolved

		// SSP 1/27/09 - Improved Row Layout functionality
		// 
		private void InvalidateCellContentAlignmentResolved(  )
		{
			FieldCollection fields = _fields;

			if ( null != fields )
			{
				for ( int i = 0, count = fields.Count; i < count; i++ )
				{
					fields[i].DirtyCellContentAlignmentCache( );
				}
			}
		}

		#endregion // InvalidateCellContentAlignmentResolved

		#region OnAlignmentLayoutFilterVersionChanged

		/// <summary>
		/// The filter resync is deferred to the dispatcher. Several version changes before it runs
		/// collapse into one sync, because VerifyFiltersAreSynchronized returns early once the flag
		/// is set again.
		/// </summary>
		private void OnAlignmentLayoutFilterVersionChanged()
		{
			this._areFiltersSynchronized = false;
			Dispatcher.CurrentDispatcher.BeginInvoke( new Action( this.VerifyFiltersAreSynchronized ) );
		}

		#endregion // OnAlignmentLayoutFilterVersionChanged

		#region OnCustomFilterDialogClosed

		private void OnCustomFilterDialogClosed( ToolWindow toolWindow, bool? dialogResult )
		{
			// AS 11/26/10 TFS54624
			// The buttons are defined in the DataPresenter resources, so we need to just clear the resources.
			//
			toolWindow.Resources = null;
			
			// AS 3/7/12 TFS105081
			// When the window was closed, IsKeyboardFocusWithin on the grid was still true which was
			// preventing the active cell from being updated. If we restore focus to the headerpresenter
			// it will re-update the active cell.
			//
			if (null != _presenter && _presenter.IsKeyboardFocusWithin)
			{
				DependencyObject focusScope = FocusManager.GetFocusScope(_presenter);
				FrameworkElement focusedElement = FocusManager.GetFocusedElement(focusScope) as FrameworkElement;

				if (null != focusedElement)
				{
					LabelPresenter element = Utilities.GetAncestorFromType(focusedElement, typeof(LabelPresenter), true, _presenter) as LabelPresenter;

					// Focus is restored only when it was on a label of this presenter. It goes to
					// the active record's presenter, or to the presenter itself when that record
					// is not shown.
					if (null != element && element.DataPresenter == _presenter)
					{
						Record record = _presenter.ActiveRecord;
						RecordPresenter rp = null != record ? record.AssociatedRecordPresenter : null;

						if (null != rp)
							rp.Focus();
						else
							_presenter.Focus();
					}
				}
			}
		}

		#endregion // OnCustomFilterDialogClosed

		#region OnAlignmentFieldLayoutPropertyChanged

		// SSP 1/13/09
		// 
		private void OnAlignmentFieldLayoutPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			string propName = e.PropertyName;

			if ( "GridColumnWidthVersion" == propName )
			{
				this.BumpLayoutItemVersion( );
				return;
			}

			if ( "LayoutManagerVersion" == propName )
			{
				this.DirtyFixedState( );
				return;
			}

			if ( "SortVersion" == propName )
			{
				this.SynchronizeSortedFields( );
				return;
			}

			// SSP 3/16/12 TFS99605
			// 
			if ( "SpecialRecordsVersion" == propName )
			{
				this.SynchronizeSummaryDefinitions( );
				return;
			}
		}

		#endregion // OnAlignmentFieldLayoutPropertyChanged

		#region OnFieldCollectionChanged

		private void OnFieldCollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			// SSP 3/17/08 - NestedFieldLayoutsEmbeddedInFields
			// 
			this.OnFieldCollectionChanged(
				e.Action == NotifyCollectionChangedAction.Reset,
				((FieldCollection)sender).Count > 0 );
		}

		/// <summary>
		/// The defaults treat the call as a reset of a non-empty collection. A reset, or a
		/// collection with no fields, marks the fields as uninitialized.
		/// </summary>
		private void OnFieldCollectionChanged( bool isReset = true, bool hasFields = true )
		{
			// We are going to process the field collection change now.
			// 
			_fieldCollectionChangePending = null;

		
			// SSP 9/9/11 TFS87271
			// Reset the _hasUnboundFieldsWithoutBindings as well.
			// 
			_hasUnboundFieldsWithoutBindings = null;

			// [CDC] Skip handling CollectionChanged events if we are in the 
			// middle of field initialization
			if(_isInFieldInitialization)
				return;

			// SSP 3/6/09 TFS15877
			// Compute whether fields have been initialized in addition to everything else we are
			// doing in this method.
			// 
			// --------------------------------------------------------------------------------------
			if ( ! hasFields | isReset )
			{
				_areFieldsInitialized = false;
			}
			// --------------------------------------------------------------------------------------

			this.DirtyFixedState( );

			this.TemplateDataRecordCache.BumpCacheVersion( true );

			if ( null != _presenter && _presenter.IsInitialized )
			{
				// SSP 12/16/08 - IDataErrorInfo Support
				// 
				this.InvalidateGeneratedStylesAsnyc( true, isReset );

				GridUtilities.NotifyCalcAdapter( _presenter, this, "Fields", null );
			}
		}

		#endregion // OnFieldCollectionChanged

		#region OnNewFieldLayoutSettings

		private void OnNewFieldLayoutSettings( )
		{
			if ( null != _settings )
			{
				// The handler is attached on every call, so the caller must detach it from the
				// previous settings object to avoid duplicate notifications.
				_settings.PropertyChanged += this.OnSettingsPropertyChanged;

				if ( _settings.HasFieldBinding )
				{
					DataPresenterBase dp = this.DataPresenter;
					if ( null != dp )
						_settings.SetCurrentValue( DataContextProperty, this.DataContext );
				} 
			}
		}

		#endregion // OnNewFieldLayoutSettings

		#region OnNewFieldSettings

		private void OnNewFieldSettings( )
		{
			// SSP 10/6/08
			// Support for binding of field settings.
			// 
			if ( null != _cachedFieldSettings )
			{
				// The same rule applies as for layout settings: the handler is attached here, and
				// the DataContext is forwarded only when there is a presenter.
				_cachedFieldSettings.PropertyChanged += this.OnFieldSettingsPropertyChanged;

				if ( _cachedFieldSettings.HasFieldBinding )
				{
					DataPresenterBase dp = this.DataPresenter;
					if ( null != dp )
						_cachedFieldSettings.SetCurrentValue( DataContextProperty, this.DataContext );
				}
			}
		}

		#endregion // OnNewFieldSettings

		#region OnSettingsPropertyChanged

		private void OnSettingsPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			DataPresenterBase dp = this.DataPresenter;
			ProcessFieldLayoutSettingsPropertyChanged( e, _settings, this, null != dp, this, dp );
		}

		#endregion // OnSettingsPropertyChanged

		#region PostDelayedInvalidation

		internal void PostDelayedInvalidation( bool invalidateTemplates = true )
		{
			// Invalidation is skipped during field initialization, because that process is
			// expected to invalidate once when it finishes.
			if ( null != _presenter && !_isInFieldInitialization )
				_presenter.InvalidateGeneratedStylesAsync( invalidateTemplates );
		}
		
		#endregion // PostDelayedInvalidation

		#region ProcessLabelChangeInTreeViewAsync

		// SSP 4/2/12 TFS95574
		// 
		private void ProcessLabelChangeInTreeViewAsync( )
		{
			this.ClearCachedTreeField( );

			// Only one deferred reprocess is queued at a time. _fieldCollectionChangePending is
			// cleared when OnFieldCollectionChanged runs.
			if ( null == _fieldCollectionChangePending )
			{
                _fieldCollectionChangePending = Dispatcher.CurrentDispatcher.BeginInvoke( new Action( delegate
                    {
				        this.ClearCachedTreeField( );
                        this.OnFieldCollectionChanged( true, true );
                    } ) );
			}
		}

		#endregion // ProcessLabelChangeInTreeViewAsync

		#region ProcessPendingFieldsToRefresh

		/// <summary>
		/// Refreshes cell values of the pending fields in records of this layout that are in view,
		/// plus the active record if it has a presenter. A HashSet keeps each record from being
		/// refreshed twice.
		/// </summary>
		private void ProcessPendingFieldsToRefresh()
		{
			List<Field> fields = new List<Field>( );

			// The pending set is copied and cleared before the refresh, so fields queued during
			// the refresh start a new batch.
			foreach ( Field field in _pendingFieldsToRefresh )
				fields.Add( field );

			_pendingFieldsToRefresh = null;

			DataPresenterBase dataPresenter = this.DataPresenter;
			if ( null == dataPresenter )
				return;

			Record[] records = dataPresenter.GetRecordsInView( true );

			HashSet hash = new HashSet( );
			foreach ( Record record in records )
			{
				DataRecord dataRecord = record as DataRecord;

				if ( null != dataRecord && dataRecord.FieldLayout == this )
					hash.Add( dataRecord );
			}

			DataRecord activeRecord =
				null != dataPresenter ? dataPresenter.ActiveRecordInternal as DataRecord : null;
			
			if ( null != activeRecord && null != activeRecord.AssociatedRecordPresenter 
				&& activeRecord.FieldLayout == this )
				hash.Add( activeRecord );

			foreach ( DataRecord dataRecord in hash )
				dataRecord.RefreshCellValues( fields, true );

			// SSP 1/11/12 TFS63624, TFS63289
			// Bump the filter record version 
			// 
			this.BumpRecordFilterVersion( );

			// SSP 3/16/12 TFS99605
			// 
			if ( null != _summaryDefinitions )
				_summaryDefinitions.BumpDataVersion( );
		}

		#endregion // ProcessPendingFieldsToRefresh

		#region ProcessPropertyDescriptorsChanged

		private void ProcessPropertyDescriptorsChanged( PropertyDescriptorProvider provider, bool postInvalidation )
		{
			if ( ! this.AutoGenerateFieldsResolved )
				return;

			FieldCollection fields = this.Fields;

			Dictionary<string, PropertyDescriptor> propNameMap = new Dictionary<string, PropertyDescriptor>( );
			foreach ( PropertyDescriptor propertyDescriptor in provider.GetProperties( ) )
				propNameMap[propertyDescriptor.Name] = propertyDescriptor;

			Dictionary<string, Field> processedFields = new Dictionary<string, Field>( );
			List<Field> unprocessedFields = new List<Field>( );

			int autoGeneratedFieldsCount = 0;
			foreach ( Field field in fields )
			{
				// Only fields with BindingType Unspecified are reconciled, so other fields are
				// never removed here.
				if ( BindingType.Unspecified != field.BindingType )
					continue;

				PropertyDescriptor propertyDescriptor;
				if ( propNameMap.TryGetValue( field.Name, out propertyDescriptor ) )
				{
					field.OnPropertyDescriptorChanged( propertyDescriptor, provider );
					processedFields[field.Name] = field;

					if ( field.AutoGenerated )
						autoGeneratedFieldsCount++;
				}
				else
				{
					unprocessedFields.Add( field );
				}
			}

			foreach ( KeyValuePair<string, PropertyDescriptor> kv in propNameMap )
			{
				if ( ! processedFields.ContainsKey( kv.Key ) 
					&& autoGeneratedFieldsCount <= this.MaxFieldsToAutoGenerateResolved )
				{
					this.OnPropertyDescriptorAdded( kv.Value, provider );
					autoGeneratedFieldsCount++;
				}
			}

			// Removal happens after enumeration because the collection cannot change while it is
			// being iterated.
			foreach ( Field field in unprocessedFields )
				fields.Remove( field );
		}

		#endregion // ProcessPropertyDescriptorsChanged

		#region PropertyDescriptorAddedHelper

		internal void PropertyDescriptorAddedHelper( PropertyDescriptor propertyDescriptor, PropertyDescriptorProvider provider, bool autoGenerate, bool postInvalidation )
		{
			Field field = this.Fields.GetFieldFromPropertyDescriptor( propertyDescriptor );
			// A property that already has a field is treated as a change, not an addition.
			if ( null != field )
			{
				this.PropertyDescriptorChangedHelper( propertyDescriptor, provider, false, postInvalidation );
				return;
			}

			if ( ! autoGenerate )
				return;

			// SSP 1/17/12 TFS98444
			// Only add primitive properties. Don't add collection or complex properties.
			// 
			Type type = propertyDescriptor.PropertyType;
			if ( null != type )
			{
				Type unwrappedType = Infragistics.CoreUtilities.GetUnderlyingType( type );
				// Enumerable properties other than string are added only if the provider currently
				// lists that descriptor.
				if ( unwrappedType != typeof( string ) && typeof( IEnumerable ).IsAssignableFrom( unwrappedType ) )
				{
					PropertyDescriptorCollection peopertyDescriptors = provider.GetProperties( );
					if ( ! peopertyDescriptors.Contains( propertyDescriptor ) )
						return;
				}
			}

			int autoGeneratedFieldsCount = 0;
			this.InitializeFieldHelper( propertyDescriptor, provider.Source, 
				new Field[0], true, ref autoGeneratedFieldsCount );

			if ( postInvalidation )
				this.PostDelayedInvalidation( );
		}

		#endregion // PropertyDescriptorAddedHelper

		#region PropertyDescriptorChangedHelper

		/// <summary>
		/// Applies one descriptor change or deletion. A null descriptor means the whole property
		/// set changed. The provider list is also pruned of dead weak references.
		/// </summary>
		private void PropertyDescriptorChangedHelper( PropertyDescriptor propertyDescriptor, PropertyDescriptorProvider provider, bool deleted, bool postInvalidation )
		{
			bool otherAutoGenedFieldsBasedOnSameProp = false;

			if ( null == propertyDescriptor )
			{
				this.ProcessPropertyDescriptorsChanged( provider, postInvalidation );
				return;
			}

			Field fld = this.Fields.GetFieldFromPropertyDescriptor( propertyDescriptor );
			if ( null == fld )
				return;

			bool wrongType = false;
			if ( ! deleted )
			{
				Type fieldDataType = fld.DataType;
				// A field typed as object, or with no type, never counts as mismatched.
				wrongType = fieldDataType != null && fieldDataType != typeof( object ) && fieldDataType != propertyDescriptor.PropertyType;
			}

			// The loop runs backwards so that RemoveAt on dead entries does not skip items.
			for ( int i = _propertyDescriptorProviders.Count - 1; i >= 0; i-- )
			{
				WeakReference wr = _propertyDescriptorProviders[i];
				LayoutPropertyDescriptorProvider lpdp = Infragistics.CoreUtilities.GetWeakReferenceTargetSafe( wr ) as LayoutPropertyDescriptorProvider;

				if ( null == lpdp )
				{
					_propertyDescriptorProviders.RemoveAt( i );
					continue;
				}

				if ( lpdp.Provider == provider )
				{
					lpdp.Dirty( );

					// SSP 2/27/12 TFS103363 - Optimizations
					// Only do the Fields.Remove below if corresponding field is auto-generated.
					// 
					if ( deleted && ! fld.AutoGenerated )
						return;
				}
				else
				{
					// SSP 2/27/12 TFS103363 - Optimizations
					// If another source has a field descriptor for this auto-generated field then
					// the field is shared with that source.
					// 
					if ( fld.AutoGenerated )
					{
						FieldDescriptor fd = lpdp.GetFieldDescriptor( fld );
						if ( null != fd )
						{
							otherAutoGenedFieldsBasedOnSameProp = true;
							break;
						}
					}
				}
			}

			if ( deleted )
			{
				if ( ! otherAutoGenedFieldsBasedOnSameProp )
					this.Fields.Remove( fld );

				this.PostDelayedInvalidation( );
			}
			else
			{
				// SSP 2/27/12 TFS103363
				// Clone the property and change its type here since all our sources are using
				// this instance. Otherwise we will be resetting the type from source onto
				// all other sources which is not what we want to do since we would have done
				// the right thing in the first place by changing the type in the cloned field.
				// 
				if ( wrongType && otherAutoGenedFieldsBasedOnSameProp )
				{
					// A shared field with the wrong type is cloned, and only the clone takes the
					// new descriptor, so the other sources keep the original type.
					Field clonedField = fld.Clone( true );
					clonedField.IsPrimary = false;
					clonedField.OnPropertyDescriptorChanged( propertyDescriptor, provider );
					this.Fields.Add( clonedField );
				}
				else
				{
					fld.OnPropertyDescriptorChanged( propertyDescriptor, provider );
					fld.BumpPropertyDescriptorVersion( );
				}

				if ( postInvalidation )
					this.PostDelayedInvalidation( );
			}
		}

		#endregion // PropertyDescriptorChangedHelper

		#region ResolveAutoFit

		/// <summary>
		/// Works out which axes auto-fit. Default mode takes the presenter's setting; when the
		/// presenter's AutoFit is unset, star fields decide. The view then masks off any axis it
		/// does not support.
		/// </summary>
		private static AutoFitState ResolveAutoFit( FieldLayout fl )
		{
			// SSP 1/23/09 TFS12832
			// 
			DataPresenterBase presenter = fl._presenter;
			if ( null == presenter )
				return AutoFitState.None;

			AutoFitState autoFit = AutoFitState.None;
			ViewBase view = presenter.CurrentViewInternal;

			AutoFitMode autoFitMode = fl.AutoFitModeResolved;
			if ( AutoFitMode.Default == autoFitMode )
			{
				if ( presenter.AutoFitResolved )
				{
					autoFit = AutoFitState.WidthAndHeight;
				}
				else
				{
					// SSP 5/20/08 BR33246
					// If the manual layout is being used and no widths for fields are explicitly
					// specified, then go ahead and use autofit.
					// 
					if ( !presenter.AutoFit.HasValue )
						autoFitMode = AutoFitMode.OnlyWithVisibleStarFields;
					else
						// SSP 6/13/08 BR33875
						// Don't change autofit mode to Always here as it would change autofit to
						// always to be true regardless of whether the view/presenter sets it to true
						// or not. Instead just drop to Never mode.
						//
						autoFitMode = AutoFitMode.Never;
				}
			}

			switch ( autoFitMode )
			{
				case AutoFitMode.OnlyWithVisibleStarFields:
					// Width and height are tested separately. For example, star widths with fixed
					// heights give Width only.
					if ( fl.HasStarFields( true ) )
						autoFit |= AutoFitState.Width;
					if ( fl.HasStarFields( false ) )
						autoFit |= AutoFitState.Height;
					break;
				case AutoFitMode.Never:
					autoFit = AutoFitState.None;
					break;
				case AutoFitMode.Always:
				case AutoFitMode.ExtendLastField:
					autoFit = AutoFitState.WidthAndHeight;
					break;
			}

			if ( !view.IsAutoFitWidthSupported )
				autoFit &= ~AutoFitState.Width;

			if ( !view.IsAutoFitHeightSupported )
				autoFit &= ~AutoFitState.Height;

			return autoFit;
		}

		#endregion // ResolveAutoFit

		#region SynchronizeSortedFields

		/// <summary>
		/// Mirrors the alignment layout's sort descriptions onto this layout through _fieldMap,
		/// including group-by. The rebuild is skipped when the two already match item by item.
		/// </summary>
		private void SynchronizeSortedFields()
		{
			// If the field layout is not mapped then do nothing.
			//
			if ( null == _alignmentFieldLayout )
				return;

			// If the default field layout does not have any field sort descriptions then
			// clear our collection as well.
			//
			FieldSortDescriptionCollection srcSortCollection = _alignmentFieldLayout.SortedFields;
			if ( null == srcSortCollection || 0 == srcSortCollection.Count )
			{
				// SSP 3/18/09 - TFS16513 - Optimizations
				// Only clear the sorted fields if they have been allocated so the field sort
				// descriptions for placeholder fields don't get resolved unnecessarily.
				// 
				if ( null != _sortedFields )
					_sortedFields.Clear( );

				return;
			}

			// SSP 3/30/07 - 7.3 Performance
			// No need to do the whole synchronization logic if the named collection and the source collection
			// match up.
			// 
			bool namedCollectionsMatch = srcSortCollection.Count == this.SortedFields.Count;
			if ( namedCollectionsMatch )
			{
				for ( int i = 0; i < srcSortCollection.Count; i++ )
				{
					FieldSortDescription srcFsd = srcSortCollection[i];
					FieldSortDescription mappedFsd = this._sortedFields[i];

					if ( srcFsd.Direction != mappedFsd.Direction || srcFsd.IsGroupBy != mappedFsd.IsGroupBy )
					{
						namedCollectionsMatch = false;
						break;
					}

					Field srcField = srcFsd.Field;
					// A description may hold only a field name. The field is then resolved through
					// the mapping.
					if ( null == srcField )
						srcField = GetFieldFromMappedField( srcFsd.FieldName );

					Field mappedField = mappedFsd.Field;
					if ( null == mappedField )
						mappedField = GetFieldFromMappedField( mappedFsd.FieldName );

					if ( null == mappedField || null == srcField || srcField != mappedField.MappedTreeField )
					{
						namedCollectionsMatch = false;
						break;
					}
				}

				if ( namedCollectionsMatch )
					return;
			}
			// ~30-40 msec is spent in the code below.
			FieldSortDescriptionCollection mappedSortCollection = this.SortedFields;
			// Disable the sorting while we are updating the sorted field collection.
			//
			mappedSortCollection.BeginUpdate( );
			mappedSortCollection.Clear( );

			if ( null != _fieldMap && _fieldMap.Count > 0 )
			{
				foreach ( FieldSortDescription srcFieldSortDescription in srcSortCollection )
				{
					Field mappedField;
					// Source sorts whose field has no mapping are dropped, so this layout may have
					// fewer descriptions than the source.
					if ( _fieldMap.TryGetValue( srcFieldSortDescription.Field, out mappedField ) )
					{
						mappedSortCollection.Add( new FieldSortDescription( mappedField.Name, srcFieldSortDescription.Direction, srcFieldSortDescription.IsGroupBy ) );
					}
				}
			}

			// Allow sorting to happen.
			//
			mappedSortCollection.EndUpdate( );
		}

		#endregion // SynchronizeSortedFields

		// SSP 3/16/12 TFS99605
		// 

		#region SynchronizeSummaryDefinitions

		private void SynchronizeSummaryDefinitions( )
		{
			// If the field layout is not mapped then do nothing.
			//
			if ( null == _alignmentFieldLayout )
				return;

			// If the default field layout does not have any summary definitions then
			// clear our collection as well.
			//
			SummaryDefinitionCollection srcSummaries = _alignmentFieldLayout.SummaryDefinitionsIfAllocated;
			if ( null == srcSummaries || 0 == srcSummaries.Count )
			{
				if ( null != _summaryDefinitions )
					_summaryDefinitions.Clear( );

				return;
			}

			SummaryDefinitionCollection dstSummaries = this.SummaryDefinitions;

			// A match is checked item by item: calculator, key, mapped source field and position
			// field. Visibility differences are copied across without forcing a rebuild.
			bool synchronized = srcSummaries.Count == dstSummaries.Count;
			if ( synchronized )
			{
				for ( int i = 0; i < dstSummaries.Count; i++ )
				{
					SummaryDefinition src = srcSummaries[i];
					SummaryDefinition dst = dstSummaries[i];

					if ( src.Calculator != dst.Calculator || src.Key != dst.Key )
					{
						synchronized = false;
						break;
					}

					Field srcField = this.GetFieldFromMappedField( src.SourceFieldName );
					if ( null == srcField || srcField.Name != dst.SourceFieldName )
					{
						synchronized = false;
						break;
					}

					string srcPositionFldName = src.PositionFieldName;
					string dstPositionFldName = dst.PositionFieldName;

					if ( srcPositionFldName != dstPositionFldName )
					{ 
						if ( string.IsNullOrEmpty( srcPositionFldName ) || string.IsNullOrEmpty( dstPositionFldName ) )
						{
							synchronized = false;
							break;
						}
						else
						{
							Field srcPositionFld = this.GetFieldFromMappedField( srcPositionFldName );
							Field dstPositionFld = this.GetFieldFromMappedField( dstPositionFldName );
							if ( null == srcPositionFld || null == dstPositionFld || srcPositionFld != dstPositionFld.MappedTreeField )
							{
								synchronized = false;
								break;
							}
						}
					}

					// On a later mismatch, the whole collection is rebuilt anyway, so this update
					// matters only when everything else matched.
					if ( src.IsVisible != dst.IsVisible )
						dst.IsVisible = src.IsVisible;
				}

				if ( synchronized )
					return;
			}

			dstSummaries.Clear( );

			if ( null != _fieldMap && _fieldMap.Count > 0 )
			{
				foreach ( SummaryDefinition src in srcSummaries )
				{
					Field dstField = this.GetFieldFromMappedField( src.SourceFieldName );
					if ( null != dstField )
					{
						// Each summary is cloned with its field names rewritten to this layout's
						// mapped names. Summaries whose source field has no mapping are skipped.
						SummaryDefinition clone = DataPresenterExportControlBase.CloneHelper( src, false ) as SummaryDefinition;
						clone.SourceFieldName = dstField.Name;

						string positionFldName = src.PositionFieldName;
						if ( ! string.IsNullOrEmpty( positionFldName ) )
						{
							if ( positionFldName == dstField.Name )
							{
								clone.PositionFieldName = dstField.Name;
							}
							else
							{
								Field positionFld = this.GetFieldFromMappedField( positionFldName );
								if ( null != positionFld )
									clone.PositionFieldName = positionFld.Name;
							}
						}

						dstSummaries.Add( clone );
					}
				}
			}
		}

		#endregion // SynchronizeSummaryDefinitions

		#region VerifyActiveCell

		private void VerifyActiveCell()
		{
			if ( null != _presenter )
			{
				Cell ac = _presenter.ActiveCell;
				// An active cell whose field is no longer valid is cleared.
				if ( null != ac  && !ac.Field.IsValid )
					_presenter.ActiveCell = null;
			}
		}

		#endregion // VerifyActiveCell

		#region VerifyFiltersAreSynchronized

		private void VerifyFiltersAreSynchronized()
		{
			FieldLayout afl = this.AlignmentFieldLayout;

			if (this._areFiltersSynchronized || null == afl )
				return;

	        // The flag is set before syncing, so a re-entrant call during SynchronizeTreeFilters
	        // returns early.
	        this._areFiltersSynchronized = true;

			// If the Alignment Field Layout has filters synchronize our filters with
			// the filters in the Alignment Field Layout.
			//
			this.RecordFilters.SynchronizeTreeFilters();
		}

		#endregion // VerifyFiltersAreSynchronized

		#region VerifyLayoutManagers

		private void VerifyLayoutManagers( )
		{
			// SSP 11/9/09 TFS18133
			// We may also need to dirty the layout managers under other circumstances such as when
			// the LayoutManagerVersion property is set.
			// 
			if ( _verifiedLayoutManagerVersion != this.LayoutManagerVersion )
			{
				_verifiedLayoutManagerVersion = this.LayoutManagerVersion;
				if ( null == _cellLayoutManager )
					_cellLayoutManager = GridUtilities.CreateGridBagLayoutManager( this, LayoutManagerType.Record );

                // SSP 9/14/12 - TFS119508 - Fixed column cell vertical alignment
                // 
                // Check for _labelLayoutManager being null independently of _cellLayoutManager
                // because column cells use _labelLayoutManager/_rowLabelLayoutManager/
                // _topLabelLayoutManager instead.
                // 
                if ( null == _labelLayoutManager )
					_labelLayoutManager = GridUtilities.CreateGridBagLayoutManager( this, LayoutManagerType.Header );
			}

			// This assumes both managers exist, which holds only after a first pass in which the
			// version differed from _verifiedLayoutManagerVersion.
			_labelLayoutManager.VerifyLayout( );
			_cellLayoutManager.VerifyLayout( );
		}

		#endregion // VerifyLayoutManagers

		#endregion // Private Methods

		#region Public Methods

		#region LayoutPropertyDescriptorProvider Class (private)

		internal partial class LayoutPropertyDescriptorProvider
		{
			#region Private Members

			private FieldLayout _fieldLayout;
			private PropertyDescriptorProvider _provider;
			private FieldDescriptor[] _fieldDescriptors;
			private int _fieldDescriptorVersion;

			private string[] _unboundFieldsWithPropertyDescriptor;
			private Dictionary<string, Field> _unboundFieldsWithPropertyDescriptorMap;

			#endregion // Private Members

			#region Constructor

			internal LayoutPropertyDescriptorProvider( FieldLayout fieldLayout, PropertyDescriptorProvider provider )
			{
				_fieldLayout = fieldLayout;
				_provider = provider;
			}

			#endregion // Constructor

			#region Properties

			internal FieldLayout FieldLayout
			{
				get
				{
					return _fieldLayout;
				}
			}

			// SSP 2/27/12 TFS103363
			// 
			internal PropertyDescriptorProvider Provider
			{
				get
				{
					return _provider;
				}
			}

			private FieldDescriptor[] FieldDescriptors
			{
				get
				{
					VerifyFieldDescriptors( );
					return _fieldDescriptors;
				}
			}

			#endregion // Properties

			#region Methods

			internal void Dirty( )
			{
				// Decrementing makes the version stale, so field descriptors are recomputed on
				// next access.
				_fieldDescriptorVersion--;
			}

			#endregion // Methods
		}

		#endregion // LayoutPropertyDescriptorProvider Class (private)

		#region EnsureUniqueFieldPositions

		// SSP 4/29/05 BR03431
		// Created a new method on FieldLayout to company the PositionManager.EnsureUniqueFieldPositions
		// so when the user deserializes the column layout xml (in un-pretty printed format) and verifies
		// that the positions are not overlapping and really wants to unique column placements.
		// 
		/// <summary>
		/// Ensures there are no duplicate field positions by moving any conflicting field positions to empty space.
		/// </summary>
		/// <remarks>
		/// <p class="body">Calling this method ensures that all fields are in valid locations with no overlaps or 
		/// duplicate field positions.</p>
		/// </remarks>
		public void EnsureUniqueFieldPositions()
		{
			// Get the layout info for fields.
			//
			LayoutInfo layoutInfo = this.GetFieldLayoutInfo( false, false );
			if ( null != layoutInfo )
			{
				// Ensure there are no duplicate positions and if there were duplicated positions,
				// move any conflicting items to free space.
				//
				bool changed = layoutInfo.EnsureItemsDontOverlap( );
				// The layout info is written back even when nothing moved. Styles are regenerated
				// only when positions changed.
				this.SetFieldLayoutInfo( layoutInfo, true, false );

				if ( changed )
				{
					// Regenerate the labels and cells if there were duplicate positions.
					//
					this.InvalidateGeneratedStylesAsnyc( false, false );
				} 
			}
		}

		#endregion // EnsureUniqueFieldPositions

 
		#region ShowCustomFilterSelectionControl

		/// <summary>
		/// Shows CustomFilterSelectionControl floating UI.
		/// </summary>
		/// <param name="recordFilter">RecordFilter to show the UI for.</param>
		/// <param name="recordManager">Record manager</param>
		public void ShowCustomFilterSelectionControl( RecordFilter recordFilter, RecordManager recordManager )
		{
			GridUtilities.ValidateNotNull( recordFilter, "recordFilter" );

			// The filter must belong to a field in this layout; otherwise an ArgumentException is
			// thrown.
			if ( ! this.Fields.Contains( recordFilter.Field ) )
				throw new ArgumentException( DataPresenterBase.GetString( "LE_MismatchedFieldLayoutInRecordFilter", recordFilter.Field.Name ) );

			CustomFilterSelectionControl customFilterSelectionControl = 
                new CustomFilterSelectionControl( recordFilter, recordManager );

			CustomFilterSelectionControlOpeningEventArgs args = 
				new CustomFilterSelectionControlOpeningEventArgs( recordFilter, customFilterSelectionControl );
			this.DataPresenter.RaiseCustomFilterSelectionControlOpening( args );
			// An opening handler can cancel the dialog before any window is created.
			if ( args.Cancel )
				return;

			ToolWindow toolWindow = new ToolWindow( );
			FrameworkElement focusScope = this.DataPresenter;
			toolWindow.Content = customFilterSelectionControl;

			toolWindow.ResizeMode = System.Windows.ResizeMode.CanResizeWithGrip;
			toolWindow.Height = 380d;

			// AS 10/20/10 TFS40283
			//
            toolWindow.SetBinding( ToolWindow.TitleProperty, Utilities.CreateBindingObject(
                CustomFilterSelectionControl.TitleDescriptionProperty, BindingMode.OneWay, customFilterSelectionControl ) );

			// We need to make sure the resources are available.
			//
			toolWindow.Resources = this.DataPresenter.Resources;

			toolWindow.Loaded += new RoutedEventHandler(
				delegate(object sender, RoutedEventArgs e)
				{
					// First focus is deferred until after loading, so the content exists before
					// focus moves into it.
					DispatcherOperationCallback callback = delegate(object param)
					{
						((ToolWindow)param).MoveFocus(new TraversalRequest(FocusNavigationDirection.First));

						return null;
					};

					((ToolWindow)sender).Dispatcher.BeginInvoke(DispatcherPriority.Loaded, callback, sender);
				}
				);

			// AS 2/29/12 TFS103011
			toolWindow.Closing += new System.ComponentModel.CancelEventHandler(
				delegate( object sender, System.ComponentModel.CancelEventArgs e )
				{
					ToolWindow dialog = (ToolWindow)sender;

					CustomFilterSelectionControl control = toolWindow.Content as CustomFilterSelectionControl;

					// if there was no result and the control was dirty then prompt if they want to leave
					// without pushing ok.
					if ( !dialog.DialogResult.HasValue && null != control && control.IsDirty )
					{
						MessageBoxResult result = Utilities.ShowMessageBox(
							this,
							control.CancelMessageText,
							control.CancelMessageTitle,
							MessageBoxButton.YesNo,
							MessageBoxImage.Exclamation);

						if ( result == MessageBoxResult.No )
							e.Cancel = true;
					}
				}
				);

			toolWindow.ShowDialog( focusScope, this.OnCustomFilterDialogClosed );
		}

		#endregion // ShowCustomFilterSelectionControl

		#endregion // Public Methods
	}

	#endregion // FieldLayout Class
}
