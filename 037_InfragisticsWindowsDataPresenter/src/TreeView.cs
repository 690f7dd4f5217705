namespace Infragistics.Windows.DataPresenter
{
	using System;
    using Infragistics;
	using Infragistics.Windows.Automation.Peers.DataPresenter;
	using Infragistics.Windows.DataPresenter.Events;
	using Infragistics.Windows.Helpers;
	using System.Windows.Controls;

	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.ComponentModel;

	/// <summary>
	/// View that implements GarnoZoTree style. Records are displayed in
	/// a hierarchical fashion using the provided FieldLayout definitions.
	/// </summary>
	public partial class TreeView : GridViewBase
	{
        #region Private Members

        private TreeViewSettings _viewSettings;

        #endregion // Private Members

        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="TreeView"/> 
        /// </summary>
        public TreeView() : base()
        {
            // Registers the lazily created settings object as the property's value, so the coerce
            // callback and OnPropertyChanged see a non-null instance from the start and the
            // PropertyChanged hook is attached.
            this.SetValue(TreeView.ViewSettingsProperty, this.ViewSettings);
        }
        #endregion //Constructor

        #region Properties

            #region Public Properties

                #region ViewSettings

        /// <summary>
        /// Dependency Property
        /// </summary>
        public static readonly DependencyProperty ViewSettingsProperty =
            DependencyProperty.Register("ViewSettings", typeof(TreeViewSettings), typeof(TreeView),
            new FrameworkPropertyMetadata(
                null,
                null,
                new CoerceValueCallback(OnCoerceViewSettings)));

        /// <summary>
        /// Coerces a null assignment into a fresh TreeViewSettings, so the property never holds
        /// null through SetValue and callers can dereference it.
        /// </summary>
        private static object OnCoerceViewSettings(DependencyObject d, object value)
        {
            if (null == value)
                return new TreeViewSettings();

            return value;
        }

        /// <summary>
        /// Returns or sets the <see cref="TreeViewSettings"/> object providing a variety of settings that affect the appearance and behavior of the TreeView.
        /// </summary>
        /// <seealso cref="ViewSettingsProperty"/>
        /// <seealso cref="TreeViewSettings"/>
        [Bindable(true)]
        public TreeViewSettings ViewSettings
        {
            // The getter reads the cached field rather than GetValue; OnPropertyChanged keeps the
            // field in step with the dependency property.
            get
            {
                // return the private _viewSettings object in case we are in
                // a reset or initialization state (because the DataPresenter == null)
                // and the ViewSettings property will otherwise return null.
                if (_viewSettings == null)
                    _viewSettings = new TreeViewSettings();

                return _viewSettings;
            }
            set  { this.SetValue(TreeView.ViewSettingsProperty, value); }
        }


        /// <summary>
        /// Returns true if the ViewSettings property has changed its value from the default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeViewSettings()
        {
            // The default metadata value is null, so this returns true whenever a settings object
            // exists, and the getter always creates one.
            return this.ViewSettings != (TreeViewSettings)TreeView.ViewSettingsProperty.DefaultMetadata.DefaultValue;
        }

        /// <summary>
        /// Resets the ViewSettings property back to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetViewSettings()
        {
            // Clearing re-runs coercion, which replaces the cleared null with a new
            // TreeViewSettings, so a reset yields a fresh default object rather than null.
            this.ClearValue(TreeView.ViewSettingsProperty);
        }

                #endregion ViewSettings

            #endregion //Public Properties

        #endregion //Properties
        	
        #region Base Class Overrides

        #region IsAutoFitHeightSupported (virtual)

        internal protected override bool IsAutoFitHeightSupported
        {
            get
            {
                return false;
            }
        }

        #endregion //IsAutoFitHeightSupported

        #region IsAutoFitWidthSupported (virtual)
        internal protected override bool IsAutoFitWidthSupported
        {
            get
            {
                return true;
            }
        }
        #endregion //IsAutoFitWidthSupported

        #region IsCrossLevelSelectionSupported

        internal protected override bool IsCrossLevelSelectionSupported
        {
            get
            {
                // Any depth mode other than Single lets a selection span records from different
                // levels.
                return ViewSettings.SelectionDepthMode != SelectionDepthMode.Single;
            }
        }

        #endregion //IsCrossLevelSelectionSupported

        #region IsFixingSupportedForNestedRecords

        internal protected override bool IsFixingSupportedForNestedRecords
        {
            get
            {
                return true;
            }
        }

        #endregion //IsFixingSupportedForNestedRecords	
        
        #region IsGroupBySupported (virtual)

        internal protected override bool IsGroupBySupported
        {
            get
            {
                return false;
            }
        }

        #endregion //IsGroupBySupported

        #region IsTreeView

        internal override bool IsTreeView
        {
            get
            {
                return true;
            }
        }

        #endregion //IsTreeView

        #region ItemsPanelType (virtual)

        internal protected override Type ItemsPanelType
        {
            get
            {
                return typeof(TreeViewPanel);
            }
        }

        #endregion //ItemsPanelType	

        #region LevelIndentationResolved

        // Added LevelIndentationResolved property
        internal override double LevelIndentationResolved
        {
            get
            {
                TreeViewSettings settings = this.ViewSettings;

                // Falls back to the registered default indent if no settings object is available.
                return null != settings
                    ? settings.IndentPerLevel
                    : (double)TreeViewSettings.IndentPerLevelProperty.DefaultMetadata.DefaultValue;
            }
        }

        #endregion //LevelIndentationResolved
        
        #region LogicalOrientation (virtual)

        internal protected override Orientation LogicalOrientation
        {
            get
            {
                return Orientation.Vertical;
            }
        }

        #endregion //LogicalOrientation

        #region SupportedDataDisplayMode

        internal protected override DataDisplayMode SupportedDataDisplayMode
        {
            get
            {
                // Records from all levels are listed in one flattened vertical sequence rather
                // than as nested panels.
                return DataDisplayMode.FlattenedHierarchical;
            }
        }

        #endregion //SupportedDataDisplayMode	
        
        #endregion //Base Class Overrides

        #region Methods

            #region Base Class Overrides

                #region GetFieldLayoutTemplateGenerator

        internal protected override FieldLayoutTemplateGenerator GetFieldLayoutTemplateGenerator(FieldLayout fieldLayout)
        {
            // Called when the generator is made and the field layout has changed
            // (e.g. if you clear out this fieldlayout)
            return new HeaderedGridViewFieldLayoutTemplateGenerator(fieldLayout, Orientation.Vertical);
        }

                #endregion //GetFieldLayoutTemplateGenerator	
    
                #region OnPropertyChanged

        /// <summary>
        /// Called when a dependency property is changed
        /// </summary>
        /// <param name="e">Provides information about the property that changed</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Related to the change in the ViewSettings property getter we also
            // need to hook/unhook the PropertyChanges here as well.
            if (e.Property == TreeView.ViewSettingsProperty)
            {
                // Unhooks the previous settings before swapping, so changes on a discarded object
                // no longer refresh this view and the old object holds no reference back to it.
                if (_viewSettings != null)
                    _viewSettings.PropertyChanged -= new PropertyChangedEventHandler(OnViewSettingsPropertyChanged);

                _viewSettings = e.NewValue as TreeViewSettings;

                if (_viewSettings != null)
                    _viewSettings.PropertyChanged += new PropertyChangedEventHandler(OnViewSettingsPropertyChanged);

                // A new settings object can change indentation and line drawing, so the layout is
                // measured again.
                RaiseViewStateChanged(new ViewStateChangedEventArgs(ViewStateChangedAction.InvalidateMeasure));
            }
        }

                #endregion //OnPropertyChanged	
            
            #endregion // Base Class Overrides

        #region Private Methods

        private void OnViewSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // These settings affect record positions or tree line drawing, so only a new
                // measure pass is needed.
                case "AllowLastRecordScrollToTop":
                case "FilterResultsDisplayMode":
                case "IndentPerLevel":
                case "TreeLinePen":
                case "TreeLineVisibility":
                    RaiseViewStateChanged(new ViewStateChangedEventArgs(ViewStateChangedAction.InvalidateMeasure));
                    break;

                // The tree field name decides how field layouts are built, so the field layouts
                // themselves are invalidated instead of only the measure.
                case "TreeFieldName":
                    RaiseViewStateChanged(new ViewStateChangedEventArgs(ViewStateChangedAction.InvalidateFieldLayouts));
                    break;
            }
        }

        #endregion Private Methods

        #endregion //Methods
    }
}
