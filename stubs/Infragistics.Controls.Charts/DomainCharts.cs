// Stand-ins for the parts of the chart engine that the domain charts (scatter/shape/category
// charts of part 009) build on: the scatter and shape series, marker series, colour and size
// scales, the public chart wrapper controls, the category chart implementation and the series
// events. They keep what is set on them and draw nothing.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Charts
{
    #region Interfaces

    internal interface IWidgetInternalObject
    {
        object ExternalObject { get; }
    }

    internal interface IWidgetExternalObject
    {
    }

    /// <summary>
    /// A series that plots against a category axis.
    /// </summary>
    internal interface IHasCategoryAxis
    {
        CategoryAxisBase CategoryAxis { get; }
    }

    internal interface IHasCategoryModePreference
    {
        CategoryMode PreferredCategoryMode(CategoryAxisBase axis);
    }

    /// <summary>
    /// A series that can skip or bridge unknown (NaN) values.
    /// </summary>
    public interface IUnknownValuePlotting
    {
        UnknownValuePlotting UnknownValuePlotting { get; set; }
    }

    #endregion // Interfaces

    #region Enums

    public enum MarkerType { Unset, None, Automatic, Circle, Triangle, Pyramid, Square, Diamond, Pentagon, Hexagon, Tetragram, Pentagram, Hexagram }
    public enum CollisionAvoidanceType { None, Omit, Fade, OmitAndShift, FadeAndShift }
    public enum TrendLineType { None, LinearFit, QuadraticFit, CubicFit, QuarticFit, QuinticFit, LogarithmicFit, ExponentialFit, PowerLawFit }
    public enum UnknownValuePlotting { LinearInterpolate, DontPlot }
    public enum ScatterChartType { Automatic, Point, Line, Spline, Bubble, HighDensity, Area, Contour }
    public enum ShapeChartType { Automatic, Point, Line, Spline, Bubble, HighDensity, Area, Contour, Polygon, Polyline }
    public enum ColorScaleInterpolationMode { Select, InterpolateRGB, InterpolateHSV }
    public enum CategoryItemHighlightType { Auto, Shape, Marker }
    public enum CategoryTooltipLayerPosition { Auto, OutsideStart, InsideStart, InsideEnd, OutsideEnd }
    public enum PointerTooltipPointerLocation { Auto, TopLeft, TopMiddle, TopRight, RightTop, RightMiddle, RightBottom, BottomRight, BottomMiddle, BottomLeft, LeftBottom, LeftMiddle, LeftTop }

    public class MarkerTypeCollection : ObservableCollection<MarkerType>
    {
        /// <summary>
        /// The marker type at index modulo the count (Automatic for an empty collection).
        /// </summary>
        public MarkerType GetModulus(int index)
        {
            if (Count == 0)
                return MarkerType.Automatic;

            return this[((index % Count) + Count) % Count];
        }
    }

    #endregion // Enums

    #region Marker and scatter series

    public abstract class MarkerSeries : Series
    {
        public MarkerType MarkerType { get; set; }
        public CollisionAvoidanceType MarkerCollisionAvoidance { get; set; }
        public int MaximumMarkers { get; set; }
        public Brush ActualMarkerBrush { get; set; }
        public Brush ActualMarkerOutline { get; set; }
        public DataTemplate ActualMarkerTemplate { get; set; }
    }

    public abstract class ScatterBase : MarkerSeries
    {
        public NumericXAxis XAxis { get; set; }
        public NumericYAxis YAxis { get; set; }
        public string XMemberPath { get; set; }
        public string YMemberPath { get; set; }
        public Brush TrendLineBrush { get; set; }
        public double TrendLineThickness { get; set; }
        public TrendLineType TrendLineType { get; set; }
    }

    public class ScatterSeries : ScatterBase { }

    public class ScatterLineSeries : ScatterBase, IUnknownValuePlotting
    {
        public UnknownValuePlotting UnknownValuePlotting { get; set; }
    }

    public class ScatterSplineSeries : ScatterBase { }

    public class BubbleSeries : ScatterBase
    {
        public string LabelMemberPath { get; set; }
        public string RadiusMemberPath { get; set; }
        public SizeScale RadiusScale { get; set; }
        public string FillMemberPath { get; set; }
        public BrushScale FillScale { get; set; }
    }

    public class HighDensityScatterSeries : Series
    {
        public NumericXAxis XAxis { get; set; }
        public NumericYAxis YAxis { get; set; }
        public string XMemberPath { get; set; }
        public string YMemberPath { get; set; }
        public Color HeatMinimumColor { get; set; }
        public Color HeatMaximumColor { get; set; }
        public bool MouseOverEnabled { get; set; }
    }

    public abstract class ScatterTriangulationSeries : Series
    {
        public NumericXAxis XAxis { get; set; }
        public NumericYAxis YAxis { get; set; }
        public string XMemberPath { get; set; }
        public string YMemberPath { get; set; }
    }

    public class ScatterAreaSeries : ScatterTriangulationSeries
    {
        public string ColorMemberPath { get; set; }
        public ColorScale ColorScale { get; set; }
    }

    public class ScatterContourSeries : ScatterTriangulationSeries
    {
        public string ValueMemberPath { get; set; }
        public ValueBrushScale FillScale { get; set; }
    }

    public abstract class ShapeSeriesBase : Series
    {
        public NumericXAxis XAxis { get; set; }
        public NumericYAxis YAxis { get; set; }
        public string ShapeMemberPath { get; set; }
    }

    public class ScatterPolygonSeries : ShapeSeriesBase
    {
        public MarkerType MarkerType { get; set; }
        public CollisionAvoidanceType MarkerCollisionAvoidance { get; set; }
    }

    public class ScatterPolylineSeries : ShapeSeriesBase
    {
    }

    #endregion // Marker and scatter series

    #region Scales

    public class SizeScale
    {
        public double MinimumValue { get; set; }
        public double MaximumValue { get; set; }
    }

    public class BrushScale
    {
        public BrushCollection Brushes { get; set; }
    }

    public class ValueBrushScale : BrushScale
    {
    }

    public abstract class ColorScale
    {
    }

    public class CustomPaletteColorScale : ColorScale
    {
        public ColorScaleInterpolationMode InterpolationMode { get; set; }
        public ObservableCollection<Color> Palette { get; set; }
    }

    #endregion // Scales

    #region Events

    public class ChartSeriesEventArgs : EventArgs
    {
        public ChartSeriesEventArgs(Series series)
        {
            Series = series;
        }

        public Series Series { get; private set; }
    }

    public delegate void ChartSeriesEventHandler(object sender, ChartSeriesEventArgs e);

    public class CategoryChartSeriesEventArgs : EventArgs
    {
    }

    public delegate void CategoryChartSeriesEventHandler(object sender, CategoryChartSeriesEventArgs e);

    #endregion // Events

    #region Chart wrappers

    /// <summary>
    /// Stand-in for the public control that wraps a domain chart implementation.
    /// </summary>
    public abstract class XamDomainChart : Control, INotifyPropertyChanged
    {
        internal XamDomainChart(DomainChart implementation)
        {
            Implementation = implementation;
        }

        internal DomainChart Implementation { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passes a property change of the implementation on to the wrapper's listeners; an
        /// empty name means every property.
        /// </summary>
        internal void OnImplementation_PropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class XamScatterChart : XamDomainChart
    {
        internal XamScatterChart(ScatterChart implementation)
            : base(implementation)
        {
        }
    }

    public class XamShapeChart : XamDomainChart
    {
        internal XamShapeChart(ShapeChart implementation)
            : base(implementation)
        {
        }
    }

    /// <summary>
    /// Stand-in for the category chart implementation behind XamCategoryChart.
    /// </summary>
    internal class CategoryChart
    {
        public event CategoryChartSeriesEventHandler SeriesAdded;
        public event CategoryChartSeriesEventHandler SeriesRemoved;
    }

    /// <summary>
    /// The rest of XamCategoryChart (its implementation and event stores).
    /// </summary>
    public partial class XamCategoryChart
    {
        private string _innerPropertyBeingSet;
        private PropertyChangedEventHandler _propertyChanged;
        private CategoryChartSeriesEventHandler _seriesAdded;
        private CategoryChartSeriesEventHandler _seriesRemoved;
        private readonly CategoryChart _implementation = new CategoryChart();

        internal CategoryChart Implementation
        {
            get { return _implementation; }
        }
    }

    #endregion // Chart wrappers
}
