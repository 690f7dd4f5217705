// Stands in for the spreadsheet core's editing and scrolling contracts (the edit-mode font, the editor's
// value, the brush factory, platform scroll bars, scroll infos, cursors) and the core's utilities
// that the platform code calls. Plain.
using System.Windows;

namespace Infragistics.Controls.Grids.Core
{
	internal enum ScrollInfoOrientation
	{
		HorizontalScrollBar,
		VerticalScrollBar
	}

	/// <summary>
	/// The cursor an area of the spreadsheet shows, and the drag it starts.
	/// </summary>
	internal class SpreadsheetCursor
	{
	}

	/// <summary>
	/// The scroll position and extent of a scroll region.
	/// </summary>
	internal class SpreadsheetScrollInfo : SpreadsheetObjectBase
	{
	}

	/// <summary>
	/// A scroll bar of the platform.
	/// </summary>
	internal interface IPlatformScrollBarAdapter
	{
	}

	/// <summary>
	/// The font used while a cell is edited.
	/// </summary>
	internal class EditModeWorkbookFont
	{
	}

	/// <summary>
	/// The value in an editor: its unformatted text and its formatted document.
	/// </summary>
	internal interface ISpreadsheetEditorValue
	{
		IGFormattedTextDocument CreateDocument();

		string UnformattedText { get; }

		Documents.Excel.WorksheetCellFormatData EditCellFormat { get; }
	}

	/// <summary>
	/// Makes brushes for workbook colours and fills.
	/// </summary>
	internal interface IWorkbookBrushFactory
	{
	}
}
