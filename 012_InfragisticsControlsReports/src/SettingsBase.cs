namespace Infragistics.Controls.Reports
{
    #region SettingsBase

    /// <summary>
    /// Defines a settings base representation with limited propagation capabilities.
    /// </summary>
    public abstract class SettingsBase : BindingContextPropagator
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsBase"/> allowing inheritors a common base.
        /// </summary>
        protected SettingsBase()
        {
        }

        #endregion
    }

    #endregion
}
