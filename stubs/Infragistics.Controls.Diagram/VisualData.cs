// Exported visual data of the diagram's handles (used by the handles' ExportVisualData, e.g. for
// tests of the rendered state): position, size and appearance.
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Controls.Charts.VisualData
{
    public abstract class DiagramHandleVisualData
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public PrimitiveAppearanceData Appearance { get; set; }
    }

    public class DiagramCornerResizeHandleVisualData : DiagramHandleVisualData
    {
    }

    public class DiagramSideResizeHandleVisualData : DiagramHandleVisualData
    {
    }

    public class DiagramConnectionDrawingHandleVisualData : DiagramHandleVisualData
    {
    }

    public class PrimitiveAppearanceData
    {
        public Color Fill { get; set; }
        public BrushAppearanceData FillExtended { get; set; }
        public Color Stroke { get; set; }
        public BrushAppearanceData StrokeExtended { get; set; }
        public double StrokeThickness { get; set; }
        public int CanvaZIndex { get; set; }
        public Visibility Visibility { get; set; }
        public double Opacity { get; set; }
    }

    /// <summary>
    /// A brush as data: its kind and its colour (the first stop for a gradient).
    /// </summary>
    public class BrushAppearanceData
    {
        public string Type { get; set; }
        public Color Color { get; set; }
    }

    public static class AppearanceHelper
    {
        /// <summary>
        /// The colour of a brush: a solid colour, the first stop of a gradient, else transparent.
        /// </summary>
        public static Color FromBrush(Brush brush)
        {
            SolidColorBrush solid = brush as SolidColorBrush;
            if (solid != null)
                return solid.Color;

            GradientBrush gradient = brush as GradientBrush;
            if (gradient != null && gradient.GradientStops.Count > 0)
                return gradient.GradientStops[0].Color;

            return Colors.Transparent;
        }

        public static BrushAppearanceData FromBrushExtended(Brush brush)
        {
            if (brush == null)
                return null;

            return new BrushAppearanceData { Type = brush.GetType().Name, Color = FromBrush(brush) };
        }
    }
}
