namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents an Olap data schema.
	/// </summary>
	public interface ISchema
	{
		/// <summary>
		/// Gets a collection of cubes.
		/// </summary>
		OlapElementCollection<ICube> Cubes { get; }
	}
}
