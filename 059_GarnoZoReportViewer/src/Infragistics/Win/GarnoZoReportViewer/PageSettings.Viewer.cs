using Infragistics.Reports.Client;

namespace Infragistics.Win.GarnoZoReportViewer
{
	public partial class PageSettings
	{
		/// <summary>
		/// Gets these settings as the viewer's page settings data (all lengths in points).
		/// </summary>
		internal PageSettingsData ViewerPageSettings
		{
			get
			{
				var margins = this.MarginSettings ?? new MarginSettings();
				var paper = this.PaperSize ?? new PaperSize();

				return new PageSettingsData
				{
					IsLandscape = this.PageOrientation == PageOrientation.Landscape,
					LeftMargin = margins.LeftMargin.ConvertTo(Unit.Point).Value,
					TopMargin = margins.TopMargin.ConvertTo(Unit.Point).Value,
					RightMargin = margins.RightMargin.ConvertTo(Unit.Point).Value,
					BottomMargin = margins.BottomMargin.ConvertTo(Unit.Point).Value,
					IsMirrored = margins.Mirrored,
					Width = paper.Width.ConvertTo(Unit.Point).Value,
					Height = paper.Height.ConvertTo(Unit.Point).Value
				};
			}
		}
	}
}
