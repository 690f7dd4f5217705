/*
 * Query set of member tuples, with members to exclude and a flag for placing parents before their
 * children; all three values are fixed at construction.
 */
using System.Collections.ObjectModel;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.Data.Base
{
	public class QueryMemberSet : IMemberSet, IQuerySet
	{
		public QueryMemberSet(ReadOnlyCollection<ITuple> tuples, OlapElementCollection<IMember> exceptMembers, bool parentInFront)
		{
			Tuples = tuples;
			ExceptMembers = exceptMembers;
			ParentInFront = parentInFront;
		}

		public ReadOnlyCollection<ITuple> Tuples { get; private set; }
		public OlapElementCollection<IMember> ExceptMembers { get; private set; }
		public bool ParentInFront { get; private set; }
	}
}
