// Stand-ins for the category series of the chart engine (anchored, area, stacked column and
// fragments), their views, frames, bucket calculators and trend-line managers: they keep the
// axes and member paths and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
            get { return (GetXAxis() as CategoryAxisBase) ?? (GetYAxis() as CategoryAxisBase); }
        }

        CategoryMode IHasCategoryModePreference.PreferredCategoryMode(CategoryAxisBase axis)
        {
            return PreferredCategoryMode(axis);
        }

        protected CategorySeries()
        {
            FramePreparer = new CategoryFramePreparer();
        }

        public override bool IsCategory { get { return true; } }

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

        internal void RegisterForAxis(Axis axis)
        {
            if (axis != null && !axis.Series.Contains(this))
                axis.Series.Add(this);
        }

        internal void DeregisterForAxis(Axis axis)
        {
            if (axis != null)
                axis.Series.Remove(this);
        }

        /// <summary>
        /// The series value nearest to <paramref name="world"/> (the stand-in has none).
        /// </summary>
        internal virtual double GetSeriesValue(Point world, bool useInterpolation)
        {
            return double.NaN;
        }

        internal void TerminatePolygon(PointCollection polygon, int count, CategorySeriesView view)
        {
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

        private static void OnAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CategorySeries series = (CategorySeries)d;
            series.DeregisterForAxis(e.OldValue as Axis);
            series.RegisterForAxis(e.NewValue as Axis);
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
    /// Offset of a category's centre within its slot.
    /// </summary>
    internal class CategoryFramePreparer
    {
        public double GetOffset(CategoryAxisBase axis, Rect windowRect, Rect viewport)
        {
            if (axis == null || axis.CategoryMode == CategoryMode.Mode0 || windowRect.Width == 0)
                return 0;

            int count = Math.Max(1, axis.ItemsCount);
            return 0.5 * viewport.Height / windowRect.Height / count;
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

        internal void ClearAreaLines()
        {
            _area.Points.Clear();
        }

        /// <summary>
        /// The stand-in draws no area; it only hands the empty outline to the terminator.
        /// </summary>
        internal void RasterizeArea(int count, List<float[]> buckets, bool closed, int bucketSize, double resolution, AreaTerminator terminate, UnknownValuePlotting unknownValuePlotting)
        {
            ClearAreaLines();
            terminate(_area.Points, new PointCollection(), new PointCollection(), new PointCollection(), closed);
        }

        internal void CalculateGradientArea(double minimum, double maximum, double referenceValue, double axisMinimum, double axisMaximum)
        {
        }
    }

    #region Stacked series (078)

    /// <summary>
    /// Stand-in for the stacked column series: holds its fragments and axes.
    /// </summary>
    [ContentProperty("Series")]
    public class StackedColumnSeries : Series
    {
        public static readonly DependencyProperty XAxisProperty =
            DependencyProperty.Register("XAxis", typeof(CategoryAxisBase), typeof(StackedColumnSeries), new PropertyMetadata(null));
        public static readonly DependencyProperty YAxisProperty =
            DependencyProperty.Register("YAxis", typeof(NumericYAxis), typeof(StackedColumnSeries), new PropertyMetadata(null));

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
