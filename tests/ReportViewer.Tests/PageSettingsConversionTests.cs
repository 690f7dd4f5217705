using Infragistics.Win.GarnoZoReportViewer;
using Xunit;

namespace ReportViewer.Tests
{
	public class PageSettingsConversionTests
	{
		// The steps of UltraReportViewer.GetCurrentPageSettings: raw points, converted by region, rounded to 2.
		[Fact]
		public void MarginsInPointsBecomeRoundedMillimetersOrInches()
		{
			var margins = new MarginSettings
			{
				LeftMargin = new Measure(36, Unit.Point),
				TopMargin = new Measure(10, Unit.Point),
				RightMargin = new Measure(72, Unit.Point),
				BottomMargin = new Measure(0, Unit.Point)
			};
			margins.ConvertMeasuresTo(Unit.Millimeter);
			margins.RoundMeasuresTo(2);

			Assert.Equal(12.7, margins.LeftMargin.Value);
			Assert.Equal(3.53, margins.TopMargin.Value);
			Assert.Equal(25.4, margins.RightMargin.Value);
			Assert.Equal(Unit.Millimeter, margins.BottomMargin.Unit);

			margins.ConvertMeasuresTo(Unit.Inch);
			margins.RoundMeasuresTo(2);
			Assert.Equal(0.5, margins.LeftMargin.Value);
		}

		[Fact]
		public void PaperIsMatchedByItsSizeInPoints()
		{
			var paper = PaperSize.GetPaperSizeByDimensions(595, 842);
			paper.ConvertMeasuresTo(Unit.Inch);
			paper.RoundMeasuresTo(2);

			Assert.Equal("A4", paper.Name);
			Assert.Equal(8.27, paper.Width.Value);
			Assert.Equal(11.69, paper.Height.Value);

			// The converted result is a copy: the next lookup still gives A4 in its own unit.
			var again = PaperSize.GetPaperSizeByDimensions(595.28, 841.89);
			Assert.Equal(new Measure(210, Unit.Millimeter), again.Width);
			Assert.Equal(new Measure(297, Unit.Millimeter), again.Height);
		}

		[Fact]
		public void UnknownSizeIsCustomInPoints()
		{
			var paper = PaperSize.GetPaperSizeByDimensions(500, 700);

			Assert.Equal(PaperSize.CustomName, paper.Name);
			Assert.Equal(new Measure(500, Unit.Point), paper.Width);
			Assert.Equal(new Measure(700, Unit.Point), paper.Height);
		}
	}

	public class ItemCollectionTests
	{
		// UltraReportViewer.Parameters relies on Clear reporting every removal to the viewer.
		[Fact]
		public void ClearReportsEachRemovedItem()
		{
			var items = new ItemCollection<string> { "a", "b", "c" };
			var removed = new System.Collections.Generic.List<string>();
			items.ItemRemoved += (s, e) => removed.Add(e.Item);

			items.Clear();

			Assert.Equal(new[] { "a", "b", "c" }, removed);
			Assert.Empty(items);
		}
	}
}
