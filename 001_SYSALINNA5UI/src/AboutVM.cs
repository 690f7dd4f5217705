using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SYSALIN.NA5.UI
{
    public class AboutVM
    {
        public Version Version
        {
            get
            {
                return Assembly.GetEntryAssembly().GetName().Version;
            }
        }

        public string Copyright
        {
            get
            {
                return "Copyright © Northwind Systems Inc. 2016";
            }
        }
        public string Company
        {
            get
            {
                return "Northwind Systems";
            }
        }

        public string Website
        {
            get
            {
                return "http://netaudit.northwind.example";
            }
        }

        public IEnumerable<AssemblyVersionPair> AssembliesInformation
        {
            get
            {
                return GetAllAssembliesVersion(false);
            }
        }

        /// <summary>
        /// Keeps .dll and .exe files by case-sensitive suffix match; when onlyCG is true it also
        /// keeps only names starting with the given prefix, and names containing vshost are dropped
        /// in both cases.
        /// </summary>
        private IEnumerable<AssemblyVersionPair> GetAllAssembliesVersion(bool onlyCG)
        {
            var list = new List<AssemblyVersionPair>();

            var files = Directory.GetFiles(Environment.CurrentDirectory).Where(p => p.EndsWith(".dll") || p.EndsWith(".exe"));
            if (onlyCG)
            {
                files = files.Where(p => Path.GetFileName(p).StartsWith("SYSALIN."));
            }

            files = files.Where(p => !Path.GetFileName(p).Contains("vshost"));

            foreach (var file in files)
            {
                // A file that fails to load as an assembly, such as a native DLL, is skipped
                // silently, so the list holds only files that loaded.
                try
                {
                    list.Add(new AssemblyVersionPair() { Name = Path.GetFileName(file), Version = Assembly.LoadFrom(file).GetName().Version });
                }
                catch (Exception)
                { }
            }

            return list;
        }

        public sealed class AssemblyVersionPair
        {
            public string Name { get; set; }
            public Version Version { get; set; }
        }
    }
}
