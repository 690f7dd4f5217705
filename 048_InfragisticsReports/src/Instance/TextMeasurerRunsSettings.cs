/*
 * Turns TextFormatSettings into the WPF run properties used for every character run. The typeface
 * comes from the font name and the italic and bold flags, and the em size is converted from points
 * to pixels. The rest is fixed: black foreground, no background, no text effects and an empty
 * decoration list. Everything is computed in the constructor, and the overridden getters return
 * those values unchanged.
 */
namespace Infragistics.Reports.Instance
{
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.TextFormatting;

    internal class TextMeasurerRunsSettings : TextRunProperties
    {
        private readonly Typeface typeface;
        private readonly double fontRenderingEmSize;
        private readonly double fontHintingEmSize;
        private readonly TextDecorationCollection textDecorations;
        private readonly Brush foregroundBrush;
        private readonly Brush backgroundBrush;
        private readonly CultureInfo cultureInfo;
        private readonly TextEffectCollection textEffects;

        internal TextMeasurerRunsSettings(TextFormatSettings settings)
        {
            Settings = settings;

            typeface = GetTypeFace();
            // Rendering and hinting sizes share the same converted value.
            fontRenderingEmSize = fontHintingEmSize = GetEmSize();
            // GetDecorations reads no settings and returns an empty collection.
            textDecorations = GetDecorations();
            foregroundBrush = new SolidColorBrush(Colors.Black);
            backgroundBrush = null;
            // Captures the current culture at construction, so a later culture change does not
            // reach an existing instance.
            cultureInfo = CultureInfo.CurrentCulture;
            textEffects = null;
        }

        public override Typeface Typeface
        {
            get { return typeface; }
        }

        public override double FontRenderingEmSize
        {
            get { return fontRenderingEmSize; }
        }

        public override double FontHintingEmSize
        {
            get { return fontHintingEmSize; }
        }

        public override TextDecorationCollection TextDecorations
        {
            get { return textDecorations; }
        }

        public override Brush ForegroundBrush
        {
            get { return foregroundBrush; }
        }

        public override Brush BackgroundBrush
        {
            get { return backgroundBrush; }
        }

        public override CultureInfo CultureInfo
        {
            get { return cultureInfo; }
        }

        public override TextEffectCollection TextEffects
        {
            get { return textEffects; }
        }

        private Typeface GetTypeFace()
        {
            // Stretch is always normal; only italic and bold vary.
            return new Typeface(
                new FontFamily(Settings.Font),
                Settings.Italic ? FontStyles.Italic : FontStyles.Normal,
                Settings.Bold ? FontWeights.Bold : FontWeights.Normal,
                FontStretches.Normal
                );
        }

        private double GetEmSize()
        {
            // Settings.Size is in points, while WPF formatting expects the em size in its own
            // pixel units.
            return Measure.ConvertTo(Settings.Size, Unit.Points, Unit.Pixels);
        }
        private TextDecorationCollection GetDecorations()
        {
            var decorations = new TextDecorationCollection();

            return decorations;
        }

        private TextFormatSettings Settings { get; set; }
    }
}
