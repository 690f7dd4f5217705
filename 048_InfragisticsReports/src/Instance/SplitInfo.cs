/*
 * Line data, split results and vertical alignment as value types, copied on assignment. A default
 * SplitInfo has null strings and zero numbers, and the default VAlign is Top.
 */
namespace Infragistics.Reports.Instance
{
    internal struct LineInfo
    {
        internal int Position;
        internal string Text;
        internal int Length;
        internal double Height;
        internal double AccumulatedHeight;
    }

    internal struct SplitInfo
    {
        internal string TopPart;
        internal string BottomPart;
        internal double TopPartCorrection;
        internal double BottomPartCorrection;
        internal double HeightCorrection;
        internal double LineHeight;
    }

    internal enum VAlign
    {
        Top,
        Middle,
        Bottom
    }
}
