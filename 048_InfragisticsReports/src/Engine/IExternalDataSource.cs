/*
 * Data supplied from outside the report: a name plus untyped enumerable data.
 */
using System.Collections;

namespace Infragistics.Reports.Engine
{
	public interface IExternalDataSource
	{
		string DataSourceName { get; }

		IEnumerable Data { get; }
	}
}
