using Infragistics.Documents.RichText;
using Infragistics.Documents.RichText.Serialization;
using Xunit;

namespace RichText.Tests
{
    /// <summary>Metrics in proportion to the font size, so each cached value can be checked.</summary>
    internal class ProportionalMetrics : IRichTextMetricsProvider
    {
        public double GetBaseline(FontSpecification font) { return font.FontSize.Points * 0.8; }
        public double GetHeight(FontSpecification font) { return font.FontSize.Points * 1.25; }
        public double GetTextWidth(string text, FontSpecification font) { return text.Length * font.FontSize.Points * 0.5; }
    }

    public class FontSpecificationCacheTests
    {
        private readonly RichTextDocument _doc = new RichTextDocument();
        private readonly ProportionalMetrics _metrics = new ProportionalMetrics();

        private FontSpecification GetFont(CharacterSettings settings, char sample = 'A')
        {
            return new FontSpecificationCache().GetFont(_doc, _metrics, settings, sample);
        }

        [Fact]
        public void DefaultFontIsMinorThemeFontAtElevenPointsWithCachedMetrics()
        {
            var cache = new FontSpecificationCache();
            var font = cache.GetFont(_doc, _metrics, new CharacterSettings());

            Assert.Equal("Calibri", font.FontName);
            Assert.Equal(11, font.FontSize.Points);
            Assert.Equal(8.8, font.Baseline.LogicalPixels, 6);
            Assert.Equal(13.75, font.Height.LogicalPixels, 6);
            Assert.Equal(5.5, font.WidthOfSpace.LogicalPixels, 6);
            // 51 characters of 5.5px, less 25 spaces, over 26 letters.
            Assert.Equal((51 * 5.5 - 25 * 5.5) / 26, font.WidthOfAverageCharacter.LogicalPixels, 6);
            Assert.Equal(8.8 * 0.8, font.DropCapHeight.LogicalPixels, 6);
            Assert.Null(font.BasedOnFont);

            var equivalent = new CharacterSettings();
            Assert.Same(font, cache.GetFont(_doc, _metrics, equivalent));
            Assert.NotSame(font, cache.GetFont(new RichTextDocument(), _metrics, equivalent));
            Assert.NotSame(font, cache.GetFont(_doc, _metrics, new CharacterSettings { Bold = true }));
        }

        [Fact]
        public void EachScriptUsesItsOwnFontSizeAndStyle()
        {
            var settings = new CharacterSettings { FontSize = new Extent(10, ExtentUnitType.Points), ComplexScriptFontSize = new Extent(14, ExtentUnitType.Points), ComplexScriptBold = true };
            settings.FontSettings.Ascii = "Arial";
            settings.FontSettings.EastAsia = "MS Mincho";
            settings.FontSettings.ComplexScript = "Arial Unicode MS";

            var hebrew = GetFont(settings, '\u05D0');
            var chinese = GetFont(settings, '\u4E2D');
            var accented = GetFont(settings, '\u00E9');

            Assert.Equal(CharacterType.ComplexScript, hebrew.CharacterType);
            Assert.Equal("Arial Unicode MS", hebrew.FontName);
            Assert.Equal(14, hebrew.FontSize.Points);
            Assert.True(hebrew.Bold);
            Assert.Equal(CharacterType.EastAsian, chinese.CharacterType);
            Assert.Equal("MS Mincho", chinese.FontName);
            Assert.False(chinese.Bold);
            Assert.Equal(CharacterType.HighAnsi, accented.CharacterType);
            Assert.Equal("Arial", accented.FontName);
            Assert.Equal(10, accented.FontSize.Points);
        }

        [Fact]
        public void SuperscriptIsScaledToHalfPointsAndAlignsOnTheFullSizeFont()
        {
            var font = GetFont(new CharacterSettings { FontSize = new Extent(20, ExtentUnitType.Points), VerticalAlignment = RunVerticalAlignment.Superscript });

            Assert.Equal(13, font.FontSize.Points);
            Assert.Equal(20, font.BasedOnFont.FontSize.Points);
            Assert.Equal(16, font.AlignmentBaseline.LogicalPixels, 6);
        }

        [Fact]
        public void SmallCapsShrinkOnlyLowerCaseSamples()
        {
            var settings = new CharacterSettings { SmallCaps = true };

            var lower = GetFont(settings, 'a');
            var upper = GetFont(settings, 'A');

            Assert.Equal(9, lower.FontSize.Points);
            Assert.Null(lower.BasedOnFont);
            Assert.Equal(11, upper.FontSize.Points);
            Assert.True(upper.SmallCaps);
        }

        [Fact]
        public void SmallCapsInSubscriptAreBasedOnTheSubscriptSize()
        {
            var font = GetFont(new CharacterSettings { SmallCaps = true, FontSize = new Extent(20, ExtentUnitType.Points), VerticalAlignment = RunVerticalAlignment.Subscript }, 'a');

            Assert.Equal(10.5, font.FontSize.Points);
            Assert.Equal(13, font.BasedOnFont.FontSize.Points);
        }

        [Fact]
        public void AllCapsTurnsSmallCapsOffInTheSpecification()
        {
            var font = GetFont(new CharacterSettings { SmallCaps = true, AllCaps = true }, 'A');

            Assert.True(font.AllCaps);
            Assert.False(font.SmallCaps);
        }
    }
}
