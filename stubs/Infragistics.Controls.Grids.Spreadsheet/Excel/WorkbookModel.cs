// Stands in for the parts of the Excel workbook model (worksheets, hyperlinks, formatted strings, cell
// fills, fonts, styles, protected ranges, data validation) that the spreadsheet names and the
// Documents.Excel assembly of this build does not hold. Plain holders; no workbook engine.
using System.Windows.Media;

namespace Infragistics.Documents.Excel
{
	public enum CellReferenceMode
	{
		A1,
		R1C1
	}

	public enum HorizontalCellAlignment
	{
		General,
		Left,
		Center,
		Right,
		Fill,
		Justify,
		CenterAcrossSelection,
		Distributed
	}

	public enum VerticalCellAlignment
	{
		Top,
		Center,
		Bottom,
		Justify,
		Distributed
	}

	public enum CellBorderLineStyle
	{
		None,
		Thin,
		Medium,
		Dashed,
		Dotted,
		Thick,
		Double,
		Hair
	}

	public class Worksheet
	{
		public Worksheet()
		{
			this.Rows = new WorksheetRowCollection();
		}

		public string Name { get; set; }

		public WorksheetRowCollection Rows { get; private set; }

		/// <summary>
		/// The hyperlink of a cell; null when it has none.
		/// </summary>
		public WorksheetHyperlink GetCellHyperlink(WorksheetRow row, int rowIndex, int columnIndex)
		{
			return null;
		}
	}

	public class WorksheetRow
	{
		public int Index { get; internal set; }
	}

	public class WorksheetRowCollection
	{
		/// <summary>
		/// The row if it was created; null otherwise (a row is created when something is stored in it).
		/// </summary>
		public WorksheetRow GetIfCreated(int index)
		{
			return null;
		}
	}

	public class WorksheetHyperlink
	{
		public string TargetAddress { get; set; }

		public bool GetIsVisitedResolved()
		{
			return false;
		}
	}

	public class FormattedString
	{
		public FormattedString(string unformattedString)
		{
			this.UnformattedString = unformattedString;
		}

		public string UnformattedString { get; private set; }

		public override string ToString()
		{
			return this.UnformattedString;
		}
	}

	public abstract class CellFill
	{
	}

	public interface IWorkbookFont
	{
		string Name { get; set; }
		double? Height { get; set; }
	}

	public class WorkbookStyle
	{
		public string Name { get; set; }
	}

	public class WorksheetProtectedRange
	{
		public string Title { get; set; }
	}

	public class DataValidationRule
	{
	}

	/// <summary>
	/// Colour helpers of the workbook model that the spreadsheet reads (the Documents.Excel assembly's own
	/// Utilities class is internal to it).
	/// </summary>
	internal static class Utilities
	{
		/// <summary>
		/// The colour meaning "no colour": transparent black.
		/// </summary>
		public static readonly Color ColorEmpty = default(Color);

		public static bool ColorIsEmpty(Color color)
		{
			return color == ColorEmpty;
		}
	}
}
