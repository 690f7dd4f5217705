using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents member set.
	/// </summary>
	public interface IMemberSet : IQuerySet
	{
		/// <summary>
		/// Gets member tuples.
		/// </summary>
		ReadOnlyCollection<ITuple> Tuples { get; }

		/// <summary>
		/// Gets a collection of exception members.
		/// </summary>
		OlapElementCollection<IMember> ExceptMembers { get; }

		/// <summary>
		/// Gets a flag that indicates whether the parent level should be in front of the set.
		/// </summary>
		bool ParentInFront { get; }
	}
}
