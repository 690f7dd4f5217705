using System;
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// An interace for the planner module.
	/// Represents a module which will take care to discover data sources requirements for a given RTE control.
	/// </summary>
	internal partial interface IPlanner : IEngineService
	{
		/// <summary>
		/// When true, data sources are serialized.
		/// </summary>
		Boolean SerializeDataSources { get; }

		/// <summary>
		/// Returns a <see cref="IReportDataSource"/> instance which is specific to the current provessing stage and report document context.
		/// </summary>
		/// <param name="dataSource"></param>
		/// <returns></returns>
		IReportDataSource GetDataSourceFor(DataSource dataSource);

		/// <summary>
		/// Returns a hosted <see cref="IReportDataSource"/> instance for the given <see cref="DataRegion"/>.
		/// </summary>
		/// <param name="dataRegion"></param>
		/// <returns></returns>
		IReportDataSource GetDataSourceFor(IDataRegion dataRegion);

		/// <summary>
		/// Returns the hosted <see cref="IReportDataSource"/> instance for an explicit data source id.
		/// </summary>
		/// <param name="dataSourceId"></param>
		/// <returns></returns>
		IReportDataSource GetDataSourceById(Guid dataSourceId);

		/// <summary>
		/// Removes an hosted <see cref="IReportDataSource"/> for the given data region.
		/// </summary>
		/// <param name="dataRegion"></param>
		void RemoveDataSourceFor(IDataRegion dataRegion);

		/// <summary>
		/// Removes an hosted report data source using the specific report data source id.
		/// </summary>
		/// <param name="dataSourceId"></param>
		void RemoveDataSourceById(Guid dataSourceId);

		/// <summary>
		/// Removes all hosted report data sources.
		/// </summary>
		void RemoveAllDataSources();
	}
}
