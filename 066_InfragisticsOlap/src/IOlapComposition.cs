using System;
using System.Security;

namespace Infragistics.Olap
{
	/// <summary>
	/// Represents composition orchestrator end point, data sources register and accessible based on required
	/// implemented contract.
	/// </summary>
	public interface IOlapComposition
	{
		/// <summary>
		/// This method register new data source which implement interfaces <p>type</p> and <p>ICreate</p>
		/// </summary>
		void AddOlapPart<T>(params Type[] interfaceConnectors) where T : class;

		/// <summary>
		/// This method find datasource which implement this interface and that all parameters are conform to
		/// conditions for datasource.
		/// </summary>
		T ResolveOlapPart<T>(params object[] parameters) where T : class;
	}
}
