namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// Specifies the unit in which a <see cref="Measure"/> is expressed.
	/// </summary>
	public enum Unit
	{
		/// <summary>
		/// Millimeters (25.4 to the inch).
		/// </summary>
		Millimeter = 0,

		/// <summary>
		/// Inches.
		/// </summary>
		Inch = 1,

		/// <summary>
		/// Points (72 to the inch).
		/// </summary>
		Point = 2
	}
}
