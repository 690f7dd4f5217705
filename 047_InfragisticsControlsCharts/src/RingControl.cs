/*
 * Draws one ring as a set of Arc controls held in a pool and placed on the control's root canvas.
 * RenderControl maps each ArcItem in ItemsSource to a pooled Arc, copying angles, data, brushes
 * and size from the item and the owning Ring, then trims the pool to the item count. The control's
 * view supplies the pool callbacks, reacts to size changes and template application, and positions
 * the arcs.
 */
using Infragistics.Controls.Charts.Util;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class RingControl : Control, INotifyPropertyChanged
    {
        private const string RootCanvasName = "RootCanvas";

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyUpdatedEventHandler PropertyUpdated;

        private Ring _ring;

		/// <summary>
		/// Arcs are created, shown, hidden and destroyed through the view's callbacks, set in the
		/// constructor.
		/// </summary>
		internal Pool<Arc> Arcs;


		public RingControl()
		{
			DefaultStyleKey = typeof(RingControl);

			// The view is created first because the pool's callbacks are its methods.
			View = CreateView();
			OnViewCreated(View);
			View.OnInit();
			Arcs = new Pool<Arc>
			{
				Create = View.ArcCreate,
				Activate = View.ArcActivate,
				Disactivate = View.ArcDisactivate,
				Destroy = View.ArcDestroy
			};
		}

		internal RingSeriesBase Series
        {
            get 
            {
                // Requires Ring to be set; ArcCreate reads this to bind new arcs to the series.
                return Ring.RingSeries;
            }
        }

		internal RingControlView View
        {
            get;
            set;
        }

        internal Ring Ring
        {
            get
            {
                return _ring;
            }
            set
            {
                _ring = value;
                if (_ring == null)
                {
                    View.OnSeriesProvided(null);
                    return;
                }
                View.OnSeriesProvided(_ring.RingSeries);
            }
        }

        internal List<ArcItem> ItemsSource
        {
            get;
            set;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            RootCanvas = GetTemplateChild(RootCanvasName) as Canvas;
            View.OnTemplateProvided();
        }

        public Canvas RootCanvas { get; private set; }

        protected virtual RingControlView CreateView()
        {
            return new RingControlView(this);
        }

        protected internal virtual void OnViewCreated(RingControlView view)
        {

        }

        /// <summary>
        /// Raises the plain change event and, with old and new values, the property-updated event;
        /// either may have no handlers.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            if (PropertyUpdated != null)
            {
                PropertyUpdated(this, new PropertyUpdatedEventArgs(propertyName, oldValue, newValue));
            }
        }

        protected internal virtual void OnSizeUpdated()
        {            
            RenderControl();
        }


        /// <summary>
        /// Returns false without drawing when no items have been given yet.
        /// </summary>
        internal bool RenderControl()
        {
            if (ItemsSource == null)
            {
                return false;
            }

            int cnt = 0;
            bool isUpdate = false;
            foreach (var item in ItemsSource)
            {
			    // The arc at position cnt is taken from the pool, so arcs are reused across
			    // renders in item order.
			    Arc arc = Arcs[cnt];

                arc.ArcItem = item;

                if (arc.InnerExtent != Ring.InnerExtend)
                {
                    arc.InnerExtent = Ring.InnerExtend;
                }

                // A size change is applied only when the arc's view is ready; otherwise it is
                // retried on a later render because the sizes still differ.
                if (arc.Width != Ring.ControlSize.Width || arc.Height != Ring.ControlSize.Height)
                {
                    if (arc.View.Ready())
                    {
                        arc.Width = Ring.ControlSize.Width;
                        arc.Height = Ring.ControlSize.Height;

                        View.UpdateArcSize(arc);

                        isUpdate = true;
                    }
                }

                // Each value is written only when it differs, so unchanged arcs are not
                // reassigned.
                if (arc.StartAngle != item.StartAngle)
                {
                    arc.StartAngle = item.StartAngle;
                }

                if (arc.EndAngle != item.EndAngle)
                {
                    arc.EndAngle = item.EndAngle;
                }

                if (arc.ItemsSource != item.ItemSource)
                {
                    arc.ItemsSource = item.ItemSource;
                }

                if (arc.Brushes != item.Brushes)
                {
                    arc.Brushes = item.Brushes;
                }

                // Every arc sits at the control's origin and covers the ring's full size; only its
                // angles set which part it shows.
                View.PositionArc(arc, 0.0, 0.0);

                cnt++;
            }

            // Trims the pool to the number of items, so arcs left from a longer earlier source are
            // released.
            Arcs.Count = cnt;

            return isUpdate;
        }
    }
}
