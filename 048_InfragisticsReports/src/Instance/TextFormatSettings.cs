/*
 * Groups a font name, a size and bold, italic and underline flags into one value, set together by
 * the constructor.
 */
namespace Infragistics.Reports.Instance {
    /// <summary>
    /// As a struct, assignment copies all five fields, so changing a copy leaves the original
    /// unchanged.
    /// </summary>
    internal struct TextFormatSettings {

        internal TextFormatSettings( string font, double size, bool bold, bool italic, bool underline ) {
            this.Font = font;
            this.Size = size;
            this.Bold = bold;
            this.Italic = italic;
            this.Underline = underline;
        }

        internal string Font;
        internal double Size;
        internal bool Bold;
        internal bool Italic;
        internal bool Underline;
    }
}
