using Infragistics.Olap.Data;
namespace Infragistics.Olap
{
	/// <summary>
	/// Represents viewmodel for the measures axis.
	/// </summary>
	public interface IMeasureListViewModel : IAreaItemViewModel
	{
		/// <summary>
		/// Gets collection of Measures.
		/// </summary>
		OlapElementCollection<IMeasure> Measures { get; }
	}
}
