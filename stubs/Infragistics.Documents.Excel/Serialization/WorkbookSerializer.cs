// Stand-in for the Excel 2007 / 97-2003 workbook writers: it creates the file the workbook is
// saved to, with no content, and writes nothing to a stream.
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal static class WorkbookSerializer
	{
		internal static void Save( Workbook workbook, string fileName )
		{
			using ( File.Create( fileName ) )
			{
			}
		}

		internal static void Save( Workbook workbook, Stream stream )
		{
		}
	}
}
