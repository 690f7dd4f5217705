// Stand-in for the XamZoombar control: a preview area with the zoom range (0..1) drawn over it.
// Its Range notifies when changed in place, and the zoombar raises ZoomChanged for every change
// of the range or of its bounds.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Infragistics.Controls
{
    /// <summary>
    /// A range within 0..1.
    /// </summary>
    public class Range : INotifyPropertyChanged
    {
        private double _minimum;
        private double _maximum = 1;

        public double Minimum
        {
            get { return _minimum; }
            set
            {
                if (_minimum == value)
                    return;
                _minimum = value;
                OnPropertyChanged("Minimum");
            }
        }

        public double Maximum
        {
            get { return _maximum; }
            set
            {
                if (_maximum == value)
                    return;
                _maximum = value;
                OnPropertyChanged("Maximum");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class ZoomChangedEventArgs : EventArgs
    {
        public ZoomChangedEventArgs(Range oldRange, Range newRange)
        {
            OldRange = oldRange;
            NewRange = newRange;
        }

        public Range OldRange { get; private set; }
        public Range NewRange { get; private set; }
    }

    public class XamZoombar : Control
    {
        public static readonly DependencyProperty RangeProperty =
            DependencyProperty.Register("Range", typeof(Range), typeof(XamZoombar), new PropertyMetadata(null, OnRangeChanged));
        public static readonly DependencyProperty PreviewContentProperty =
            DependencyProperty.Register("PreviewContent", typeof(object), typeof(XamZoombar), new PropertyMetadata(null, OnPreviewContentChanged));

        private readonly Grid _root = new Grid();
        private readonly ContentPresenter _preview = new ContentPresenter();
        private readonly Rectangle _thumb = new Rectangle { Fill = new SolidColorBrush(Color.FromArgb(0x40, 0x1E, 0x90, 0xFF)), HorizontalAlignment = HorizontalAlignment.Left };

        public XamZoombar()
        {
            _root.Children.Add(_preview);
            _root.Children.Add(_thumb);
            AddVisualChild(_root);
            Range = new Range();
        }

        public Range Range
        {
            get { return (Range)GetValue(RangeProperty); }
            set { SetValue(RangeProperty, value); }
        }

        public object PreviewContent
        {
            get { return GetValue(PreviewContentProperty); }
            set { SetValue(PreviewContentProperty, value); }
        }

        public event EventHandler<ZoomChangedEventArgs> ZoomChanged;

        protected virtual void OnZoomChanged(ZoomChangedEventArgs e)
        {
            InvalidateArrange();
            if (ZoomChanged != null)
                ZoomChanged(this, e);
        }

        private void OnRangeBoundsChanged(object sender, PropertyChangedEventArgs e)
        {
            OnZoomChanged(new ZoomChangedEventArgs(Range, Range));
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamZoombar zoombar = (XamZoombar)d;
            Range oldRange = e.OldValue as Range;
            Range newRange = e.NewValue as Range;
            if (oldRange != null)
                oldRange.PropertyChanged -= zoombar.OnRangeBoundsChanged;
            if (newRange != null)
                newRange.PropertyChanged += zoombar.OnRangeBoundsChanged;
            zoombar.OnZoomChanged(new ZoomChangedEventArgs(oldRange, newRange));
        }

        private static void OnPreviewContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((XamZoombar)d)._preview.Content = e.NewValue;
        }

        protected override int VisualChildrenCount { get { return 1; } }
        protected override Visual GetVisualChild(int index) { return _root; }

        protected override Size MeasureOverride(Size constraint)
        {
            _root.Measure(constraint);
            return _root.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            Range range = Range;
            double min = range == null ? 0 : Math.Max(0, Math.Min(1, range.Minimum));
            double max = range == null ? 1 : Math.Max(min, Math.Min(1, range.Maximum));
            _thumb.Margin = new Thickness(arrangeBounds.Width * min, 0, 0, 0);
            _thumb.Width = arrangeBounds.Width * (max - min);
            _root.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }
}
