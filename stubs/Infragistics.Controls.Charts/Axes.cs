// Stand-ins for the chart axes and their label/title settings: they keep the values the charts
// set and draw nothing. A numeric axis' actual range spans its series' values and its reference
// value (or what is set) and scales linearly; a category axis places its items evenly along its
// own direction.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Charts
{
    public abstract class Axis : Control, INotifyPropertyChanged
    {
        private readonly ObservableCollection<Series> _series = new ObservableCollection<Series>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>The series that plot against this axis.</summary>
        public ObservableCollection<Series> Series { get { return _series; } }

        public object Label { get; set; }
        public string Title { get; set; }
        public bool IsInverted { get; set; }
        public AxisLabelSettings LabelSettings { get; set; }
        public TitleSettings TitleSettings { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public Brush Strip { get; set; }
        public Brush MajorStroke { get; set; }
        public double MajorStrokeThickness { get; set; }
        public Brush MinorStroke { get; set; }
        public double MinorStrokeThickness { get; set; }
        public Brush TickStroke { get; set; }
        public double TickStrokeThickness { get; set; }
        public double TickLength { get; set; }
        public virtual bool IsCategory { get { return false; } }
        public virtual bool IsAngular { get { return false; } }
        public virtual bool IsVertical { get { return false; } }

        internal bool IsValid()
        {
            return true;
        }

        #region Default settings

        internal virtual double GetDefaultLabelSettingsAngle() { return 0; }
        internal virtual double GetDefaultLabelSettingsLeftMargin() { return 0; }
        internal virtual double GetDefaultLabelSettingsTopMargin() { return 0; }
        internal virtual double GetDefaultLabelSettingsRightMargin() { return 0; }
        internal virtual double GetDefaultLabelSettingsBottomMargin() { return 0; }
        internal virtual HorizontalAlignment GetDefaultLabelSettingsHorizontalAlignment() { return HorizontalAlignment.Center; }
        internal virtual VerticalAlignment GetDefaultLabelSettingsVerticalAlignment() { return VerticalAlignment.Center; }
        internal virtual AxisLabelsLocation GetDefaultLabelSettingsLocation() { return AxisLabelsLocation.OutsideBottom; }
        internal virtual double GetDefaultTitleSettingsAngle() { return 0; }
        internal virtual double GetDefaultTitleSettingsLeftMargin() { return 0; }
        internal virtual double GetDefaultTitleSettingsTopMargin() { return 0; }
        internal virtual double GetDefaultTitleSettingsRightMargin() { return 0; }
        internal virtual double GetDefaultTitleSettingsBottomMargin() { return 0; }
        internal virtual HorizontalAlignment GetDefaultTitleSettingsHorizontalAlignment() { return HorizontalAlignment.Center; }
        internal virtual VerticalAlignment GetDefaultTitleSettingsVerticalAlignment() { return VerticalAlignment.Center; }

        #endregion // Default settings
    }

    public enum AxisLabelsLocation
    {
        OutsideTop,
        OutsideBottom,
        OutsideLeft,
        OutsideRight,
        InsideTop,
        InsideBottom,
        InsideLeft,
        InsideRight,
    }

    /// <summary>
    /// Window, viewport and direction that a value is scaled with.
    /// </summary>
    public class ScalerParams
    {
        public ScalerParams(Rect windowRect, Rect viewportRect, bool isInverted)
        {
            WindowRect = windowRect;
            ViewportRect = viewportRect;
            IsInverted = isInverted;
            EffectiveViewportRect = viewportRect;
        }

        public Rect WindowRect { get; set; }
        public Rect ViewportRect { get; set; }
        public Rect EffectiveViewportRect { get; set; }
        public bool IsInverted { get; set; }
    }

    public abstract class NumericAxisBase : Axis
    {
        private double _actualMinimumValue;
        private double _actualMaximumValue = 1;

        protected NumericAxisBase()
        {
            MinimumValue = double.NaN;
            MaximumValue = double.NaN;
            Interval = double.NaN;
            MinorInterval = double.NaN;
            LogarithmBase = 10;
        }

        public double MinimumValue { get; set; }
        public double MaximumValue { get; set; }
        public double Interval { get; set; }
        public double MinorInterval { get; set; }
        public bool IsLogarithmic { get; set; }
        public int LogarithmBase { get; set; }
        public double ReferenceValue { get; set; }

        public double ActualMinimumValue
        {
            get { return _actualMinimumValue; }
            private set { if (_actualMinimumValue != value) { _actualMinimumValue = value; RaisePropertyChanged("ActualMinimumValue"); } }
        }

        public double ActualMaximumValue
        {
            get { return _actualMaximumValue; }
            private set { if (_actualMaximumValue != value) { _actualMaximumValue = value; RaisePropertyChanged("ActualMaximumValue"); } }
        }

        /// <summary>
        /// Takes the set minimum/maximum, or else the range of the reference value and the
        /// values of the axis' series, as the actual range; true when it changed.
        /// </summary>
        internal bool UpdateRange()
        {
            double dataMin = ReferenceValue;
            double dataMax = ReferenceValue;
            foreach (CategorySeries series in Series.OfType<CategorySeries>())
                series.ExtendRange(ref dataMin, ref dataMax);

            double min = double.IsNaN(MinimumValue) ? dataMin : MinimumValue;
            double max = double.IsNaN(MaximumValue) ? dataMax : MaximumValue;
            if (max <= min)
                max = min + 1;
            bool changed = min != ActualMinimumValue || max != ActualMaximumValue;
            ActualMinimumValue = min;
            ActualMaximumValue = max;
            return changed;
        }

        public abstract double GetScaledValue(double unscaledValue, ScalerParams p);

        public abstract double GetUnscaledValue(double scaledValue, ScalerParams p);

        /// <summary>
        /// Position of <paramref name="unscaledValue"/> in the actual range, 0..1.
        /// </summary>
        protected double Fraction(double unscaledValue)
        {
            double range = ActualMaximumValue - ActualMinimumValue;
            return range == 0 ? 0 : (unscaledValue - ActualMinimumValue) / range;
        }

        protected double FromFraction(double fraction)
        {
            return ActualMinimumValue + fraction * (ActualMaximumValue - ActualMinimumValue);
        }
    }

    public class NumericXAxis : NumericAxisBase
    {
        public override double GetScaledValue(double unscaledValue, ScalerParams p)
        {
            double f = Fraction(unscaledValue);
            if (p.IsInverted)
                f = 1 - f;
            double world = (f - p.WindowRect.Left) / p.WindowRect.Width;
            return p.ViewportRect.Left + world * p.ViewportRect.Width;
        }

        public override double GetUnscaledValue(double scaledValue, ScalerParams p)
        {
            double world = (scaledValue - p.ViewportRect.Left) / p.ViewportRect.Width;
            double f = p.WindowRect.Left + world * p.WindowRect.Width;
            if (p.IsInverted)
                f = 1 - f;
            return FromFraction(f);
        }
    }

    public class NumericYAxis : NumericAxisBase
    {
        public override bool IsVertical { get { return true; } }

        public override double GetScaledValue(double unscaledValue, ScalerParams p)
        {
            double f = Fraction(unscaledValue);
            if (!p.IsInverted)
                f = 1 - f;
            double world = (f - p.WindowRect.Top) / p.WindowRect.Height;
            return p.ViewportRect.Top + world * p.ViewportRect.Height;
        }

        public override double GetUnscaledValue(double scaledValue, ScalerParams p)
        {
            double world = (scaledValue - p.ViewportRect.Top) / p.ViewportRect.Height;
            double f = p.WindowRect.Top + world * p.WindowRect.Height;
            if (!p.IsInverted)
                f = 1 - f;
            return FromFraction(f);
        }
    }

    public abstract class CategoryAxisBase : Axis
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(CategoryAxisBase), new PropertyMetadata(null));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public override bool IsCategory { get { return true; } }

        internal CategoryMode CategoryMode { get; set; }

        internal int ItemsCount
        {
            get
            {
                int count = 0;
                if (ItemsSource != null)
                    foreach (object item in ItemsSource)
                        count++;
                return count;
            }
        }

        /// <summary>
        /// Position of category <paramref name="index"/> in the viewport, along the axis.
        /// </summary>
        internal double GetScaledValue(double index, ScalerParams p)
        {
            int count = Math.Max(1, ItemsCount - (CategoryMode == CategoryMode.Mode0 ? 1 : 0));
            double f = index / count;
            if (p.IsInverted)
                f = 1 - f;
            if (!IsVertical)
                return p.ViewportRect.Left + (f - p.WindowRect.Left) / p.WindowRect.Width * p.ViewportRect.Width;
            return p.ViewportRect.Top + (f - p.WindowRect.Top) / p.WindowRect.Height * p.ViewportRect.Height;
        }

        /// <summary>
        /// Width in the viewport of one category slot.
        /// </summary>
        internal double GetGroupSize(Rect windowRect, Rect viewportRect)
        {
            int count = Math.Max(1, ItemsCount);
            double extent = IsVertical ? viewportRect.Height / windowRect.Height : viewportRect.Width / windowRect.Width;
            return extent / count;
        }

        internal double GetUnscaledValue(double scaledValue, Rect windowRect, Rect viewportRect, CategoryMode categoryMode)
        {
            int count = Math.Max(1, ItemsCount - (categoryMode == CategoryMode.Mode0 ? 1 : 0));
            double f = IsVertical
                ? windowRect.Top + (scaledValue - viewportRect.Top) / viewportRect.Height * windowRect.Height
                : windowRect.Left + (scaledValue - viewportRect.Left) / viewportRect.Width * windowRect.Width;
            if (IsInverted)
                f = 1 - f;
            return f * count;
        }
    }

    public class CategoryXAxis : CategoryAxisBase
    {
    }

    public class CategoryYAxis : CategoryAxisBase
    {
        public override bool IsVertical { get { return true; } }
    }

    public class CategoryDateTimeXAxis : CategoryAxisBase
    {
        public string DateTimeMemberPath { get; set; }
    }

    public class AxisLabelSettings : Freezable
    {
        protected override Freezable CreateInstanceCore() { return new AxisLabelSettings(); }

        public double Angle { get; set; }
        public double Extent { get; set; }
        public FontFamily FontFamily { get; set; }
        public double FontSize { get; set; }
        public FontStretch FontStretch { get; set; }
        public FontStyle FontStyle { get; set; }
        public FontWeight FontWeight { get; set; }
        public Brush Foreground { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Thickness Margin { get; set; }
        public Thickness Padding { get; set; }
        public double Opacity { get; set; }
        public TextDecorationCollection TextDecorations { get; set; }
        public TextWrapping TextWrapping { get; set; }
        public Visibility Visibility { get; set; }
        public AxisLabelsLocation Location { get; set; }
    }

    public class TitleSettings : Freezable
    {
        protected override Freezable CreateInstanceCore() { return new TitleSettings(); }

        public double Angle { get; set; }
        public FontFamily FontFamily { get; set; }
        public double FontSize { get; set; }
        public FontStretch FontStretch { get; set; }
        public FontStyle FontStyle { get; set; }
        public FontWeight FontWeight { get; set; }
        public Brush Foreground { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Thickness Margin { get; set; }
        public double Opacity { get; set; }
    }
}
