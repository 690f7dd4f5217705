namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents member item for Olap XML client. 
	/// </summary>
	public interface IOlapElement
	{
		/// <summary>
		/// Gets the name.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets the unique name.
		/// </summary>
		string UniqueName { get; }

		/// <summary>
		/// Gets the caption.
		/// </summary>
		string Caption { get; }
	}
}
