namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// The pages to print: all pages, or the pages From..To (1-based, inclusive).
	/// </summary>
	public class PageRange
	{
		/// <summary>
		/// Initializes a range of all pages.
		/// </summary>
		public PageRange()
		{
			this.IsAllPages = true;
		}

		/// <summary>
		/// Initializes the range From..To.
		/// </summary>
		public PageRange(int from, int to)
		{
			this.From = from;
			this.To = to;
		}

		/// <summary>
		/// Gets or sets whether all pages are printed.
		/// </summary>
		public bool IsAllPages { get; set; }

		/// <summary>
		/// Gets or sets the first page.
		/// </summary>
		public int From { get; set; }

		/// <summary>
		/// Gets or sets the last page.
		/// </summary>
		public int To { get; set; }

		/// <summary>
		/// Returns the viewer's page range for this range.
		/// </summary>
		internal Infragistics.Controls.Reports.PageRange ToViewerPageRange()
		{
			return this.IsAllPages
				? new Infragistics.Controls.Reports.PageRange()
				: new Infragistics.Controls.Reports.PageRange(this.From, this.To);
		}
	}
}
