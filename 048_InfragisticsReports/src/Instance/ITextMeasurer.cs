/*
 * Measures text for layout: widths, heights at a given width, and splitting text into top and
 * bottom parts that fit a height, returned as SplitInfo. Width and height each have a
 * TextFormatSettings overload and one taking font details plus an isAsync flag.
 */
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Instance
{
    /// <summary>
    /// Provides text measuring API for the engine.
    /// </summary>
    /// <remarks>Should be implemented as a MEF component</remarks>
    internal interface ITextMeasurer : IEngineService
    {
        double GetWidth(string text, TextFormatSettings settings);

        double GetHeight(string text, TextFormatSettings settings, double width);

        SplitInfo Split(string text, TextFormatSettings settings, double width, double height, VAlign align, bool canGrow, double splitHeight);

        double GetWidth(string text, string fontFamily, double fontSizeInPoints, bool bold, bool italic, bool underline, bool isAsync);

        double GetHeight(string text, string fontFamily, double fontSizeInPoints, bool bold, bool italic, bool underline, double width, bool isAsync);
    }    
}
