#region Using Directives
using System;
using System.ComponentModel;
using System.Windows;
using Infragistics.Reports;
#endregion

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Defines render settings compatible for server side render processing.
    /// </summary>
    public sealed class ServerRenderSettings : ViewerRenderSettings
    {
        #region Members

        /// <summary>
        /// Identifies the <see cref="DefinitionUri"/> property.
        /// </summary>
        public static readonly DependencyProperty DefinitionUriProperty = DependencyProperty.Register(DefinitionUriPropertyName, typeof(Uri), typeof(ServerRenderSettings),
            new PropertyMetadata(OnDefinitionUriPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ServiceEndpointUri"/> property.
        /// </summary>
        public static readonly DependencyProperty ServiceEndpointUriProperty = DependencyProperty.Register(ServiceEndpointUriPropertyName, typeof(Uri), typeof(ServerRenderSettings),
                new PropertyMetadata(OnServiceEndpointUriPropertyChanged));

        /// <summary>
        /// These names must match the registered dependency properties and the CLR property names.
        /// They are also the names sent in property-changed notifications.
        /// </summary>
        internal const string DefinitionUriPropertyName = "DefinitionUri";
        internal const string ServiceEndpointUriPropertyName = "ServiceEndpointUri";

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the report definition uri.
        /// </summary>
        [Browsable(true)]
        [LocalizedCategory("SettingsCategory")]
        [LocalizedDescription("DefinitionUriDescription")]
        public Uri DefinitionUri
        {
            get { return (Uri)this.GetValue(DefinitionUriProperty); }
            set { this.SetValue(DefinitionUriProperty, value); }
        }

        /// <summary>
        /// The service endpoint uri.
        /// </summary>
        /// <remarks>
        /// <example>
        /// http://localhost:1337/ReportService.svc, http://reports.example/ReportService.svc, http://203.0.113.1/ReportService.svc
        /// </example>
        /// </remarks>
        [Browsable(true)]
        [LocalizedCategory("SettingsCategory")]
        [LocalizedDescription("ServerUriDescription")]
        public Uri ServiceEndpointUri
        {
            get { return (Uri)this.GetValue(ServiceEndpointUriProperty); }
            set { this.SetValue(ServiceEndpointUriProperty, value); }
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Retrieves whether the configuration is set, 
        /// determined by the <see cref="DefinitionUri"/> and <see cref="ServiceEndpointUri"/> being set.
        /// </summary>
        /// <returns>False if the settings are missing, otherwise true.</returns>
        internal override bool IsRequiredConfigurationSet()
        {
            // Both uris are required. Each must be non-null and must not render as whitespace. If
            // either is missing, the configuration counts as not set.
            return this.DefinitionUri != null && !String.IsNullOrWhiteSpace(this.DefinitionUri.ToString()) && this.ServiceEndpointUri != null && !String.IsNullOrWhiteSpace(this.ServiceEndpointUri.ToString());
        }

        /// <summary>
        /// Retrieves whether the required data source is set.
        /// </summary>
        /// <returns>False if the required data source is missing, otherwise true.</returns>
        /// <remarks>
        /// Data source distribution is performed server-side, settings do not require such data.
        /// </remarks>
        internal override bool IsRequiredDataSource()
        {
            // This always returns true, and this class never calls RaiseDataReady. Readiness here
            // depends only on IsRequiredConfigurationSet.
            return true;
        }

        /// <summary>
        /// Creates a new ServerRenderSettings instance.
        /// </summary>
        /// <returns>The new instance.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning calls this, so it must return a new ServerRenderSettings and not
            // some other subtype.
            return new ServerRenderSettings();
        }

        #endregion

        #region Callbacks

        private static void OnDefinitionUriPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ServerRenderSettings source = (ServerRenderSettings)d;
            // Only the named notification is raised here. No readiness event is raised when the
            // uri changes.
            source.RaisePropertyChangedEvent(DefinitionUriPropertyName);
        }

        private static void OnServiceEndpointUriPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ServerRenderSettings source = (ServerRenderSettings)d;
            // Listeners receive the property name, not the old or new uri. They must read the
            // current value back from the settings.
            source.RaisePropertyChangedEvent(ServiceEndpointUriPropertyName);
        }

        #endregion
    }
}
