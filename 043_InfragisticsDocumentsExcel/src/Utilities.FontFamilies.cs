namespace Infragistics.Documents.Excel
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	#endregion Using Directives

	internal static partial class Utilities
	{
		private static readonly Dictionary<string, FontFamilyInternal> _fontFamilies = PopulateFontFamilyMappings();

		#region PrePopulateFontFamilyMappings

		/// <summary>
		/// Adds the families of the fonts that come with Windows and Office, so that a lookup
		/// works even where the installed fonts cannot be read.
		/// </summary>
		private static void PrePopulateFontFamilyMappings( Dictionary<string, FontFamilyInternal> fontFamilies )
		{
			foreach ( string name in new[] { "Arial", "Arial Black", "Arial Narrow", "Calibri", "Calibri Light", "Candara", "Corbel",
				"Franklin Gothic Medium", "Gill Sans MT", "Lucida Sans Unicode", "Microsoft Sans Serif", "Segoe UI", "Tahoma",
				"Trebuchet MS", "Tw Cen MT", "Verdana" } )
				fontFamilies[name] = FontFamilyInternal.Swiss;

			foreach ( string name in new[] { "Book Antiqua", "Bookman Old Style", "Cambria", "Constantia", "Garamond", "Georgia",
				"Palatino Linotype", "Times New Roman" } )
				fontFamilies[name] = FontFamilyInternal.Roman;

			foreach ( string name in new[] { "Consolas", "Courier", "Courier New", "Lucida Console" } )
				fontFamilies[name] = FontFamilyInternal.Modern;

			foreach ( string name in new[] { "Brush Script MT", "Comic Sans MS", "Lucida Handwriting", "Monotype Corsiva", "Segoe Script" } )
				fontFamilies[name] = FontFamilyInternal.Script;

			foreach ( string name in new[] { "Marlett", "Symbol", "Webdings", "Wingdings", "Wingdings 2", "Wingdings 3" } )
				fontFamilies[name] = FontFamilyInternal.Decorative;
		}

		#endregion //PrePopulateFontFamilyMappings

		#region PopulateFontFamilyMappingsUnsafe

		/// <summary>
		/// Enumerates the installed font families through GDI and records the family class of each
		/// (the high nibble of lfPitchAndFamily). Throws where GDI is not available.
		/// </summary>
		private static void PopulateFontFamilyMappingsUnsafe( Dictionary<string, FontFamilyInternal> fontFamilies )
		{
			IntPtr hdc = GetDC( IntPtr.Zero );
			try
			{
				LOGFONT logFont = new LOGFONT();
				logFont.lfCharSet = DEFAULT_CHARSET;

				EnumFontFamExProc callback = delegate( ref LOGFONT font, IntPtr textMetric, uint fontType, IntPtr lParam )
				{
					fontFamilies[font.lfFaceName] = (FontFamilyInternal)( font.lfPitchAndFamily >> 4 );
					return 1;
				};

				EnumFontFamiliesEx( hdc, ref logFont, callback, IntPtr.Zero, 0 );
				GC.KeepAlive( callback );
			}
			finally
			{
				ReleaseDC( IntPtr.Zero, hdc );
			}
		}

		private const byte DEFAULT_CHARSET = 1;

		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
		private struct LOGFONT
		{
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32 )]
			public string lfFaceName;
		}

		private delegate int EnumFontFamExProc( ref LOGFONT lpelfe, IntPtr lpntme, uint fontType, IntPtr lParam );

		[DllImport( "gdi32.dll", CharSet = CharSet.Unicode )]
		private static extern int EnumFontFamiliesEx( IntPtr hdc, ref LOGFONT lpLogfont, EnumFontFamExProc lpEnumFontFamExProc, IntPtr lParam, uint dwFlags );

		[DllImport( "user32.dll" )]
		private static extern IntPtr GetDC( IntPtr hWnd );

		[DllImport( "user32.dll" )]
		private static extern int ReleaseDC( IntPtr hWnd, IntPtr hDC );

		#endregion //PopulateFontFamilyMappingsUnsafe
	}
}
