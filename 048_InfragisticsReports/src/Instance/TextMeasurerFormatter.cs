/*
 * Lays out one string with the WPF TextFormatter to measure it, acting as its own TextSource so
 * that FormatLine pulls runs through GetTextRun. Each measuring method calls FormatLine in a loop,
 * starting each line where the last one ended, until the text is used up. GetWidth keeps the
 * widest line and GetHeight adds up line heights. Split gives whole lines to the part above or
 * below a split position inside a box of given height and vertical alignment.
 */
namespace Infragistics.Reports.Instance
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media.TextFormatting;
    using Infragistics.Reports.Engine;

    internal class TextMeasurerFormatter : TextSource
    {
        internal TextMeasurerFormatter(string text, TextFormatSettings settings, IServiceModelConfiguration configuration)
        {
            Text = text;
            ParagraphSettings = new TextMeasurerParagraphSettings(settings);
            LineSettings = new TextMeasurerRunsSettings(settings);
            // Ideal mode lays text out with device-independent metrics rather than snapping to
            // display pixels.
            Formatter = TextFormatter.Create(System.Windows.Media.TextFormattingMode.Ideal);
            Configuration = configuration;
        }

        public double GetWidth()
        {
            int characterIndex = 0;
            double width = 0;

            while (characterIndex < Text.Length)
            {
                using (var textLine =
                    Formatter.FormatLine(
                        textSource: this,
                        firstCharIndex: characterIndex,
                        paragraphWidth: 0, // make long line
                        paragraphProperties: ParagraphSettings,
                        previousLineBreak: null)
                    )
                {
                    // The last line also counts the end-of-paragraph run, so the index passes
                    // Text.Length and the loop stops.
                    characterIndex += textLine.Length;
                    width = Math.Max(width, textLine.Width);
                }
            }

            return width;
        }

        public double GetHeight(double width)
        {
            int characterIndex = 0;
            double height = 0;

            while (characterIndex < Text.Length)
            {
                using (var textLine =
                    Formatter.FormatLine(
                        textSource: this,
                        firstCharIndex: characterIndex,
                        paragraphWidth: AdjustWidth(width),
                        paragraphProperties: ParagraphSettings,
                        previousLineBreak: null)
                    )
                {
                    characterIndex += textLine.Length;
                    // Heights are summed: three lines of 14 give 42, wrapped at the width from
                    // AdjustWidth.
                    height += textLine.Height;
                }
            }

            return height;
        }

        public SplitInfo Split(double width, double height, VAlign align, bool canGrow, double splitHeight)
        {
            DataContract.NotNull(canGrow, "canGrow");


            int characterIndex = 0;
            double textHeight = 0;
            // Each entry holds the line's text, its height and its offset from the top of the
            // text.
            var lines = new List<Tuple<string, double, double>>();

            while (characterIndex < Text.Length)
            {
                using (var textLine =
                    Formatter.FormatLine(
                        textSource: this,
                        firstCharIndex: characterIndex,
                        paragraphWidth: AdjustWidth(width),
                        paragraphProperties: ParagraphSettings,
                        previousLineBreak: null)
                    )
                {
                    // Math.Min clamps the length because the final line includes the one-character
                    // end-of-paragraph run past the last text character.
                    lines.Add(Tuple.Create(Text.Substring(characterIndex, Math.Min(Text.Length - characterIndex, textLine.Length)), textLine.Height, textHeight));
                    characterIndex += textLine.Length;
                    textHeight += textLine.Height;
                }
            }

            double lineHeight = lines.Any() ? lines[0].Item2 : 0;

            // return early information
            double top = (height - textHeight); // actual positions are estimates for earlier info
            // top is the free space above bottom-aligned text: height 100 with text 30 gives 70.
            switch (align)
            {
                case VAlign.Bottom:
                    // A split at or above where bottom-aligned text starts leaves every line below
                    // it: split 50 with top 70 sends all text to the bottom part.
                    if (splitHeight <= top)
                    {
                        return new SplitInfo { TopPart = string.Empty, BottomPart = Text, LineHeight = lineHeight };
                    }
                    break;
                case VAlign.Middle:
                    // Middle-aligned text starts halfway into the free space: with height 100 and
                    // text 40, middle is 30 and the text spans 30 to 70.
                    double middle = top / 2;
                    if (splitHeight <= middle)
                    {
                        // Split 20 in that example gives 10, the gap from the split down to the
                        // text.
                        return new SplitInfo { TopPart = string.Empty, BottomPart = Text, BottomPartCorrection = middle - splitHeight, LineHeight = lineHeight };
                    }
                    else if (splitHeight >= height - middle)
                    {
                        // Split 80 gives 10, the gap from the text end at 70 to the split.
                        return new SplitInfo { TopPart = Text, TopPartCorrection = splitHeight - (height - middle), BottomPart = string.Empty, LineHeight = lineHeight };
                    }
                    break;
                default:
                    // Other alignments start the text at 0, so all of it stays above when its
                    // height does not exceed the split.
                    if (textHeight <= splitHeight)
                    {
                        return new SplitInfo { TopPart = Text, BottomPart = string.Empty, LineHeight = lineHeight };
                    }
                    break;
            }

            var topPart = string.Empty;
            var bottomPart = string.Empty;
            double correction = 0;

            // calculate each part
            foreach (var line in lines)
            {
                // Lines are judged one by one; the heights of lines sent down add up in
                // correction.
                if (Fits(align, height, textHeight, splitHeight, line))
                {
                    topPart += line.Item1;
                }
                else
                {
                    bottomPart += line.Item1;
                    correction += line.Item2;
                }
            }

            // Only one line break at the seam is dropped: a trailing CRLF on the top part, or
            // otherwise a leading CRLF on the bottom part.
            if (topPart.EndsWith("\r\n", StringComparison.Ordinal))
            {
                topPart = topPart.Substring(0, topPart.Length - 2);
            }
            else if (bottomPart.StartsWith("\r\n", StringComparison.Ordinal))
            {
                bottomPart = bottomPart.Substring(2);
            }

            // HeightCorrection is how far the split plus the moved lines' height exceeds the box,
            // never below 0: split 60, moved 50, height 100 gives 10.
            return new SplitInfo { TopPart = topPart, BottomPart = bottomPart, HeightCorrection = Math.Max(0, splitHeight + correction - height), LineHeight = lineHeight };
        }

        public override TextRun GetTextRun(int textSourceCharacterIndex)
        {
            // Past the end, an end-of-paragraph run of length 1 closes the line.
            if (textSourceCharacterIndex < 0 || textSourceCharacterIndex >= Text.Length)
            {
                return new TextEndOfParagraph(1); // end of paragraph
            }
            // One run covers the rest of the string from the requested index, all with the same
            // run properties.
            return new TextCharacters(Text, textSourceCharacterIndex, Text.Length - textSourceCharacterIndex, LineSettings);
        }

        public override TextSpan<CultureSpecificCharacterBufferRange> GetPrecedingText(int textSourceCharacterIndexLimit)
        {
            return new TextSpan<CultureSpecificCharacterBufferRange>(textSourceCharacterIndexLimit, new CultureSpecificCharacterBufferRange(System.Globalization.CultureInfo.CurrentUICulture, new CharacterBufferRange(Text, 0, textSourceCharacterIndexLimit)));
        }

        public override int GetTextEffectCharacterIndexFromTextSourceCharacterIndex(int textSourceCharacterIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Top and other alignments take a line when its bottom, measured from the text top, is
        /// within splitHeight. Bottom and middle also take a line that begins at or above the split
        /// after shifting by the free space or half of it, if its bottom is within splitHeight plus
        /// the full free space.
        /// </summary>
        private static bool Fits(VAlign align, double height, double textHeight, double splitHeight, Tuple<string, double, double> line)   // Item1 = Text, Item2 = Height, Item3 = Offset
        {
            var offset = (height - textHeight);
            var end = line.Item2 + line.Item3;
            switch (align)
            {
                case VAlign.Bottom:
                    return (offset + end <= splitHeight) || (offset + line.Item3 <= splitHeight && end - splitHeight <= offset);
                case VAlign.Middle:
                    var middle = offset / 2;
                    return (middle + end <= splitHeight) || (middle + line.Item3 <= splitHeight && end - splitHeight <= offset);
                default:
                    return end <= splitHeight;
            }
        }

        private double AdjustWidth(double width)
        {
            // Applies only with a Configuration, server processing and a client type other than
            // the string "WPF"; Truncate floors the width, so 120.7 becomes 120.
            if (Configuration != null && Configuration.IsServerProcessing && Configuration.ClientType != "WPF" && Configuration.TextMeasuringMode == TextMeasuringMode.Truncate)
            {
                return Math.Floor(width);
            }
            else if (Configuration != null && Configuration.IsServerProcessing && Configuration.ClientType != "WPF" && Configuration.TextMeasuringMode == TextMeasuringMode.Adjust)
            {
                // Adjust subtracts the configured correction, e.g. 120 minus 2 gives 118; any
                // other setup keeps the width.
                return width - Configuration.TextMeasuringCorrection;
            }

            return width;
        }

        private string Text { get; set; }
        private TextFormatter Formatter { get; set; }
        private TextParagraphProperties ParagraphSettings { get; set; }
        private TextRunProperties LineSettings { get; set; }
        private IServiceModelConfiguration Configuration { get; set; }
    }
}
