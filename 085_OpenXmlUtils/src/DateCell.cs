/*
 * Builds a date-typed cell whose reference joins the column text and row number; for example, "B"
 * and 4 give "B4".
 */
using System;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;

namespace OpenXmlUtils
{
	public class DateCell : Cell
	{
		public DateCell(string header, DateTime dateTime, int index)
		{
			this.DataType = new EnumValue<CellValues>(CellValues.Date);
			this.CellReference = header + index.ToString();
			this.StyleIndex = 1;
			this.CellValue = new CellValue(dateTime.ToString("yyyy-MM-dd"));
		}
	}
}
