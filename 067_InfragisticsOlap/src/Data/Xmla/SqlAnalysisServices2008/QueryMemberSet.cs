using System.Collections.ObjectModel;
using Infragistics.Olap;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class QueryMemberSet : Data.Base.QueryMemberSet
    {
        #region Constructor

        /// <summary>
        /// memberSetParentInFront and excMembers go unchanged to the base member set.
        /// </summary>
        public QueryMemberSet(ReadOnlyCollection<ITuple> tuples, OlapElementCollection<IMember> excMembers = null, bool memberSetParentInFront = false)
            : base(tuples, excMembers, memberSetParentInFront)
		{
        }

        #endregion
    }
}
