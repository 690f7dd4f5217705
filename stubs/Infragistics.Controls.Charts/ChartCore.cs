// Stand-in for the XamDataChart engine (chart control, series, axes, views, frames and
// settings): it holds what XAML and the first commit's layers, series and domain charts set and
// read. The chart hosts its axes and series over one plot area; each layout pass it sets the
// series' viewports, takes the numeric axes' ranges from the data and renders every series
// through its own PrepareFrame/RenderFrame (plotted series first tell the annotation layers),
// and the pointer position over the chart drives the layers. No animation, legend or axis labels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Charts")]
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls")]

namespace Infragistics.Controls.Charts
{
    #region Property change plumbing

    public class PropertyUpdatedEventArgs : EventArgs
    {
        public PropertyUpdatedEventArgs(string propertyName, object oldValue, object newValue)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string PropertyName { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public delegate void PropertyUpdatedEventHandler(object sender, PropertyUpdatedEventArgs e);

    /// <summary>
    /// Whether a series' or layer's content must be redrawn.
    /// </summary>
    public class ContentInfo
    {
        public bool IsDirty { get; set; }
    }

    #endregion // Property change plumbing

    #region SeriesViewer / XamDataChart

    /// <summary>
    /// Stand-in for the chart surface that hosts series and axes.
    /// </summary>
    [ContentProperty("Series")]
    public abstract class SeriesViewer : Control, INotifyPropertyChanged
    {
        private static readonly Brush[] DefaultBrushes =
        {
            System.Windows.Media.Brushes.SteelBlue, System.Windows.Media.Brushes.IndianRed, System.Windows.Media.Brushes.SeaGreen,
            System.Windows.Media.Brushes.DarkOrange, System.Windows.Media.Brushes.MediumPurple, System.Windows.Media.Brushes.Goldenrod,
        };

        private readonly ObservableCollection<Series> _series = new ObservableCollection<Series>();
        private readonly Grid _plotArea = new Grid { Background = System.Windows.Media.Brushes.Transparent };

        protected SeriesViewer()
        {
            WindowRect = new Rect(0, 0, 1, 1);
            AddLogicalChild(_plotArea);
            AddVisualChild(_plotArea);
            _series.CollectionChanged += OnPlotElementsChanged;
        }

        public ObservableCollection<Series> Series
        {
            get { return _series; }
        }

        public Rect WindowRect { get; set; }
        public Rect ActualWindowRect { get { return WindowRect; } }
        public Rect ViewportRect { get { return new Rect(0, 0, ActualWidth, ActualHeight); } }
        public Rect EffectiveViewport { get { return ViewportRect; } }
        public Legend Legend { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public Style ToolTipStyle { get; set; }
        public DataTemplate CrosshairTooltipItemTemplate { get; set; }
        public bool IsHorizontalZoomEnabled { get; set; }
        public bool IsVerticalZoomEnabled { get; set; }
        public BrushCollection Brushes { get; set; }
        public BrushCollection Outlines { get; set; }
        public BrushCollection MarkerBrushes { get; set; }
        public BrushCollection MarkerOutlines { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs the pending layout pass, which renders the series.
        /// </summary>
        public void Flush()
        {
            UpdateLayout();
        }

        public void HideToolTip()
        {
        }

        public ChartVisualData ExportVisualData()
        {
            return new ChartVisualData();
        }

        /// <summary>
        /// The brush of the series (or stacked fragment) at <paramref name="index"/> that sets
        /// none: from Brushes, else from a default palette.
        /// </summary>
        internal Brush GetDefaultBrush(int index)
        {
            if (Brushes != null && Brushes.Count > 0)
                return ArrayUtil.GetModulus(Brushes, index);

            return ArrayUtil.GetModulus(DefaultBrushes, index);
        }

        /// <summary>
        /// The elements drawn over the plot area, back to front.
        /// </summary>
        internal virtual IEnumerable<UIElement> PlotElements
        {
            get { return _series; }
        }

        /// <summary>
        /// Puts new plot elements on the plot area (so they inherit the chart's data context and
        /// reach its names) and takes removed ones off; a series joins after its view is made.
        /// </summary>
        internal void OnPlotElementsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            List<UIElement> elements = PlotElements.ToList();
            for (int i = _plotArea.Children.Count - 1; i >= 0; i--)
            {
                UIElement element = _plotArea.Children[i];
                if (elements.Contains(element))
                    continue;

                _plotArea.Children.RemoveAt(i);
                Series series = element as Series;
                if (series != null)
                    series.SeriesViewer = null;
            }

            foreach (UIElement element in elements)
            {
                if (_plotArea.Children.Contains(element))
                    continue;

                _plotArea.Children.Add(element);
                Series series = element as Series;
                if (series != null)
                {
                    series.AttachView();
                    series.SeriesViewer = this;
                }
            }

            InvalidateArrange();
        }

        /// <summary>
        /// Gives every series the plot area as its viewport, takes the numeric axes' ranges from
        /// the data, then renders the series.
        /// </summary>
        private void RenderAllSeries(Size size)
        {
            List<Series> series = _series.ToList();
            foreach (Series s in series)
            {
                if (s.View != null)
                {
                    s.View.Viewport = new Rect(0, 0, size.Width, size.Height);
                    s.View.WindowRect = ActualWindowRect;
                }
            }

            foreach (CategorySeries s in series.OfType<CategorySeries>())
                s.UpdateNumericAxisRange();
            foreach (Series s in series)
                s.RenderSeries(false);
        }

        /// <summary>
        /// Hands the pointer's world position (NaN off the chart) to every series and renders
        /// the annotation layers that follow it.
        /// </summary>
        private void SetPointerPosition(Point world)
        {
            foreach (Series series in _series.ToList())
            {
                series.CurrentPosition = world;
                if (series is AnnotationLayer)
                    series.RenderSeries(false);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Point position = e.GetPosition(_plotArea);
            Rect window = ActualWindowRect;
            if (_plotArea.ActualWidth > 0 && _plotArea.ActualHeight > 0)
                SetPointerPosition(new Point(
                    window.Left + window.Width * position.X / _plotArea.ActualWidth,
                    window.Top + window.Height * position.Y / _plotArea.ActualHeight));
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            SetPointerPosition(new Point(double.NaN, double.NaN));
        }

        protected override IEnumerator LogicalChildren { get { return new object[] { _plotArea }.GetEnumerator(); } }
        protected override int VisualChildrenCount { get { return 1; } }
        protected override Visual GetVisualChild(int index) { return _plotArea; }

        protected override Size MeasureOverride(Size constraint)
        {
            _plotArea.Measure(constraint);
            return _plotArea.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            _plotArea.Arrange(new Rect(arrangeBounds));
            RenderAllSeries(arrangeBounds);
            return arrangeBounds;
        }
    }

    /// <summary>
    /// Names the core's licence provider, through which the doughnut chart validates its licence
    /// (as typeof(XamDataChart)); no key exists, so that check refuses.
    /// </summary>
    [LicenseProvider(typeof(global::Infragistics.Windows.Licensing.UltraLicenseProvider))]
    public class XamDataChart : SeriesViewer
    {
        private readonly ObservableCollection<Axis> _axes = new ObservableCollection<Axis>();

        public XamDataChart()
        {
            _axes.CollectionChanged += OnPlotElementsChanged;
        }

        /// <summary>
        /// The axes (which draw nothing) behind the series.
        /// </summary>
        internal override IEnumerable<UIElement> PlotElements
        {
            get { return _axes.Cast<UIElement>().Concat(base.PlotElements); }
        }

        public ObservableCollection<Axis> Axes
        {
            get { return _axes; }
        }

        public bool AlignsGridLinesToPixels { get; set; }
        public FontFamily TitleFontFamily { get; set; }
        public double TitleFontSize { get; set; }
        public FontStretch TitleFontStretch { get; set; }
        public FontStyle TitleFontStyle { get; set; }
        public FontWeight TitleFontWeight { get; set; }
        public Brush TitleForeground { get; set; }
        public HorizontalAlignment TitleHorizontalAlignment { get; set; }
        public FontFamily SubtitleFontFamily { get; set; }
        public double SubtitleFontSize { get; set; }
        public FontStretch SubtitleFontStretch { get; set; }
        public FontStyle SubtitleFontStyle { get; set; }
        public FontWeight SubtitleFontWeight { get; set; }
        public Brush SubtitleForeground { get; set; }
        public HorizontalAlignment SubtitleHorizontalAlignment { get; set; }
    }

    /// <summary>
    /// Stand-in for the chart legend (shows nothing of its own).
    /// </summary>
    public class Legend : ContentControl
    {
    }

    /// <summary>
    /// Exported visual state of a chart (the stand-in exports an empty one).
    /// </summary>
    public class ChartVisualData
    {
    }

    #endregion // SeriesViewer / XamDataChart

    #region Series

    public abstract class Series : Control, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(Series), new PropertyMetadata(null, OnPropertyChangedCallback));
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(Series), new PropertyMetadata(null, OnPropertyChangedCallback));
        public static readonly DependencyProperty LegendProperty =
            DependencyProperty.Register("Legend", typeof(Legend), typeof(Series), new PropertyMetadata(null, OnPropertyChangedCallback));
        public static readonly DependencyProperty BrushProperty =
            DependencyProperty.Register("Brush", typeof(Brush), typeof(Series), new PropertyMetadata(null, OnPropertyChangedCallback));
        public static readonly DependencyProperty ActualBrushProperty =
            DependencyProperty.Register("ActualBrush", typeof(Brush), typeof(Series), new PropertyMetadata(null, OnPropertyChangedCallback));
        public static readonly DependencyProperty OutlineProperty =
            DependencyProperty.Register("Outline", typeof(Brush), typeof(Series), new PropertyMetadata(null, OnPropertyChangedCallback));
        public static readonly DependencyProperty ActualOutlineProperty =
            DependencyProperty.Register("ActualOutline", typeof(Brush), typeof(Series), new PropertyMetadata(null, OnPropertyChangedCallback));
        public static readonly DependencyProperty ThicknessProperty =
            DependencyProperty.Register("Thickness", typeof(double), typeof(Series), new PropertyMetadata(1.5, OnPropertyChangedCallback));
        public static readonly DependencyProperty ResolutionProperty =
            DependencyProperty.Register("Resolution", typeof(double), typeof(Series), new PropertyMetadata(1.0, OnPropertyChangedCallback));
        public static readonly DependencyProperty TransitionDurationProperty =
            DependencyProperty.Register("TransitionDuration", typeof(TimeSpan), typeof(Series), new PropertyMetadata(TimeSpan.Zero, OnPropertyChangedCallback));

        private SeriesView _view;
        private bool _viewAttached;

        protected Series()
        {
            ContentInfo = new ContentInfo();
            CurrentPosition = new Point(double.NaN, double.NaN);
            PropertyUpdated += (o, e) => PropertyUpdatedOverride(o, e.PropertyName, e.OldValue, e.NewValue);
        }

        #region Properties

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Legend Legend
        {
            get { return (Legend)GetValue(LegendProperty); }
            set { SetValue(LegendProperty, value); }
        }

        public Brush Brush
        {
            get { return (Brush)GetValue(BrushProperty); }
            set { SetValue(BrushProperty, value); }
        }

        public Brush ActualBrush
        {
            get { return (Brush)GetValue(ActualBrushProperty) ?? Brush ?? DefaultBrush; }
            set { SetValue(ActualBrushProperty, value); }
        }

        public Brush Outline
        {
            get { return (Brush)GetValue(OutlineProperty); }
            set { SetValue(OutlineProperty, value); }
        }

        public Brush ActualOutline
        {
            get { return (Brush)GetValue(ActualOutlineProperty) ?? Outline; }
            set { SetValue(ActualOutlineProperty, value); }
        }

        public double Thickness
        {
            get { return (double)GetValue(ThicknessProperty); }
            set { SetValue(ThicknessProperty, value); }
        }

        public double Resolution
        {
            get { return (double)GetValue(ResolutionProperty); }
            set { SetValue(ResolutionProperty, value); }
        }

        public TimeSpan TransitionDuration
        {
            get { return (TimeSpan)GetValue(TransitionDurationProperty); }
            set { SetValue(TransitionDurationProperty, value); }
        }

        public EasingFunctionBase TransitionEasingFunction { get; set; }
        public TimeSpan TransitionInDuration { get; set; }
        public EasingFunctionBase TransitionInEasingFunction { get; set; }
        public bool ShowDefaultTooltip { get; set; }
        public int Index { get; set; }
        public virtual bool IsCategory { get { return false; } }
        public virtual bool IsFinancial { get { return false; } }
        public virtual bool IsStacked { get { return false; } }
        internal const string SeriesViewerPropertyName = "SeriesViewer";

        private SeriesViewer _seriesViewer;

        public SeriesViewer SeriesViewer
        {
            get { return _seriesViewer; }
            internal set
            {
                SeriesViewer oldValue = _seriesViewer;
                _seriesViewer = value;
                if (oldValue != value)
                    RaisePropertyChanged(SeriesViewerPropertyName, oldValue, value);
            }
        }
        public Point CurrentPosition { get; set; }
        internal ContentControl CurrentToolTipParent { get; set; }
        internal ContentInfo ContentInfo { get; private set; }

        internal SeriesView View
        {
            get
            {
                if (_view == null)
                {
                    _view = CreateView();
                    if (_view != null)
                    {
                        OnViewCreated(_view);
                        _view.OnInit();
                    }
                }

                return _view;
            }
        }

        internal Rect Viewport
        {
            get { return View != null ? View.Viewport : Rect.Empty; }
        }

        /// <summary>
        /// The brush a plotted series draws with when none is set: its chart's for its place.
        /// </summary>
        internal virtual Brush DefaultBrush
        {
            get { return SeriesViewer != null ? SeriesViewer.GetDefaultBrush(SeriesViewer.Series.IndexOf(this)) : null; }
        }

        /// <summary>
        /// The frame that RenderSeries prepares and renders (none: the series draws nothing).
        /// </summary>
        internal virtual Frame RenderingFrame
        {
            get { return null; }
        }

        #endregion // Properties

        #region Events and change plumbing

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyUpdatedEventHandler PropertyUpdated;

        /// <summary>
        /// Raises both change events; the chart then lays out and renders its series again.
        /// </summary>
        protected internal void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            if (PropertyUpdated != null)
                PropertyUpdated(this, new PropertyUpdatedEventArgs(propertyName, oldValue, newValue));
            if (SeriesViewer != null)
                SeriesViewer.InvalidateArrange();
        }

        private static void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Series)d).RaisePropertyChanged(e.Property.Name, e.OldValue, e.NewValue);
        }

        #endregion // Events and change plumbing

        #region Overridables

        protected virtual SeriesView CreateView() { return null; }
        protected internal virtual void OnViewCreated(SeriesView view) { }
        protected virtual void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue) { }
        protected virtual void PrepareFrame(Frame frame, SeriesView view) { }
        protected virtual void RenderFrame(Frame frame, SeriesView view) { }
        protected virtual void OnDependentSeriesRender(Series series, bool animate) { }
        protected virtual void OnDependentAxisRender(Axis axis, bool animate) { }
        protected internal virtual void ClearRendering(bool wipeClean, SeriesView view) { }
        public virtual bool IsDefaultTooltipBehaviorDisabled { get { return false; } }
        public virtual bool IsVertical { get { return false; } }
        public virtual Point GetSeriesValuePosition(Point world, bool useInterpolation) { return new Point(double.NaN, double.NaN); }
        public virtual Point GetSeriesValuePosition(Point world, bool useInterpolation, bool skipUnknowns) { return GetSeriesValuePosition(world, useInterpolation); }
        public virtual double GetExactItemIndex(Point world) { return double.NaN; }
        public virtual int GetItemIndex(Point world) { return -1; }
        public virtual object GetItem(Point world) { return null; }

        #endregion // Overridables

        #region Methods

        /// <summary>
        /// Prepares the series' frame from its data and the pointer position and renders it into
        /// its view (no transition: the frame is drawn at once). A plotted series then lets the
        /// other series of its chart (the annotation layers) render after it. Content is dirty
        /// while the render runs.
        /// </summary>
        protected internal void RenderSeries(bool animate)
        {
            SeriesView view = View;
            Frame frame = RenderingFrame;
            if (view == null || frame == null || !_viewAttached || SeriesViewer == null)
            {
                ContentInfo.IsDirty = false;
                return;
            }

            ContentInfo.IsDirty = true;
            try
            {
                PrepareFrame(frame, view);
                RenderFrame(frame, view);
            }
            finally
            {
                ContentInfo.IsDirty = false;
            }

            if (this is AnnotationLayer)
                return;

            foreach (Series series in SeriesViewer.Series.ToList())
                if (series != this)
                    series.OnDependentSeriesRender(this, animate);
        }

        /// <summary>
        /// Shows the view's root canvas as the series' content, once, after the view has taken
        /// its parts (OnTemplateProvided, AttachUI).
        /// </summary>
        internal void AttachView()
        {
            SeriesView view = View;
            if (view == null || _viewAttached)
                return;

            _viewAttached = true;
            view.OnTemplateProvided();
            view.AttachUI(view.RootCanvas);
            AddVisualChild(view.RootCanvas);
            InvalidateMeasure();
        }

        protected override int VisualChildrenCount { get { return _viewAttached ? 1 : 0; } }
        protected override Visual GetVisualChild(int index) { return View.RootCanvas; }

        protected override Size MeasureOverride(Size constraint)
        {
            if (_viewAttached)
                View.RootCanvas.Measure(constraint);
            return new Size();
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            if (_viewAttached)
                View.RootCanvas.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        protected internal void NotifyThumbnailAppearanceChanged()
        {
        }

        internal void UpdateShowDefaultTooltip()
        {
        }

        internal void RemoveToolTipFromCurrentParent()
        {
            if (CurrentToolTipParent != null)
            {
                CurrentToolTipParent.Content = null;
                CurrentToolTipParent = null;
            }
        }

        /// <summary>
        /// Converts a viewport position to the chart's 0..1 world coordinates.
        /// </summary>
        internal Point ToWorldPosition(Point viewportPosition)
        {
            Rect viewport = Viewport;
            Rect window = SeriesViewer != null ? SeriesViewer.ActualWindowRect : new Rect(0, 0, 1, 1);
            if (viewport.IsEmpty || viewport.Width == 0 || viewport.Height == 0)
                return new Point(double.NaN, double.NaN);

            return new Point(
                window.Left + window.Width * (viewportPosition.X - viewport.Left) / viewport.Width,
                window.Top + window.Height * (viewportPosition.Y - viewport.Top) / viewport.Height);
        }

        internal SeriesComponents GetSeriesComponentsForView()
        {
            return new SeriesComponents { Series = this };
        }

        #endregion // Methods
    }

    internal class SeriesComponents
    {
        public Series Series { get; set; }
    }

    public abstract class SeriesView
    {
        protected SeriesView(Series model)
        {
            Model = model;
            Viewport = Rect.Empty;
            WindowRect = new Rect(0, 0, 1, 1);
        }

        protected internal Series Model { get; private set; }
        public Rect Viewport { get; set; }
        public Rect WindowRect { get; set; }
        protected internal Canvas RootCanvas { get; set; }

        public virtual void OnInit()
        {
            RootCanvas = new Canvas();
        }

        protected internal virtual void OnTemplateProvided() { }
        public virtual void AttachUI(Canvas rootCanvas) { }
    }

    /// <summary>
    /// One animation snapshot of a series; lists of values blend slot by slot.
    /// </summary>
    public abstract class Frame
    {
        public virtual void Interpolate(float p, Frame min, Frame max) { }

        public static void Interpolate(List<double> target, double p, List<double> min, List<double> max)
        {
            InterpolationUtil.InterpolateValues(target, p, min, max, () => double.NaN,
                (ip, iq, a, b) => double.IsNaN(a) ? b : double.IsNaN(b) ? a : a * iq + b * ip);
        }

        public static void Interpolate(List<Brush> target, double p, List<Brush> min, List<Brush> max, InterpolationMode mode)
        {
            InterpolationUtil.InterpolateValues(target, p, min, max, () => null,
                (ip, iq, a, b) => BrushUtil.GetInterpolation(a, ip, b, mode));
        }
    }

    #endregion // Series

    #region Annotation layers

    /// <summary>
    /// Base of the layers drawn over a chart (tooltips, crosshair, highlight) that follow the
    /// pointer position.
    /// </summary>
    public abstract class AnnotationLayer : Series
    {
        public static readonly DependencyProperty DashArrayProperty =
            DependencyProperty.Register("DashArray", typeof(DoubleCollection), typeof(AnnotationLayer), new PropertyMetadata(null));

        protected AnnotationLayer()
        {
            StartCap = PenLineCap.Flat;
            EndCap = PenLineCap.Flat;
            DashCap = PenLineCap.Flat;
            LineJoin = PenLineJoin.Miter;
            MiterLimit = 10;
        }

        public DoubleCollection DashArray
        {
            get { return (DoubleCollection)GetValue(DashArrayProperty); }
            set { SetValue(DashArrayProperty, value); }
        }

        public PenLineCap DashCap { get; set; }
        public PenLineCap StartCap { get; set; }
        public PenLineCap EndCap { get; set; }
        public PenLineJoin LineJoin { get; set; }
        public double MiterLimit { get; set; }

        internal Frame PreviousFrame { get; set; }
        internal Frame CurrentFrame { get; set; }
        internal Frame TransitionFrame { get; set; }

        internal override Frame RenderingFrame
        {
            get { return CurrentFrame; }
        }

        /// <summary>
        /// A layer takes no palette brush: unset, it draws with its target series' brushes.
        /// </summary>
        internal override Brush DefaultBrush
        {
            get { return null; }
        }

        /// <summary>
        /// A series the layer can annotate: a plotted series of the same chart, not a layer.
        /// </summary>
        protected bool IsSeriesValid(Series series)
        {
            return series != null && !(series is AnnotationLayer) && series.SeriesViewer != null && series.SeriesViewer == SeriesViewer;
        }

        protected Brush GetBrush()
        {
            return ActualBrush;
        }

        protected Brush GetOutline()
        {
            return ActualOutline;
        }
    }

    public abstract class AnnotationLayerView : SeriesView
    {
        protected AnnotationLayerView(AnnotationLayer model)
            : base(model)
        {
        }
    }

    /// <summary>
    /// The data of one series item that a tooltip template binds to.
    /// </summary>
    public class DataContext
    {
        public object Item { get; set; }
        public object Series { get; set; }
        public Brush ItemBrush { get; set; }
    }

    #endregion // Annotation layers
}

namespace Infragistics
{
    public class BrushCollection : ObservableCollection<Brush>
    {
    }

    public enum InterpolationMode
    {
        NoInterpolation,
        RGB,
        HSV,
    }

    internal static class PlatformProxy
    {
        /// <summary>
        /// The outermost visual that holds the element (its window, or the top of its tree).
        /// </summary>
        public static FrameworkElement GetRootVisual(DependencyObject element)
        {
            Window window = element != null ? Window.GetWindow(element) : null;
            if (window != null)
                return window;

            FrameworkElement root = element as FrameworkElement;
            DependencyObject current = element;
            while (current != null)
            {
                FrameworkElement fe = current as FrameworkElement;
                if (fe != null)
                    root = fe;
                current = VisualTreeHelper.GetParent(current) ?? (fe != null ? fe.Parent : null);
            }

            return root;
        }
    }
}
