/*
 * Keeps a canvas clipped to the rectangle from its origin to ClipWidth by ClipHeight. A change to
 * either property, or any change of the canvas size, builds a fresh RectangleGeometry from the
 * current pair and assigns it as Clip. Background2 holds a brush that has no effect here;
 * PageCanvas reads it to paint merged backgrounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Reports.Controls
{
    /// <summary>
    /// Represents a clipping canvas.
    /// </summary>
    public class SectionCanvas : Canvas
    {
        #region Construction
        /// <summary>
        /// The clip is reapplied on every resize, but its size still comes only from ClipWidth and
        /// ClipHeight, never from the new canvas size.
        /// </summary>
        public SectionCanvas()
        {
            SizeChanged += ClippingCanvasSizeChanged;
        } // SectionCanvas
        #endregion // Construction

        #region Properties

        #region Public Properties
        
        // ClipWidth //
        public static readonly DependencyProperty ClipWidthProperty = DependencyProperty.Register(
            "ClipWidth",
            typeof(double),
            typeof(SectionCanvas),
            new PropertyMetadata(OnClipWidthPropertyChanged));

        /// <summary>
        /// Both clip properties default to 0, so setting only one of them leaves a zero-area clip.
        /// For example, ClipWidth 200 with ClipHeight unset clips to 200 by 0 and hides the whole
        /// canvas until ClipHeight is set.
        /// </summary>
        public double ClipWidth
        {
            get
            {
                return (double)this.GetValue(ClipWidthProperty);
            }
            set
            {
                this.SetValue(ClipWidthProperty, value);
            }
        }
        // ClipWidth //


        // ClipHeight //
        public static readonly DependencyProperty ClipHeightProperty = DependencyProperty.Register(
            "ClipHeight",
            typeof(double),
            typeof(SectionCanvas),
            new PropertyMetadata(OnClipHeightPropertyChanged));

        public double ClipHeight
        {
            get
            {
                return (double)this.GetValue(ClipHeightProperty);
            }
            set
            {
                this.SetValue(ClipHeightProperty, value);
            }
        }
        // ClipHeight //

        
        // Background2 //
        public static readonly DependencyProperty Background2Property = DependencyProperty.Register(
            "Background2",
            typeof(Brush),
            typeof(SectionCanvas),
            null);

        public Brush Background2
        {
            get
            {
                return (Brush)this.GetValue(Background2Property);
            }
            set
            {
                this.SetValue(Background2Property, value);
            }
        }
        // Background2 //

        #endregion // Public Properties

        #endregion // Properties

        #region Methods

        #region Private Methods

        #region DoClip
        private static void DoClip(UIElement uiElement, double width, double height)
        {
            RectangleGeometry clip = new RectangleGeometry();

            // The clip always starts at the canvas origin, and a negative width or height makes
            // the Rect constructor throw.
            Rect newClipRect = new Rect(0, 0, width, height);

            clip.Rect = newClipRect;

            uiElement.Clip = clip;
        }
        #endregion // DoClip

        #region OnClipWidthPropertyChanged
        private static void OnClipWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SectionCanvas clippingCanvas = (SectionCanvas)d;
            // The new width comes from the event arguments, and the height from the property,
            // which still holds its current value.
            DoClip(clippingCanvas, (double)e.NewValue, clippingCanvas.ClipHeight);
        } // OnClipWidthPropertyChanged
        #endregion // OnClipWidthPropertyChanged

        #region OnClipHeightPropertyChanged
        private static void OnClipHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SectionCanvas clippingCanvas = (SectionCanvas)d;
            DoClip(clippingCanvas, clippingCanvas.ClipWidth, (double)e.NewValue);
        } // OnClipHeightPropertyChanged
        #endregion // OnClipHeightPropertyChanged
        
        #region ClippingCanvasSizeChanged
        private void ClippingCanvasSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Uses the stored clip values and ignores e.NewSize.
            DoClip(this, this.ClipWidth, this.ClipHeight);
        } // ClippingCanvasSizeChanged
        #endregion // ClippingCanvasSizeChanged

        #endregion // Private Methods

        #endregion // Methods
    }
}
