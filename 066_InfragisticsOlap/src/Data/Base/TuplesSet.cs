/*
 * Set of tuples together with members to exclude, both fixed at construction and exposed
 * read-only.
 */
using System.Collections.ObjectModel;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.Data.Base
{
	public class TuplesSet : ITuplesSet
	{
		public TuplesSet(ReadOnlyCollection<ITuple> tuples, OlapElementCollection<IMember> exceptMembers)
		{
			Tuples = tuples;
			ExceptMembers = exceptMembers;
		}

		public ReadOnlyCollection<ITuple> Tuples { get; private set; }
		public OlapElementCollection<IMember> ExceptMembers { get; private set; }
	}
}
