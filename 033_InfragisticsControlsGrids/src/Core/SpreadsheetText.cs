/*
 * Exposes the laid-out size of cell text, with a WPF-side implementation that wraps formatted text
 * together with the run properties used to build it.
 */
namespace Infragistics.Controls.Grids.Core
{
    internal abstract class SpreadsheetText
    {
		public abstract double Width    { get; }
		public abstract double Height   { get; }
    }

    internal class WpfSpreadsheetText : SpreadsheetText
    {
        private readonly IGFormattedText _text;
        private readonly IGTextRunProperties _textRunProperties;

        internal WpfSpreadsheetText(IGFormattedText text, IGTextRunProperties textRunProperties)
        {
            _text = text;
            _textRunProperties = textRunProperties;
        }

        public override double Height
        {
            get { return _text.Height; }
        }

        public IGFormattedText Text
        {
            get { return _text; }
        }
        public IGTextRunProperties TextRunProperties
        {
            get { return _textRunProperties; }
        }

        public override double Width
        {
			// Includes trailing whitespace, so "ab  " reports a larger width than "ab".
			get { return _text.WidthIncludingTrailingWhitespace; }
        }
    }
}
