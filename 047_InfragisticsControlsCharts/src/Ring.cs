/*
 * Holds one ring of a doughnut chart: the ArcItems it draws, its size and centre, and the
 * RingControl that renders them. Assigning RingSeries registers the control on the series canvas;
 * PrepareArcs then hands the arc items to the control, and RenderArcs places and draws it relative
 * to the series.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class Ring
    {
        [Weak]
        public RingSeriesBase _ringSeries;

        public Ring()
        {
            Center = new Point(0.0, 0.0);
            ControlSize = new Size(0.0, 0.0);

            RingControl = new RingControl { Ring = this };

            ArcItems = new List<ArcItem>();
            // Rings built by a hierarchical series are torn down when removed from a
            // RingCollection; RingSeries sets this false to keep its single ring's control.
            ClearContent = true;
        }

        internal bool ClearContent { get; set; }

        public int Index { get; set; }
        public double InnerExtend { get; set; }
        public Size ControlSize { get; set; }
        public Point Center { get; set; }
        [Weak]
        public RingControl RingControl { get; set; }

		[Weak]
        public RingSeriesBase RingSeries
        {
            get
            {
                return _ringSeries;
            }
            // The setter reads value.View right away, so a null series cannot be assigned; AddRing
            // does nothing until that view has its canvas.
            set
            {
                _ringSeries = value;
                _ringSeries.View.AddRing(RingControl);
                if (RingControl != null)
                {
                    RingControl.View.OnSeriesProvided(value);
                }
            }
        }
        public double RingBreadth { get; set; }
        public List<ArcItem> ArcItems { get; set; }

		[Weak]
		internal XamDoughnutChart Owner
		{
			get;
			set;
		}

        /// <summary>
        /// Converts the ring centre from chart coordinates to series-relative ones, e.g. centre
        /// (200,150) with series at (50,50) places the control at (150,100). Returns true only when
        /// RenderControl resized some arc.
        /// </summary>
        public bool RenderArcs()
        {
            if (RingControl != null && RingControl.View.IsReady())
            {
                double x = Center.X - RingSeries.Location.X;
                double y = Center.Y - RingSeries.Location.Y;

                RingControl.View.PositionRingControl(x, y);

                return RingControl.RenderControl();
            }
            return false;
        }

		/// <summary>
		/// AddRing is repeated here because the series canvas may not have existed when RingSeries
		/// was assigned; it skips controls already added.
		/// </summary>
		public void PrepareArcs()
		{
			if (RingControl != null)
			{
				RingControl.Width = ControlSize.Width;
				RingControl.Height = ControlSize.Height;

				RingSeries.View.AddRing(RingControl);

				RingControl.ItemsSource = ArcItems;
			}
		}
    }
}
