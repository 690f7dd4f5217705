using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.Common;

namespace Infragistics.Reports
{
	/// <summary>
	/// This is the API exposed to the report for getting database connection for the given name.
	/// </summary>
	/// <returns>The returned connection should be a <see cref="System.Data.Common.DbConnection"/></returns>
	public interface IReportDbConnectionProvider
	{
		/// <summary>
		/// Returns the connection for the named source; it may depend on the report parameters.
		/// </summary>
		DbConnection GetConnection(string name, IDictionary<string, ParameterValue> reportParameters);
	}
	
	/// <summary>
	/// Interface defining the capabilities of a database provider.
	/// </summary>
	public interface IReportDbConnectionProviderCapabilities
    {
		/// <summary>
		/// Represents the report name for the corresponding <see cref="IReportDbConnectionProvider"/>.
		/// </summary>
		string ReportSearchPattern { get; }
	}
}
