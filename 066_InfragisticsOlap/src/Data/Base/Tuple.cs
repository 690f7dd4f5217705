/*
 * Tuple of members fixed at construction; IsTotal stays false until a caller sets it.
 */
using Infragistics.Olap.Data;

namespace Infragistics.Olap.Data.Base
{
	public class Tuple : ITuple
	{
		public Tuple(OlapElementCollection<IMember> members)
		{
			Members = members;
		}

		public OlapElementCollection<IMember> Members { get; private set; }
		public bool IsTotal { get; set; }
	}
}
