using System;

namespace SYSALIN.Updater
{
    /// <summary>
    /// One application file that has a newer version at the update source.
    /// </summary>
    public class SPUpdateEntry
    {
        /// <summary>Path of the file relative to the application folder.</summary>
        public string FileName { get; set; }

        public Version LocalVersion { get; set; }

        public Version NewVersion { get; set; }

        public string Description { get; set; }

        public bool IsDownloaded { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1} -> {2}", FileName, LocalVersion, NewVersion);
        }
    }
}
