using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// This service abstracts the API needed to handle <see cref="ReportDataSource"/>s.
	/// </summary>
	internal partial interface IReportDataSourceManager : IEngineService
	{
		/// <summary>
		/// Creates a new <see cref="IReportDataSource"/> in association with the provided plan expectation.
		/// </summary>
		/// <param name="dataPlan">The expected plan.</param>
		/// <returns></returns>
		IReportDataSource GetDataSource(IDataProcessingScheme dataPlan);

		/// <summary>
		/// Gets the data for the given report data source name.
		/// </summary>
		/// <param name="dataSource">Name of the data source.</param>
		/// <returns></returns>
		IEnumerable GetData(DataSource dataSource);

		/// <summary>
		/// Gets the data for the given data plan.
		/// </summary>
		/// <param name="dataPlan">The data plan.</param>
		/// <returns>An enumerable instance containing data.</returns>
		IEnumerable GetData(IDataProcessingScheme dataPlan);

		/// <summary>
		/// Gets all parameters defined for the given report data source name.
		/// </summary>
		/// <param name="dataSourceName">name of the data source.</param>
		/// <returns></returns>
		IEnumerable<String> GetQueryParameterNames(String dataSourceName);

		/// <summary>
		/// Gets the corresponding <see cref="ReportDataSource"/> for the given name.
		/// </summary>
		/// <param name="dataSourceName">Name of the report data source.</param>
		/// <returns></returns>
		IReportDataSource GetReportDataSource(String dataSourceName);

		/// <summary>
		/// Gets the corresponding <see cref="ReportDataSource"/> for the given report data source.
		/// </summary>
		/// <param name="reportDataSource">The report data source.</param>
		/// <returns></returns>
		IReportDataSource GetReportDataSource(DataSource reportDataSource);

		/// <summary>
		/// Removes all report data sources.
		/// </summary>
		void RemoveReportDataSources();
	}
}
