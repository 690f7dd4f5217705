/*
 * Finds the folder an assembly was loaded from, then loads a sibling assembly file by name from
 * that folder. Returns null when that file is not there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Infragistics.Reports.Engine
{
    internal static class AssemblyExtensions
    {
        internal static string GetAssemblyBasePath(this Assembly assembly)
        {
            string path = assembly.Location;
            // The manifest module's file name is cut off the end of Location. For example,
            // "dir/Engine.dll" with module "Engine.dll" leaves "dir/", keeping the trailing
            // separator.
            int index = path.LastIndexOf(assembly.ManifestModule.Name, StringComparison.CurrentCulture);

            return path.Remove(index);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Reflection.Assembly.LoadFrom", Justification = "We need this.")]
        internal static Assembly GetAssemblyStoredUnderSameBasePath(this Assembly assembly, string assemblyName)
        {
            string path = GetAssemblyBasePath(assembly);
            string fullName = Path.Combine(path, assemblyName);

            return File.Exists(fullName) ? Assembly.LoadFrom(fullName) : null;
        }
    }
}
