using System.ComponentModel;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// The four page margins and whether they are mirrored on facing pages.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class MarginSettings
	{
		/// <summary>
		/// Gets or sets the left margin.
		/// </summary>
		public Measure LeftMargin { get; set; }

		/// <summary>
		/// Gets or sets the top margin.
		/// </summary>
		public Measure TopMargin { get; set; }

		/// <summary>
		/// Gets or sets the right margin.
		/// </summary>
		public Measure RightMargin { get; set; }

		/// <summary>
		/// Gets or sets the bottom margin.
		/// </summary>
		public Measure BottomMargin { get; set; }

		/// <summary>
		/// Gets or sets whether left and right margins swap on even pages.
		/// </summary>
		public bool Mirrored { get; set; }

		/// <summary>
		/// Converts the four margins to the given unit.
		/// </summary>
		public void ConvertMeasuresTo(Unit unit)
		{
			this.LeftMargin = this.LeftMargin.ConvertTo(unit);
			this.TopMargin = this.TopMargin.ConvertTo(unit);
			this.RightMargin = this.RightMargin.ConvertTo(unit);
			this.BottomMargin = this.BottomMargin.ConvertTo(unit);
		}

		/// <summary>
		/// Rounds the four margins to the given number of decimals.
		/// </summary>
		public void RoundMeasuresTo(int decimals)
		{
			this.LeftMargin = this.LeftMargin.Round(decimals);
			this.TopMargin = this.TopMargin.Round(decimals);
			this.RightMargin = this.RightMargin.Round(decimals);
			this.BottomMargin = this.BottomMargin.Round(decimals);
		}
	}
}
