/*
 * Pairs a query axis's sets with its tuples; both read-only collections are fixed by the
 * constructor and stored as passed.
 */
using System.Collections.ObjectModel;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.Data.Base
{
	public class QueryAxis : IQueryAxis
	{
		public QueryAxis(ReadOnlyCollection<IQuerySet> sets, ReadOnlyCollection<ITuple> tuples)
		{
			Sets = sets;
			Tuples = tuples;
		}

		public ReadOnlyCollection<IQuerySet> Sets { get; private set; }
		public ReadOnlyCollection<ITuple> Tuples { get; private set; }
	}
}
