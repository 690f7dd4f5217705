/*
 * Query axis built from sets and optional tuples, which default to null when omitted; both go to
 * the base axis.
 */
using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class QueryAxis : Data.Base.QueryAxis
    {
        #region Constructors

        public QueryAxis(ReadOnlyCollection<IQuerySet> sets, ReadOnlyCollection<ITuple> tuples = null)
            : base(sets, tuples)
        {
		}

        #endregion
    }
}
