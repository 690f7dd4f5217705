// Stand-ins for the category series of the chart engine (anchored, area, stacked column and
// fragments), their views, frames, bucket calculators and trend-line managers. A category series
// reads its items' values by member path, prepares one bucket of viewport points per item from
// its category and numeric axes, and answers value positions and items under a world point; the
// area view fills the polygon of the points down to the value axis' reference value, the stacked
// column view draws one rectangle per fragment value. No markers, trend lines or transitions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Infragistics.Controls.Charts
{
    public enum CategoryMode
    {
        Mode0,
        Mode1,
        Mode2,
    }

    public abstract class CategorySeries : Series, IHasCategoryAxis, IHasCategoryModePreference
    {
        CategoryAxisBase IHasCategoryAxis.CategoryAxis
        {
            get { return CategoryAxis; }
        }

        CategoryMode IHasCategoryModePreference.PreferredCategoryMode(CategoryAxisBase axis)
        {
            return PreferredCategoryMode(axis);
        }

        private readonly CategoryFrame _frame = new CategoryFrame();

        protected CategorySeries()
        {
            FramePreparer = new CategoryFramePreparer();
        }

        public override bool IsCategory { get { return true; } }

        internal override Frame RenderingFrame { get { return _frame; } }

        internal CategoryAxisBase CategoryAxis
        {
            get { return (GetXAxis() as CategoryAxisBase) ?? (GetYAxis() as CategoryAxisBase); }
        }

        internal NumericAxisBase ValueAxis
        {
            get { return (GetYAxis() as NumericAxisBase) ?? (GetXAxis() as NumericAxisBase); }
        }

        internal CategorySeriesView CategoryView { get { return View as CategorySeriesView; } }

        internal CategoryFramePreparer FramePreparer { get; private set; }

        /// <summary>The items source as a list (null without one).</summary>
        internal IList FastItemsSource
        {
            get
            {
                IEnumerable source = ItemsSource;
                if (source == null)
                    return null;

                IList list = source as IList;
                if (list != null)
                    return list;

                List<object> items = new List<object>();
                foreach (object item in source)
                    items.Add(item);
                return items;
            }
        }

        internal virtual CategoryMode PreferredCategoryMode(CategoryAxisBase axis) { return CategoryMode.Mode0; }
        internal virtual void RenderFrame(CategoryFrame frame, CategorySeriesView view) { }
        internal virtual Axis GetXAxis() { return null; }
        internal virtual Axis GetYAxis() { return null; }
        internal virtual void SetXAxis(Axis xAxis) { }
        internal virtual void SetYAxis(Axis yAxis) { }
        internal virtual bool UpdateNumericAxisRange() { return false; }

        /// <summary>
        /// Joins the axis' series; a category axis takes the series' category mode when it is
        /// the higher one.
        /// </summary>
        internal void RegisterForAxis(Axis axis)
        {
            if (axis != null && !axis.Series.Contains(this))
                axis.Series.Add(this);

            CategoryAxisBase categoryAxis = axis as CategoryAxisBase;
            if (categoryAxis != null && PreferredCategoryMode(categoryAxis) > categoryAxis.CategoryMode)
                categoryAxis.CategoryMode = PreferredCategoryMode(categoryAxis);
        }

        internal void DeregisterForAxis(Axis axis)
        {
            if (axis != null)
                axis.Series.Remove(this);
        }

        /// <summary>
        /// Moves the series from the old axis to the new one and tells of the change.
        /// </summary>
        internal static void OnAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CategorySeries series = (CategorySeries)d;
            series.DeregisterForAxis(e.OldValue as Axis);
            series.RegisterForAxis(e.NewValue as Axis);
            series.RaisePropertyChanged(e.Property.Name, e.OldValue, e.NewValue);
        }

        /// <summary>
        /// The value of item <paramref name="index"/> (NaN when it has none).
        /// </summary>
        internal virtual double GetValue(int index)
        {
            return double.NaN;
        }

        /// <summary>
        /// Widens <paramref name="minimum"/>..<paramref name="maximum"/> to the series' values.
        /// </summary>
        internal virtual void ExtendRange(ref double minimum, ref double maximum)
        {
            IList items = FastItemsSource;
            if (items == null)
                return;

            for (int i = 0; i < items.Count; i++)
            {
                double value = GetValue(i);
                if (double.IsNaN(value) || double.IsInfinity(value))
                    continue;

                minimum = Math.Min(minimum, value);
                maximum = Math.Max(maximum, value);
            }
        }

        /// <summary>
        /// The viewport point of a category index and a value.
        /// </summary>
        internal Point GetPosition(double index, double value, SeriesView view)
        {
            CategoryAxisBase categoryAxis = CategoryAxis;
            NumericAxisBase valueAxis = ValueAxis;
            double category = categoryAxis.GetScaledValue(index, new ScalerParams(view.WindowRect, view.Viewport, categoryAxis.IsInverted))
                + FramePreparer.GetOffset(categoryAxis, view.WindowRect, view.Viewport);
            double position = valueAxis.GetScaledValue(value, new ScalerParams(view.WindowRect, view.Viewport, valueAxis.IsInverted));

            return IsVertical ? new Point(position, category) : new Point(category, position);
        }

        /// <summary>
        /// Fills the frame with the buckets of every item.
        /// </summary>
        protected override void PrepareFrame(Frame frame, SeriesView view)
        {
            base.PrepareFrame(frame, view);

            CategoryFrame categoryFrame = (CategoryFrame)frame;
            categoryFrame.Buckets.Clear();
            IList items = FastItemsSource;
            if (items == null || CategoryAxis == null || ValueAxis == null || view.Viewport.IsEmpty)
                return;

            for (int i = 0; i < items.Count; i++)
                PrepareBuckets(categoryFrame.Buckets, i, items[i], view);
        }

        /// <summary>
        /// Adds the buckets of item <paramref name="index"/>: the viewport point of its value.
        /// </summary>
        internal virtual void PrepareBuckets(List<float[]> buckets, int index, object item, SeriesView view)
        {
            Point point = GetPosition(index, GetValue(index), view);
            buckets.Add(new[] { (float)point.X, (float)point.Y });
        }

        protected override void RenderFrame(Frame frame, SeriesView view)
        {
            base.RenderFrame(frame, view);

            CategoryFrame categoryFrame = frame as CategoryFrame;
            CategorySeriesView categoryView = view as CategorySeriesView;
            if (categoryFrame != null && categoryView != null && CategoryAxis != null && ValueAxis != null)
                RenderFrame(categoryFrame, categoryView);
        }

        /// <summary>
        /// The category index under <paramref name="world"/>, fractional between items; -1
        /// without a category axis or viewport.
        /// </summary>
        public override double GetExactItemIndex(Point world)
        {
            CategoryAxisBase axis = CategoryAxis;
            SeriesView view = View;
            if (axis == null || view == null || view.Viewport.IsEmpty || view.WindowRect.IsEmpty)
                return -1;

            Rect window = view.WindowRect;
            Rect viewport = view.Viewport;
            double position = axis.IsVertical
                ? viewport.Top + viewport.Height * (world.Y - window.Top) / window.Height
                : viewport.Left + viewport.Width * (world.X - window.Left) / window.Width;
            double index = axis.GetUnscaledValue(position, window, viewport, axis.CategoryMode);
            if (axis.CategoryMode != CategoryMode.Mode0)
                index -= .5;
            return index;
        }

        public override int GetItemIndex(Point world)
        {
            return (int)Math.Round(GetExactItemIndex(world));
        }

        public override object GetItem(Point world)
        {
            int index = GetItemIndex(world);
            IList items = FastItemsSource;
            if (index < 0 || items == null || index >= items.Count)
                return null;

            return items[index];
        }

        /// <summary>
        /// The series value at <paramref name="world"/>: the nearest item's, or interpolated
        /// between the two items around it; NaN off the items.
        /// </summary>
        internal virtual double GetSeriesValue(Point world, bool useInterpolation)
        {
            double exact = GetExactItemIndex(world);
            int index = (int)Math.Round(exact);
            IList items = FastItemsSource;
            if (items == null || index < 0 || index >= items.Count)
                return double.NaN;
            if (!useInterpolation)
                return GetValue(index);

            exact = Math.Max(0, Math.Min(items.Count - 1, exact));
            int low = (int)Math.Floor(exact);
            int high = Math.Min(items.Count - 1, low + 1);
            double lowValue = GetValue(low);
            return lowValue + (GetValue(high) - lowValue) * (exact - low);
        }

        /// <summary>
        /// The viewport point of the series value at <paramref name="world"/> (on the nearest
        /// category without interpolation); NaN where the series has no value.
        /// </summary>
        public override Point GetSeriesValuePosition(Point world, bool useInterpolation)
        {
            SeriesView view = View;
            if (CategoryAxis == null || ValueAxis == null || view == null || view.Viewport.IsEmpty || view.WindowRect.IsEmpty)
                return new Point(double.NaN, double.NaN);

            double value = GetSeriesValue(world, useInterpolation);
            if (double.IsNaN(value))
                return new Point(double.NaN, double.NaN);

            double index = GetExactItemIndex(world);
            return GetPosition(useInterpolation ? index : Math.Round(index), value, view);
        }

        /// <summary>
        /// Closes an area's outline down to the value axis' reference value (kept within the
        /// axis range).
        /// </summary>
        internal void TerminatePolygon(PointCollection polygon, int count, CategorySeriesView view)
        {
            NumericAxisBase axis = ValueAxis;
            if (polygon.Count == 0 || axis == null)
                return;

            double reference = Math.Max(axis.ActualMinimumValue, Math.Min(axis.ActualMaximumValue, axis.ReferenceValue));
            double zero = axis.GetScaledValue(reference, new ScalerParams(view.WindowRect, view.Viewport, axis.IsInverted));
            Point first = polygon[0];
            Point last = polygon[polygon.Count - 1];
            polygon.Add(IsVertical ? new Point(zero, last.Y) : new Point(last.X, zero));
            polygon.Add(IsVertical ? new Point(zero, first.Y) : new Point(first.X, zero));
        }

        /// <summary>
        /// The number at <paramref name="memberPath"/> of an item (the item itself without a
        /// path); NaN when there is none.
        /// </summary>
        internal static double GetMemberValue(object item, string memberPath)
        {
            object value = item;
            if (item != null && !string.IsNullOrEmpty(memberPath))
            {
                PropertyInfo property = item.GetType().GetProperty(memberPath);
                value = property != null ? property.GetValue(item, null) : null;
            }

            try
            {
                return value == null ? double.NaN : Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return double.NaN;
            }
            catch (InvalidCastException)
            {
                return double.NaN;
            }
        }
    }

    public abstract class AnchoredCategorySeries : CategorySeries
    {
        public static readonly DependencyProperty ValueMemberPathProperty =
            DependencyProperty.Register("ValueMemberPath", typeof(string), typeof(AnchoredCategorySeries), new PropertyMetadata(null));
        public static readonly DependencyProperty ActualTrendLineBrushProperty =
            DependencyProperty.Register("ActualTrendLineBrush", typeof(Brush), typeof(AnchoredCategorySeries), new PropertyMetadata(null));

        protected AnchoredCategorySeries()
        {
            ValueColumn = new ValueColumn();
        }

        public string ValueMemberPath
        {
            get { return (string)GetValue(ValueMemberPathProperty); }
            set { SetValue(ValueMemberPathProperty, value); }
        }

        public Brush TrendLineBrush { get; set; }

        internal ValueColumn ValueColumn { get; private set; }

        internal override double GetValue(int index)
        {
            IList items = FastItemsSource;
            return items != null && index >= 0 && index < items.Count ? GetMemberValue(items[index], ValueMemberPath) : double.NaN;
        }
    }

    /// <summary>
    /// Range of the values of a series column.
    /// </summary>
    internal class ValueColumn
    {
        public ValueColumn()
        {
            Minimum = double.NaN;
            Maximum = double.NaN;
        }

        public double Minimum { get; set; }
        public double Maximum { get; set; }
    }

    public abstract class HorizontalAnchoredCategorySeries : AnchoredCategorySeries
    {
        public static readonly DependencyProperty XAxisProperty =
            DependencyProperty.Register("XAxis", typeof(CategoryAxisBase), typeof(HorizontalAnchoredCategorySeries), new PropertyMetadata(null, OnAxisChanged));
        public static readonly DependencyProperty YAxisProperty =
            DependencyProperty.Register("YAxis", typeof(NumericYAxis), typeof(HorizontalAnchoredCategorySeries), new PropertyMetadata(null, OnAxisChanged));

        public CategoryAxisBase XAxis
        {
            get { return (CategoryAxisBase)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        public NumericYAxis YAxis
        {
            get { return (NumericYAxis)GetValue(YAxisProperty); }
            set { SetValue(YAxisProperty, value); }
        }

        internal override Axis GetXAxis() { return XAxis; }
        internal override Axis GetYAxis() { return YAxis; }
        internal override void SetXAxis(Axis xAxis) { XAxis = xAxis as CategoryAxisBase; }
        internal override void SetYAxis(Axis yAxis) { YAxis = yAxis as NumericYAxis; }

        internal override bool UpdateNumericAxisRange()
        {
            return YAxis != null && YAxis.UpdateRange();
        }
    }

    public abstract class CategorySeriesView : SeriesView
    {
        private CategoryBucketCalculator _bucketCalculator;

        protected CategorySeriesView(CategorySeries model)
            : base(model)
        {
        }

        internal CategoryBucketCalculator BucketCalculator
        {
            get { return _bucketCalculator ?? (_bucketCalculator = CreateBucketCalculator()); }
        }

        internal virtual CategoryBucketCalculator CreateBucketCalculator()
        {
            return new CategoryBucketCalculator(this);
        }
    }

    /// <summary>
    /// Groups the items of a category series into buckets of about one pixel each.
    /// </summary>
    internal class CategoryBucketCalculator
    {
        public CategoryBucketCalculator(CategorySeriesView view)
        {
            View = view;
            BucketSize = 1;
        }

        protected CategorySeriesView View { get; private set; }

        public int BucketSize { get; protected set; }

        /// <summary>
        /// Items per bucket at the given resolution (pixels per bucket) over the viewport width.
        /// </summary>
        public virtual void CalculateBuckets(double resolution)
        {
            IList items = ((CategorySeries)View.Model).FastItemsSource;
            double width = View.Viewport.IsEmpty ? 0 : View.Viewport.Width;
            if (items == null || width <= 0 || resolution <= 0)
            {
                BucketSize = 1;
                return;
            }

            BucketSize = Math.Max(1, (int)Math.Floor(items.Count * resolution / width));
        }
    }

    internal class AnchoredCategoryBucketCalculator : CategoryBucketCalculator
    {
        public AnchoredCategoryBucketCalculator(CategorySeriesView view)
            : base(view)
        {
        }
    }

    /// <summary>
    /// Offset of a category's centre within its slot, along the axis.
    /// </summary>
    internal class CategoryFramePreparer
    {
        public double GetOffset(CategoryAxisBase axis, Rect windowRect, Rect viewport)
        {
            if (axis == null || axis.CategoryMode == CategoryMode.Mode0 || windowRect.Width == 0)
                return 0;

            return 0.5 * axis.GetGroupSize(windowRect, viewport);
        }
    }

    public class CategoryFrame : Frame
    {
        public CategoryFrame()
        {
            Buckets = new List<float[]>();
        }

        internal List<float[]> Buckets { get; private set; }
    }

    internal abstract class CategoryTrendLineManagerBase
    {
        protected Polyline TrendPolyline { get; private set; }

        /// <summary>
        /// Puts the trend line of <paramref name="series"/> on the series canvas.
        /// </summary>
        public void AttachPolyLine(Canvas rootCanvas, Series series)
        {
            if (TrendPolyline == null)
                TrendPolyline = new Polyline();
            if (TrendPolyline.Parent == null && rootCanvas != null)
                rootCanvas.Children.Add(TrendPolyline);
        }
    }

    internal class CategoryTrendLineManager : CategoryTrendLineManagerBase
    {
    }

    internal delegate void AreaTerminator(PointCollection p0, PointCollection l0, PointCollection p01, PointCollection l1, bool f);

    internal class AreaSeriesView : AnchoredCategorySeriesView
    {
        private readonly Polygon _area = new Polygon();

        public AreaSeriesView(AreaSeries model)
            : base(model)
        {
        }

        public override void AttachUI(Canvas rootCanvas)
        {
            base.AttachUI(rootCanvas);
            rootCanvas.Children.Add(_area);
        }

        internal void ClearAreaLines()
        {
            _area.Points.Clear();
        }

        /// <summary>
        /// Fills the outline through the buckets' points (an unknown value is left out, so the
        /// outline bridges it) that the terminator closes, with the series' brush and outline.
        /// </summary>
        internal void RasterizeArea(int count, List<float[]> buckets, bool closed, int bucketSize, double resolution, AreaTerminator terminate, UnknownValuePlotting unknownValuePlotting)
        {
            ClearAreaLines();
            for (int i = 0; i < count; i++)
                if (!float.IsNaN(buckets[i][0]) && !float.IsNaN(buckets[i][1]))
                    _area.Points.Add(new Point(buckets[i][0], buckets[i][1]));

            terminate(_area.Points, new PointCollection(), new PointCollection(), new PointCollection(), closed);
            _area.Fill = Model.ActualBrush;
            _area.Stroke = Model.ActualOutline;
            _area.StrokeThickness = Model.Thickness;
        }

        internal void CalculateGradientArea(double minimum, double maximum, double referenceValue, double axisMinimum, double axisMaximum)
        {
        }
    }

    #region Stacked series (078)

    /// <summary>
    /// Stand-in for the stacked column series: per category, its fragments' values stack up
    /// from zero (negative ones down), one column piece each.
    /// </summary>
    [ContentProperty("Series")]
    public class StackedColumnSeries : CategorySeries
    {
        public static readonly DependencyProperty XAxisProperty =
            DependencyProperty.Register("XAxis", typeof(CategoryAxisBase), typeof(StackedColumnSeries), new PropertyMetadata(null, OnAxisChanged));
        public static readonly DependencyProperty YAxisProperty =
            DependencyProperty.Register("YAxis", typeof(NumericYAxis), typeof(StackedColumnSeries), new PropertyMetadata(null, OnAxisChanged));

        private readonly ObservableCollection<StackedFragmentSeries> _series = new ObservableCollection<StackedFragmentSeries>();

        public CategoryAxisBase XAxis
        {
            get { return (CategoryAxisBase)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        public NumericYAxis YAxis
        {
            get { return (NumericYAxis)GetValue(YAxisProperty); }
            set { SetValue(YAxisProperty, value); }
        }

        public ObservableCollection<StackedFragmentSeries> Series
        {
            get { return _series; }
        }

        public override bool IsStacked { get { return true; } }

        protected override SeriesView CreateView() { return new StackedColumnSeriesView(this); }
        internal override CategoryMode PreferredCategoryMode(CategoryAxisBase axis) { return CategoryMode.Mode1; }
        internal override Axis GetXAxis() { return XAxis; }
        internal override Axis GetYAxis() { return YAxis; }

        internal override bool UpdateNumericAxisRange()
        {
            return YAxis != null && YAxis.UpdateRange();
        }

        /// <summary>
        /// The top of the item's stack: the sum of its fragments' values.
        /// </summary>
        internal override double GetValue(int index)
        {
            IList items = FastItemsSource;
            if (items == null || index < 0 || index >= items.Count)
                return double.NaN;

            double sum = 0;
            foreach (StackedFragmentSeries fragment in _series)
            {
                double value = GetMemberValue(items[index], fragment.ValueMemberPath);
                if (!double.IsNaN(value))
                    sum += value;
            }
            return sum;
        }

        internal override void ExtendRange(ref double minimum, ref double maximum)
        {
            IList items = FastItemsSource;
            if (items == null)
                return;

            foreach (object item in items)
            {
                double positive = 0;
                double negative = 0;
                foreach (StackedFragmentSeries fragment in _series)
                {
                    double value = GetMemberValue(item, fragment.ValueMemberPath);
                    if (value > 0)
                        positive += value;
                    else if (value < 0)
                        negative += value;
                }
                minimum = Math.Min(minimum, negative);
                maximum = Math.Max(maximum, positive);
            }
        }

        /// <summary>
        /// One bucket per column piece of the item: its category position, the viewport
        /// positions of its two ends and its fragment's index.
        /// </summary>
        internal override void PrepareBuckets(List<float[]> buckets, int index, object item, SeriesView view)
        {
            double positive = 0;
            double negative = 0;
            for (int j = 0; j < _series.Count; j++)
            {
                double value = GetMemberValue(item, _series[j].ValueMemberPath);
                if (double.IsNaN(value))
                    continue;

                double start = value >= 0 ? positive : negative;
                Point from = GetPosition(index, start, view);
                Point to = GetPosition(index, start + value, view);
                if (value >= 0)
                    positive += value;
                else
                    negative += value;
                buckets.Add(new[] { (float)from.X, (float)from.Y, (float)to.Y, j });
            }
        }

        internal override void RenderFrame(CategoryFrame frame, CategorySeriesView view)
        {
            base.RenderFrame(frame, view);
            ((StackedColumnSeriesView)view).RenderColumns(frame.Buckets, 0.8 * XAxis.GetGroupSize(view.WindowRect, view.Viewport));
        }
    }

    internal class StackedColumnSeriesView : CategorySeriesView
    {
        public StackedColumnSeriesView(StackedColumnSeries model)
            : base(model)
        {
        }

        /// <summary>
        /// Draws a rectangle of <paramref name="width"/> centred on each bucket's category
        /// position between its two ends, in its fragment's palette brush.
        /// </summary>
        internal void RenderColumns(List<float[]> buckets, double width)
        {
            RootCanvas.Children.Clear();
            foreach (float[] bucket in buckets)
            {
                Rectangle column = new Rectangle
                {
                    Width = width,
                    Height = Math.Abs(bucket[2] - bucket[1]),
                    Fill = Model.SeriesViewer.GetDefaultBrush((int)bucket[3]),
                    Stroke = Model.ActualOutline,
                };
                Canvas.SetLeft(column, bucket[0] - width / 2);
                Canvas.SetTop(column, Math.Min(bucket[1], bucket[2]));
                RootCanvas.Children.Add(column);
            }
        }
    }

    /// <summary>
    /// Stand-in for one fragment (value column) of a stacked series.
    /// </summary>
    public class StackedFragmentSeries : DependencyObject
    {
        public static readonly DependencyProperty ValueMemberPathProperty =
            DependencyProperty.Register("ValueMemberPath", typeof(string), typeof(StackedFragmentSeries), new PropertyMetadata(null));
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(StackedFragmentSeries), new PropertyMetadata(null));

        public string ValueMemberPath
        {
            get { return (string)GetValue(ValueMemberPathProperty); }
            set { SetValue(ValueMemberPathProperty, value); }
        }

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }

    #endregion // Stacked series (078)
}
