#region Using Directives
using System.ComponentModel;
using System.Windows;
#endregion

namespace Infragistics.Controls.Reports
{
    #region DataSource

    /// <summary>
    /// Defines a data source for client report distribution.
    /// </summary>
    public sealed class DataSource : BindingContextPropagator
    {
        #region Members

        /// <summary>
        /// Identifies the <see cref="TargetDataSource"/> property.
        /// </summary>
        public static readonly DependencyProperty TargetDataSourceProperty = DependencyProperty.Register(TargetDataSourcePropertyName, typeof(string), typeof(DataSource),
            new PropertyMetadata(OnTargetDataSourcePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(ItemsSourcePropertyName, typeof(object), typeof(DataSource),
            new PropertyMetadata(OnItemsSourcePropertyChanged));

        /// <summary>
        /// These strings are both the registration names and the names reported in property-changed
        /// notifications. They must stay equal to the CLR property names.
        /// </summary>
        internal const string TargetDataSourcePropertyName = "TargetDataSource";
        internal const string ItemsSourcePropertyName = "ItemsSource";

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the report definition data source name.
        /// </summary>
        /// <remarks>
        /// In some situations this property may be empty, it corresponds to authored reports that contain a single data source.
        /// </remarks>
        [Browsable(true)]
        public string TargetDataSource
        {
            // A null or empty name is allowed. It corresponds to reports with a single data
            // source, so nothing here checks the name against the definition.
            get { return (string)this.GetValue(TargetDataSourceProperty); }
            set { this.SetValue(TargetDataSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the data source collection of data objects.
        /// </summary>
        [Browsable(false)]
        public object ItemsSource
        {
            // The value is typed as object and is not checked here. ClientRenderSettings treats
            // only null as missing, so any non-null value, even an empty list, counts as ready.
            get { return this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a fresh instance of Data Source object.
        /// </summary>
        /// <returns>Newly created Data Source.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning depends on this returning a new DataSource.
            return new DataSource();
        }

        #endregion

        #region Dependency Property Changed Callbacks

        private static void OnTargetDataSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataSource source = (DataSource)d;
            source.RaisePropertyChangedEvent(TargetDataSourcePropertyName);
        }

        private static void OnItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataSource source = (DataSource)d;
            // This notification reaches the containing collection's Changed event, which is how
            // ClientRenderSettings re-checks readiness after ItemsSource is assigned.
            source.RaisePropertyChangedEvent(ItemsSourcePropertyName);
        }

        #endregion
    }

    #endregion
}
