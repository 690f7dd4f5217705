using System;

namespace Infragistics.Olap
{
	/// <summary>
	/// Defines measure list location.
	/// </summary>
	[Flags]
	public enum MeasureListLocation
	{
		/// <summary>
		/// Measure list is located in one of the columns.
		/// </summary>
		Columns,

		/// <summary>
		/// Measure list is located in one of the rows.
		/// </summary>
		Rows
	}
}
