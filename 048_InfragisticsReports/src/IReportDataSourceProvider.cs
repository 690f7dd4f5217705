using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Infragistics.Reports
{
	/// <summary>
	/// This is the API exposed to the report for receiving data source for the given name.
	/// </summary>
	/// <returns>The returned data source should be an IEnumerable</returns>
    public interface IReportDataSourceProvider
    {
		/// <summary>
		/// Returns the data for the named data source, which may depend on the current report
		/// parameters. The returned object is expected to be an IEnumerable.
		/// </summary>
		object GetDataSource(string name, IDictionary<string, ParameterValue> reportParameters);
    }

	/// <summary>
	/// Interface defining the capabilities of a data source provider.
	/// </summary>
    public interface IReportDataSourceProviderCapabilities
    {
		/// <summary>
		/// Represents the report name for the corresponding <see cref="IReportDataSourceProvider"/>.
		/// </summary>
        string ReportSearchPattern
        {
            // Pattern used to match this provider to the reports it serves.
            get;
        }
    }
}
