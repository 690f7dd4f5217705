namespace OpenXmlUtils
{
	/// <summary>
	/// One column of a sheet: its heading and the name of the object's property it shows.
	/// </summary>
	public class SpreadsheetField
	{
		public string Title { get; set; }

		public string FieldName { get; set; }

		public bool IgnoreFromTotals { get; set; }

		public bool CountNoneNullRowsForTotal { get; set; }
	}
}
