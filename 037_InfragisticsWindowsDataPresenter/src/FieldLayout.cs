using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Infragistics;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Internal;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldLayout Class

	/// <summary>
	/// Defines the layout associated with a particular <see cref="Field"/> and its ChildItems.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// A <see cref="FieldLayout"/> defines the settings and <see cref="FieldLayout.Fields"/> associated with records in a particular <b>RecordCollection</b>. 
	/// Differences in the FieldLayouts you define correspond to differences in the way records are displayed.
	/// </para>
	/// <para class="body">
	/// Setting a FieldLayout's properties or adding <b>Fields</b> to its collection determine the properties that the fields in the associated <see cref="RecordCollectionBase.FieldLayout"/>. 
	/// <see cref="Record"/> or <see cref="Record.ChildRecords"/> collection will use when they are generated. Setting the <see cref="DataPresenterBase.FieldLayoutSettings"/> property on a 
	/// <see cref="DataPresenterBase"/>, <see cref="Record"/>, <see cref="RecordCollectionBase"/> or <see cref="FieldLayout"/> sets the default property values for all FieldLayouts
	/// associated with that object or its descendents. Setting the <see cref="DataPresenterBase.FieldSettings"/> on a 
	/// <see cref="DataPresenterBase"/>, <see cref="Record"/>, <see cref="RecordCollectionBase"/>, <see cref="FieldLayout"/> or <see cref="FieldCollection"/> sets the 
	/// default property values for all <see cref="Field"/> instances added to the <b>FieldCollection</b> of the associated <see cref="FieldLayout"/> object or its descendents.
	/// </para>
	/// </remarks>
	/// <seealso cref="Field"/>
	/// <seealso cref="FieldLayoutSettings"/>
	/// <seealso cref="FieldSettings"/>
	/// <seealso cref="RecordCollectionBase.FieldLayout"/>
	/// <seealso cref="FieldCollection"/>
	/// <seealso cref="DataPresenterBase.FieldLayouts"/>
    /// <seealso cref="Infragistics.Windows.DataPresenter.DataPresenterBase"/>
	public partial class FieldLayout : DependencyObjectNotifier
	{
		#region Private/internal members

		internal void SetFieldLayoutInfo(LayoutInfo newLayoutInfo, bool mergeWithCurrent, bool syncFieldVisibility)
		{
			List<Field> changedFields = new List<Field>();

			// Fields are compared before _fieldLayoutInfo is replaced or merged, so the old
			// positions can still be read. A field counts as changed when it is added to or
			// dropped from the layout, or when its position moves.
			if (this._fieldLayoutInfo != newLayoutInfo)
			{
				foreach (Field field in _fields)
				{
					ItemLayoutInfo oldItemLayoutInfo = this._fieldLayoutInfo != null ? this._fieldLayoutInfo[field] : null;
					ItemLayoutInfo newItemLayoutInfo = newLayoutInfo != null ? newLayoutInfo[field] : null;

					if (oldItemLayoutInfo != newItemLayoutInfo)
						if (oldItemLayoutInfo == null || newItemLayoutInfo == null || !ItemLayoutInfo.HasSamePosition(oldItemLayoutInfo, newItemLayoutInfo))
							changedFields.Add(field);
				}

				// Merging updates the existing object in place. In that case newLayoutInfo is not
				// kept, and the visibility sync below uses the retained object.
				if (this._fieldLayoutInfo != null && mergeWithCurrent == true)
				{
					this._fieldLayoutInfo.Merge(newLayoutInfo, true);
				}
				else
				{
					this._fieldLayoutInfo = newLayoutInfo;
				}
			}

			// Raised even when the layout info is unchanged, but then the list is empty.
			Field.RaisePropertyChangedEventHelper(changedFields, "ActualPosition");

			// Synchronize the visibility of the sparse arrays positions with any Field.VisibiltyResolved
			// changes in the layout info object
			if (syncFieldVisibility && newLayoutInfo != null)
			{
				this._fieldLayoutInfo.SynchronizeFieldVisibility();
			}
		}

		internal void SetGridCounts(int totalColumnsGenerated, int totalRowsGenerated)
		{
			this._totalColumnsGenerated = totalColumnsGenerated;
			this._totalRowsGenerated = totalRowsGenerated;
		}

		internal void SetHasSeparateHeader(bool separateHeader)
		{
			// The cached bool is set alongside the read-only property, so it can be read without a
			// dependency property lookup.
			this._cachedHasSeparateHeader = separateHeader;
			this.SetValue(HasSeparateHeaderPropertyKey, KnownBoxes.FromValue(separateHeader));
		}

		/// <summary>
		/// Returns true if internal state on the FieldLayout has been modified from its default state
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			if (
				this.ShouldSerializeSettings() ||
				this.ShouldSerializeDescription() ||
				this.ShouldSerializeFields() ||
				this.ShouldSerializeFieldSettings() ||
				this.ShouldSerializeRecordFilters() ||
				this.ShouldSerializeSummaryDefinitions() ||
				this.ShouldSerializeKey()
				)
				return true;

			// Falls back to a generic check for other local values.
			return GridUtilities.ShouldSerialize(this);
		}

		internal void VerifyAutoFitSettings(bool force)
		{
			if (this._autoFitState == null || force)
			{
				// Autofit looks at star fields, which can depend on generated templates. So
				// templates are generated first while the record cache is initializing, unless
				// generation is already running.
				if (_styleGenerator != null && false == _styleGenerator.IsGeneratingTemplates && TemplateDataRecordCache.IsInitializingCache)
				{
					// make sure the templates are generated before resolving autofit
					_styleGenerator.GenerateTemplates();
				}

				AutoFitState newAutoFitState = ResolveAutoFit(this);

				// The second condition forces the first resolve to be stored even when it resolves
				// to None.
				if (newAutoFitState != this._autoFitState.GetValueOrDefault(AutoFitState.None) ||
					false == this._autoFitState.HasValue)
				{
					bool hadValue = this._autoFitState.HasValue;
					AutoFitState? oldAutoFitState = this._autoFitState;
					this._autoFitState = newAutoFitState;

					// Styles are regenerated only when an earlier resolved value existed. The
					// first resolve has nothing to invalidate.
					if (hadValue)
					{
						this.InvalidateGeneratedStyles(true, true);
					}

					// Only fire PropertyChanged events if resolved values have changed
					if ((oldAutoFitState & AutoFitState.Width) != (this._autoFitState & AutoFitState.Width))
						OnPropertyChanged("AutoFitToWidth");

					if ((oldAutoFitState & AutoFitState.Height) != (this._autoFitState & AutoFitState.Height))
						OnPropertyChanged("AutoFitToHeight");
				}
			}
		}

		internal void VerifyAllPropertyDescriptorProviders()
		{
			List<WeakReference> propertyDescriptorProviders = this._propertyDescriptorProviders;

			if (propertyDescriptorProviders == null)
				return;

			// The loop runs backwards. Providers whose weak target has been collected are skipped,
			// not removed.
			for (int i = propertyDescriptorProviders.Count - 1; i >= 0; i--)
			{
				WeakReference wr = propertyDescriptorProviders[i];

				LayoutPropertyDescriptorProvider provider = CoreUtilities.GetWeakReferenceTargetSafe(wr) as LayoutPropertyDescriptorProvider;

				if (provider != null)
					provider.VerifyFieldDescriptors();
			}
		}

		internal void VerifyStyleGeneratorTemplates()
		{
			var styleGenerator = this._styleGenerator;
			if (null != styleGenerator &&
				false == styleGenerator.IsGeneratingTemplates
				)
			{
				// we need to Generate the templates to resolve their contents
				styleGenerator.GenerateTemplates();
			}
		}

		internal void VerifyTreeMappings()
		{
			// Nothing is done unless a remap is pending and the layout is attached and
			// initialized. The _isVerifyingTreeMappings guard stops a nested call, made while
			// remapping, from starting a second pass.
			if (false == this._areTreeFieldMappingsDirty ||
				null == this._presenter ||
				false == this.IsInitialized ||
				this._isVerifyingTreeMappings)
				return;

			try
			{
				this._isVerifyingTreeMappings = true;

				this.VerifyTreeMappingsImpl();
			}
			finally
			{
				this._isVerifyingTreeMappings = false;
			}
		}

		/// <summary>
		/// Re-runs the tree mapping. Default-layout fields are matched to this layout's fields by
		/// Label first, then by this layout's string Label against default field names, then by
		/// this layout's field Name. Default fields still unmatched afterwards get placeholder
		/// fields so the columns stay aligned. The dirty flag is cleared at the start, so a request
		/// to remap made while this runs is recorded again rather than lost.
		/// </summary>
		private void VerifyTreeMappingsImpl()
		{

			this._areTreeFieldMappingsDirty = false;

			FieldLayout defaultFieldLayout = this._presenter.DefaultFieldLayout;

			// The alignment layout must always be the current default layout. It is cleared if
			// that default layout has changed.
			if (null != this._alignmentFieldLayout && defaultFieldLayout != this._alignmentFieldLayout)
			{
				this.AlignmentFieldLayout = null;
			}

			if (null == defaultFieldLayout)
			{
				if (null != this._fieldMap)
					this._fieldMap.Clear();

				if (null != _placeholderFields)
				{
					_placeholderFields = null;
					this._placeholderFieldsVersion++;
				}

				return;
			}

			// We can possibly have multiple matches with the same label - in that 
			// case, use the first ocurring field
			Dictionary<object, Field> defaultLabelDictionary = new Dictionary<object, Field>(new LabelComparer());

 
			// Populate the default label dictionary and initialize the 
			// MappedTreeField property.
			//
			foreach (Field field in defaultFieldLayout.Fields)
			{
				if (false == field.IsExpandableResolved)
				{ 
					object label = field.Label;
					// A null or repeated label is swapped for a fresh object so that field still
					// gets its own dictionary entry. Such a field can then only be matched by
					// name, in the later passes. For a repeated label, the first field keeps the
					// real label key.
					if (null == label || defaultLabelDictionary.ContainsKey(label))
					{
						// use a unique object so the field gets its own entry
						label = new object();
					}
					defaultLabelDictionary[label] = field;

					field.MappedTreeField = null;
				}
			}

			// The default layout itself, and layouts outside tree view, use no mapping. The map
			// and placeholders are dropped, but MappedTreeField on the default fields was still
			// reset above.
			if (defaultFieldLayout == this || false == this._presenter.IsTreeView)
			{
				this._fieldMap = null;
				
				if (null != _placeholderFields)
				{
					_placeholderFields = null;
					this._placeholderFieldsVersion++;
				}

				return;
			}

			// Cached auto-size data depends on the old mapping, so it is discarded before
			// remapping.
			this._autoSizeInfo = null;

			Dictionary<Field, Field> oldFieldMap = this._fieldMap;
			Dictionary<Field, Field> newFieldMap = new Dictionary<Field, Field>();

			PlaceholderField[] oldPlaceholders = this._placeholderFields;

			this._fieldMap = newFieldMap;
			this.AlignmentFieldLayout = defaultFieldLayout;

			// Use this temporary dictionary to keep track of all the placeholder fields
			//
			Dictionary<string, Field> placeholderFields;

			// Use this to keep track of our unmapped fields
			//
			List<Field> unmappedFields = new List<Field>();

			//Verify matches
			foreach (Field field in this.Fields)
			{
				Field alignmentField;
				if (false == field.IsExpandableResolved && null != field.Label)
				{
					// Check for a match -
					if (defaultLabelDictionary.TryGetValue(field.Label, out alignmentField))
					{
						field.MappedTreeField = alignmentField;
						// Removing the matched entry makes each default field map to at most one
						// field here. A later field with the same label falls through to the name
						// passes.
						defaultLabelDictionary.Remove(field.Label);
						newFieldMap.Add(alignmentField, field);
					}
					else
					{
						// Remember this field
						unmappedFields.Add(field);
					}
				}
			}

			// Populate the placeholder fields dictionary AFTER we have checked 
			// for matching labels
			//
			placeholderFields = new Dictionary<string, Field>();
			// Filled only after label matching, so it holds just the default fields still
			// unmatched, keyed by their Name. A Name shared by two fields keeps the last one.
			foreach (Field field in defaultLabelDictionary.Values)
			{
				placeholderFields[field.Name] = field;
			}

			if (unmappedFields.Count > 0)
			{
				for (int i = 0; i < unmappedFields.Count; i++)
				{
					Field checkMatch = unmappedFields[i];

					// Check for name match if we don't have a value for the label
					string label = checkMatch.Label as string;

					if (null != label)
					{
						Field alignmentField;
						if (placeholderFields.TryGetValue(label, out alignmentField))
						{
							checkMatch.MappedTreeField = alignmentField;
							placeholderFields.Remove(label);
							newFieldMap.Add(alignmentField, checkMatch);

							// Removing at i and stepping back keeps the loop on the next item
							// after the list shifts down.
							unmappedFields.RemoveAt(i);
							i--;
						}
					}
				}

				if (unmappedFields.Count > 0)
				{
					// Fall back to matching strings
					//
					for (int i = 0; i < unmappedFields.Count; i++)
					{
						Field checkMatch = unmappedFields[i];
						string name = checkMatch.Name;
						Field alignmentField;
						if (placeholderFields.TryGetValue(name, out alignmentField))
						{
							checkMatch.MappedTreeField = alignmentField;
							placeholderFields.Remove(name);
							newFieldMap.Add(alignmentField, checkMatch);

							unmappedFields.RemoveAt(i);
							i--;
						}
					}
				}

				if (unmappedFields.Count > 0)
				{
					// Mark the remaining fields as unmapped
					foreach (Field field in unmappedFields)
					{
						// Fields not matched by any pass get the UnMappedField marker rather than
						// null. This keeps them apart from fields that were never part of mapping.
						field.MappedTreeField = Field.UnMappedField;
					}
				}
			}

			// Emit a message if no fields were mapped
			if (newFieldMap.Count == 0)
			{
				Field parentField = this.ParentField;

				StringBuilder sb = new StringBuilder();

				sb.Append(string.Format("There are no fields in FieldLayout: '{0}'", this));

				if (null != parentField)
					sb.Append(string.Format(" (from parent field: '{0}')", parentField));

				sb.Append(" that map to fields in the default FieldLayout. ");
				sb.Append(Environment.NewLine);
				if (null != parentField)
				{ 
					sb.Append(string.Format("  - To collapse these records set the {0} Field's Visibility property to 'Collapsed'. ", parentField.Name));
					sb.Append(Environment.NewLine);
				}
				sb.Append("  - To map a field from this FieldLayout set its 'Label' property so that it matches a field's Label or Name in the default FieldLayout.");
				sb.Append(Environment.NewLine);
				GridUtilities.LogDebuggerError(sb.ToString());
			}

			if (0 < placeholderFields.Count)
			{
				List<Field> removedFields = new List<Field>(placeholderFields.Values);

				for (int i = 0; i < removedFields.Count; i++)
				{
					Field field = removedFields[i];

					// Collapsed or invalid default fields get no placeholder, so they take no
					// space in this layout.
					if (field.VisibilityResolved == Visibility.Collapsed || false == field.IsValid)
					{
						placeholderFields.Remove(field.Name);
					}
				}
			}

			// Check to see if we have the same set of placeholders as before
			bool saveOldPlaceholders = false;

			// Old placeholders are reused only if they number the same as the unmatched default
			// fields and each one still maps to one of those fields. Otherwise their indexes are
			// set to -1 so stale placeholders no longer claim a slot.
			if (oldPlaceholders != null && oldPlaceholders.Length > 0)
			{
				if (oldPlaceholders.Length == placeholderFields.Count)
				{
					saveOldPlaceholders = true;

					// go thru the placeholders and make sure that the dictionary
					// contains the associated fields
					for (int i = 0; i < oldPlaceholders.Length; i++)
					{
						PlaceholderField placeholder = oldPlaceholders[i];
						if (false == placeholderFields.ContainsValue(placeholder.MappedTreeField))
						{
							saveOldPlaceholders = false;
							break;
						}
					}
				}

				// if we aren't going to reuse them then reset their indexes
				if (false == saveOldPlaceholders)
				{
					for (int i = 0; i < oldPlaceholders.Length; i++)
					{
						PlaceholderField placeholder = oldPlaceholders[i];
						placeholder.SetPlaceholderIndex(-1);
					}
				}
			}

			// If we can reuse the old placeholders then add them to the field map.
			// Otherwise get new ones
			if (saveOldPlaceholders)
			{
				if (this._placeholderFields != null)
				{
					for (int i = 0; i < this._placeholderFields.Length; i++)
					{
						PlaceholderField placeholder = this._placeholderFields[i];

						this._fieldMap.Add(placeholder.MappedTreeField, placeholder);
					}
				}
			}
			else
			{
				if (placeholderFields.Count == 0)
				{
					this._placeholderFields = null;
				}
				else
				{
					// Now add our placeholder fields for the unmapped fields in the associated field layout
					// 
					// reinit the array
					this._placeholderFields = new PlaceholderField[placeholderFields.Count];
					int ph = 0;
					foreach (Field unmatched in placeholderFields.Values)
					{
						// We can check the oldFieldMap to see if we can reuse those
						PlaceholderField placeholders;
						Field newField;
						// A placeholder from the previous map is reused when it belonged to the
						// same default field, so its identity stays stable across remaps. A new
						// one is created only otherwise.
						if (oldFieldMap != null && oldFieldMap.TryGetValue(unmatched, out newField) && newField.IsPlaceholderForTreeView)
						{
							placeholders = newField as PlaceholderField;
						}
						else
						{
							placeholders = new PlaceholderField(this, unmatched);
						}

						this._fieldMap.Add(unmatched, placeholders);

						// set the index on the placeholder
						placeholders.SetPlaceholderIndex(ph);

						// Cache them in our array
						this._placeholderFields[ph] = placeholders;
						ph++;
					}
				}

				// increment our placeholders version number
				this._placeholderFieldsVersion++;
			}

			// Update our summary definitions which resolve their source fields through 
			// our field map
			this.SynchronizeSortedFields();
			this.SynchronizeSummaryDefinitions();

			// Update our filters
			this.VerifyFiltersAreSynchronized();

			// Bump our fields version number
			this._fields.BumpVersion();
		}
		

		private void ClearCachedTreeField()
		{
			if (null != this._treeField)
			{
				Action reevaluateTreeField = null;

				Field oldTreeField = this._treeField;

				if (null != this._presenter)
				{
					if (this._presenter.IsSynchronousControl)
					{
						oldTreeField.IsTreeField = false;
					}
					else
					{
						// In asynchronous mode the old field is rechecked later against the
						// TreeField resolved then, so it stays marked if it is picked again. The
						// synchronous control clears the flag at once.
						this.Dispatcher.BeginInvoke(reevaluateTreeField ?? (reevaluateTreeField = () => { oldTreeField.IsTreeField = oldTreeField == this.TreeField; }));
					}
				}

				this._treeField = null;
				// set the flag so we reverify the mappings
				this._areTreeFieldMappingsDirty = true;
			}
			else if (null != this._presenter && this.IsInitialized)
			{
				// With no cached tree field, a remap is requested only in tree view, and only once
				// the layout is initialized and attached.
				this._areTreeFieldMappingsDirty = this._presenter.IsTreeView;
			}
		}

		private T GetResolvedValue<T>(DependencyProperty property, T defaultValue, T defaultResolvedValue)
		{
			T val;

			// A setting counts only if it differs from the property default. The layout's own
			// settings win over the presenter's, then defaultResolvedValue applies.
			if (this._settings != null)
			{
				val = (T)this._settings.GetValue(property);

				if (false == object.Equals(defaultValue, val))
					return val;
			}

			FieldLayoutSettings fieldLayoutSettings = this._presenter != null ? this._presenter.FieldLayoutSettingsIfAllocated : null;

			if (fieldLayoutSettings != null)
			{
				val = (T)fieldLayoutSettings.GetValue(property);

				if (false == object.Equals(defaultValue, val))
					return val;
			}

			return defaultResolvedValue;
		}

		internal bool HasStarFields(bool width)
		{
			foreach (Field field in this.Fields)
			{
				// Only fields in the layout count. A hidden star field does not trigger autofit.
				if (field.IsInLayout)
				{
					FieldLength fl = field.GetWidthOrHeight(width);
					if (fl.IsStar)
						return true;
				}
			}

			return false;
		}

		private void InitializeHeaderPresenter(HeaderPresenter headerPresenter)
		{
			headerPresenter.Content = this;
			headerPresenter.SetBinding(HeaderPresenter.ContentTemplateProperty,
				Utilities.CreateBindingObject(
					"HeaderAreaTemplate",
					BindingMode.OneWay,
					this));

			headerPresenter.SetBinding(HeaderPresenter.InternalVersionProperty,
				Utilities.CreateBindingObject(
					InternalVersionProperty,
					BindingMode.OneWay,
					this));

		}

		private void InvalidateCellContentAlignmentResolved()
		{
			FieldCollection fields = this._fields;

			if (null != fields)
			{
				for (int i = 0, c = fields.Count; i < c; i++)
				{
					Field field = fields[i];

					field.DirtyCellContentAlignmentCache();
				}
			}
		}

		private void OnAlignmentLayoutFilterVersionChanged()
		{
			this._areFiltersSynchronized = false;

			// Delay this call (It can be expensive)
			Dispatcher.CurrentDispatcher.BeginInvoke((Action)this.VerifyFiltersAreSynchronized);

		}

		private void OnCustomFilterDialogClosed(ToolWindow toolWindow, bool? dialogResult)
		{
			// When we are done with the dialog the resources are no longer needed
			toolWindow.Resources = null;

			// The focus could be inside a field label presenter, so set focus back to
			// a record in this data presenter
			if (this._presenter != null && this._presenter.IsKeyboardFocusWithin)
			{
				DependencyObject focusScope = FocusManager.GetFocusScope(this._presenter);

				FrameworkElement focusedElement = FocusManager.GetFocusedElement(focusScope) as FrameworkElement;

				if (focusedElement != null)
				{
					// Only set the focus if the focusedElement belongs to this data presenter
					LabelPresenter lp = Utilities.GetAncestorFromType(focusedElement, typeof(LabelPresenter), true, this._presenter) as LabelPresenter;

					if (lp != null &&
						lp.DataPresenter == this._presenter)
					{
						Record activeRecord = this._presenter.ActiveRecord;

						RecordPresenter rp = activeRecord != null ? activeRecord.AssociatedRecordPresenter : null;
						if (rp != null)
							rp.Focus();
						else
							this._presenter.Focus();
					}
				}
			}
		}

		void OnAlignmentFieldLayoutPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "GridColumnWidthVersion":
					// Each change in the alignment layout's versions is mirrored here so this
					// layout stays in step with it.
					this.BumpLayoutItemVersion();
					break;
				case "LayoutManagerVersion":
					this.DirtyFixedState();
					break;
				case "SortVersion":
					this.SynchronizeSortedFields();
					break;
				case "SpecialRecordsVersion":
					this.SynchronizeSummaryDefinitions();
					break;
				default:
					break;
			}
		}

		private void OnFieldCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// The field count after the change decides whether the fields-initialized flag is
			// reset.
			this.OnFieldCollectionChanged(e.Action == NotifyCollectionChangedAction.Reset, ((FieldCollection)sender).Count > 0);
		}

		private void OnFieldCollectionChanged(bool isReset = true, bool hasFields = true)
		{
			// reset the _fieldCollectionChangePending field
			this._fieldCollectionChangePending = null;

			// reset the cached value
			this._hasUnboundFieldsWithoutBindings = null;

			// if we are in a Fields initialization batching
			// call defer calling this method until later
			if (this._isInFieldInitialization)
				return;

			// if we don't have any fields or the collection was reset we need to
			// clear the _areFieldsInitialized flag
			if (!hasFields || isReset)
				this._areFieldsInitialized = false;

			this.DirtyFixedState();
			this.TemplateDataRecordCache.BumpCacheVersion(true);

			if (this._presenter != null && this._presenter.IsInitialized)
			{
				// Styles are regenerated and the calc adapter notified only once the presenter is
				// initialized.
				this.InvalidateGeneratedStylesAsnyc(true, isReset);

				GridUtilities.NotifyCalcAdapter(this._presenter, this, "Fields", null);
			}
		}

		private void OnNewFieldLayoutSettings()
		{
			FieldLayoutSettings settings = this._settings;

			if (null != settings)
			{
				// This handler is added here. Detaching it from replaced settings is left to the
				// caller.
				settings.PropertyChanged += new PropertyChangedEventHandler(this.OnSettingsPropertyChanged);

				if (settings.HasFieldBinding)
				{
					DataPresenterBase presenterBase = this.DataPresenter;

					if (presenterBase != null)
					{
						// The DataContext is passed on only when the settings have field bindings
						// and the layout belongs to a presenter, so those bindings resolve against
						// it.
						settings.SetCurrentValue(DataContextProperty, this.DataContext);
					}
				}
			}
		}

		private void OnNewFieldSettings()
		{
			FieldSettings fieldSettings = this._cachedFieldSettings;

			if (null != fieldSettings)
			{
				fieldSettings.PropertyChanged += new PropertyChangedEventHandler(this.OnFieldSettingsPropertyChanged);

				if (fieldSettings.HasFieldBinding)
				{
					DataPresenterBase presenterBase = this.DataPresenter;

					if (presenterBase != null)
					{
						fieldSettings.SetCurrentValue(DataContextProperty, this.DataContext);
					}
				}
			}
		}

		private void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			DataPresenterBase presenterBase = this.DataPresenter;

			ProcessFieldLayoutSettingsPropertyChanged(e, this._settings, this, null != presenterBase, this, presenterBase);

		}

		// The DataPresenterBase will call this to force a delayed generation of the templates 
		internal void PostDelayedInvalidation(bool invalidateTemplates = true)
		{
			// only invalidate if we have a presenter and we don't get batched due to Fields initialization
			if (this._presenter != null && false == this._isInFieldInitialization)
			{
				this._presenter.InvalidateGeneratedStylesAsync(invalidateTemplates);
			}
		}
		
		private void ProcessLabelChangeInTreeViewAsync()
		{
			// Clear our cached tree field - make sure any label changes are re-enumerated
			this.ClearCachedTreeField();

			if (null == this._fieldCollectionChangePending)
			{
				// Only one deferred refresh is queued at a time. OnFieldCollectionChanged resets
				// _fieldCollectionChangePending to null, so a later label change can queue again.
				this._fieldCollectionChangePending =
					Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() =>
						{
							this.ClearCachedTreeField();
							this.OnFieldCollectionChanged(true, true);
						}));
			}
		}

		private void ProcessPendingFieldsToRefresh()
		{
			// First make a copy of our list of fields in case we are called reentrantly
			var fieldsToRefresh = new List<Field>();

			// The pending list is copied and the field is nulled first. A reentrant call, or a
			// refresh requested during this pass, then starts a new list instead of changing the
			// one being enumerated.
			foreach (Field field in this._pendingFieldsToRefresh)
			{
				fieldsToRefresh.Add(field);
			}

			this._pendingFieldsToRefresh = null;

			DataPresenterBase dp = this.DataPresenter;

			if (dp == null)
				return;

			Record[] records = dp.GetRecordsInView(true);

			// We may have multiple records from the same collection in our list 
			// but we only need to refresh them once
			HashSet recordsToRefresh = new HashSet();

			foreach (Record record in records)
			{
				// Make sure we check the DataRecord's field layout
				if (record is DataRecord && ((DataRecord)record).FieldLayout == this)
					recordsToRefresh.Add(record);
			}

			// Include the active record because it may be in a special state where 
			// it is not currently in the view
			DataRecord activeRecord = dp.ActiveRecordInternal as DataRecord;
			// The active record is included only while it still has a presenter, even if it is
			// outside the records in view.
			if (activeRecord != null && activeRecord.AssociatedRecordPresenter != null &&
				activeRecord.FieldLayout == this)
				recordsToRefresh.Add(activeRecord);

			foreach (DataRecord record in recordsToRefresh)
			{
				// Refresh the values of the fields in the "RefreshList" - if this record depends on them
				record.RefreshCellValues(fieldsToRefresh, true);
			}

			this.BumpRecordFilterVersion();

			// Only bump the data version if we have summaries
			if (this._summaryDefinitions != null)
				this._summaryDefinitions.BumpDataVersion();
		}

		private void ProcessPropertyDescriptorsChanged(PropertyDescriptorProvider provider, bool postInvalidation)
		{
			if (false == this.AutoGenerateFieldsResolved)
				return;

			FieldCollection fields = this.Fields;

			// map the provider's current property descriptors by name
			Dictionary<string, PropertyDescriptor> descriptors = new Dictionary<string, PropertyDescriptor>();

			foreach (PropertyDescriptor descriptor in provider.GetProperties())
			{
				descriptors[descriptor.Name] = descriptor;
			}

			Dictionary<string, Field> matchedFields = new Dictionary<string, Field>();
			List<Field> fieldsToRemove = new List<Field>();
			int autoGeneratedCount = 0;

			foreach (Field field in fields)
			{
				if (field.BindingType == BindingType.UseNameBinding)
				{
					PropertyDescriptor descriptor;
					if (descriptors.TryGetValue(field.Name, out descriptor))
					{
						field.OnPropertyDescriptorChanged(descriptor, provider);
						matchedFields[field.Name] = field;

						if (field.AutoGenerated)
							autoGeneratedCount++;
					}
					else
					{
						fieldsToRemove.Add(field);
					}
				}
			}

			// add fields for the new property descriptors
			foreach (KeyValuePair<string, PropertyDescriptor> pair in descriptors)
			{
				if (false == matchedFields.ContainsKey(pair.Key) && autoGeneratedCount <= this.MaxFieldsToAutoGenerateResolved)
				{
					this.OnPropertyDescriptorAdded(pair.Value, provider);
					autoGeneratedCount++;
				}
			}

			// remove the fields whose property descriptors no longer exist
			foreach (Field field in fieldsToRemove)
			{
				// Removal is done after both loops, so the collection is not changed while it is
				// being enumerated.
				fields.Remove(field);
			}
		}

		internal void PropertyDescriptorAddedHelper(PropertyDescriptor propertyDescriptor, PropertyDescriptorProvider provider, bool autoGenerate, bool postInvalidation)
		{
			Field field = this.Fields.GetFieldFromPropertyDescriptor(propertyDescriptor);

			if (field != null)
			{
				this.PropertyDescriptorChangedHelper(propertyDescriptor, provider, false, postInvalidation);
				return;
			}

			if (false == autoGenerate)
				return;

			Type propertyType = propertyDescriptor.PropertyType;

			if (propertyType != null)
			{
				Type underlyingType = CoreUtilities.GetUnderlyingType(propertyType);

				// enumerable properties are only added if the provider still exposes them
				if (underlyingType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(underlyingType))
				{
					PropertyDescriptorCollection properties = provider.GetProperties();

					if (false == properties.Contains(propertyDescriptor))
						return;
				}
			}

			int autoGeneratedCount = 0;
			// The field starts with an empty array of existing fields and a local count, so this
			// single add is not capped by earlier auto-generation.
			this.InitializeFieldHelper(propertyDescriptor, provider.Source, new Field[0], true, ref autoGeneratedCount);

			if (postInvalidation)
				this.PostDelayedInvalidation(true);
		}

		private void PropertyDescriptorChangedHelper(PropertyDescriptor propertyDescriptor, PropertyDescriptorProvider provider, bool deleted, bool postInvalidation)
		{
			bool isUsedByOtherProvider = false;

			// a null descriptor means the provider's schema has changed
			if (propertyDescriptor == null)
			{
				this.ProcessPropertyDescriptorsChanged(provider, postInvalidation);
				return;
			}

			Field field = this.Fields.GetFieldFromPropertyDescriptor(propertyDescriptor);

			if (field == null)
				return;

			bool isDataTypeChanged = false;

			if (false == deleted)
			{
				Type dataType = field.DataType;
				// A change is counted only when the field already has a concrete type other than
				// object that differs from the descriptor's type.
				isDataTypeChanged = dataType != null && dataType != typeof(object) && dataType != propertyDescriptor.PropertyType;
			}

			// The loop runs backwards so dead weak references can be removed in place.
			for (int i = this._propertyDescriptorProviders.Count - 1; i >= 0; i--)
			{
				WeakReference wr = this._propertyDescriptorProviders[i];

				LayoutPropertyDescriptorProvider layoutProvider = CoreUtilities.GetWeakReferenceTargetSafe(wr) as LayoutPropertyDescriptorProvider;

				if (layoutProvider == null)
				{
					this._propertyDescriptorProviders.RemoveAt(i);
				}
				else if (layoutProvider.Provider == provider)
				{
					layoutProvider.Dirty();

					if (deleted && false == field.AutoGenerated)
						return;
				}
				else if (field.AutoGenerated)
				{
					FieldDescriptor fieldDescriptor = layoutProvider.GetFieldDescriptor(field);

					if (fieldDescriptor != null)
					{
						isUsedByOtherProvider = true;
						break;
					}
				}
			}

			if (deleted)
			{
				if (false == isUsedByOtherProvider)
					this.Fields.Remove(field);

				this.PostDelayedInvalidation(true);
				return;
			}

			// A type change on a field that another provider still uses would break that provider.
			// So a non-primary clone takes the new descriptor, and the original field is left
			// unchanged.
			if (isDataTypeChanged && isUsedByOtherProvider)
			{
				// another provider still uses the field so add a separate field for the new type
				Field clone = field.Clone(true);
				clone.IsPrimary = false;
				clone.OnPropertyDescriptorChanged(propertyDescriptor, provider);
				this.Fields.Add(clone);
			}
			else
			{
				field.OnPropertyDescriptorChanged(propertyDescriptor, provider);
				field.BumpPropertyDescriptorVersion();
			}

			if (postInvalidation)
				this.PostDelayedInvalidation(true);
		}

		private static AutoFitState ResolveAutoFit(FieldLayout fl)
		{
			DataPresenterBase dp = fl._presenter;

			if (dp == null)
				return AutoFitState.None;

			AutoFitState autoFitState = AutoFitState.None;
			ViewBase viewInternal = dp.CurrentViewInternal;
			AutoFitMode afMode = fl.AutoFitModeResolved;

			// With Default, DataPresenter.AutoFit decides the mode. True fits both directions.
			// Unset behaves as OnlyWithVisibleStarFields. False behaves as Never.
			if (afMode == AutoFitMode.Default)
			{
				// check the AutoFit property 1st
				if (dp.AutoFitResolved)
				{
					// set the autofit state to true for both directions
					autoFitState = AutoFitState.WidthAndHeight;
				}
				else if (dp.AutoFit == null)
				{
					// if AutoFit is not set then
					// default to OnlyWithVisibleStarFields behavior
					afMode = AutoFitMode.OnlyWithVisibleStarFields;
				}
				else
				{
					afMode = AutoFitMode.Never;
				}
			}

			switch (afMode)
			{
				case AutoFitMode.OnlyWithVisibleStarFields:
					// set the autofit flags based on if the layout has star width and height columns
					if (fl.HasStarFields(true))
						autoFitState |= AutoFitState.Width;

					if (fl.HasStarFields(false))
						autoFitState |= AutoFitState.Height;
					break;
				case AutoFitMode.Never:
					// keep the autofit flags clear
					autoFitState = AutoFitState.None;
					break;
				case AutoFitMode.Always:
				case AutoFitMode.ExtendLastField:
					// set the autofit flags to true
					autoFitState = AutoFitState.WidthAndHeight;
					break;
			}

			// The view's support is checked last, so unsupported directions are removed from every
			// mode. For example, WidthAndHeight in a view without height support becomes Width.
			if (!viewInternal.IsAutoFitWidthSupported)
			{
				autoFitState &= ~AutoFitState.Width;
			}

			if (!viewInternal.IsAutoFitHeightSupported)
			{
				autoFitState &= ~AutoFitState.Height;
			}

			return autoFitState;
		}
		#endregion // Private/internal members
	}
	#endregion // FieldLayout Class
}
