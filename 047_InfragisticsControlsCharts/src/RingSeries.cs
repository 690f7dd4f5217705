/*
 * Draws a flat doughnut ring from a single data source using one Ring with one root ArcItem. Data,
 * start angle, value path and brushes are copied onto that root arc as the properties change, and
 * the chart is asked to rebuild and redraw. The ring is marked to keep its control when a
 * RingCollection clears it, so the same ring and control are reused on each rebuild.
 */
using Infragistics.BrushCollectionExtensions;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Controls.Charts
{
    public class RingSeries : RingSeriesBase
    {
        public RingSeries()
        {
            DefaultStyleKey = typeof(RingSeries);

            // ClearContent false keeps this ring's control and arcs alive when the chart clears
            // its ring collection, since the ring is built only here.
            Ring = new Ring { RingSeries = this, ClearContent = false };

            var root_arc = new ArcItem { StartAngle = StartAngle, Ring = Ring, ValueMemberPath = ValueMemberPath };
            Ring.ArcItems.Add(root_arc);
        }

        public Ring Ring { get; private set; }

        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            if (propertyName == ItemsSourcePropertyName)
            {
                PrepareData();
            }
            if (propertyName == BrushesPropertyName)
            {
                PrepareBrushes();
            }

            // The start angle is stored on the root arc only; the slices are re-prepared at the
            // next PrepareData.
            if (propertyName == StartAnglePropertyName && Ring.ArcItems != null && Ring.ArcItems.Count > 0)
            {
                Ring.ArcItems[0].StartAngle = StartAngle;
            }
            // Changing the value path alters every slice size, so the data is prepared again at
            // once.
            if (propertyName == ValueMemberPathPropertyName && Ring.ArcItems != null && Ring.ArcItems.Count > 0)
            {
                Ring.ArcItems[0].ValueMemberPath = ValueMemberPath;
				PrepareData();
            }

			// After any change the ring is redrawn, and a resize of its arcs is reported to the
			// series view.
			if (Ring != null && View.IsReady())
			{
				Ring.PrepareArcs();
				if (Ring.RenderArcs())
				{
					Ring.RingSeries.View.OnSizeChanged();
				}
			}
        }

        /// <summary>
        /// The ring is offered to the chart only when its data produced slices, so an empty source
        /// gives no ring.
        /// </summary>
        protected internal override RingCollection AnalyzeRings()
        {
            var rings = new RingCollection();

            if (Ring.ArcItems[0].SliceItems.Count > 0)
            {
                rings.Add(Ring);
            }

            return rings;
        }

        protected internal override void PrepareData()
        {
            if (Ring != null)
            {
				// The root arc takes the source and recomputes its slices before the chart
				// rebuilds, so the rebuild sees current slices.
				Ring.ArcItems[0].ItemSource = ItemsSource;
				Ring.ArcItems[0].PrepareSliceItems(StartAngle);
				if (Chart != null)
				{
					Chart.PrepareRingCollection();
					Chart.RenderChart();
				}
            }
        }

        protected internal override void PrepareBrushes()
        {
            if (Ring != null)
            {
                Ring.ArcItems[0].Brushes = Brushes;
            }
        }

        protected internal override void RenderSeries()
        {
            if (Ring != null)
            {
                Width = Ring.ControlSize.Width;
                Height = Ring.ControlSize.Height;

                View.PositionSeries(Ring.Center.X, Ring.Center.Y);
            }
        }
    }
}
