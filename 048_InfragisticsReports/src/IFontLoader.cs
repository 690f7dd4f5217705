namespace Infragistics.Reports
{
	/// <summary>
	/// This is the API exposed to the report for loading external embedded fonts.
	/// </summary>
	public interface IFontLoader
	{
		/// <summary>
		/// Looks up embedded font data for a family. Weight and style are passed by ref, so the
		/// implementation may replace them with those of the font it actually found. Returns false
		/// when no font data is available.
		/// </summary>
		bool TryGetExternalEmbeddedFonts(string fontFamily, ref FontWeight fontWeight, ref FontStyle fontStyle, out byte[] data);
	}

	/// <summary>
	/// Interface defining the capabilities of a font loader.
	/// </summary>
	public interface IFontLoaderCapabilities
	{
		/// <summary>
		/// Represents the report name for the corresponding <see cref="IFontLoader"/>.
		/// </summary>
		string ReportSearchPattern
		{
			get;
		}
	}
}
