using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// A class whose properties can be used to customize the tree presentation of a grid view.
    /// </summary>
    /// <see cref="DataPresenterBase.ViewSettings"/>
    /// <see cref="ViewSettingsBase"/>
    public partial class TreeViewSettings : GridViewSettingsBase
    {

        #region Properties

        #region Public Properties


        #region FilterResultsDisplayMode

        /// <summary>
        /// Identifies the <see cref="FilterResultsDisplayMode"/> dependency property
        /// </summary>
        public static readonly DependencyProperty FilterResultsDisplayModeProperty = DependencyProperty.Register("FilterResultsDisplayMode",
            typeof(TreeViewFilterResultsDisplayMode), typeof(TreeViewSettings), 
            new FrameworkPropertyMetadata(TreeViewFilterResultsDisplayMode.ShowWithAncestors));

        /// <summary>
        /// Determines how records are shown when record filtering is applied.
        /// </summary>
        /// <remarks>
        /// <p class="body">The default value is <see cref="TreeViewFilterResultsDisplayMode.ShowWithAncestors"/>.</p>
        /// </remarks>
        /// <see cref="FilterResultsDisplayModeProperty"/>
        /// <see cref="TreeViewFilterResultsDisplayMode"/>
        public TreeViewFilterResultsDisplayMode FilterResultsDisplayMode
        {
            get { return (TreeViewFilterResultsDisplayMode)this.GetValue(TreeViewSettings.FilterResultsDisplayModeProperty); }
            set { this.SetValue(TreeViewSettings.FilterResultsDisplayModeProperty, value); }
        }

		#endregion // FilterResultsDisplayMode

		#region IndentPerLevel

		/// <summary>
		/// Identifies the <see cref="IndentPerLevel"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IndentPerLevelProperty = DependencyProperty.Register("IndentPerLevel",
			typeof(double), typeof(TreeViewSettings), new FrameworkPropertyMetadata(15.0), new ValidateValueCallback(TreeViewSettings.ValidateIndentPerLevel));

		/// <summary>
		/// Validation callback for IndentPerLevel. Only a finite, non-negative double passes, so 0
		/// is allowed and NaN, either infinity, negative values and boxed ints are rejected by the
		/// property system before any value is stored.
		/// </summary>
		private static bool ValidateIndentPerLevel(object value)
		{
			// A boxed int such as 15 fails this type test, so callers setting the value through
			// object APIs must supply a double like 15.0.
			if (value is double == false)
				return false;

			if (double.IsNaN((double)value) ||
				double.IsInfinity((double)value))
				return false;

			// Negative indents are refused because the renderer subtracts IndentPerLevel times the
			// level gap from the expander midpoint to place ancestor lines.
			if ((double)value < 0)
				return false;

			return true;
		}

		/// <summary>
		/// Gets/sets the number of pixels for the expansion indent per level. Default is 15.
		/// </summary>
		/// <seealso cref="IndentPerLevelProperty"/>
		public double IndentPerLevel
		{
			get { return (double)this.GetValue(TreeViewSettings.IndentPerLevelProperty); }
			set { this.SetValue(TreeViewSettings.IndentPerLevelProperty, value); }
		}
		#endregion // IndentPerLevel	
	
		#region SelectionDepthMode

		/// <summary>
		/// Identifies the <see cref="SelectionDepthMode"/> dependency property
		/// </summary>
		/// <seealso cref="SelectionDepthMode"/>
		public static readonly DependencyProperty SelectionDepthModeProperty = DependencyProperty.Register("SelectionDepthMode",
			typeof(SelectionDepthMode), typeof(TreeViewSettings), new FrameworkPropertyMetadata(SelectionDepthMode.VisibleOnly));

		/// <summary>
		/// Specifies the depth of records that are included when doing selection that involves more than one level.
		/// </summary>
		/// <value>
		/// The default is SelectionDepthMode.VisibleOnly
		/// </value>
		/// <seealso cref="SelectionDepthModeProperty"/>
		/// <seealso cref="Infragistics.Windows.DataPresenter.SelectionDepthMode"/>
		[Description("Determines which records are included when doing a Record or Cell Range selection")]
		[Category("Behavior")]
		public SelectionDepthMode SelectionDepthMode
		{
			get { return (SelectionDepthMode)this.GetValue(TreeViewSettings.SelectionDepthModeProperty); }
			set { this.SetValue(TreeViewSettings.SelectionDepthModeProperty, value); }
		}

		#endregion // SelectionDepthMode	
    
		#region TreeFieldName

		/// <summary>
        /// Identifies the <see cref="TreeFieldName"/> dependency property
        /// </summary>
        /// <seealso cref="TreeFieldName"/>
        public static readonly DependencyProperty TreeFieldNameProperty = DependencyProperty.Register("TreeFieldName",
            typeof(string), typeof(TreeViewSettings), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets/sets the name of the source field that will receive the tree presentation treatment
        /// </summary>
        /// <seealso cref="TreeFieldNameProperty"/>
        [DefaultValue(null)]
        public string TreeFieldName
        {
            get { return (string)this.GetValue(TreeViewSettings.TreeFieldNameProperty); }
            set { this.SetValue(TreeViewSettings.TreeFieldNameProperty, value); }
        }

		#endregion // TreeFieldName	
    
		#region TreeLinePen

		/// <summary>
        /// Identifies the <see cref="TreeLinePen"/> dependency property
        /// </summary>
        /// <seealso cref="TreeLinePen"/>
        public static readonly DependencyProperty TreeLinePenProperty = DependencyProperty.Register("TreeLinePen",
            typeof(Pen), typeof(TreeViewSettings), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets/sets the <see cref="System.Windows.Media.Pen"/> used to draw the tree lines.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use this property to customize the appearance of the lines painted based on the current setting of the <see cref="TreeViewSettings.TreeLineVisibility"/> 
        /// property.</p>
        /// </remarks>
        /// <seealso cref="TreeLinePenProperty"/>
        /// <seealso cref="TreeViewSettings.TreeLineVisibility"/>
        [DefaultValue((String)null)]
        public Pen TreeLinePen
        {
            get { return (Pen)this.GetValue(TreeViewSettings.TreeLinePenProperty); }
            set { this.SetValue(TreeViewSettings.TreeLinePenProperty, value); }
        }

		#endregion // TreeLinePen	
    
		#region TreeLineVisibility
		
		/// <summary>
        /// Identifies the <see cref="TreeLineVisibility"/> dependency property
        /// </summary>
        /// <seealso cref="TreeViewSettings.TreeLineVisibility"/>
        public static readonly DependencyProperty TreeLineVisibilityProperty = DependencyProperty.Register("TreeLineVisibility",
            typeof(Visibility), typeof(TreeViewSettings), new FrameworkPropertyMetadata(KnownBoxes.VisibilityVisibleBox));

        /// <summary>
        /// Gets/sets a value that indicates whether lines are shown between parent and child records based on this view settings object.
        /// Default value is <see cref="System.Windows.Visibility.Visible"/>.
        /// </summary>
        /// <seealso cref="TreeViewSettings.TreeLineVisibilityProperty"/>
        public Visibility TreeLineVisibility
        {
            get { return (Visibility)this.GetValue(TreeViewSettings.TreeLineVisibilityProperty); }
            set { this.SetValue(TreeViewSettings.TreeLineVisibilityProperty, value); }
        }

		#endregion // TreeLineVisibility	
    
		#endregion // Public

		#endregion // Properties

		#region Methods

		#region Internal Methods

		/// <summary>
		/// No initialization is needed for this settings type when the control initializes.
		/// </summary>
		protected internal override void OnControlInitialized()
        {
		}
		#endregion // Internal Methods	
    
		#region Base Class Overrides

		/// <summary>
		/// Causes any properties that have been set to be reverted to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Reset()
        {
            // The base class clears its own properties first, and then each property registered
            // here is cleared, so every value falls back to its metadata default.
            base.Reset();

            // Each new dependency property added to this class needs a ClearValue here as well as
            // a check in ShouldSerialize, or Reset and persistence stop matching.
            this.ClearValue(TreeViewSettings.FilterResultsDisplayModeProperty);			
            this.ClearValue(TreeViewSettings.IndentPerLevelProperty);
            this.ClearValue(TreeViewSettings.SelectionDepthModeProperty);
            this.ClearValue(TreeViewSettings.TreeFieldNameProperty);
            this.ClearValue(TreeViewSettings.TreeLinePenProperty);
            this.ClearValue(TreeViewSettings.TreeLineVisibilityProperty);
        }

        /// <summary>
        /// Custom logic to determine whether any of the properties in this object have been set from their defaults. Used by XamlWriter/odp serialization.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Override to return the result from the base class' ShouldSerialize method ORed with a check if any of the derived class
        /// properties should be serialized. For properties of a type that's not serializeable, the overriding method should return true
        /// if the related property has a value and override the other methods in this class, since those will generate the persistence
        /// markup in that case, as documented in the OnPersist method.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ShouldSerialize()
        {
            // This returns true when any property differs from its registered default. With
            // IndentPerLevel at 20 it is true, and at the default 15.0 it is false unless another
            // property differs.
            return base.ShouldSerialize() ||
            (this.FilterResultsDisplayMode != (TreeViewFilterResultsDisplayMode)TreeViewSettings.FilterResultsDisplayModeProperty.DefaultMetadata.DefaultValue) ||
            (this.IndentPerLevel != (double)TreeViewSettings.IndentPerLevelProperty.DefaultMetadata.DefaultValue) ||
            (this.SelectionDepthMode != (SelectionDepthMode)TreeViewSettings.SelectionDepthModeProperty.GetMetadata(this).DefaultValue) ||
            !String.IsNullOrWhiteSpace(this.TreeFieldName	) ||
            (this.TreeLinePen != null) ||
            (this.TreeLineVisibility != (Visibility)TreeViewSettings.TreeLineVisibilityProperty.DefaultMetadata.DefaultValue);			
        }
        #endregion // Base Class Overrides	
    
		#endregion // Methods
	}

}
