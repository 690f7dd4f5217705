/*
 * Maps a font name to a FontFamilyInternal value by looking it up in a shared dictionary, and
 * falls back to DontCare when the name is null or not found. The dictionary is built in two steps
 * on one instance: prepopulated entries first, then a native fill whose exceptions are swallowed.
 */
namespace Infragistics.Documents.Excel
{
    #region Using Directives

    using System.Collections.Generic;
    using Infragistics.Documents.Excel.Serialization.Excel2007;

    #endregion Using Directives

    /// <summary>
    /// Provides a set of static (shared in VB) methods for performing common actions.
    /// </summary>
    internal static partial class Utilities
    {
        #region GetFontFamilyInternal

        public static FontFamilyInternal GetFontFamilyInternal( string fontName )
        {
            // Dictionary.TryGetValue throws on a null key, so null must be handled before the
            // lookup.
            if ( fontName == null )
                return FontFamilyInternal.DontCare;

            FontFamilyInternal fontFamilyInternal;
            if ( _fontFamilies.TryGetValue( fontName, out fontFamilyInternal ) )
                return fontFamilyInternal;

            return FontFamilyInternal.DontCare;
        }

        #endregion //GetFontFamilyInternal

        private static Dictionary<string, FontFamilyInternal> PopulateFontFamilyMappings()
        {
            Dictionary<string, FontFamilyInternal> fontFamilies = new Dictionary<string, FontFamilyInternal>();

            // This runs before the native fill, so these entries stay in the map even if that fill
            // fails.
            PrePopulateFontFamilyMappings(fontFamilies);

            PopulateFontFamilyMappingsNative(fontFamilies);

            return fontFamilies;
        }

        private static void PopulateFontFamilyMappingsNative(Dictionary<string, FontFamilyInternal> fontFamilies)
        {
            try
            {
                // Any exception here is caught and ignored, so building the map never fails on it.
                // Entries added before the exception remain in the shared dictionary.
                PopulateFontFamilyMappingsUnsafe(fontFamilies);
            }
            catch
            {
            }
        }
    }
}
