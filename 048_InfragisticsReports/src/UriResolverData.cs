/*
 * Holds a report definition stream and a runtime assembly; only the stream is checked with
 * DataContract.NotNull, so the assembly may be null.
 */
using System.IO;
using System.Reflection;

namespace Infragistics.Reports
{
    public class UriResolverData
    {
        public UriResolverData(Stream reportDefinitionStream, Assembly runtimeAssembly)
        {
            DataContract.NotNull(reportDefinitionStream, "reportDefinitionStream");

            this.ReportDefinitionStream = reportDefinitionStream;
            this.RuntimeAssembly = runtimeAssembly;
        }

        public Stream ReportDefinitionStream { get; private set; }
        public Assembly RuntimeAssembly { get; private set; }
    }
}
