/*
 * Result axis made of tuples and an integer array named maxDepthAxis, both handed unchanged to the
 * base result axis.
 */
using System.Collections.ObjectModel;
using Infragistics.Olap;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class ResultAxis : Data.Base.ResultAxis
    {
        #region Constructor

        public ResultAxis(ReadOnlyCollection<ITuple> tuples, int[] maxDepthAxis) : base(tuples, maxDepthAxis)
        {
        }

        #endregion
    }
}
