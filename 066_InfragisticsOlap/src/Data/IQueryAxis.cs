using System.Collections.ObjectModel;
namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents a result of a Olap query.
	/// </summary>
	public interface IQueryAxis
	{
		/// <summary>
		/// Gets a member sets.
		/// </summary>
		ReadOnlyCollection<IQuerySet> Sets { get; }

		/// <summary>
		/// Gets tuples within a axis.
		/// </summary>
		ReadOnlyCollection<ITuple> Tuples { get; }
	}
}
