using System;
using System.IO;
using System.Reflection;
using System.Windows;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Engine
{
    internal static class DefultReportUriResolverHelper
    {
        /// <summary>
        /// Gets the report stream from the application resources using the specified report uri.
        /// </summary>
        /// <param name="reportUri"></param>
        /// <returns></returns>
        public static Stream GetReportFromResource(Uri reportUri)
        {
            // Only pack URIs naming an assembly with ";component" are treated as resources; any
            // other URI gives null without touching the application.
            if (reportUri.ToString().IndexOf(";component", StringComparison.OrdinalIgnoreCase) == -1)
            {
                return null;
            }

            var info = Application.GetResourceStream(reportUri);
            if (info == null)
            {
                return null;
            }

            return info.Stream;
        }

        /// <summary>
        /// Gets the report stream from the applciation content using the specified report uri.
        /// </summary>
        /// <param name="reportUri"></param>
        /// <returns></returns>
        public static Stream GetReportFromContent(Uri reportUri)
        {
            // Without a current application there is no content to read, so just return null.
            if (Application.Current == null)
            {
                return null;
            }

            // GetContentStream needs a running application, hence the check above.
            var info = Application.GetContentStream(reportUri);
            if (info == null)
            {
                return null;
            }

            return info.Stream;
        }

        /// <summary>
        /// Gets the report directly from the deployment site using the specified report uri.
        /// </summary>
        /// <param name="reportUri"></param>
        /// <returns></returns>
        public static Stream GetReportFromSiteOfOrigin(Uri reportUri)
        {
            var info = Application.GetRemoteStream(reportUri);
            if (info == null)
            {
                return null;
            }

            return info.Stream;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch all possible errors.")]
        public static Assembly LoadAssemblyFromUri(Uri reportUri)
        { 
            if (reportUri == null)
                return null;
            // Unescaped first, so an assembly name written with %20 is matched as a space.
            var reportResourcePath = Uri.UnescapeDataString(reportUri.OriginalString);

            var paths = reportResourcePath.Split(new[] { '/' });
            string assemblyName = null;
            foreach (var path in paths)
            {
                if (path.IndexOf(";component", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    // The first path segment with ";component" names the assembly; for
                    // "/Reports;component/a.igr" that is "Reports".
                    assemblyName = path.Split(';')[0];
                    break;
                }
            }
            if (!string.IsNullOrEmpty(assemblyName))
            {
                try
                {
                    var engineExecutingAssembly = Assembly.GetExecutingAssembly();
                    // First, try to find the assembly next to the Engine.
                    var engineAdjacentAssembly = engineExecutingAssembly.GetAssemblyStoredUnderSameBasePath(assemblyName + ".dll");

                    if (engineAdjacentAssembly != null)
                        return engineAdjacentAssembly;

                    // If that didn't work, try loading with a full load.
                    return Assembly.Load(assemblyName);
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
    }
}
