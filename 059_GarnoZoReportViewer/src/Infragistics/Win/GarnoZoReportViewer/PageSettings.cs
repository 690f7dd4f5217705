using System.ComponentModel;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// Page settings of a report page: orientation, margins and paper size.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class PageSettings
	{
		/// <summary>
		/// Gets or sets the page orientation.
		/// </summary>
		public PageOrientation PageOrientation { get; set; }

		/// <summary>
		/// Gets or sets the page margins.
		/// </summary>
		public MarginSettings MarginSettings { get; set; }

		/// <summary>
		/// Gets or sets the paper size.
		/// </summary>
		public PaperSize PaperSize { get; set; }
	}
}
