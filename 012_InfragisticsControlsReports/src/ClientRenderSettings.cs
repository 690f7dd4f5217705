#region Using Directives
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using Infragistics.Reports;
#endregion

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Defines render settings compatible for client side render processing.
    /// </summary>
    /// <remarks>
    /// At least a report definition needs to be passed through definition uri or definition stream property and all required data sources must be set.
    /// </remarks>
    public sealed class ClientRenderSettings : ViewerRenderSettings
    {
        #region Members

        /// <summary>
        /// Identifies the <see cref="DefinitionUri"/> property.
        /// </summary>
        public static readonly DependencyProperty DefinitionUriProperty = DependencyProperty.Register(DefinitionUriPropertyName, typeof(Uri), typeof(ClientRenderSettings),
            new PropertyMetadata(OnDefinitionUriPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="DefinitionStream"/> property.
        /// </summary>
        public static readonly DependencyProperty DefinitionStreamProperty = DependencyProperty.Register(DefinitionStreamPropertyName, typeof(Stream), typeof(ClientRenderSettings),
            new PropertyMetadata(OnDefinitionStreamPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="DataSources"/> property.
        /// </summary>
        public static readonly DependencyProperty DataSourcesProperty = DependencyProperty.Register(DataSourcesPropertyName, typeof(DataSourceCollection), typeof(ClientRenderSettings),
            new PropertyMetadata(new DataSourceCollection(), OnDataSourcesPropertyChanged));

        /// <summary>
        /// These names are used both to register the dependency properties and to raise
        /// property-changed notifications. Each must stay equal to its CLR property name, or
        /// bindings and listeners keyed on the name stop matching.
        /// </summary>
        internal const string DefinitionUriPropertyName = "DefinitionUri";
        internal const string DataSourcesPropertyName = "DataSources";
        internal const string DefinitionStreamPropertyName = "DefinitionStream";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientRenderSettings"/> allowing the usae of definition uri and data source collection.
        /// </summary>
        public ClientRenderSettings()
        {
            // Assigning a local value here runs OnDataSourcesPropertyChanged, which attaches the
            // data-ready monitor. It also gives each instance its own collection rather than the
            // single default stored in the property metadata.
            this.DataSources = new DataSourceCollection();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the report definition uri.
        /// </summary>
        /// <remarks>
        /// The <see cref="DefinitionUri"/> and <see cref="DefinitionStream"/> properties are exclusive.
        /// </remarks>
        [Browsable(true)]
        [LocalizedDescription("DefinitionUriDescription")]
        [LocalizedCategory("SettingsCategory")]
        public Uri DefinitionUri
        {
            get { return (Uri)this.GetValue(DefinitionUriProperty); }
            set { this.SetValue(DefinitionUriProperty, value); }
        }

        /// <summary>
        /// Gets or sets the report definition stream.
        /// </summary>
        /// <remarks>
        /// The <see cref="DefinitionUri"/> and <see cref="DefinitionStream"/> properties are exclusive.
        /// </remarks>
        [LocalizedDescription("DefinitionStreamDescription")]
        [Browsable(false)]
        [LocalizedCategory("SettingsCategory")]
        public Stream DefinitionStream
        {
            get { return (Stream)this.GetValue(DefinitionStreamProperty); }
            set { this.SetValue(DefinitionStreamProperty, value); }
        }

        /// <summary>
        /// Gets or sets the report data source.
        /// </summary>
        [Browsable(false)]
        public DataSourceCollection DataSources
        {
            get { return (DataSourceCollection)this.GetValue(DataSourcesProperty); }
            set { this.SetValue(DataSourcesProperty, value); }
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Retrieves whether the configuration is set, 
        /// determined by the <see cref="DefinitionUri"/> or <see cref="DefinitionStream"/> being set.
        /// </summary>
        /// <returns>False if the settings are missing, otherwise true.</returns>
        internal override bool IsRequiredConfigurationSet()
        {
            // A definition stream wins over the uri. When a stream is set, the uri is not examined
            // at all, even if it is blank.
            if (this.DefinitionStream != null)
                return true;

            // The uri must be present and must not render as whitespace.
            if (this.DefinitionUri == null || String.IsNullOrWhiteSpace(this.DefinitionUri.ToString()))
                return false;

            return true;
        }

        /// <summary>
        /// Retrieves whether the <see cref="DataSources"/> are set.
        /// </summary>
        /// <returns>False if the data sources are missing or are null, otherwise true.</returns>
        internal override bool IsRequiredDataSource()
        {
            // A null or empty collection counts as ready. One entry whose ItemsSource is null is
            // enough to make the whole set not ready.
            if (this.DataSources != null && this.DataSources.Count > 0)
                foreach (DataSource dataSource in this.DataSources)
                    if (dataSource.ItemsSource == null)
                        return false;

            return true;
        }

        /// <summary>
        /// Creates a new ClientRenderSettings instance.
        /// </summary>
        /// <returns>The new instance.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning calls this to create the copy, so it must return this exact type.
            return new ClientRenderSettings();
        }

        #endregion

        #region Dependency Property Changed Callbacks

        private static void OnDefinitionUriPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ClientRenderSettings source = (ClientRenderSettings)d;
            source.RaisePropertyChangedEvent(DefinitionUriPropertyName);
        }

        private static void OnDefinitionStreamPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ClientRenderSettings source = (ClientRenderSettings)d;
            source.RaisePropertyChangedEvent(DefinitionStreamPropertyName);
        }

        private static void OnDataSourcesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ClientRenderSettings source = (ClientRenderSettings)d;

            DataSourceCollection oldCollection = (DataSourceCollection)e.OldValue;
            DataSourceCollection newCollection = (DataSourceCollection)e.NewValue;

            // Listeners are told about the new collection before the data-ready monitor moves to
            // it. As a result, DataReady for the new collection can only follow this notification.
            source.RaisePropertyChangedEvent(DataSourcesPropertyName);

            // replace the notifier with the one on the new collection
            source.ReplaceDataReadyNotifier(oldCollection, newCollection);
        }
        #endregion

        #region Private Methods

        private void ReplaceDataReadyNotifier(DataSourceCollection oldCollection, DataSourceCollection newCollection)
        {
            // Handlers cannot be removed from a frozen Freezable, so a frozen old collection keeps
            // its subscription.
            if (oldCollection != null && !oldCollection.IsFrozen)
                oldCollection.Changed -= this.OnDataReadyMonitor;

            if (newCollection != null)
            {
                // The collection's Changed event fires when items are added or removed and when a
                // contained DataSource changes. Setting an item's ItemsSource therefore re-runs
                // the readiness check.
                newCollection.Changed += this.OnDataReadyMonitor;
                // The check runs at once so an already complete collection reports ready without
                // waiting for a later change. An empty collection counts as ready here.
                if (this.IsRequiredDataSource())
                    this.RaiseDataReady();
            }
        }

        /// <summary>
        /// This can raise DataReady many times, once for every change that leaves the collection
        /// ready. Subscribers must tolerate repeats.
        /// </summary>
        private void OnDataReadyMonitor(object sender, EventArgs e)
        {
            if (this.IsRequiredDataSource())
                this.RaiseDataReady();
        }

        #endregion
    }
}
