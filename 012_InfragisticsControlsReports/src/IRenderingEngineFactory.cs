using System;
using System.Collections.Generic;
using System.Reflection;
using Infragistics.Reports.Client;
using Engine = Infragistics.Reports.Engine;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Interface declaring methods for creating rendering engine.
    /// </summary>
    internal interface IRenderingEngineFactory
    {
        /// <summary>
        /// Creates the remote engine.
        /// </summary>
        /// <param name="reportSource">Object containing definition and external data sources.</param>
        /// <param name="reportServerUri">The report server URI.</param>
        /// <returns>Remote rendering engine.</returns>
        Engine.IReportProcessor CreateRemoteEngine(ReportSource reportSource, Uri reportServerUri);

        /// <summary>
        /// Creates the local engine.
        /// </summary>
        /// <param name="reportSource">The report source.</param>
        /// <param name="reportAssembly">Assembly containing the report definition.</param>
        /// <param name="externalDataSources">Collection of external data sources.</param>
        /// <returns>Local rendering engine.</returns>
        Engine.IReportProcessor CreateLocalEngine(ReportSource reportSource, Assembly reportAssembly, IEnumerable<Engine.IExternalDataSource> externalDataSources);
    }
}
