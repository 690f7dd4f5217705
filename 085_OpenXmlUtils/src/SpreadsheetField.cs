namespace OpenXmlUtils
{
	/// <summary>
	/// One column of a sheet (SheetDefinition.Fields); nothing in the code base reads its members yet.
	/// </summary>
	public class SpreadsheetField
	{
	}
}
