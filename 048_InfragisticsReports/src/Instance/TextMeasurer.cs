/*
 * Measures text for layout by building a new TextMeasurerFormatter over the string and its font
 * settings on each call. Each formatter gets the configuration that was read once when the engine
 * constructed the service. The overloads that take font parts only pack them into
 * TextFormatSettings and call the settings-based methods, so every path shares one formatting
 * route. Width is measured at paragraph width 0, while height and split use the caller's width.
 */
namespace Infragistics.Reports.Instance
{
    using System.ComponentModel.Composition;
    using Infragistics.Reports.Engine;

    [EngineService(typeof(ITextMeasurer))]
    internal class TextMeasurer : ITextMeasurer, IEngineService
    {
        /// <summary>
        /// Leaves Configuration null; the formatter then applies no width correction.
        /// </summary>
        internal TextMeasurer() { }

        [ImportingConstructor]
        internal TextMeasurer(IServiceModelManager serviceModel)
        {
            // Resolved once here and handed to every formatter this instance creates.
            Configuration = serviceModel.GetService<IServiceModelConfiguration, ITextMeasurer>();
        }

        public double GetWidth(string text, TextFormatSettings settings)
        {
            return new TextMeasurerFormatter(text, settings, Configuration).GetWidth();
        }

        public double GetHeight(string text, TextFormatSettings settings, double width)
        {
            return new TextMeasurerFormatter(text, settings, Configuration).GetHeight(width);
        }

        public SplitInfo Split(string text, TextFormatSettings settings, double width, double height, VAlign align, bool canGrow, double splitHeight)
        {
            return new TextMeasurerFormatter(text, settings, Configuration).Split(width, height, align, canGrow, splitHeight);
        }

        public double GetWidth(string text, string fontFamily, double fontSizeInPoints, bool bold, bool italic, bool underline, bool isAsync)
        {
            return GetWidth(text, new TextFormatSettings(fontFamily, fontSizeInPoints, bold, italic, underline));
        }

        public double GetHeight(string text, string fontFamily, double fontSizeInPoints, bool bold, bool italic, bool underline, double width, bool isAsync)
        {
            return GetHeight(text, new TextFormatSettings(fontFamily, fontSizeInPoints, bold, italic, underline), width);
        }

        private IServiceModelConfiguration Configuration { get; set; }
    }
}
