/*
 * Measuring options; a default-initialized value is Default, which is 0.
 */
namespace Infragistics.Reports.Engine
{
    internal enum TextMeasuringMode
    {
        Default,
        Truncate,
        Adjust,
        Correction,
    }
}
