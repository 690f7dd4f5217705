using System.Configuration;

namespace SYSALIN.NA5.UI.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Where the updater finds newer program files and their list (update.xml): a folder, a
        /// share or an http address. A relative folder is taken from the program's folder.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("updates")]
        public string UpdateSource
        {
            get { return (string)this["UpdateSource"]; }
        }
    }
}
