using Infragistics.Win.GarnoZoReportViewer;
using Xunit;

namespace ReportViewer.Tests
{
	public class ViewerPageSettingsTests
	{
		// Repaginate hands the settings to the viewer, whose engine measures in pixels (96 to the inch);
		// GetCurrentPageSettings reads the viewer's data back as points before matching the paper.
		[Fact]
		public void PageSettingsReachTheViewerInPixelsAndComeBackInPoints()
		{
			var settings = new PageSettings
			{
				PaperSize = PaperSize.GetPaperSizeByDimensions(595, 842),
				MarginSettings = new MarginSettings { LeftMargin = new Measure(1, Unit.Inch), TopMargin = new Measure(36, Unit.Point) }
			};

			var viewerData = settings.ViewerPageSettings;
			Assert.Equal(793.7, viewerData.Width, 1);
			Assert.Equal(1122.5, viewerData.Height, 1);
			Assert.Equal(96, viewerData.LeftMargin, 6);

			var points = PageSettings.InPoints(viewerData);
			Assert.Equal("A4", PaperSize.GetPaperSizeByDimensions(points.Width, points.Height).Name);
			Assert.Equal(36, points.TopMargin, 6);
		}
	}
}
