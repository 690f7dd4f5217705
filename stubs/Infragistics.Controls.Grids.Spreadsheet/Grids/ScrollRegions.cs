// The public column and row scroll regions of a spreadsheet pane: the two kinds of the public
// SpreadsheetScrollRegion wrapper, written from their use by SpreadsheetPane.
namespace Infragistics.Controls.Grids
{
	public class SpreadsheetColumnScrollRegion : SpreadsheetScrollRegion
	{
		internal SpreadsheetColumnScrollRegion(Core.SpreadsheetColumnScrollRegion impl)
			: base(impl)
		{
		}
	}

	public class SpreadsheetRowScrollRegion : SpreadsheetScrollRegion
	{
		internal SpreadsheetRowScrollRegion(Core.SpreadsheetRowScrollRegion impl)
			: base(impl)
		{
		}
	}
}
