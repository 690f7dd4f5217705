using System.ComponentModel;

namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents a Olap query.
	/// </summary>
	public interface IQuery
	{
		/// <summary>
		/// Gets row axis.
		/// </summary>
		IQueryAxis RowAxis { get; }

		/// <summary>
		/// Gets column axis.
		/// </summary>
		IQueryAxis ColumnAxis { get; }

		/// <summary>
		/// Gets slicer axis.
		/// </summary>
		IQueryAxis SlicerAxis { get; }

		/// <summary>
		/// Gets queried cube.
		/// </summary>
		ICube Cube { get; }

		/// <summary>
		/// Gets and sets the order of row tuples on the result object.
		/// </summary>
		SortDescriptionCollection RowsOrderByDescriptor { get; set; }
	}
}
