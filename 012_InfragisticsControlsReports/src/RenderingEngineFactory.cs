#region Using Directives
using System;
using System.Collections.Generic;
using System.Reflection;
using Infragistics.Reports.Client;
using Infragistics.Reports.Engine;
#endregion

namespace Infragistics.Controls.Reports
{
    #region RenderingEngineFactory

    /// <summary>
    /// This type holds no state, so one instance can create any number of local or remote engines.
    /// </summary>
    internal class RenderingEngineFactory : IRenderingEngineFactory
    {
        #region Public Methods

        /// <summary>
        /// Creates a remote rendering engine that can process report definitions on a remote server with corresponding external data sources.
        /// </summary>
        /// <param name="reportSource">Contains the report definition to process.</param>
        /// <param name="reportServerUri">The uri of the remote report server.</param>
        /// <returns>Created remote report processor.</returns>
        public IReportProcessor CreateRemoteEngine(ReportSource reportSource, Uri reportServerUri)
        {
            // The third argument is a fixed value passed to every remote engine this factory
            // creates. Changing it affects all remote rendering, not just one report.
            return new ReportProcessorServerAdapter(reportSource, reportServerUri, 96d);
        }

        /// <summary>
        /// Creates a local rendering engine that can process a single report definition with corresponding external data sources.
        /// </summary>
        /// <param name="reportSource">Contains the report definition to process.</param>
        /// <param name="reportAssembly">The assembly from which to access static resources (images).</param>
        /// <param name="externalDataSources">The collection of report external data sources.</param>
        /// <returns>Created local report processor.</returns>
        public IReportProcessor CreateLocalEngine(ReportSource reportSource, Assembly reportAssembly, IEnumerable<IExternalDataSource> externalDataSources)
        {
            // The assembly is passed through unchanged. The local engine resolves the report's
            // static resources, such as images, against it, so it should be the assembly that
            // embeds them.
            return new ReportProcessorLocalAdapter(reportSource, reportAssembly, externalDataSources);
        }

        #endregion
    }

    #endregion
}
