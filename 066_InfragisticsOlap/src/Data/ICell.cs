namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents a cell.
	/// </summary>
	public interface ICell
	{
		/// <summary>
		/// Gets the cell's value.
		/// </summary>
		object Value { get; }

		/// <summary>
		/// Gets the cell's formatted value.
		/// </summary>
		string FormattedValue { get; }
	}
}
