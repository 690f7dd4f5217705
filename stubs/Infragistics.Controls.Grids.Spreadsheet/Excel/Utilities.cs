// Stands in for the colour helpers of the workbook model that the spreadsheet reads; the model's public
// types are in the Documents.Excel assembly (stubs/Infragistics.Documents.Excel/WorkbookModel.cs).
using System.Windows.Media;

namespace Infragistics.Documents.Excel
{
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
