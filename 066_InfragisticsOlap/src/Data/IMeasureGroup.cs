namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents a measure group.
	/// </summary>
	public interface IMeasureGroup : IOlapElement
	{
		/// <summary>
		/// Gets the description.
		/// </summary>
		string Description { get; }
	}
}
