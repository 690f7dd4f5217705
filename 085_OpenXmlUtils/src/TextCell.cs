using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;

namespace OpenXmlUtils
{
	/// <summary>
	/// A cell holding its text inline, built from a column, the text and a row number.
	/// </summary>
	public class TextCell : Cell
	{
		public TextCell(string header, string text, int index)
		{
			this.DataType = new EnumValue<CellValues>(CellValues.InlineString);
			// The reference is the column letters followed by the row number, as in DateCell.
			this.CellReference = header + index.ToString();
			this.InlineString = new InlineString { Text = new Text { Text = text } };
		}
	}
}
