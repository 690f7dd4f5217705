using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents a result of a Olap query.
	/// </summary>
	public interface IResultAxis
	{
		/// <summary>
		/// Gets tuples within a axis.
		/// </summary>
		ReadOnlyCollection<ITuple> Tuples { get; }
		
		/// <summary>
		/// Gets depths of axis.
		/// </summary>
		int[] MaxDepthAxis { get; }
	}
}
