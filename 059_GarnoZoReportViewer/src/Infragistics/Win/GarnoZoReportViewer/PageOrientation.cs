namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// Specifies the page orientation for a printed or exported report.
	/// </summary>
	public enum PageOrientation
	{
		/// <summary>
		/// Portrait orientation
		/// </summary>
		Portrait = 0,

		/// <summary>
		/// Landscape orientation
		/// </summary>
		Landscape = 1
	}
}
