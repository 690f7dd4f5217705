// Stand-in for the workbook engine of the Documents.Excel library (worksheets, cells,
// serialization): only what the first commit's files, the exporter stand-in and 074's export call.
// The worksheets are kept in memory (WorkbookModel.cs); saving writes them in the workbook's format
// (Serialization/WorkbookSerializer.cs).
using System;
using System.IO;
using System.Windows.Media;
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel
{
	public class Workbook
	{
		// The default Office theme, in WorkbookThemeColorType order. Held apart so that the workbook
		// type loads where the WPF colour type is missing (Mono).
		private static class DefaultTheme
		{
			internal static readonly Color[] Colors =
			{
				Color.FromRgb( 0xFF, 0xFF, 0xFF ), Color.FromRgb( 0x00, 0x00, 0x00 ),
				Color.FromRgb( 0xE7, 0xE6, 0xE6 ), Color.FromRgb( 0x44, 0x54, 0x6A ),
				Color.FromRgb( 0x5B, 0x9B, 0xD5 ), Color.FromRgb( 0xED, 0x7D, 0x31 ),
				Color.FromRgb( 0xA5, 0xA5, 0xA5 ), Color.FromRgb( 0xFF, 0xC0, 0x00 ),
				Color.FromRgb( 0x44, 0x72, 0xC4 ), Color.FromRgb( 0x70, 0xAD, 0x47 ),
				Color.FromRgb( 0x05, 0x63, 0xC1 ), Color.FromRgb( 0x95, 0x4F, 0x72 ),
			};
		}

		private readonly WorksheetCollection _worksheets = new WorksheetCollection();

		public Workbook()
			: this( WorkbookFormat.Excel97To2003 )
		{
		}

		public Workbook( WorkbookFormat format )
		{
			this.CurrentFormat = format;
		}

		/// <summary>The file format the workbook is saved in.</summary>
		public WorkbookFormat CurrentFormat { get; private set; }

		public WorksheetCollection Worksheets
		{
			get { return _worksheets; }
		}

		public void SetCurrentFormat( WorkbookFormat format )
		{
			this.CurrentFormat = format;
		}

		public void Save( string fileName )
		{
			if ( fileName == null )
				throw new ArgumentNullException( "fileName" );

			WorkbookSerializer.Save( this, fileName );
		}

		public void Save( Stream stream )
		{
			if ( stream == null )
				throw new ArgumentNullException( "stream" );

			WorkbookSerializer.Save( this, stream );
		}

		internal Color GetThemeColor( WorkbookThemeColorType type )
		{
			return DefaultTheme.Colors[(int)type];
		}

		/// <summary>
		/// The stand-in has no display to ask, so it reports the 96 DPI of device-independent units.
		/// </summary>
		internal static double GetScreenDpi( Workbook workbook, bool isVertical )
		{
			return 96d;
		}
	}
}
