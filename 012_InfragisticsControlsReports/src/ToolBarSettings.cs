/*
 * Holds the display settings for the report viewer toolbar as ten Visibility dependency
 * properties, one for the toolbar as a whole and one per command group. Each property is
 * registered with a default of Visible, so a freshly created instance shows everything until a
 * value is set. Each property has its own static change callback. The callback forwards only the
 * property's name to RaisePropertyChangedEvent, inherited through SettingsBase, so anything
 * watching these settings is told which property changed but not its new value. CreateInstanceCore
 * lets the Freezable machinery build empty copies when the settings are cloned.
 */
#region Using Directives
using System.ComponentModel;
using System.Windows;
using Infragistics.Reports;
using Visibility = System.Windows.Visibility;
#endregion

namespace Infragistics.Controls.Reports
{
    #region ToolBarSettings

    /// <summary>
    /// Defines a tool bar settings that allows the use of the common <see cref="ReportViewer"/> commands.
    /// </summary>
    /// <seealso cref="ReportViewerCommand"/>
    public sealed class ToolBarSettings : SettingsBase
    {
        #region Members

        /// <summary>
        /// Identifies the <see cref="ToolBarVisibility"/> property.
        /// </summary>
        public static readonly DependencyProperty ToolBarVisibilityProperty = DependencyProperty.Register(ToolBarVisibilityPropertyName, typeof(Visibility), typeof(ToolBarSettings),
            new PropertyMetadata(Visibility.Visible, OnToolBarVisibilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="PagerVisibility"/> property.
        /// </summary>
        public static readonly DependencyProperty PagerVisibilityProperty = DependencyProperty.Register(PagerVisibilityPropertyName, typeof(Visibility), typeof(ToolBarSettings),
            new PropertyMetadata(Visibility.Visible, OnPagerVisibilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="RefreshVisibility"/> property.
        /// </summary>
        public static readonly DependencyProperty RefreshVisibilityProperty = DependencyProperty.Register(RefreshVisibilityPropertyName, typeof(Visibility), typeof(ToolBarSettings),
            new PropertyMetadata(Visibility.Visible, OnRefreshVisibilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ExportVisibility"/> property.
        /// </summary>
        public static readonly DependencyProperty ExportVisibilityProperty = DependencyProperty.Register(ExportVisibilityPropertyName, typeof(Visibility), typeof(ToolBarSettings),
            new PropertyMetadata(Visibility.Visible, OnExportVisibilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="JumpToPageVisibility"/> property.
        /// </summary>
        public static readonly DependencyProperty JumpToPageVisibilityProperty = DependencyProperty.Register(JumpToPageVisibilityPropertyName, typeof(Visibility), typeof(ToolBarSettings),
            new PropertyMetadata(Visibility.Visible, OnJumpToPageVisibilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ZoomScaleVisibility"/> property.
        /// </summary>
        public static readonly DependencyProperty ZoomScaleVisibilityProperty = DependencyProperty.Register(ZoomScaleVisibilityPropertyName, typeof(Visibility), typeof(ToolBarSettings),
            new PropertyMetadata(Visibility.Visible, OnZoomScaleVisibilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="FitToPageVisibility"/> property.
        /// </summary>
        public static readonly DependencyProperty FitToPageVisibilityProperty = DependencyProperty.Register(FitToPageVisibilityPropertyName, typeof(Visibility), typeof(ToolBarSettings),
            new PropertyMetadata(Visibility.Visible, OnFitToPageVisibilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="FitToWidthVisibility"/> property.
        /// </summary>
        public static readonly DependencyProperty FitToWidthVisibilityProperty = DependencyProperty.Register(FitToWidthVisibilityPropertyName, typeof(Visibility), typeof(ToolBarSettings),
            new PropertyMetadata(Visibility.Visible, OnFitToWidthVisibilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="PrintVisibility"/> property.
        /// </summary>
        public static readonly DependencyProperty PrintVisibilityProperty = DependencyProperty.Register(PrintVisibilityPropertyName, typeof(Visibility), typeof(ToolBarSettings),
            new PropertyMetadata(Visibility.Visible, OnPrintVisibilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="PageSettingsVisibility"/> property.
        /// </summary>
        public static readonly DependencyProperty PageSettingsVisibilityProperty = DependencyProperty.Register(PageSettingsVisibilityPropertyName, typeof(Visibility), typeof(ToolBarSettings),
            new PropertyMetadata(Visibility.Visible, OnPageSettingsVisibilityPropertyChanged));

        /// <summary>
        /// Each name string is used twice: as the registered dependency property name and as the
        /// name passed to RaisePropertyChangedEvent. Keeping one constant for both means the two
        /// always match. It also has to match the wrapper property name, because XAML and bindings
        /// find a dependency property by that name. Being const, these values are inlined at
        /// compile time, so the static registrations above can use them even though they are
        /// declared further down.
        /// </summary>
        internal const string ToolBarVisibilityPropertyName = "ToolBarVisibility";
        internal const string PagerVisibilityPropertyName = "PagerVisibility";
        internal const string RefreshVisibilityPropertyName = "RefreshVisibility";
        internal const string ExportVisibilityPropertyName = "ExportVisibility";
        internal const string JumpToPageVisibilityPropertyName = "JumpToPageVisibility";
        internal const string ZoomScaleVisibilityPropertyName = "ZoomScaleVisibility";
        internal const string FitToPageVisibilityPropertyName = "FitToPageVisibility";
        internal const string FitToWidthVisibilityPropertyName = "FitToWidthVisibility";
        internal const string PrintVisibilityPropertyName = "PrintVisibility";
        /// <summary>
        /// Renaming any Visibility property means changing its string here as well; otherwise
        /// bindings and change notifications would name a property that no longer exists.
        /// </summary>
        internal const string PageSettingsVisibilityPropertyName = "PageSettingsVisibility";

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the tool bar visibility.
        /// </summary>
        [LocalizedCategory("SettingsCategory")]
        [LocalizedDescription("IsToolBarVisibleDescription")]
        [Browsable(true)]
        public Visibility ToolBarVisibility
        {
            // GetValue returns the effective value from the property system, which may be a local
            // value, a binding result or the Visible default from the registration metadata. The
            // cast unboxes the enum, which the registration types as Visibility.
            get { return (Visibility)this.GetValue(ToolBarVisibilityProperty); }
            // SetValue invokes OnToolBarVisibilityPropertyChanged only when the effective value
            // actually changes. Setting Visible on a default instance therefore raises nothing,
            // while setting Collapsed raises a notification once. On a frozen instance the
            // Freezable base rejects the write with an exception instead of storing it.
            set { this.SetValue(ToolBarVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the pager visibility.
        /// </summary>
        [LocalizedCategory("SettingsCategory")]
        [Browsable(true)]
        [LocalizedDescription("IsPagerVisibleDescription")]
        public Visibility PagerVisibility
        {
            get { return (Visibility)this.GetValue(PagerVisibilityProperty); }
            // As with every setter here, a binding on PagerVisibility can be replaced by a direct
            // assignment, because SetValue writes a local value.
            set { this.SetValue(PagerVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the refresh visibility.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("SettingsCategory")]
        [LocalizedDescription("IsRefreshVisibleDescription")]
        public Visibility RefreshVisibility
        {
            get { return (Visibility)this.GetValue(RefreshVisibilityProperty); }
            // With three Visibility states, any move between Visible, Hidden and Collapsed counts
            // as a change and fires the callback. For example, Hidden to Collapsed notifies just
            // as Visible to Hidden does.
            set { this.SetValue(RefreshVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the export visibility.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("SettingsCategory")]
        [LocalizedDescription("IsExportVisibleDescription")]
        public Visibility ExportVisibility
        {
            get { return (Visibility)this.GetValue(ExportVisibilityProperty); }
            // No coercion or validation callback is registered, so any value of the Visibility
            // enum is stored exactly as given.
            set { this.SetValue(ExportVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the jump to page visibility.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("SettingsCategory")]
        [LocalizedDescription("IsJumpToPageVisibleDescription")]
        public Visibility JumpToPageVisibility
        {
            get { return (Visibility)this.GetValue(JumpToPageVisibilityProperty); }
            set { this.SetValue(JumpToPageVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the zoom scale visibility.
        /// </summary>
        [Browsable(true)]
        [LocalizedDescription("IsZoomScaleVisibleDescription")]
        [LocalizedCategory("SettingsCategory")]
        public Visibility ZoomScaleVisibility
        {
            get { return (Visibility)this.GetValue(ZoomScaleVisibilityProperty); }
            // This property and the two fit settings below are independent. Nothing here hides one
            // of them when the toolbar itself is collapsed; any such combination has to happen
            // wherever these values are read.
            set { this.SetValue(ZoomScaleVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the fit to page visibility.
        /// </summary>
        [Browsable(true)]
        [LocalizedDescription("IsFitToPageVisibleDescription")]
        [LocalizedCategory("SettingsCategory")]
        public Visibility FitToPageVisibility
        {
            get { return (Visibility)this.GetValue(FitToPageVisibilityProperty); }
            set { this.SetValue(FitToPageVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the fit to width visibility.
        /// </summary>
        [Browsable(true)]
        [LocalizedDescription("IsFitToWidthVisibleDescription")]
        [LocalizedCategory("SettingsCategory")]
        public Visibility FitToWidthVisibility
        {
            get { return (Visibility)this.GetValue(FitToWidthVisibilityProperty); }
            set { this.SetValue(FitToWidthVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the print visibility.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("SettingsCategory")]
        [LocalizedDescription("PrintVisibilityDescription")]
        public Visibility PrintVisibility
        {
            get { return (Visibility)this.GetValue(PrintVisibilityProperty); }
            // The description resource key for this property breaks the "Is...VisibleDescription"
            // naming used by most of the others. Changing it means changing the matching localized
            // resource key, not the property.
            set { this.SetValue(PrintVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the page settings visibility.
        /// </summary>
        [LocalizedDescription("PageSettingsDescription")]
        [LocalizedCategory("SettingsCategory")]
        [Browsable(true)]
        public Visibility PageSettingsVisibility
        {
            get { return (Visibility)this.GetValue(PageSettingsVisibilityProperty); }
            // The description key is PageSettingsDescription, with no "Visibility" in it, so it is
            // another key that does not follow the property name.
            set { this.SetValue(PageSettingsVisibilityProperty, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes a fresh new instance of ToolBarSettings.
        /// </summary>
        /// <returns>The new instance.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning calls this to obtain a blank instance and then copies the
            // dependency property values into it. Any state stored outside a dependency property
            // would therefore be lost in a clone.
            return new ToolBarSettings();
        }
        #endregion

        #region Dependency Property Changed Callbacks

        /// <summary>
        /// Because the class is sealed and the property is registered with ToolBarSettings as
        /// owner, d is always a ToolBarSettings, so the cast cannot fail. The old and new values in
        /// e are ignored, so listeners have to read the property again to learn its value.
        /// </summary>
        private static void OnToolBarVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToolBarSettings source = (ToolBarSettings)d;
            source.RaisePropertyChangedEvent(ToolBarVisibilityPropertyName);
        }

        /// <summary>
        /// The property system runs this callback after it has stored the new value, so a listener
        /// that reads PagerVisibility inside its handler already sees the updated value.
        /// </summary>
        private static void OnPagerVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToolBarSettings source = (ToolBarSettings)d;
            source.RaisePropertyChangedEvent(PagerVisibilityPropertyName);
        }

        /// <summary>
        /// Each callback must pass the constant that belongs to its own property. Passing a
        /// neighbour's name would make listeners refresh the wrong toolbar element.
        /// </summary>
        private static void OnRefreshVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToolBarSettings source = (ToolBarSettings)d;
            source.RaisePropertyChangedEvent(RefreshVisibilityPropertyName);
        }

        private static void OnExportVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToolBarSettings source = (ToolBarSettings)d;
            source.RaisePropertyChangedEvent(ExportVisibilityPropertyName);
        }

        /// <summary>
        /// Only the name is forwarded, so two quick changes raise two separate notifications;
        /// nothing here merges or defers them.
        /// </summary>
        private static void OnJumpToPageVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToolBarSettings source = (ToolBarSettings)d;
            source.RaisePropertyChangedEvent(JumpToPageVisibilityPropertyName);
        }

        private static void OnZoomScaleVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToolBarSettings source = (ToolBarSettings)d;
            source.RaisePropertyChangedEvent(ZoomScaleVisibilityPropertyName);
        }

        /// <summary>
        /// The callback runs on the thread that called SetValue, which for a DependencyObject is
        /// the thread that owns it, so listeners are notified on that thread.
        /// </summary>
        private static void OnFitToPageVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToolBarSettings source = (ToolBarSettings)d;
            source.RaisePropertyChangedEvent(FitToPageVisibilityPropertyName);
        }

        private static void OnFitToWidthVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToolBarSettings source = (ToolBarSettings)d;
            source.RaisePropertyChangedEvent(FitToWidthVisibilityPropertyName);
        }

        /// <summary>
        /// A change that comes from a binding fires this callback in the same way as a direct
        /// assignment, because both change the effective value.
        /// </summary>
        private static void OnPrintVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToolBarSettings source = (ToolBarSettings)d;
            source.RaisePropertyChangedEvent(PrintVisibilityPropertyName);
        }

        /// <summary>
        /// A new toolbar setting follows the same steps as this one: a name constant, a
        /// registration with a Visible default, a wrapper property and a callback like this that
        /// forwards the name.
        /// </summary>
        private static void OnPageSettingsVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToolBarSettings source = (ToolBarSettings)d;
            source.RaisePropertyChangedEvent(PageSettingsVisibilityPropertyName);
        }
        #endregion
    }

    #endregion
}
