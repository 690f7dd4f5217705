/*
 * Identifies a report data source by id, together with an expression and a collection of required
 * field names.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Reports.Engine
{
	internal class DataStoreRequirement
	{
		public Guid ReportDataSourceId { get; set; }
		public String Expression { get; set; }
		public ICollection<String> RequiredFields { get; set; }
	}
}
