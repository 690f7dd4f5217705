// Stand-ins for the doughnut chart's ring internals: the ring series base, the pie chart that
// draws one arc (PieChartBase/Arc, a whole control: it shows nothing here), the slices, and the
// arc items whose slice angles are computed for real from the items' values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Charts
{
    #region RingSeriesBase

    public abstract class RingSeriesBase : Control, INotifyPropertyChanged
    {
        internal const string ItemsSourcePropertyName = "ItemsSource";
        internal const string BrushesPropertyName = "Brushes";
        internal const string StartAnglePropertyName = "StartAngle";
        internal const string ValueMemberPathPropertyName = "ValueMemberPath";

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(ItemsSourcePropertyName, typeof(IEnumerable), typeof(RingSeriesBase), new PropertyMetadata(null, OnPropertyChangedCallback));
        public static readonly DependencyProperty BrushesProperty =
            DependencyProperty.Register(BrushesPropertyName, typeof(BrushCollection), typeof(RingSeriesBase), new PropertyMetadata(null, OnPropertyChangedCallback));
        public static readonly DependencyProperty StartAngleProperty =
            DependencyProperty.Register(StartAnglePropertyName, typeof(double), typeof(RingSeriesBase), new PropertyMetadata(0.0, OnPropertyChangedCallback));
        public static readonly DependencyProperty ValueMemberPathProperty =
            DependencyProperty.Register(ValueMemberPathPropertyName, typeof(string), typeof(RingSeriesBase), new PropertyMetadata(null, OnPropertyChangedCallback));

        protected RingSeriesBase()
        {
            View = new RingSeriesBaseView(this);
            View.OnInit();
            RootCanvas = new Canvas();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public BrushCollection Brushes
        {
            get { return (BrushCollection)GetValue(BrushesProperty); }
            set { SetValue(BrushesProperty, value); }
        }

        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public string ValueMemberPath
        {
            get { return (string)GetValue(ValueMemberPathProperty); }
            set { SetValue(ValueMemberPathProperty, value); }
        }

        public Style SelectedStyleResolved { get; internal set; }

        internal XamDoughnutChart Chart { get; set; }

        internal RingSeriesBaseView View { get; private set; }

        internal Canvas RootCanvas { get; private set; }

        internal Point Location { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        internal void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            PropertyUpdatedOverride(this, propertyName, oldValue, newValue);
        }

        internal void ClearView()
        {
            View.ClearView();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            View.OnTemplateProvided();
        }

        protected virtual void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue) { }
        protected internal virtual RingCollection AnalyzeRings() { return new RingCollection(); }
        protected internal virtual void PrepareData() { }
        protected internal virtual void PrepareBrushes() { }
        protected internal virtual void RenderSeries() { }

        private static void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RingSeriesBase)d).RaisePropertyChanged(e.Property.Name, e.OldValue, e.NewValue);
        }
    }

    #endregion // RingSeriesBase

    #region PieChartBase / Arc

    /// <summary>
    /// Stand-in for the pie chart control: it registers the properties the doughnut binds and
    /// draws nothing.
    /// </summary>
    public abstract class PieChartBase : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = Register("ItemsSource", typeof(IEnumerable));
        public static readonly DependencyProperty BrushesProperty = Register("Brushes", typeof(BrushCollection));
        public static readonly DependencyProperty OutlinesProperty = Register("Outlines", typeof(BrushCollection));
        public static readonly DependencyProperty LabelExtentProperty = Register("LabelExtent", typeof(double));
        public static readonly DependencyProperty LabelMemberPathProperty = Register("LabelMemberPath", typeof(string));
        public static readonly DependencyProperty LabelsPositionProperty = Register("LabelsPosition", typeof(object));
        public static readonly DependencyProperty LabelTemplateProperty = Register("LabelTemplate", typeof(DataTemplate));
        public static readonly DependencyProperty ValueMemberPathProperty = Register("ValueMemberPath", typeof(string));
        public static readonly DependencyProperty ToolTipStyleProperty = Register("ToolTipStyle", typeof(Style));
        public static readonly DependencyProperty LeaderLineVisibilityProperty = Register("LeaderLineVisibility", typeof(Visibility));
        public static readonly DependencyProperty LeaderLineStyleProperty = Register("LeaderLineStyle", typeof(Style));
        public static readonly DependencyProperty OthersCategoryThresholdProperty = Register("OthersCategoryThreshold", typeof(double));
        public static readonly DependencyProperty OthersCategoryTypeProperty = Register("OthersCategoryType", typeof(object));
        public static readonly DependencyProperty OthersCategoryTextProperty = Register("OthersCategoryText", typeof(string));
        public static readonly DependencyProperty OthersCategoryStyleProperty = Register("OthersCategoryStyle", typeof(Style));
        public static readonly DependencyProperty LegendProperty = Register("Legend", typeof(object));
        public static readonly DependencyProperty LegendItemTemplateProperty = Register("LegendItemTemplate", typeof(DataTemplate));
        public static readonly DependencyProperty LegendItemBadgeTemplateProperty = Register("LegendItemBadgeTemplate", typeof(DataTemplate));
        public static readonly DependencyProperty SelectedStyleProperty = Register("SelectedStyle", typeof(Style));
        public static readonly DependencyProperty IsSurfaceInteractionDisabledProperty = Register("IsSurfaceInteractionDisabled", typeof(bool));
        public static readonly DependencyProperty RadiusFactorProperty = Register("RadiusFactor", typeof(double));

        protected PieChartBase()
        {
            View = new PieChartViewBase(this);
            ToolTipManager = new PieChartToolTipManager();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public BrushCollection Brushes
        {
            get { return (BrushCollection)GetValue(BrushesProperty); }
            set { SetValue(BrushesProperty, value); }
        }

        internal PieChartViewBase View { get; private set; }

        internal PieChartToolTipManager ToolTipManager { get; private set; }

        private static DependencyProperty Register(string name, Type type)
        {
            return DependencyProperty.Register(name, type, typeof(PieChartBase),
                new PropertyMetadata(type.IsValueType ? Activator.CreateInstance(type) : null));
        }
    }

    internal class PieChartViewBase
    {
        private readonly PieChartBase _model;

        public PieChartViewBase(PieChartBase model)
        {
            _model = model;
        }

        /// <summary>The view can size its arc once the chart has been laid out.</summary>
        public bool Ready()
        {
            return _model.IsLoaded;
        }
    }

    internal class PieChartToolTipManager
    {
        public void ClearContent()
        {
        }
    }

    /// <summary>
    /// One ring segment drawn for an arc item.
    /// </summary>
    public class Arc : PieChartBase
    {
        internal ArcItem ArcItem { get; set; }
        internal Ring Ring { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public double InnerExtent { get; set; }

        internal void Detach()
        {
            Panel parent = Parent as Panel;
            if (parent != null)
                parent.Children.Remove(this);
        }
    }

    #endregion // PieChartBase / Arc

    #region Slices and arc items

    /// <summary>
    /// Stand-in for a doughnut slice (the selectable, explodable visual of one item).
    /// </summary>
    public class Slice : Control
    {
        public bool IsSelected { get; set; }
        public bool IsExploded { get; set; }
        public bool IsOthersSlice { get; set; }
        public XamDoughnutChart Owner { get; internal set; }
    }

    public delegate void SliceClickEventHandler(object sender, SliceClickEventArgs e);

    /// <summary>
    /// The items of one ring segment, with each item's slice angles.
    /// </summary>
    public class ArcItem
    {
        public ArcItem()
        {
            SliceItems = new List<SliceItem>();
            EndAngle = 360;
        }

        public int LevelDepth { get; set; }
        public IEnumerable ItemSource { get; set; }
        public string ValueMemberPath { get; set; }
        public int Index { get; set; }
        public ArcItem Parent { get; set; }
        public Ring Ring { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public BrushCollection Brushes { get; set; }
        public List<SliceItem> SliceItems { get; private set; }

        /// <summary>
        /// Divides the circle from <paramref name="startAngle"/> among the items in proportion to
        /// their values (ValueMemberPath, or the item itself when it is a number); items without a
        /// positive value get an empty slice.
        /// </summary>
        public void PrepareSliceItems(double startAngle)
        {
            SliceItems.Clear();
            if (ItemSource == null)
                return;

            List<double> values = new List<double>();
            double total = 0;
            foreach (object item in ItemSource)
            {
                double value = GetItemValue(item);
                values.Add(value);
                if (value > 0)
                    total += value;
            }

            double angle = startAngle;
            for (int i = 0; i < values.Count; i++)
            {
                double sweep = total > 0 && values[i] > 0 ? 360.0 * values[i] / total : 0;
                SliceItems.Add(new SliceItem { Index = i, ArcItem = this, StartAngle = angle, EndAngle = angle + sweep });
                angle += sweep;
            }
        }

        private double GetItemValue(object item)
        {
            object value = item;
            if (item != null && !string.IsNullOrEmpty(ValueMemberPath))
            {
                PropertyInfo property = item.GetType().GetProperty(ValueMemberPath);
                value = property != null ? property.GetValue(item, null) : null;
            }

            try
            {
                return value == null ? double.NaN : Convert.ToDouble(value);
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

    #endregion // Slices and arc items
}
