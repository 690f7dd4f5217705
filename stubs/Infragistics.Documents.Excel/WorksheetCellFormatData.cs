// Stand-in for the resolved cell format of the workbook engine: the resolved font and wrap
// values that the text metrics providers read.
namespace Infragistics.Documents.Excel
{
	public class WorksheetCellFormatData
	{
		public bool? ComputedWrapText { get; set; }
		public string FontNameResolved { get; set; }
		/// <summary>Font height in twips (1/20 point).</summary>
		public int FontHeightResolved { get; set; }
		public ExcelDefaultableBoolean FontItalicResolved { get; set; }
		public ExcelDefaultableBoolean FontBoldResolved { get; set; }
		public ExcelDefaultableBoolean FontStrikeoutResolved { get; set; }
		public FontSuperscriptSubscriptStyle FontSuperscriptSubscriptStyleResolved { get; set; }
		public FontUnderlineStyle FontUnderlineStyleResolved { get; set; }
	}
}
