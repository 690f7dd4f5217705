/*
 * Data scope that adds sort and group expression collections to the data context and hierarchy it
 * inherits.
 */
using System.Resources;
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports
{
	internal partial interface IGroupIterator : IDataScope
	{
		Infragistics.Models.Data.DataCollection<SortExpression> SortExpressions { get; }
		Infragistics.Models.Data.DataCollection<GroupExpression> GroupExpressions { get; }
	}
}
