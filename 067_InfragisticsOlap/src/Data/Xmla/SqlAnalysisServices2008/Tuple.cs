/*
 * Tuple formed from a collection of members, which goes unchanged to the base tuple.
 */
using System;
using Infragistics.Olap;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
	public class Tuple : Data.Base.Tuple
	{
        #region Constructor

        public Tuple(OlapElementCollection<IMember> members) : base(members)
        {
        }

        #endregion
    }
}
