/*
 * Rebuilds the page's visual children from the Children2 list. Each SectionCanvas in that list is
 * placed on the page, and consecutive sections that share a solid Background2 color are merged
 * into one rectangle drawn behind them. The rebuild runs each time the page loads and can be
 * forced through PrepareForPrinting. Children is cleared first, so repeated runs do not duplicate
 * elements.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Infragistics.Reports.Controls
{
	using Color = System.Windows.Media.Color;
    /// <summary>
    /// Represents a page canvas.
    /// </summary>
    public sealed class PageCanvas : SectionCanvas
    {
        #region Public Properties

        // Children2 //
        public static readonly DependencyProperty Children2Property = DependencyProperty.Register(
            "Children2",
            typeof(ObservableCollection<UIElement>),
            typeof(PageCanvas),
            null);
        /// <summary>
        /// Source list for the page: the visible Children are rebuilt from it, and only its
        /// SectionCanvas items are used.
        /// </summary>
        public ObservableCollection<UIElement> Children2
        {
            get
            {
                return (ObservableCollection<UIElement>)this.GetValue(Children2Property);
            }

            private set
            {
                this.SetValue(Children2Property, value);
            }
        }
        // Children2 //

        #endregion // Public Properties


        #region Construction
        public PageCanvas()
        {
            this.Children2 = new ObservableCollection<UIElement>();
            Loaded += PageCanvasLoaded;
        } // PageCanvas
        #endregion // Construction


        #region Public Methods

        /// <summary>
        /// Runs the same rebuild as the Loaded handler without waiting for a load, so the page is
        /// composed even if it never enters a loaded visual tree.
        /// </summary>
        internal void PrepareForPrinting()
        {
            this.PageCanvasLoaded(this, new RoutedEventArgs());
        } // PrepareForPrinting
        #endregion // Public Methods


        #region Private Methods

        #region PageCanvasLoaded
        private void PageCanvasLoaded(object sender, RoutedEventArgs e)
        {
            this.FixAntialiasing();
        } // PageCanvasLoaded
        #endregion // PageCanvasLoaded

        #region FixAntialiasing
        private void FixAntialiasing()
        {
            this.Children.Clear();

            List<BackgroundInfo> backgroundInfos = new List<BackgroundInfo>();

            // A section is grouped only with the run just before it, so colors white, white, gray,
            // white give three groups, not two.
            foreach (SectionCanvas cCanvas in this.Children2.OfType<SectionCanvas>())
            {
                this.Children.Add(cCanvas);

                if (backgroundInfos.Any() && backgroundInfos.Last().SameColor(cCanvas))
                {
                    backgroundInfos.Last().Append(cCanvas);
                }
                else
                {
                    backgroundInfos.Add(new BackgroundInfo(cCanvas));
                }
            }

            foreach (BackgroundInfo cBackgroundInfo in backgroundInfos)
            {
                this.Children.Add(cBackgroundInfo.Create());
            }
        } // FixAntialiasing
        #endregion // FixAntialiasing

        #region BackgroundInfo
        /// <summary>
        /// Accumulates one run of adjacent same-colored sections. The run keeps the first section's
        /// left, top and width, and it grows only in height.
        /// </summary>
        private class BackgroundInfo
        {
            private double Left { get; set; }
            private double Top { get; set; }
            private double Width { get; set; }
            private double Height { get; set; }
            private int Count { get; set; }
            private Color Color { get; set; }

            internal BackgroundInfo(SectionCanvas section)
            {
                this.Left = Canvas.GetLeft(section);
                this.Top = Canvas.GetTop(section);
                this.Width = section.Width;
                this.Height = section.Height;
                this.Count = 1;
                // Background2 must be a SolidColorBrush here and in SameColor, because any other
                // brush, or null, fails the cast.
                this.Color = ((SolidColorBrush)section.Background2).Color;
            }

            internal bool SameColor(SectionCanvas section)
            {
                return this.Color == ((SolidColorBrush)section.Background2).Color;
            }

            internal void Append(SectionCanvas section)
            {
                this.Count++;

                // Heights are summed as if the sections sit directly one below another. For
                // example, sections of height 100 and 50 starting at top 20 yield one rectangle
                // from 20 to 170.
                this.Height += section.Height;
            }

            internal FrameworkElement Create()
            {
                Rectangle rectangle = new Rectangle
                {
                    Width = this.Width,
                    Height = this.Height,
                    Fill = new SolidColorBrush(this.Color)
                };

                Canvas.SetLeft(rectangle, this.Left);
                Canvas.SetTop(rectangle, this.Top);
                // A ZIndex of -1 keeps the merged rectangle beneath the sections, which were added
                // to Children before it.
                Panel.SetZIndex(rectangle, -1);

                return rectangle;
            }
        } // BackgroundInfo
        #endregion // BackgroundInfo

        #endregion // Private Methods

    }
}
