// Stand-in for the chart data adapter (it would turn an items source into data series by its
// rules): it keeps its settings and rules and produces no data series. Also the
// comma-separated string[] converter that the domain charts' property lists use.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Controls.Charts.DataAdapters
{
    public enum DataSeriesType
    {
        Unknown,
        Scatter,
        ScatterLine,
        ScatterSpline,
        ScatterBubble,
        ScatterHighDensity,
        ScatterArea,
        ScatterContour,
        Polygon,
        Polyline,
        // The chart types of the scatter/shape charts name the same series as the data types.
        Point = Scatter,
        Line = ScatterLine,
        Spline = ScatterSpline,
        Bubble = ScatterBubble,
        Heat = ScatterHighDensity,
        Area = ScatterArea,
        Contour = ScatterContour,
    }

    public enum DataSeriesMarker { None, Circle, Triangle, Pyramid, Square, Diamond, Pentagon, Hexagon, Tetragram, Pentagram, Hexagram }

    public enum DataSeriesIntent { ValueY, CategoryX, Label, Size, Color, Weight, Shapes }

    public enum DataSeriesAxisType { Linear, Log }

    /// <summary>
    /// A rule that recognises a kind of data series in an items source.
    /// </summary>
    public interface IDataSeriesAdapterRule
    {
    }

    /// <summary>
    /// One series of data found in an items source, with the member path for each intent.
    /// </summary>
    public class DataSeries
    {
        private readonly System.Collections.Generic.Dictionary<DataSeriesIntent, string> _memberPaths = new System.Collections.Generic.Dictionary<DataSeriesIntent, string>();

        public object Data { get; set; }
        public string Title { get; set; }
        public int Index { get; set; }
        public DataSeriesType SuggestedSeries { get; set; }
        public DataSeriesMarker SuggestedMarker { get; set; }
        public DataSeriesAxisType SuggestedPrimaryAxis { get; set; }
        public DataSeriesAxisType SuggestedSecondaryAxis { get; set; }

        public string GetMemberPathFor(DataSeriesIntent intent)
        {
            string path;
            return _memberPaths.TryGetValue(intent, out path) ? path : null;
        }

        public bool HasMatchingHint(DataSeriesIntent intent)
        {
            return GetMemberPathFor(intent) != null;
        }
    }

    public class DataSeriesAdapter
    {
        private readonly Implementation.DataSeriesAdapter _implementation = new Implementation.DataSeriesAdapter();

        internal Implementation.DataSeriesAdapter Implementation
        {
            get { return _implementation; }
        }
    }
}

namespace Infragistics.Controls.Charts.DataAdapters.Implementation
{
    internal class DataSeriesAdapter
    {
        private readonly ObservableCollection<IDataSeriesAdapterRule> _rules = new ObservableCollection<IDataSeriesAdapterRule>();
        private readonly ObservableCollection<DataSeries> _dataSeries = new ObservableCollection<DataSeries>();

        public object ItemsSource { get; set; }
        public string[] IncludedProperties { get; set; }
        public string[] ExcludedProperties { get; set; }
        public DataSeriesType[] SupportedSeriesTypes { get; set; }

        public ObservableCollection<IDataSeriesAdapterRule> Rules
        {
            get { return _rules; }
        }

        public ObservableCollection<DataSeries> DataSeries
        {
            get { return _dataSeries; }
        }
    }
}

namespace Infragistics.Controls.Charts.DataAdapters.Rules
{
    public class ScatterDataRule : IDataSeriesAdapterRule { }
    public class ShapeDataRule : IDataSeriesAdapterRule { }
    public class BreakEvenDataRule : IDataSeriesAdapterRule { }
    public class SubCollectionsRule : IDataSeriesAdapterRule { }
}

namespace Infragistics.Controls.Charts.VisualData { }
namespace Infragistics.Controls.Charts.Editors { }
namespace Infragistics.BrushCollectionExtensions { }

namespace Infragistics.Controls
{
    /// <summary>
    /// Converts a comma-separated string to a string array and back.
    /// </summary>
    public class StringArrayConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            string[] parts = text.Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = parts[i].Trim();
            return parts;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            string[] values = value as string[];
            if (destinationType == typeof(string) && values != null)
                return string.Join(", ", values);

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
