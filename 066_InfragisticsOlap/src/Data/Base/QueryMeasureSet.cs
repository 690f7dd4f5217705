/*
 * Query set made of measures, usable both as a measure set and as an axis set in a query.
 */
using Infragistics.Olap.Data;

namespace Infragistics.Olap.Data.Base
{
	public class QueryMeasureSet : IMeasureSet, IQuerySet
	{
		public QueryMeasureSet(OlapElementCollection<IMeasure> measures)
		{
			Measures = measures;
		}

		public OlapElementCollection<IMeasure> Measures { get; private set; }
	}
}
