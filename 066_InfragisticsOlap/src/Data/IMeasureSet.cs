namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents measure set.
	/// </summary>
	public interface IMeasureSet : IQuerySet
	{
		/// <summary>
		/// Gets a collection of measures.
		/// </summary>
		OlapElementCollection<IMeasure> Measures { get; }
	}
}
