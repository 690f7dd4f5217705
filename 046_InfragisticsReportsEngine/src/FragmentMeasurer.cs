using System.Linq;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Calculates the size of <see cref="Fragment"/>.
    /// </summary>
    internal class FragmentMeasurer : IReportItemMeasurer
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="FragmentMeasurer"/> class with the fragment's definition 
        /// <see cref="Instance.Fragment"/> and <see cref="IControlMeasurerHost"/>.
        /// </summary>
        /// <param name="fragment">The <see cref="Instance.Fragment"/> that will be measured.</param>
        /// <param name="host">The <see cref="IControlMeasurerHost"/> host.</param>
        internal FragmentMeasurer(Instance.Fragment fragment, IControlMeasurerHost host)
        {
            Fragment = fragment;
            Host = host;
            // One displacement manager per fragment, shared by all of its sections during a pass.
            Displacer = new DisplacementManagerForMeasuring();
        }

        #endregion //Constructor

        #region ControlMeasurerFactory

        /// <summary>
        /// The control measurer factory for fragment
        /// </summary>
        /// <param name="item"></param>
        /// <param name="host"></param>
        /// <returns></returns>
        [ControlMeasurerFactory(typeof(Instance.Fragment))]
        public static IReportItemMeasurer FragmentMeasurerFactory(Infragistics.Reports.Instance.ReportItem item, IControlMeasurerHost host)
        {
            return new FragmentMeasurer((Instance.Fragment)item, host);
        }

        #endregion

        #region Methods

        #region IReportItemMeasurer Implementation

        #region Methods.Public

        /// <summary>
        /// Measures the sections of the fragment and stacks them vertically.
        /// </summary>
        /// <returns><c>true</c> if any size is changed; otherwise - <c>false</c></returns>
        public bool MeasureAndRelayout()
        {
            double height = 0d;
            // Sections are stacked top to bottom in item order. Items that are not sections are
            // ignored and take no space.
            foreach (var section in Fragment.Items.OfType<Instance.Section>())
            {
                // The displacer is told about each section before that section's measurer runs.
                Displacer.NotifyNewInstanceToMeasure(section);
                 
                var im = Host.GetMeasurerFor(section);
                // The section measurer works with the fragment's displacer instead of its own.
                im.Displacer = Displacer;
                im.MeasureAndRelayout();

                // The position comes from the running total, and the height is read after
                // measuring, so any growth is included. With heights 30 and 50 the sections sit at
                // 0 and 30, and the fragment is 80 high.
                section.PositionYInPx = height;
                height += section.HeightInPx;
                LastProcessedSection = section;
            }

            // A fragment without sections keeps its current height and SafeHeight.
            if (LastProcessedSection != null)
            {
                Fragment.HeightInPx = height;
                // SafeHeight is the last section's offset plus its own SafeHeight, not the full
                // stacked height.
                Fragment.SafeHeight = LastProcessedSection.PositionYInPx + LastProcessedSection.SafeHeight;
            }
            return false;
        }

        #endregion //Methods.Public

        #endregion //IReportItemMeasurer Implementation

        #endregion //Methods

        #region Properties
        
        #region Properties.Private

        /// <summary>
        /// Gets or sets the definition.
        /// </summary>
        /// <value>The fragment.</value>
        private Instance.Fragment Fragment { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IControlMeasurerHost"/> host.
        /// </summary>
        /// <value>The host.</value>
        private IControlMeasurerHost Host { get; set; }

        #endregion //Properties.Private

        #region Properties.Private.Auto

        /// <summary>
        /// Gets or sets the last processed section.
        /// </summary>
        /// <value>The last processed section.</value>
        private Instance.Section LastProcessedSection { get; set; }

        #region Properties.Public.Auto

        /// <summary>
        /// Gets or sets the measuring state.
        /// </summary>
        /// <value>The measuring.</value>
        public IDisplacementManager Displacer { get; set; }

        #endregion //Properties.Public.Auto

        #endregion //Properties.Private.Auto

        #endregion //Properties
    }
}
