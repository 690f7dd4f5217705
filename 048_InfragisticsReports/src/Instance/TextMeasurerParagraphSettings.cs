namespace Infragistics.Reports.Instance
{
    using System.Windows;
    using System.Windows.Media.TextFormatting;

    internal class TextMeasurerParagraphSettings : TextParagraphProperties
    {
        private readonly FlowDirection flowDirection;
        private readonly TextAlignment alignment;
        private readonly double lineHeight;
        private readonly bool firstLineInParagraph;
        private readonly TextRunProperties defaultTextRunProperties;
        private readonly TextWrapping textWrapping;
        private readonly TextMarkerProperties textMarkerProperties;
        private readonly double indent;

        internal TextMeasurerParagraphSettings(TextFormatSettings settings)
        {
            Settings = settings;

            flowDirection = FlowDirection.LeftToRight;
            alignment = TextAlignment.Left;
            lineHeight = 0;
            // Reported as false for every line, including the first.
            firstLineInParagraph = false;
            defaultTextRunProperties = new TextMeasurerRunsSettings(Settings);
            // Wrapping lets FormatLine break at the paragraph width that GetHeight and Split pass
            // in.
            textWrapping = TextWrapping.Wrap;
            textMarkerProperties = null;
            indent = 0;
        }

        public override FlowDirection FlowDirection
        {
            get { return flowDirection; }
        }

        public override TextAlignment TextAlignment
        {
            get { return alignment; }
        }

        public override double LineHeight
        {
            get { return lineHeight; }
        }

        public override bool FirstLineInParagraph
        {
            get { return firstLineInParagraph; }
        }

        public override TextRunProperties DefaultTextRunProperties
        {
            get { return defaultTextRunProperties; }
        }

        public override TextWrapping TextWrapping
        {
            get { return textWrapping; }
        }

        public override TextMarkerProperties TextMarkerProperties
        {
            get { return textMarkerProperties; }
        }

        public override double Indent
        {
            get { return indent; }
        }

        /// <summary>
        /// Kept after construction but read only by the constructor.
        /// </summary>
        private TextFormatSettings Settings { get; set; }
    }
}
