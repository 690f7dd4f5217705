namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents a dimension in Olap cube.
	/// </summary>
	public interface IDimension : IOlapElement
	{
		/// <summary>
		/// Gets the description.
		/// </summary>
		string Description { get; }
		
		/// <summary>
		/// Gets a collection of hierarchies for the current dimension.
		/// </summary>
		OlapElementCollection<IHierarchy> Hierarchies { get; }
	}
}
