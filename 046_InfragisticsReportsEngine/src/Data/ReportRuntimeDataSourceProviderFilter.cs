/*
 * Decides whether a runtime data source provider applies to a report by matching the provider's
 * ReportSearchPattern regex against the report's name; null capabilities never match.
 */
using System.Text.RegularExpressions;

namespace Infragistics.Reports.Engine.Data
{
    internal class ReportRuntimeDataSourceProviderFilter : IRuntimeServicesFilter<IReportDataSourceProviderCapabilities>
    {
        public ReportRuntimeDataSourceProviderFilter(Report report)
        {
            DataContract.NotNull(report, "report");

            this.Report = report;
        }

        private Report Report
        {
            get; set;
        }

        public bool IsMatch(IReportDataSourceProviderCapabilities providerCapabilities)
        {
            if (providerCapabilities == null)
            {
                return false;
            }

            // An unanchored pattern matches anywhere in the name; a null or invalid pattern makes
            // the Regex constructor throw an ArgumentException.
            var regexp = new Regex(providerCapabilities.ReportSearchPattern);
            var match = regexp.IsMatch(this.Report.Name);

            return match;
        }
    }
}
