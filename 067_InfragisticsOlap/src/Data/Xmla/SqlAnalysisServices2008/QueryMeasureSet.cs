/*
 * Query set made from a collection of measures, passed unchanged to the base measure set.
 */
using Infragistics.Olap;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class QueryMeasureSet : Data.Base.QueryMeasureSet
    {
        #region Constructor

        public QueryMeasureSet(OlapElementCollection<IMeasure> measures)
            : base(measures)
        {
		}

        #endregion
    }
}
