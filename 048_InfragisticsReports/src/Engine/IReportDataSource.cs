/*
 * Enumerable report data tagged with a Guid, the type of id IPlanner.GetDataSourceById takes.
 */
using System;
using System.Collections;

namespace Infragistics.Reports.Engine
{
	internal interface IReportDataSource : IEnumerable
	{
		Guid ReportDataSourceId { get; }
	}
}
