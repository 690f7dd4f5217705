// Stands in for the PDF and Excel exporter assemblies (their documents are found by the exporter in the
// assemblies of these types), which the code base does not hold. Plain documents: the report visitor
// fetches the processed pages from the processor and hands each page's text items to the document in
// order; the PDF document writes them as paragraphs, one PDF page per report page
// (iTextSharp.LGPLv2.Core), the Excel document as the rows of one sheet per report page (NPOI). The
// missing exporters' item renderers (layout, styles, images, charts) are not written.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading;
using Infragistics.Reports.Controls;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;

	/// <summary>A document that receives the text items of the processed pages, page by page.</summary>
	internal abstract class TextItemsDocument : IDocument
	{
		private readonly List<TextPage> _pages = new List<TextPage>();

		public IDictionary<string, string> ExportPreferences { get; set; }

		protected string RenderingFormat { get; private set; }

		protected IList<TextPage> Pages { get { return _pages; } }

		public void Initialize(IBitmapRenderingService bitmapRenderingService, string renderingFormat, IReportItemRendererFactory factory, Report reportDefinition, IEnumerable<EmbeddedFont> embeddedFonts, IReportExporterEventsNotifier notifier)
		{
			this.RenderingFormat = renderingFormat;
		}

		/// <summary>Starts a page of the given size in pixels.</summary>
		public void AddPage(double widthInPx, double heightInPx)
		{
			_pages.Add(new TextPage { WidthInPt = Measure.ConvertTo(widthInPx, Unit.Pixels, Unit.Points), HeightInPt = Measure.ConvertTo(heightInPx, Unit.Pixels, Unit.Points) });
		}

		public void AddText(string text)
		{
			if (_pages.Count > 0 && !string.IsNullOrEmpty(text))
				_pages[_pages.Count - 1].Texts.Add(text);
		}

		public abstract void Export(Stream targetStream);

		protected sealed class TextPage
		{
			public readonly List<string> Texts = new List<string>();
			public double WidthInPt;
			public double HeightInPt;
		}
	}

	/// <summary>
	/// The report visitor of the stand-in documents: on VisitEnter it walks the processed pages
	/// (sections, their items from top to bottom, tables by record and field) and hands the
	/// document each page and the text of each label.
	/// </summary>
	[Export(typeof(IReportItemVisitor))]
	internal sealed class TextItemsVisitor : IReportItemVisitorWithTotalPages
	{
		private readonly IReportProcessor _processor;
		private readonly TextItemsDocument _document;
		private readonly IReportExporterEventsNotifier _notifier;

		[ImportingConstructor]
		public TextItemsVisitor(IReportProcessor processor, IDocument document, IReportExporterEventsNotifier notifier)
		{
			_processor = processor;
			_document = (TextItemsDocument)document;
			_notifier = notifier;
		}

		public ICancelationProvider CancelationProvider { get; set; }

		/// <summary>The pages to export; zero exports every page of the report.</summary>
		public int TotalPages { get; set; }

		public void VisitEnter()
		{
			int total = this.TotalPages > 0 ? this.TotalPages : this.Wait<int>(this._processor.PageCount);
			for (int number = 1; number <= total && !this.CancelationProvider.Canceled; number++)
			{
				int pageNumber = number;
				Page page = this.Wait<Page>(callback => this._processor.GetPage(pageNumber, callback));
				if (page == null)
					return;

				this.Visit(page);
				_notifier.NotifyExportProgress(number, total, false);
			}
		}

		public void VisitLeave()
		{
		}

		/// <summary>Waits for a processor call's callback; a cancelled export stops waiting with the default value.</summary>
		private T Wait<T>(Action<IAsyncReportProcessorAction<T>> call)
		{
			T result = default(T);
			Exception error = null;
			using (var done = new ManualResetEvent(false))
			{
				call(new AsyncReportProcessorAction<T> { Result = r => { result = r; done.Set(); }, AsyncError = e => { error = e; done.Set(); } });
				while (!done.WaitOne(100))
				{
					if (this.CancelationProvider.Canceled)
						return default(T);
				}
			}

			if (error != null)
				throw new InternalEngineException(error.Message, error);
			return result;
		}

		private void Visit(ReportItem item)
		{
			if (item is Page page)
			{
				this.VisitEnter(page);
				foreach (Section section in page.Sections)
					this.Visit(section);
			}
			else if (item is Section section)
			{
				foreach (ReportItem child in section.Items.OrderBy(i => i.PositionYInPx).ThenBy(i => i.PositionXInPx))
					this.Visit(child);
			}
			else if (item is Table table)
			{
				foreach (TableRecordField field in table.Fields.Where(f => f.Item != null))
					this.Visit(field.Item);
			}
			else if (item is Label label)
				this.VisitEnter(label);
		}

		public void VisitEnter(Page reportItem) { _document.AddPage(reportItem.WidthInPx, reportItem.HeightInPx); }
		public void VisitLeave(Page reportItem) { }
		public void VisitEnter(Label reportItem) { _document.AddText(reportItem.Text); }
		public void VisitLeave(Label reportItem) { }
		public void VisitEnter(Fragment reportItem) { }
		public void VisitLeave(Fragment reportItem) { }
		public void VisitEnter(Section reportItem) { }
		public void VisitLeave(Section reportItem) { }
		public void VisitEnter(Table reportItem) { }
		public void VisitLeave(Table reportItem) { }
		public void VisitEnter(TableRecord reportItem) { }
		public void VisitLeave(TableRecord reportItem) { }
		public void VisitEnter(TableRecordField reportItem) { }
		public void VisitLeave(TableRecordField reportItem) { }
		public void VisitEnter(Image reportItem) { }
		public void VisitLeave(Image reportItem) { }
		public void VisitEnter(HorizontalLine reportItem) { }
		public void VisitLeave(HorizontalLine reportItem) { }
		public void VisitEnter(Chart reportItem) { }
		public void VisitLeave(Chart reportItem) { }
	}
}

namespace Infragistics.Reports.Pdf
{
	using System.IO;
	using Infragistics.Reports.Engine;
	using System.ComponentModel.Composition;

	/// <summary>Writes the text items of each page as paragraphs of a PDF page of the report page's size.</summary>
	[Export(typeof(IDocument))]
	[ExportMetadata("Platform", new[] { "PDF" })]
	[ExportMetadata("ReportVisitor", typeof(TextItemsVisitor))]
	internal class PdfDocument : TextItemsDocument
	{
		public override void Export(Stream targetStream)
		{
			var document = new iTextSharp.text.Document();
			var writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, targetStream);
			writer.CloseStream = false;
			foreach (var page in this.Pages.DefaultIfEmpty(null))
			{
				if (page != null && page.WidthInPt > 0 && page.HeightInPt > 0)
					document.SetPageSize(new iTextSharp.text.Rectangle((float)page.WidthInPt, (float)page.HeightInPt));
				if (!document.IsOpen())
					document.Open();
				else
					document.NewPage();

				// An empty page still takes a place, so the PDF has as many pages as the report.
				writer.PageEmpty = false;
				foreach (string text in page == null ? new string[0] : (IEnumerable<string>)page.Texts)
					document.Add(new iTextSharp.text.Paragraph(text));
			}
			document.Close();
		}
	}
}

namespace Infragistics.Reports.Excel
{
	using System.IO;
	using Infragistics.Reports.Engine;
	using System.ComponentModel.Composition;

	/// <summary>Writes the text items of each page as the rows of one sheet per page (XLS or XLSX).</summary>
	[Export(typeof(IDocument))]
	[ExportMetadata("Platform", new[] { "XLS", "XLSX" })]
	[ExportMetadata("ReportVisitor", typeof(TextItemsVisitor))]
	internal class ExcelDocument : TextItemsDocument
	{
		public override void Export(Stream targetStream)
		{
			NPOI.SS.UserModel.IWorkbook workbook = this.RenderingFormat == "XLS"
				? (NPOI.SS.UserModel.IWorkbook)new NPOI.HSSF.UserModel.HSSFWorkbook()
				: new NPOI.XSSF.UserModel.XSSFWorkbook();
			for (int number = 1; number <= this.Pages.Count; number++)
			{
				var sheet = workbook.CreateSheet("Page " + number);
				var texts = this.Pages[number - 1].Texts;
				for (int row = 0; row < texts.Count; row++)
					sheet.CreateRow(row).CreateCell(0).SetCellValue(texts[row]);
			}
			if (workbook.NumberOfSheets == 0)
				workbook.CreateSheet("Page 1");
			workbook.Write(targetStream, true);
		}
	}
}
