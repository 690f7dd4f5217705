// Enums of the Excel workbook model that the first commit's Documents.Excel files use.
namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A boolean format value that can also defer to the default.
	/// </summary>
	public enum ExcelDefaultableBoolean
	{
		Default,
		False,
		True,
	}

	/// <summary>
	/// Underline style of a font.
	/// </summary>
	public enum FontUnderlineStyle
	{
		Default,
		None,
		Single,
		Double,
		SingleAccounting,
		DoubleAccounting,
	}

	/// <summary>
	/// Superscript or subscript style of a font.
	/// </summary>
	public enum FontSuperscriptSubscriptStyle
	{
		Default,
		None,
		Superscript,
		Subscript,
	}

	/// <summary>
	/// The font family class written to the workbook's font records; the values are those of the
	/// Windows FF_* family constants shifted right by four bits.
	/// </summary>
	internal enum FontFamilyInternal
	{
		DontCare = 0,
		Roman = 1,
		Swiss = 2,
		Modern = 3,
		Script = 4,
		Decorative = 5,
	}

	/// <summary>
	/// The file format of a workbook.
	/// </summary>
	public enum WorkbookFormat
	{
		Excel97To2003,
		Excel2007,
	}

	/// <summary>
	/// The colours of a workbook theme.
	/// </summary>
	public enum WorkbookThemeColorType
	{
		Light1,
		Dark1,
		Light2,
		Dark2,
		Accent1,
		Accent2,
		Accent3,
		Accent4,
		Accent5,
		Accent6,
		Hyperlink,
		FollowedHyperlink,
	}
}
