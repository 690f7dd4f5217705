/*
 * Defines nine placements: eight edges and corners starting at Left, plus Inside.
 */
namespace Infragistics.Controls.Reports.Primitives
{
    public enum Placement
    {
        Left,

        BottomLeft,

        Bottom,

        BottomRight,

        Right,

        TopRight,

        Top,

        TopLeft,

        Inside
    }
}
