using System;
using System.IO;

namespace SYSALIN
{
    /// <summary>
    /// Paths of the client's own files, kept in a folder of the user's application data.
    /// </summary>
    public static class SafeConfigMan
    {
        public static string ConfigFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SYSALIN", "NA5");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string ERROR_LOG
        {
            get { return Path.Combine(ConfigFolder, "error.log"); }
        }

        public static string LOGON_CACHE
        {
            get { return Path.Combine(ConfigFolder, "logon.xml"); }
        }
    }
}
