namespace Infragistics.Windows.DataPresenter
{
    using System;
    using System.Windows;
    using System.ComponentModel;
    using System.Globalization;
    using System.Collections.Generic;
    using Infragistics.Collections;
    using Infragistics.Controls.Layouts.Primitives;
    using Infragistics.Windows.Controls;
    using Infragistics.Windows.Helpers;
    using Infragistics.Windows.Editors;
    using Infragistics.Windows.Selection;

    #region Field Class 

	public partial class Field : DependencyObjectNotifier, ISelectableItem
	{
		#region Private/Internal Members

		#region Statics

		#region UnMappedField
		internal static Field UnMappedField
		{
			get 
			{
				if ( null == _UnMappedField )
				{
					// Double-checked creation under a lock, so concurrent first readers all see
					// one shared sentinel. Its identity is what IsFieldMapped and IsInLayout
					// compare against.
					lock ( typeof(DefaultValueMarker) )
					{
						if ( null == _UnMappedField )
							_UnMappedField = new Field();
					}
				}

				return _UnMappedField;
			}
		}
		#endregion //UnMappedField

		#endregion //Statics

		#region IgnoreFieldVisibilityOverrides

		internal bool IgnoreFieldVisibilityOverrides
		{
			get
			{
				return this._ignoreFieldVisibilityOverrides;
			}
			set
			{
				if (this._ignoreFieldVisibilityOverrides != value)
				{
					// Resolved visibility is captured before the flag changes so listeners are
					// only notified when the effective visibility actually moves.
					Visibility oldVisibility = this.VisibilityResolved;

					this._ignoreFieldVisibilityOverrides = value;

					if (oldVisibility != this.VisibilityResolved)
					{
						if (null != this._owner)
							this._owner.OnFieldVisibilityChanged(this);

						this.RaisePropertyChangedEvent("VisibilityResolved");
					}
				}
			}
		}

		#endregion //IgnoreFieldVisibilityOverrides

		#region IndexForCompare

		// this is a measurement of a field's position relative to other fields
		// based on either its index or the mapped field's index (if it's mapped to one)
		//
		internal int IndexForCompare
		{
			get
			{
				if (this.IsFieldMapped)
					return this._mappedTreeField.Index;

				return this.Index;
			}
		}

		#endregion //IndexForCompare
		
		#region IsBoundToRootProperty

		internal bool IsBoundToRootProperty
		{
			get
			{
				return this._isBoundToRootProperty;
			}
		}

		#endregion //IsBoundToRootProperty
			
		#region IsCellVirtualized

		internal bool IsCellVirtualized
		{
			get
			{
				return this.GetFlag(FieldFlags.CellVirtualized);
			}
			set
			{
				this.SetFlag(FieldFlags.CellVirtualized, value);
			}
		}

		#endregion //IsCellVirtualized
			
		#region IsDataTypeExplicitySet

		internal bool IsDataTypeExplicitySet
		{
			get
			{
				return this._dataTypeExplicitySet;
			}
		}

		#endregion //IsDataTypeExplicitySet
			
		#region IsFieldMapped

		internal bool IsFieldMapped {
			// The UnMappedField sentinel counts as "not mapped" even though the reference is
			// non-null. Reading MappedTreeField makes the owner verify tree mappings first.
			get { return null != this.MappedTreeField	&& !object.ReferenceEquals( this._mappedTreeField, Field._UnMappedField ); }
		}

		internal bool IsFieldMapped_NoVerify {
			// This checks the same thing as IsFieldMapped but reads the field directly. It skips
			// VerifyTreeMappings, so the MappedTreeField setter can use it without recursing into
			// mapping verification.
			get { return null != this._mappedTreeField && !object.ReferenceEquals(this._mappedTreeField, Field._UnMappedField); }
		}

		#endregion //IsFieldMapped

		#region IsFilterCellVirtualized

		internal bool IsFilterCellVirtualized
		{
			get
			{
				return this.GetFlag(FieldFlags.FilterCellVirtualized);
			}
			set
			{
				this.SetFlag(FieldFlags.FilterCellVirtualized, value);
			}
		}

		#endregion //IsFilterCellVirtualized
			
		#region IsInLayout
		internal virtual bool IsInLayout 
		{ 
			get
			{
				// A field mapped to the sentinel is excluded from the layout whatever its
				// IsInLayout flag says.
				if ( object.ReferenceEquals( this._mappedTreeField, Field.UnMappedField ) )
					return false;

				return this.GetFlag( FieldFlags.IsInLayout ); 
			} 
			set { this.SetFlag( FieldFlags.IsInLayout, value ); }
		}
		#endregion //IsInLayout

        #region IsLabelVirtualized
        internal bool IsLabelVirtualized
		{
			get
			{
				return this.GetFlag(FieldFlags.LabelVirtualized);
			}
			set
			{
				this.SetFlag(FieldFlags.LabelVirtualized, value);
			}
		}
		#endregion //IsLabelVirtualized

		#region IsSortOrGroupBy

		internal bool IsSortOrGroupBy
		{
			get
			{
				return this.SortStatus != SortStatus.NotSorted || this.IsGroupBy;
			}
		}

		#endregion //IsSortOrGroupBy	
    
		#region IsTreeViewExpander

		internal bool IsTreeViewExpander
		{
			get
			{
				FieldLayout owner = this._owner;

                bool result = null != owner && owner.TreeField == this;

                // This getter also refreshes IsTreeField when the owner's TreeField has changed
                // since the last read.
                if (result != this._cachedIsTreeField)
                    this.IsTreeField = result;

				return result;
			}
		}

		#endregion //IsTreeViewExpander

		#region IsValid
		internal virtual bool IsValid
		{
			get
			{
				return this.Index >= 0;
			}
		}
		#endregion //IsValid
    
		#region LabelElementKey

		internal LabelElementKey LabelElementKey
		{
			get
			{
				this.VerifyLayoutVersion();

				if (null == this._labelElementKey)
					this._labelElementKey = new LabelElementKey(this);

				return this._labelElementKey;
			}
		}

		#endregion //LabelElementKey

		#region LabelLayoutItem

		internal FieldLayoutItem LabelLayoutItem
		{
			get
			{
				if (null == this._labelLayoutItem)
					this._labelLayoutItem = new FieldLayoutItem(this, true);

				return this._labelLayoutItem; 
			}
		}
		#endregion LabelLayoutItem

		#region LabelLayoutConstraint

		internal IGridBagConstraint LabelLayoutConstraint
		{
			get
			{
				if ( this.IsFieldMapped )
					return this._mappedTreeField.LabelLayoutConstraint;

				if ( null != this._owner && this._owner.UseCellPresenters )
					return this.LabelLayoutItem;

				return this.LayoutConstraint;
			}
		}

		#endregion LabelLayoutConstraint

		#region LabelLineCount

		internal int LabelLineCount
		{
			get
			{
				return this._labelLineCount;
			}
		}

		#endregion LabelLineCount

		#region LayoutConstraint

		// wrap the GridBagConstraint in a property to avoid creating
		// it for all the fields when it is not needed.
		//
		internal GridBagConstraint LayoutConstraint
		{
			get
			{
				if (this.IsFieldMapped)
					return this._mappedTreeField.LayoutConstraint;
									
				if (this._layoutConstraint == null)
					this._layoutConstraint = new GridBagConstraint();
				
				return this._layoutConstraint;
			}
		}
		#endregion //LayoutConstraint
    
		#region LayoutItemVersion

		internal int LayoutItemVersion
		{
			get
			{
				// The sum includes the owner's version, so bumping either this field or its layout
				// invalidates cached layout items.
				return this._layoutItemVersion + (null!=this._owner ? this._owner.LayoutItemVersion : 0);
			}
		}

		#endregion //LayoutItemVersion

		#region MappedTreeField
		internal Field MappedTreeField
		{
			get 
			{ 
				if ( null != this._owner )
					this._owner.VerifyTreeMappings();

				return this._mappedTreeField; 
			}
			set
			{
				if ( this._mappedTreeField != value )
				{
					// The old target's back-reference and change handler must be detached before
					// reassigning. Otherwise the old target keeps forwarding notifications and
					// keeps listing this field in GetMappedFields.
					if (this.IsFieldMapped_NoVerify)
					{
						// Unregister from the previously mapped field.
						if (this._mappedTreeField._fieldsMappedToThisField != null && this._mappedTreeField._fieldsMappedToThisField.Contains(this))
							this._mappedTreeField._fieldsMappedToThisField.Remove(this);

						this._mappedTreeField.PropertyChanged -= this.OnMappedFieldPropertyChanged; 
					}
					
					this._mappedTreeField = value;
					
					if (this.IsFieldMapped_NoVerify)
					{
						this._mappedTreeField.PropertyChanged += this.OnMappedFieldPropertyChanged;

						if (this._mappedTreeField._fieldsMappedToThisField == null)
							this._mappedTreeField._fieldsMappedToThisField = new WeakList<Field>();

						this._mappedTreeField._fieldsMappedToThisField.Add(this);

						// Fixed state is copied from the target so this field matches it.
						// Unmapping clears these local values back to their defaults.
						base.SetValue(Field.IsFixedPropertyKey, this._mappedTreeField.IsFixed);
						base.SetValue(Field.FixedButtonVisibilityPropertyKey, this._mappedTreeField.FixedButtonVisibility);
						base.SetValue(Field.FixedLocationProperty, this._mappedTreeField.FixedLocation);
					}
                    else
                    {
                        this.ClearValue(Field.IsFixedPropertyKey);
                        this.ClearValue(Field.FixedButtonVisibilityPropertyKey);
                        this.ClearValue(Field.FixedLocationProperty);
                    }
				}
			}
		}
		#endregion MappedTreeField

		#region NavigationIndex

		internal int NavigationIndex
		{
			get
			{
				if (this.IsFieldMapped)
				{
					return this._mappedTreeField.NavigationIndex;
				}
				
				if (null != this._owner && null != this._owner.StyleGenerator)
				{
					// The current index is passed back in, and the cached value is refreshed only
					// while a style generator exists. Otherwise the last known index is returned.
					this._navigationIndex = this._owner.StyleGenerator.GridFieldMap.GetNavigationIndex(this, this._navigationIndex);
				}

				return this._navigationIndex;
			}
		}

		#endregion //NavigationIndex

		#region NavigationIndexCompressedCell

		internal int NavigationIndexCompressedCell
		{
			get
			{
				if (this.IsFieldMapped)
				{
					return this._mappedTreeField.NavigationIndexCompressedCell;
				}
				
				if (null != this._owner && null != this._owner.TemplateDataRecordCache)
				{
					this._navigationIndexCompressedCell = this._owner.TemplateDataRecordCache.CellFieldMap.GetNavigationIndex(this, this._navigationIndexCompressedCell);
				}

				return this._navigationIndexCompressedCell;
			}
		}

		#endregion //NavigationIndexCompressedCell

		#region NavigationIndexCompressedLabel

		internal int NavigationIndexCompressedLabel
		{
			get
			{
				if (this.IsFieldMapped)
				{
					return this._mappedTreeField.NavigationIndexCompressedLabel;
				}
				
				if (null != this._owner && null != this._owner.TemplateDataRecordCache)
				{
					this._navigationIndexCompressedLabel = this._owner.TemplateDataRecordCache.LabelFieldMap.GetNavigationIndex(this, this._navigationIndexCompressedLabel);
				}

				return this._navigationIndexCompressedLabel;
			}
		}

		#endregion //NavigationIndexCompressedLabel

		#region InternalVersion

		/// <summary>
		/// This is used by the grid to make sure the cells get refreshed
		/// </summary>
		internal int InternalVersion
		{
			get { return (int)this.GetValue(Field.InternalVersionProperty); }
			set { this.SetValue( Field.InternalVersionProperty, value ); }
		}
		#endregion //InternalVersion

		#region IsEditAsTypeNumeric

		internal bool IsEditAsTypeNumeric
		{
			get 
			{
				Type editAs = this.EditAsTypeResolved;
				return Utilities.IsNumericType(CoreUtilities.GetUnderlyingType(editAs));
			}
		}

		#endregion //IsEditAsTypeNumeric

		#region IsExpandableByDefault
		internal bool IsExpandableByDefault
		{
			get 
			{ 
				return this._isExpandableByDefault;
			}
		}
		#endregion //IsExpandableByDefault

		#region IsPropertyDescriptorInitialized
		internal bool IsPropertyDescriptorInitialized
		{
			get
			{
				return this._isPropertyDescriptorInitialized;
			}
		}
		#endregion //IsPropertyDescriptorInitialized

		#region IsVisibleInCellArea

		internal bool IsVisibleInCellArea
		{
			get
			{
				return Visibility.Collapsed == this.VisibilityInCellArea ? false : true;
			}
		}

		#endregion //IsVisibleInCellArea
    
		#region ExplicitResizeInfo

		internal FieldResizeInfo ExplicitResizeInfo
		{
			get
			{
				if (this.IsFieldMapped)
					return this._mappedTreeField.ExplicitResizeInfo;
																																					
				if (null == this._explicitResizeInfo)
					this._explicitResizeInfo = new FieldResizeInfo(this);
									
				return this._explicitResizeInfo; 
			}
		}
		#endregion //ExplicitResizeInfo

		#region ExplicitResizeInfoIfAllocated

		internal FieldResizeInfo ExplicitResizeInfoIfAllocated
		{
			get
			{
				if (this.IsFieldMapped)
					return this._mappedTreeField.ExplicitResizeInfoIfAllocated;

                return this._explicitResizeInfo;
			}
		}

		#endregion //ExplicitResizeInfoIfAllocated

		#region PropertyDescriptorVersion

		internal int PropertyDescriptorVersion
		{
			get
			{
				return this._propertyDescriptorVersion;
			}
		}

		#endregion //PropertyDescriptorVersion

		#region SupportDataErrorInfoResolved

		internal bool SupportDataErrorInfoResolved
		{
			get
			{
				if (-1 == this._cachedSupportDataErrorInfoResolved)
				{
					bool? sdei = this.GetResolvedValue<bool?>(FieldSettings.SupportDataErrorInfoProperty, null, null);

					// The cache is a tri-state: -1 means not computed, 0 means no explicit setting
					// so fall back to the layout default, 1 means true and 2 means false.
					this._cachedSupportDataErrorInfoResolved = null == sdei ? 0 : (sdei.Value ? 1 : 2);
				}

				if (0 != this._cachedSupportDataErrorInfoResolved)
					return 1 == this._cachedSupportDataErrorInfoResolved;

				FieldLayout owner = this._owner;

				if (null != owner)
				{
					SupportDataErrorInfo defaultSDEI = owner.SupportDataErrorInfoResolvedDefault;

					return SupportDataErrorInfo.CellsOnly == defaultSDEI || SupportDataErrorInfo.RecordsAndCells == defaultSDEI;
				}

				return false;
			}
		}

		#endregion //SupportDataErrorInfoResolved	
    
		#region SyncCellLabelWidth

		internal bool SyncCellLabelWidth
		{
			get
			{
				FieldLayout fl = this._owner;
				if (null != fl)
				{
					if (fl.UseCellPresenters)
					{
						// With cell presenters, cell and label widths are synced only when the
						// label sits above or below the cell.
						return GridUtilities.IsLabelAboveBelowCell(this.CellContentAlignmentResolved);
					}
					else
					{
						return !fl.IsHorizontal && fl.CellPresentation == CellPresentation.GridView;
					}
				}
				return false;
			}
		}

		#endregion //SyncCellLabelWidth

		#region SyncCellLabelHeight

		internal bool SyncCellLabelHeight
		{
			get
			{
				FieldLayout fl = this._owner;

				if (null != fl)
				{
					if (fl.UseCellPresenters)
					{
						// With cell presenters, heights are synced only when the label sits left
						// or right of the cell.
						return GridUtilities.IsLabelLeftRightCell(this.CellContentAlignmentResolved);
					}
					else
					{
						return fl.IsHorizontal && fl.CellPresentation == CellPresentation.GridView;
					}
				}
				return false;
			}
		}
		#endregion SyncCellLabelHeight

		#region TemplateCellIndex

		internal int TemplateCellIndex
		{
			get
			{
				if (this.IsFieldMapped)
					return this._mappedTreeField.TemplateCellIndex;

				return this._templateCellIndex;
			}

			set
			{ 
				this._templateCellIndex = value;
			}
		}

		#endregion //TemplateCellIndex	
	
		#region VisibilityBinding
		internal System.Windows.Data.Binding VisibilityBinding
		{
			get
			{
				if ( null == this._visibilityBinding )
				{
					this._visibilityBinding = Infragistics.Windows.Helpers.Utilities.CreateBindingObject( "VisibilityResolved", System.Windows.Data.BindingMode.OneWay, this );
				}
				return this._visibilityBinding;
			}
		}
		#endregion //VisibilityBinding

		#region VisibilityInCellArea

		internal Visibility VisibilityInCellArea
		{
			get
			{
				if (this.IsFieldMapped)
					return this._mappedTreeField.VisibilityInCellArea;

				// An expandable field takes no space in the cell area whatever its own visibility.
				if (this.IsExpandableResolved)
					return Visibility.Collapsed;

				return this.VisibilityResolved;
			}
		}

		#endregion //VisibilityInCellArea	
    
		#region ConverterCultureResolvedImpl
		private CultureInfo ConverterCultureResolvedImpl
		{
			get
			{
				CultureInfo culture = this._converterCulture;
				if ( culture != null )
					return culture;

				if ( null != this._owner )
				{
					DataPresenterBase dp = this._owner.DataPresenter;
					if ( dp != null )
						return dp.DefaultConverterCulture;
				}

				return null;
			}
		}
		#endregion //ConverterCultureResolvedImpl

		#region DefaultCellHeight

		private double DefaultCellHeight
		{
			get { return this.GetDefaultHeight( false ); }
		}
		#endregion //DefaultCellHeight

		#region DefaultCellWidth

		private double DefaultCellWidth
		{
			get { return this.GetDefaultWidth( false ); }
		}
		#endregion //DefaultCellWidth

		#endregion //Private/Internal Members

		#region Public Methods

		#region CalculateAutoSizeExtent

		/// <summary>
		/// Calculates the extent this field would be auto-sized to, using the resolved auto-size options and scope.
		/// </summary>
		/// <returns>The calculated extent, or <see cref="Double.NaN"/> if the calculation could not be performed.</returns>
		/// <exception cref="System.InvalidOperationException">The field does not belong to a field layout or the field layout is not associated with a data presenter.</exception>
		public double CalculateAutoSizeExtent()
		{
			return this.CalculateAutoSizeExtent( this.AutoSizeOptionsResolved, this.AutoSizeScopeResolved );
		}

		/// <summary>
		/// Calculates the extent this field would be auto-sized to, using the specified options and scope.
		/// </summary>
		/// <param name="options">The <see cref="FieldAutoSizeOptions"/> used for specifying the operation.</param>
		/// <param name="scope">The <see cref="FieldAutoSizeScope"/> used for specifying the operation.</param>
		/// <returns>The calculated extent, or <see cref="Double.NaN"/> if the calculation could not be performed.</returns>
		/// <exception cref="System.InvalidOperationException">The field does not belong to a field layout or the field layout is not associated with a data presenter.</exception>
		public double CalculateAutoSizeExtent(FieldAutoSizeOptions options, FieldAutoSizeScope scope)
		{
            // Setup runs before the calculation so the same preparation applies to both the public
            // calculate and perform paths.
            this.PrepareForExplicitAutoSizeOperation();

			AutoSizeFieldHelper helper;

			// Actually do the calculation.
			if (!this.CalculateAutoSizeExtent(options, scope, out helper))
				return double.NaN;

			// If the calculation did occur, return the calculated extent.
			return helper.GetExtent(this);
		}

		private bool CalculateAutoSizeExtent(FieldAutoSizeOptions options, FieldAutoSizeScope scope, out AutoSizeFieldHelper helper)
		{
			helper = new AutoSizeFieldHelper(this, options, scope);

			FieldLayout fl = this.Owner;

            if (null == fl)
                throw new InvalidOperationException(DataPresenterBase.GetString("LE_NotInFieldLayoutFields"));

            DataPresenterBase dp = fl.DataPresenter;

            if (null == dp)
                throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_5"));

			// If an active edit cannot be ended, the calculation is abandoned and the public
			// overload returns NaN.
			if (!helper.ExitEditModeIfNeeded())
				return false;

			AutoSizeCalculationFlags flags = AutoSizeCalculationFlags.RecalculateRecords | AutoSizeCalculationFlags.UseTemplateRecordAsFallback;

			bool calculated = helper.Calculate(dp.Records, AutoSizeFieldHelper.GetNestingDepth(fl), flags, null);

			return calculated;
		} 
		#endregion //CalculateAutoSizeExtent

		#region GetMappedFieldInTree
		/// <summary>
		/// Gets a Field that this Field is mapped to in the context of the field layout specified.
		/// </summary>
		/// <param name="fieldLayout">A FieldLayout to get the field from.</param>
		/// <returns>The corresponding Field from the specified field layout, or null if there is none.</returns>
		public Field GetMappedFieldInTree(FieldLayout fieldLayout)
		{
			CoreUtilities.ValidateNotNull(fieldLayout, "fieldLayout");

			// Check if the field layout is initialized
			if (null == fieldLayout.DataPresenter)
			{
				GridUtilities.LogDebuggerError("Can't get mapped field in tree from a fieldLayout that hasn't been initialized.");
				return null;
			}


			DataPresenterBase dataPresenter = _owner != null ? _owner.DataPresenter : null;

			// Check if this field is initialized
			if (null == _owner || null == dataPresenter)
			{
				GridUtilities.LogDebuggerError(string.Format("Can't get mapped field in tree from a field that hasn't been initialized:, Field: {0}", this.Name));
				return null;
			}

			// If the field layout is the same field layout owning this field, return this field
			if ( _owner == fieldLayout)
				return this;

			// Make sure we are comparing fieldLayouts from the same DataPresenter
			if(fieldLayout.DataPresenter != dataPresenter)
				throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_29"));


			// If the owner of this field is a default layout, get a mappable field from the specified field layout
			if (_owner.IsDefault)
			{
				return fieldLayout.GetFieldFromMappedField(this);
			}

			// Get the mapped field from this field
			Field mappedTreeField = this.MappedTreeField;

			// If this field isn't mapped to any fields, or is mapped to UnMappedField, return null
			if (mappedTreeField == null || mappedTreeField == Field.UnMappedField)
				return null;

			FieldLayout alignmentFieldLayout = _owner.AlignmentFieldLayout;

			if (fieldLayout == alignmentFieldLayout)
				return mappedTreeField;

			// Try to get the mapped version of this field from the specified field layout.  It may be null if there
			// is no corresponding Field for this field in that layout.
			Field result = fieldLayout.GetFieldFromMappedField(mappedTreeField);

			return result;
		}
		#endregion //GetMappedFieldInTree

		#region GetPropertyDescriptor

		/// <summary>
		/// Returns the PropertyDescriptor that provides the data for the field on this record.
		/// </summary>
		/// <param name="dataRecord">The record for which to return the property descriptor.</param>
		/// <returns>A PropertyDescriptor or null if there is no property corresponding to the field.</returns>
		/// <seealso cref="DataRecord.Data"/>
		/// <seealso cref="PropertyDescriptor"/>
		public PropertyDescriptor GetPropertyDescriptor(DataRecord dataRecord)
		{			
			return dataRecord.GetPropertyDescriptor(this);
		}

		#endregion //GetPropertyDescriptor

		#region PerformAutoSize

		/// <summary>
		/// Calls <see cref="CalculateAutoSizeExtent()"/> and uses the result to resize this field,
		/// using the resolved auto-size options and scope.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">The field does not belong to a field layout or the field layout is not associated with a data presenter.</exception>
		public void PerformAutoSize()
		{
			this.PerformAutoSize(this.AutoSizeOptionsResolved, this.AutoSizeScopeResolved);
		}

		/// <summary>
		/// Calls <see cref="CalculateAutoSizeExtent(FieldAutoSizeOptions, FieldAutoSizeScope)">CalculateAutoSizeExtent</see> with the given options and scope and uses the result to resize this field.
		/// </summary>
		/// <param name="options">The <see cref="FieldAutoSizeOptions"/> used for specifying the operation.</param>
		/// <param name="scope">The <see cref="FieldAutoSizeScope"/> used for specifying the operation.</param>
		/// <exception cref="System.InvalidOperationException">The field does not belong to a field layout or the field layout is not associated with a data presenter.</exception>
		public void PerformAutoSize(FieldAutoSizeOptions options, FieldAutoSizeScope scope)
		{
            this.PrepareForExplicitAutoSizeOperation();

			this.PerformAutoSize(options, scope, false);
		}

        internal void PerformAutoSize(FieldAutoSizeOptions options, FieldAutoSizeScope scope, bool addToUndo)
        {
            AutoSizeFieldHelper helper;

            // Actually do the calculation.
            if (!this.CalculateAutoSizeExtent(options, scope, out helper))
                return;

            FieldLayout fl = this.Owner;

            DataPresenterBase dp = fl.DataPresenter;

            // Don't resize if the current view doesn't allow field resizing.
            //
            ViewBase currentView = dp.CurrentViewInternal;
            // The extent is calculated first, but nothing is resized when the current view
            // disallows width resizing.
            if (!currentView.IsLogicalFieldWidthResizingAllowed)
                return;
            
            bool horizontal = fl.IsHorizontal;

            FieldGridBagLayoutManager layoutManager = fl.LabelLayoutManager;

            Size availableSize = layoutManager.CalculatePreferredSize();
                
            //	When auto-fitting, constrain the size according to the cell area of a
            //	DataRecordPresenter using this field layout, since it knows how much
            //	space is actually available to the cells.
            //
            bool isGridBagAutoFitHeight = fl.IsGridBagAutoFitHeight;
            bool isGridBagAutoFitWidth = fl.IsGridBagAutoFitWidth;

            // Under grid-bag auto-fit, the space comes from a live record presenter's cell area
            // for this layout rather than the layout's preferred size. Without such a presenter,
            // the preferred size stays in use.
            if ( isGridBagAutoFitHeight || isGridBagAutoFitWidth )
            {
                DataRecordPresenter dependentRecordPresenter = Utilities.GetDescendantFromType<DataRecordPresenter>(dp, true, delegate(DataRecordPresenter presenter) { return presenter.FieldLayout == this.Owner; },
                    new Type[] { typeof(RecordCellAreaBase), typeof(GroupByAreaBase) });

                if (dependentRecordPresenter != null)
                {
                    if (isGridBagAutoFitHeight)
                        availableSize.Height = dependentRecordPresenter.AutoFitCellAreaHeight;

                    if (isGridBagAutoFitWidth)
                        availableSize.Width = dependentRecordPresenter.AutoFitCellAreaWidth; 
                }
            }

            Rect constrainedRect = new Rect( availableSize );
            List<FieldLayoutItemBase> itemList = new List<FieldLayoutItemBase>(); 
            FieldLayoutItemBase positionItem = layoutManager.GetLayoutItem(this, true );
            FieldLayoutItemBase labelItem = layoutManager.GetLayoutItem(this, false );

            if ( null != positionItem )
                itemList.Add( positionItem );
            if ( null != labelItem )
                itemList.Add( labelItem );

            // Get calculated values
            Dictionary<ILayoutItem, Size> dictPreferredSizes = helper.GetPreferredSizes(layoutManager, itemList);

            Dictionary<ILayoutItem, bool> hasExplicitWidthMap;
            Dictionary<ILayoutItem, bool> hasExplicitHeightMap;

            Dictionary<ILayoutItem, Size> newSizes = layoutManager.PerformAutoSize(
                CalcSizeLayoutContainer.Instance,
                constrainedRect, 
                dictPreferredSizes, 
                isGridBagAutoFitWidth,
                isGridBagAutoFitHeight,
                out hasExplicitWidthMap,
                out hasExplicitHeightMap );
            
            // Resize the items with the new sizes.
            layoutManager.ResizeItems(newSizes, 
                !horizontal, null, addToUndo, ItemSizeType.AutoFit, !horizontal ? hasExplicitWidthMap : hasExplicitHeightMap);
        } 
		#endregion //PerformAutoSize
		#endregion //Public Methods	
    
		#region Internal Methods


		#region BumpLayoutItemVersion

		internal void BumpLayoutItemVersion()
		{
            this._layoutItemVersion++;
			if (null != this._owner)
				this._owner.BumpLayoutItemVersion(false);
		}

		#endregion //BumpLayoutItemVersion

		#region BumpPropertyDescriptorVersion

		internal void BumpPropertyDescriptorVersion()
		{
			this._propertyDescriptorVersion++;

			this.RaisePropertyChangedEvent("PropertyDescriptorVersion");
		}

		#endregion //BumpPropertyDescriptorVersion

		#region BumpVersion
		internal void BumpVersion()
		{
			this.InternalVersion++;

			// This assumes an owner with a data presenter; a field with no owner would throw here.
			this.Owner.DataPresenter.InvalidateItemsHost();

		}
		#endregion //BumpVersion	

		#region ClearEditorProperties
		internal protected virtual void ClearEditorProperties( ValueEditor editor, bool isInFilterCell )
		{
			// The test masks _editorPropsSetBits with the bit for slot 22, the index given to
			// ClearEditorProperty. This call runs before the zero-bits early return so a field that
			// was once a tree field still gets that property reset.
			if ( this._wasEverTreeField && ( this._editorPropsSetBits & ( 1L << 22 ) ) == 0 )
				this.ClearEditorProperty( editor, 22 );
			
			// don't check this at the beginning if _wasEverTreeField is true because the 
			// bits may not tell the whole story
			if ( this._editorPropsSetBits == 0 )
				return;

			long bitsLeft = this._editorPropsSetBits;

			if ( isInFilterCell )
			{
				// Filter cells only get field editor settings when the operand UI uses the field
				// editor; otherwise nothing is done.
				if ( this.FilterOperandUITypeResolved != FilterOperandUIType.UseFieldEditor )
					return;

				// Inside a filter cell the current-value property is skipped, so the editor keeps
				// the filter operand rather than the field's setting.
				const long IsCurrentValuePropSetBit = 0x4000000;

				if ( this.GetIsEditorPropSet( IsCurrentValuePropSetBit ) )
					bitsLeft &= ~IsCurrentValuePropSetBit;
			}

			int index = 0;
			while ( bitsLeft != 0 )
			{
				// The bit is recomputed from index each pass, and a bit leaves bitsLeft only when
				// bitsLeft holds it. The loop therefore ends only once every bit
				// still in bitsLeft has been matched at its index.
				const long One = 1;
				long bit = One << index;

				if ( ( bitsLeft & bit ) != 0 )
				{
					bitsLeft &= ~bit;
					this.ClearEditorProperty( editor, index );
				}

				index++;
			}
		}
		#endregion //ClearEditorProperties
	
		#region ClearUserResize
		internal void ClearUserResize()
		{
			if (null != this._explicitResizeInfo)
			{
				this._explicitResizeInfo.Reset();

				bool horizontal = null != this._owner && this._owner.IsHorizontal;

				// After a reset, a field whose size was initially Auto is flagged to auto-size
				// again.
				if (this.GetWidthOrHeight(!horizontal).IsInitialAuto)
					this._hasPendingInitialAutoSize = true;
			}
		}
		#endregion //ClearUserResize

		#region Clone

		internal Field Clone(bool includeSettings)
		{
			Field other = Activator.CreateInstance(this.GetType()) as Field;

			other.InitializeFrom(this);

			if (includeSettings && this.HasSettings)
				other.Settings = DataPresenterExportControlBase.CloneHelper(this.Settings, true) as FieldSettings;

			return other;
		} 
		#endregion //Clone	

		#region ConvertValue

		internal object ConvertValue(object value, DataRecord record)
		{
			if (this._converter != null)
			{
				Cell cell = null != record ? record.GetCellIfAllocated(this) : null;
				// A cell's own edit type, when allocated, takes precedence over the field's.
				Type type = null != cell ? cell.EditAsTypeResolved : this.EditAsTypeResolved;
				object converterParameter = this.GetConverterParameterResolved(record);
				return this._converter.Convert(value, type, converterParameter, this.ConverterCultureResolved);
			}
			return value;
		} 
		#endregion //ConvertValue

		#region DirtyCellContentAlignmentCache
		internal void DirtyCellContentAlignmentCache()
		{
			this._cachedCellContentAlignmentResolved = null;
		}
		#endregion //DirtyCellContentAlignmentCache

		#region DirtyRecordFilterRelatedCache
		internal void DirtyRecordFilterRelatedCache( bool verify )
		{
			this._isFilterRecordCacheDirty = true;

			if ( verify && null != this._owner )
				this.VerifyRecordFilterRelatedCache();
		}
		#endregion //DirtyRecordFilterRelatedCache

		#region DoesPropertyMatch
		internal bool DoesPropertyMatch( PropertyDescriptor pd )
		{
			if ( pd == null || this._cachedBindingType != BindingType.UseNameBinding )
				return false;

			// To keep the computational complexity managable we just compare the names.
			return this.Name == pd.Name;
		}
		#endregion //DoesPropertyMatch	
        
		#region FlipFieldPositions
		internal void FlipFieldPositions()
		{
			int tmpRow = this.Row;
			int tmpRowSpan = this.RowSpan;

			// Row and column values and spans are swapped when the layout orientation flips. The
			// row values are saved first because they are overwritten.
			this.SetCurrentValue(RowProperty, this.Column);
			this.SetCurrentValue(RowSpanProperty, this.ColumnSpan);

			this.SetCurrentValue(ColumnProperty, tmpRow);
			this.SetCurrentValue(ColumnSpanProperty, tmpRowSpan);
		}
		#endregion //FlipFieldPositions

		#region GetMappedFields

		internal IEnumerable<Field> GetMappedFields(bool excludeThisField = false)
		{
			if (!excludeThisField)
				yield return this;

			if (this._fieldsMappedToThisField != null)
			{
				// Recursion follows chains of mappings, so fields mapped to fields mapped to this
				// one are also yielded.
				foreach (Field mappedFields in this._fieldsMappedToThisField)
					foreach (Field field in mappedFields.GetMappedFields(false))
					{
						yield return field;
					}
			}
		}

		#endregion //GetMappedFields

		#region GetAutoFitWeight

		internal float GetAutoFitWeight(bool cell, bool weightX, AutoFitMode autoFitMode)
		{
			var weight = this.GetAutoFitWeight(cell, weightX);

			// Only do this if we are in a cell
			if (cell)
			{
				// If our weight is 0, we should check the parent fieldlayout to see if we are
				// in a cardview and we need to do something special. 
				if (weight == 0 && ((autoFitMode == AutoFitMode.Default) || (autoFitMode == AutoFitMode.Always)))
				{
					// If our parent fieldlayout is a card view with labels located in the cells, each
					// field has its own container and layout manager so a weight of 1 is used when
					// there are no star fields.

					FieldLayout parentFL = this._owner;

					if (parentFL != null && parentFL.CellPresentation == CellPresentation.CardView && parentFL.LabelLocationResolved == LabelLocation.InCells)
					{
						// Check if the star fields have any weight
						if (weightX && !parentFL.HasStarFieldsX)
						{
							weight = 1;
						}
						else if (!weightX && !parentFL.HasStarFieldsY)
						{
							weight = 1;
						}
					}
				}
			}

			return weight;
		} 

		internal float GetAutoFitWeight(bool cell, bool weightX)
		{
			LayoutItemSize sizeType = weightX == true ? LayoutItemSize.Width : LayoutItemSize.Height;
			
			// Label weights count only when the label is synchronized with the cell along that
			// axis.
			if (cell == false)
			{
				if (FieldLayoutItemBase.ShouldSynchronize(sizeType, this) == false)
				{
					return 0.0f;
				}
			}

			FieldLength fl = this.GetWidthOrHeight(weightX);

			// Only star lengths carry weight. For example, 2* gives 2 and a fixed pixel width
			// gives 0.
			if (fl.IsStar == false)
				return 0f;

			float weight;
			// Value can be a double or an int
			weight = Convert.ToSingle(fl.Value);

			return weight;
		}
		
		#endregion //GetAutoFitWeight

		#region GetConverterParameterResolved
		internal object GetConverterParameterResolved(DataRecord record)
		{
			object converterParameter = this.ConverterParameter;

			// With no explicit parameter, the record itself becomes the converter parameter.
			if (converterParameter == null)
				converterParameter = record;
			
			return converterParameter;
		}
		#endregion //GetConverterParameterResolved

		#region GetCurrentAutoSizeOptions

		internal FieldAutoSizeOptions GetCurrentAutoSizeOptions()
		{
			FieldAutoSizeOptions options = this.AutoSizeOptionsResolved;
			FieldResizeInfo resizeInfo = this.ExplicitResizeInfoIfAllocated;

			// If there is a manual resize for a particular size, remove it from the options - but only
			// if the cell content is not being synchronized with the label. In that case, the field
			// will handle the autosize itself.
			if (options != FieldAutoSizeOptions.None &&
				this._owner != null &&
				resizeInfo != null)
			{
                bool horizontal = this._owner.IsHorizontal;

                // Explicit user sizes only trim the options when the label is not synced to the
                // cell along the resize axis. An explicit label size drops the label, and an
                // explicit cell size keeps only the label.
                if ( ! horizontal && ! this.SyncCellLabelWidth ||
                       horizontal && ! this.SyncCellLabelHeight )
                {
				if (resizeInfo.GetSize(true, !horizontal).HasExplicitSize)
					options &= ~FieldAutoSizeOptions.Label;

			    // An explicit cell size leaves only the label to be auto-sized.
				if (resizeInfo.GetSize(false, !horizontal).HasExplicitSize)
					options &= FieldAutoSizeOptions.Label;
			}
            }

			return options;
		}

		#endregion //GetCurrentAutoSizeOptions	
    
		#region GetWidthOrHeight

		internal FieldLength GetWidthOrHeight(bool width)
		{
			if (this.IsFieldMapped)
				return this._mappedTreeField.GetWidthOrHeight(width);

			if (width && this._cachedWidth.HasValue)
				return this._cachedWidth.Value;

			if (!width && this._cachedHeight.HasValue)
				return this._cachedHeight.Value;

			FieldLength? length = width ? this.Width : this.Height;

			if (!length.HasValue)
			{
				DependencyProperty property = width ? FieldSettings.WidthProperty : FieldSettings.HeightProperty;
				length = this.GetResolvedValue<FieldLength?>(property, null, null);
			}

			if (!length.HasValue)
				length = FieldLength.Empty;

			// Resolved lengths are cached per axis, and mapped fields defer to their target's
			// cache.
			if (width)
				this._cachedWidth = length;
			else
				this._cachedHeight = length;

			// A non-auto length makes any auto-resize state obsolete, so it is cleared for both
			// the label and the cell.
			if (length.Value.IsAnyAuto == false)
			{
				// Clear any auto state of the explicit resize info since this is not an Auto value
				if (null != this._explicitResizeInfo)
				{
					this._explicitResizeInfo.ClearAuto(true, width);
					this._explicitResizeInfo.ClearAuto(false, width);
				}
			}

			return length.Value;
		} 
		#endregion //GetWidthOrHeight

		#region GetCellValuePresenter
		internal CellValuePresenter GetCellValuePresenter()
		{
			this.VerifyLayoutVersion();

			bool isTreeViewExpander = this.IsTreeViewExpander;

			// make sure the returned element is the proper type
			if (null != this._cachedCellValuePresenters &&
				this._cachedCellValuePresenters.Count > 0)
			{
				// A pooled presenter is reused only if its type matches the tree-expander state.
				// On a mismatch the whole pool is discarded, because the remaining presenters are
				// of the wrong kind too.
				CellValuePresenter cvp = this._cachedCellValuePresenters.Pop();

				if (isTreeViewExpander)
				{
					if (cvp is TreeCellValuePresenter)
						return cvp;
				}
				else
				{
					if ( !(cvp is TreeCellValuePresenter ) )
						return cvp;
				}

				this._cachedCellValuePresenters.Clear();
			}

			if (isTreeViewExpander)
				return new TreeCellValuePresenter();

			return new CellValuePresenter();
		}

		#endregion //GetCellValuePresenter	

		#region GetFieldSettingsStyleResolved

		internal Style GetFieldSettingsStyleResolved(Func<FieldSettings, Style> fieldSettingsGetter, Func<Field, Style> fieldGetter = null)
		{
			// Start with local style
			var style = fieldGetter != null ? fieldGetter(this) : null;

			if (style == null)
			{
				// Check associated field settings style
				if (_settings != null)
				{
					style = fieldSettingsGetter(_settings);
				}

				if (style == null && _owner != null)
				{
					// Check field layout settings style
					if (_owner.HasFieldSettings)
						style = fieldSettingsGetter(_owner.FieldSettings);

					if (style == null)
					{
						var dp = _owner.DataPresenter;
						if (dp != null && dp.HasFieldSettings)
							style = fieldSettingsGetter(dp.FieldSettings);
					}
				}
			}

			return style;
		}

		#endregion //GetFieldSettingsStyleResolved

		#region GetIsEditingAllowed
		internal bool GetIsEditingAllowed(DataRecord record)
		{
			if ( null == record ) 
				return false;

			return record.GetIsEditingAllowed( this );
		}
		#endregion //GetIsEditingAllowed	
    
		#region GetLabelPresenter
		internal LabelPresenter GetLabelPresenter()
		{
			this.VerifyLayoutVersion();

			if (null != this._cachedLabelPresenters &&
				this._cachedLabelPresenters.Count > 0  )
				return this._cachedLabelPresenters.Pop();

			return new LabelPresenter();
		} 
		#endregion //GetLabelPresenter	

		#region GetCPLayoutManager

		internal CPGridBagLayoutManager GetCPLayoutManager(Size constrainedSize)
		{
			CPGridBagLayoutManager lm = this._cachedCPLayoutManager;
            
			if (null == lm)
			{
				lm = new CPGridBagLayoutManager(this, constrainedSize);
				lm.ExpandToFitHeight = true;
				lm.ExpandToFitWidth = true;

				return lm;
			}

			// update the constrainedSize of the layour manager
			lm.ConstrainedSize = constrainedSize;

			// unnallocated it from the Field
			this._cachedCPLayoutManager = null;

			return lm;
		}

		#endregion //GetCPLayoutManager

		#region GetResolvedValue
		private T GetResolvedValue<T>(DependencyProperty property, T defaultValue, T defaultResolvedValue)
		{
			T value;

			if (null != this._settings)
			{
				value = (T)this._settings.GetValue(property);

				// Settings resolve in order from field, to layout, to data presenter. The first
				// value differing from defaultValue wins, otherwise defaultResolvedValue is
				// returned.
				if (!object.Equals(defaultValue, value))
					return value;
			}

			if (null != this._owner)
			{
				FieldSettings settings = this._owner.FieldSettingsIfAllocated;

				if (null != settings)
				{
					value = (T)settings.GetValue(property);

					if (!object.Equals(defaultValue, value))
						return value;
				}

				DataPresenterBase dp = this._owner.DataPresenter;

				settings = null != dp ? dp.FieldSettingsIfAllocated : null;

				if (null != settings)
				{
					value = (T)settings.GetValue(property);

					if (!object.Equals(defaultValue, value))
						return value;
				}
			}

			return defaultResolvedValue;
		}
		#endregion //GetResolvedValue

		#region GetResizeSize

		internal FieldSize GetResizeSize(bool label, bool width)
		{
			var resizeInfo = this.ExplicitResizeInfoIfAllocated;

			if (resizeInfo == null)
				return FieldSize.Empty;

			return resizeInfo.GetSize(label, width);
		}

		#endregion //GetResizeSize	
	
		#region Initialize
		internal void Initialize( FieldLayout owner )
		{
            // A field can only be initialized with a single field layout.
            //
            if (this._owner != null && this._owner != owner)
                throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_9"));

			this._owner = owner;
			this._cachedCellContentAlignmentResolved = null;				
			this._cachedCellTextConverterInfo = null;
			this._cachedDataValueChangedHistoryLimitResolved = null;
            this._cachedDataValueChangedNotificationsActiveResolved = null;
			this._cachedDataValueChangedScopeResolved = null;
			this._cachedEditAsTypeResolved = null;
			this._cachedEditAsTypeResolvedUnderlying = null;
			this._cachedSupportDataErrorInfoResolved = -1;

			// Placeholder tree fields take their name from the mapped field and skip the settings
			// and default label setup.
			if (this.IsPlaceholderForTreeView)
			{
				this.Name = this.MappedTreeField.Name;
				// The initialization below is for the field settings and default 
				// label which is not applicable.
				//
				return;
			}

			GridUtilities.SetCurrentValueIfSourceDefault(this, DataContextProperty, this._owner != null ? this._owner.DataContext : null);

			if ( null != this._owner )
			{
				if (this._cellBindings != null)
					this._cellBindings.ClearAddedAndRemovedLists();

				if (this._settings != null && this._settings.HasFieldBinding)
					this._settings.SetCurrentValue(DataContextProperty, this.DataContext);

				if ( this._isPrimary )
					this._owner.PrimaryField = this;

				if (this._isScrollTip)
					this._owner.ScrollTipField = this;

				if ( this._owner.IsInitialized )
				{
					// The default label is built only once the layout is initialized and no real
					// label exists yet.
					if (null == this._defaultLabel || this._defaultLabel == DefaultValueMarker.Instance)
					{
						string name = this.Name;

						if (!string.IsNullOrEmpty(name))
							this.InitializeDefaultLabel(name);
					}
				}

				this.DirtyRecordFilterRelatedCache(true);

				this.OnPropertyChanged("Owner");
			}
		}
		#endregion //Initialize
    
		#region InitializeEditorProperties
		internal protected virtual void InitializeEditorProperties( ValueEditor editor, bool isInFilterCell )
		{
			// If we were ever a tree field, we need to make sure 
			// that we've reset the editor properties that
			// we may have set on our field editors
			if ( this._wasEverTreeField && ( this._editorPropsSetBits & ( 1L << 22 ) ) == 0 )
				this.ClearEditorProperty( editor, 22 );

			// don't check this at the beginning if _wasEverTreeField is true because the 
			// bits may not tell the whole story
			if ( this._editorPropsSetBits == 0 )
				return;

			long bitsLeft = this._editorPropsSetBits;

			if ( isInFilterCell )
			{
				// Filter cells only take field editor settings when the operand UI uses the field
				// editor.
				if ( this.FilterOperandUITypeResolved != FilterOperandUIType.UseFieldEditor )
					return;

				// Inside a filter cell the current-value property is not applied, so the filter
				// operand is not overwritten by the field's setting.
				const long IsCurrentValuePropSetBit = 0x4000000;

				if ( this.GetIsEditorPropSet( IsCurrentValuePropSetBit ) )
					bitsLeft &= ~IsCurrentValuePropSetBit;
			}

			int index = 0;
			while ( bitsLeft != 0 )
			{
				// The loop walks bit positions from 0 upward and applies each set bit's index as a
				// property slot. For example, bits 0x5 apply slots 0 and 2, and the loop stops
				// after slot 2 because bitsLeft is then zero.
				const long One = 1;
				long bit = One << index;

				if ( ( bitsLeft & bit ) != 0 )
				{
					bitsLeft &= ~bit;
					this.SetEditorProperty(editor, index);
				}

				index++;
			}
		}
		#endregion //InitializeEditorProperties	
	#endregion //Internal Methods	
    }
	#endregion //Field Class
}
