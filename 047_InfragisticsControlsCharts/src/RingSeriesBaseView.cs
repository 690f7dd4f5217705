/*
 * Places a ring series on the chart and hosts its ring controls on the series' root canvas. The
 * canvas arrives with the template, after which rings can be added, the series positioned, and the
 * chart redrawn. PositionSeries also records the series Location, which rings use to place their
 * controls relative to the series.
 */
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class RingSeriesBaseView
    {
        protected RingSeriesBase Model { get; set; }

        public RingSeriesBaseView(RingSeriesBase model)
        {
            Model = model;
        }

        protected internal Canvas RootCanvas { get; set; }

        public virtual void OnInit()
        {
        }
        /// <summary>
        /// Requires the model's Chart to be set, since the chart is redrawn as soon as the canvas
        /// exists.
        /// </summary>
        protected internal virtual void OnTemplateProvided()
        {
            RootCanvas = Model.RootCanvas;
			Model.Chart.RenderChart();
        }

        /// <summary>
        /// Adds nothing until the canvas exists, and never adds the same control twice.
        /// </summary>
        internal void AddRing(RingControl ringControl)
        {
            if (RootCanvas != null && !RootCanvas.Children.Contains(ringControl))
            {
				RootCanvas.Children.Add(ringControl);
            }
        }

        public bool IsReady()
        {
            return RootCanvas != null;
        }

        internal void ClearView()
        {
            if (IsReady())
            {
				RootCanvas.Children.Clear();
			}        
        }

        internal void PositionSeries(double x, double y)
        {
            Canvas.SetLeft(Model, x);
            Canvas.SetTop(Model, y);

            // Location is read by Ring.RenderArcs to turn ring centres into series-relative
            // positions.
            Model.Location = new Point(x, y);
        }

		internal void OnSizeChanged()
		{

		}
    }
}
