// Stands in for the control library's reporting objects (core assembly, Infragistics.Windows.Reporting): the report, its settings and sections, which the DataPresenter reads when it lays out a grid inside a report (horizontal pagination mode). Plain stand-ins: no report engine, no printing.
namespace Infragistics.Windows.Reporting
{
	/// <summary>
	/// A control that can create a paginator to print or export itself inside a report.
	/// </summary>
	public interface IEmbeddedVisualPaginatorFactory
	{
	}

	/// <summary>How content wider than a page is paginated.</summary>
	public enum HorizontalPaginationMode
	{
		/// <summary>The content is split across several pages.</summary>
		Mosaic,
		/// <summary>The content is scaled down to the page width.</summary>
		Scale
	}

	/// <summary>
	/// Settings of a report.
	/// </summary>
	public class ReportSettings
	{
		public HorizontalPaginationMode HorizontalPaginationMode { get; set; }
	}

	/// <summary>
	/// A report made of sections.
	/// </summary>
	public class Report
	{
		private readonly ReportSettings _reportSettings = new ReportSettings();

		public ReportSettings ReportSettings
		{
			get { return _reportSettings; }
		}
	}

	/// <summary>
	/// A section of a report.
	/// </summary>
	public abstract class ReportSection
	{
		/// <summary>The report the section belongs to; null until it is added to one.</summary>
		public Report Report { get; set; }
	}
}
