#region Using Directives
using System;
#endregion

namespace Infragistics.Controls.Reports
{
    #region ViewerRenderSettings

    /// <summary>
    /// Defines viewer render settings that allows the use of definition and data source collection.
    /// </summary>
    public abstract class ViewerRenderSettings : SettingsBase
    {
        #region Events

        /// <summary>
        /// Occurs when the required data sources are ready.
        /// </summary>
        internal event EventHandler DataReady;

        #endregion

        #region Methods

        /// <summary>
        /// Raises the <see cref="DataReady"/> event.
        /// </summary>
        protected void RaiseDataReady()
        {
            // The null check keeps raising the event harmless when no viewer has subscribed yet.
            if (this.DataReady != null)
            {
                // Handlers receive null instead of EventArgs.Empty, so they must not read the
                // argument.
                this.DataReady(this, null);
            }
        }

        /// <summary>
        /// Retrieves whether the configuration is set.
        /// </summary>
        /// <returns>False if the settings are missing, otherwise true.</returns>
        internal abstract bool IsRequiredConfigurationSet();

        /// <summary>
        /// Retrieves whether the required data source is set.
        /// </summary>
        /// <returns>False if the required data source is missing, otherwise true.</returns>
        internal abstract bool IsRequiredDataSource();

        #endregion
    }

    #endregion
}
