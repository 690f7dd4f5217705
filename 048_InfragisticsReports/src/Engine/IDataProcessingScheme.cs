/*
 * Data plan holding a data context name plus filter, sort and group expressions, all settable,
 * unlike IDataRegion.
 */
using System.Collections.Generic;

namespace Infragistics.Reports.Engine
{
	internal interface IDataProcessingScheme
	{
		string DataContext { get; set; }

		IEnumerable<Filter> Where { get; set; }

		IEnumerable<SortExpression> OrderBy { get; set; }

		IEnumerable<GroupExpression> GroupBy { get; set; }
	}
}
