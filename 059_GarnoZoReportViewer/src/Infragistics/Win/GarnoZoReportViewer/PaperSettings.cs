using System.ComponentModel;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// The paper and orientation to print on.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PaperSettings
	{
		/// <summary>
		/// Gets or sets the page orientation.
		/// </summary>
		public PageOrientation PageOrientation { get; set; }

		/// <summary>
		/// Gets or sets the paper size.
		/// </summary>
		public PaperSize PaperSize { get; set; }

		/// <summary>
		/// Returns the viewer's paper settings for these settings.
		/// </summary>
		internal Infragistics.Controls.Reports.PaperSettings ToViewerPaperSettings()
		{
			var paper = this.PaperSize ?? new PaperSize();

			return new Infragistics.Controls.Reports.PaperSettings
			{
				PageOrientation = this.PageOrientation == PageOrientation.Landscape
					? Infragistics.Controls.Reports.PageOrientation.Landscape
					: Infragistics.Controls.Reports.PageOrientation.Portrait,
				PaperSize = new Infragistics.Reports.PaperSize
				{
					Name = paper.Name,
					Width = new Infragistics.Reports.Measure(paper.Width.ConvertTo(Unit.Point).Value, Infragistics.Reports.Unit.Points),
					Height = new Infragistics.Reports.Measure(paper.Height.ConvertTo(Unit.Point).Value, Infragistics.Reports.Unit.Points)
				}
			};
		}
	}
}
