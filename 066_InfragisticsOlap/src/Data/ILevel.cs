namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents a level in Olap cube.
	/// </summary>
	public interface ILevel : IOlapElement
	{
		/// <summary>
		/// Gets the description.
		/// </summary>
		string Description { get; }
		
		/// <summary>
		/// Gets the depth.
		/// </summary>
		int Depth { get; }
		
		/// <summary>
		/// Gets the parent hierarchy.
		/// </summary>
		IHierarchy ParentHierarchy { get; }

		/// <summary>
		/// Gets a collection of members.
		/// </summary>
		OlapElementCollection<IMember> Members { get; }
	}
}
