using Infragistics.Reports.Client;

namespace Infragistics.Win.GarnoZoReportViewer
{
	public partial class PageSettings
	{
		/// <summary>
		/// The viewer and the engine measure page settings data in pixels (96 to the inch); this
		/// control's measures end in points (72 to the inch).
		/// </summary>
		private const double PixelsPerPoint = 96.0 / 72.0;

		/// <summary>
		/// Gets these settings as the viewer's page settings data (all lengths in pixels).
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
					LeftMargin = margins.LeftMargin.ConvertTo(Unit.Point).Value * PixelsPerPoint,
					TopMargin = margins.TopMargin.ConvertTo(Unit.Point).Value * PixelsPerPoint,
					RightMargin = margins.RightMargin.ConvertTo(Unit.Point).Value * PixelsPerPoint,
					BottomMargin = margins.BottomMargin.ConvertTo(Unit.Point).Value * PixelsPerPoint,
					IsMirrored = margins.Mirrored,
					Width = paper.Width.ConvertTo(Unit.Point).Value * PixelsPerPoint,
					Height = paper.Height.ConvertTo(Unit.Point).Value * PixelsPerPoint
				};
			}
		}

		/// <summary>
		/// Returns the viewer's page settings data (in pixels) with its lengths in points, as
		/// <see cref="UltraReportViewer.GetCurrentPageSettings"/> reads them; null stays null.
		/// </summary>
		internal static PageSettingsData InPoints(PageSettingsData viewerData)
		{
			if (viewerData == null)
			{
				return null;
			}

			return new PageSettingsData
			{
				IsLandscape = viewerData.IsLandscape,
				LeftMargin = viewerData.LeftMargin / PixelsPerPoint,
				TopMargin = viewerData.TopMargin / PixelsPerPoint,
				RightMargin = viewerData.RightMargin / PixelsPerPoint,
				BottomMargin = viewerData.BottomMargin / PixelsPerPoint,
				IsMirrored = viewerData.IsMirrored,
				Width = viewerData.Width / PixelsPerPoint,
				Height = viewerData.Height / PixelsPerPoint
			};
		}
	}
}
