/*
 * Decides whether a database connection provider applies to a report by testing the provider's
 * ReportSearchPattern regex against the report's name; null capabilities never match.
 */
using Infragistics.Reports;
using System.Text.RegularExpressions;

namespace Infragistics.Reports.Engine.Data
{
    internal class ReportDbConnectionProviderFilter : IRuntimeServicesFilter<IReportDbConnectionProviderCapabilities>
    {
        public ReportDbConnectionProviderFilter(Report report)
        {
            DataContract.NotNull(report, "report");

            this.Report = report;
        }

        private Report Report
        {
            get; set;
        }

        public bool IsMatch(IReportDbConnectionProviderCapabilities providerCapabilities)
        {
            if (providerCapabilities == null)
            {
                return false;
            }

            // A new Regex is built on each call, and an unanchored pattern matches anywhere in the
            // name, so "Sales" matches "MonthlySales"; a null pattern makes the constructor throw.
            var regexp = new Regex(providerCapabilities.ReportSearchPattern);
            var match = regexp.IsMatch(this.Report.Name);

            return match;
        }
    }
}
