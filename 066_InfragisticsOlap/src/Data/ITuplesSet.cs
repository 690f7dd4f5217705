using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents tuple set.
	/// </summary>
	public interface ITuplesSet
	{
		/// <summary>
		/// Gets a member tuples.
		/// </summary>
		ReadOnlyCollection<ITuple> Tuples { get; }

		/// <summary>
		/// Gets a collection of exception members.
		/// </summary>
		OlapElementCollection<IMember> ExceptMembers { get; }
	}
}
