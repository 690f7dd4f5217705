namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents one member from each axis slicer.
	/// </summary>
	public interface ITuple
	{
		/// <summary>
		/// Gets collection of members.
		/// </summary>
		OlapElementCollection<IMember> Members { get; }

		/// <summary>
		/// Gets or sets a flag that indicates whether the tuple represents total.
		/// </summary>
		bool IsTotal { get; set; }
	}
}
