/*
 * Set of tuples plus members to except; both go unchanged to the base set, and exceptMembers has
 * no default.
 */
using System.Collections.ObjectModel;
using Infragistics.Olap;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class TuplesSet : Data.Base.TuplesSet
    {
        #region Constructor

        public TuplesSet(ReadOnlyCollection<ITuple> tuples, OlapElementCollection<IMember> exceptMembers) : base(tuples, exceptMembers)
        {
        }

        #endregion
    }
}
