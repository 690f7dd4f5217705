using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Infragistics.Reports;

namespace Infragistics.Reports.Engine.Data
{
    internal static class ReportDataProviderFactory
    {
        /// <summary>
        /// Returns the appropriate data provider for this DataSource
        /// </summary>
        /// <param name="dataSource">The data source to generate a provider for</param>
        /// <param name="parameters">The external parameters that were passed</param>
        /// <param name="dbConnectionProvider"> </param>
        /// <returns>A provider capable of returning the data in the specified data source</returns>
        internal static IReportDataProvider CreateReportDataProvider(DataSource dataSource, IDictionary<string, object> parameters, IReportDbConnectionProvider dbConnectionProvider)
        {
            // Matches values such as "= Parameters.Region", ignoring case and surrounding
            // whitespace, and captures the report parameter name.
            var reportParameterPattern = new Regex("\\s*=\\s*Parameters\\.(?<parameterName>\\w+)\\s*", RegexOptions.IgnoreCase);
            // Only data source parameters that refer to a report parameter actually supplied are
            // kept; keys are data source parameter names and ignore case. The null branch is never
            // reached because of the Where filter.
            Dictionary<string, object> parameterValues = dataSource.Parameters
                .Where(p => reportParameterPattern.IsMatch(p.Value)
                            && parameters.ContainsKey(reportParameterPattern.Match(p.Value).Groups["parameterName"].Captures[0].Value))
                .ToDictionary(p => p.Name,
                              p => reportParameterPattern.IsMatch(p.Value)
                                   ? parameters[reportParameterPattern.Match(p.Value).Groups["parameterName"].Captures[0].Value]
                                   : null,
                              System.StringComparer.OrdinalIgnoreCase);

            if (dataSource is SqlDataSource)
            {
                // The full report parameter set is passed too, so a custom connection provider can
                // see it.
                return new SqlReportDataProvider((SqlDataSource)dataSource, parameterValues, parameters, dbConnectionProvider);
            }

            if (dataSource is ObjectDataSource)
            {
                return new ObjectDataProvider((ObjectDataSource)dataSource, parameterValues);
            }

            // this shouldnt happen, if a new type were added, only this function should need updated
            throw new System.NotImplementedException(Engine.SR.UnknownDataProviderErrorMsg);
        }
    }
}
