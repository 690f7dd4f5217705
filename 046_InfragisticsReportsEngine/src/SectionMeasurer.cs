using Infragistics.Models.Data;
using System.Linq;
using System.Threading.Tasks;
using Instance = Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Measures a section's child items and then fixes their tops and the section height through
    /// Displacer.
    /// </summary>
    internal class SectionMeasurer : IReportItemMeasurer
    {
        #region .ctor

        internal SectionMeasurer(Instance.Section section, IControlMeasurerHost host)
        {
            this.Section = section;
            this.Host = host;
        }

        #endregion .ctor

        #region IReportItemMeasurer

        #region Displacer

        /// <summary>
        /// Displacer must be set before MeasureAndRelayout runs a measuring pass, or that pass
        /// fails with a null reference.
        /// </summary>
        public IDisplacementManager Displacer { get; set; }

        #endregion Displacer

        #region MeasureAndRelayout

        public bool MeasureAndRelayout()
        {
            bool result = false;

            /* Optimization __ If a section is split, no items from inside it should be 
             * touched by the pagination process. If a section is split, none of its 
             * containing controls should be considered for split. Therefore and to 
             * maintain consistency we cannot legally allow the relayout to happen for 
             * this container if MeasurerRequired == false and !this.Item.SplittedItem && 
             * !this.Item.Continuation. Hence the next if clause checks for MeasuringRequired: */
            if (Section.MeasuringRequired || Section.SplittedItem || Section.Continuation)
            {
                if (((IControlModelManager)Host).Configuration.UseTplForParallelTextMesuring == true)
                {
                    // The parallel path ignores the child results, so this method returns false
                    // even if a child relayouted. Child measurers must tolerate concurrent calls
                    // on the host.
                    Parallel.ForEach(Section.Items, controlToMeasure =>
                    {
                        Host.GetMeasurerFor(controlToMeasure).MeasureAndRelayout();
                    });

                    // Tops are adjusted in order only after all measuring has finished, because
                    // each top depends on the final heights of the items before it.
                    foreach (Instance.ReportItem item in Section.Items)
                        this.Displacer.AdjustControlTop(item);
                }
                else
                {
                    foreach (Instance.ReportItem item in Section.Items)
                    {
                        IReportItemMeasurer measurer = Host.GetMeasurerFor(item);
                        // The result is true if any child reports a relayout.
                        result |= measurer.MeasureAndRelayout();
                        this.Displacer.AdjustControlTop(item);
                    }
                }

                // The container height is adjusted last, after every child top has been placed.
                this.Displacer.AdjustContainerHeight();
            }

            return result;
        }

        #endregion MeasureAndRelayout

        #endregion IReportItemMeasurer

        #region Factory Method

        [ControlMeasurerFactory(typeof(Infragistics.Reports.Instance.Section))]
        public static IReportItemMeasurer SectionMeasurerFactory(Infragistics.Reports.Instance.ReportItem item,
                                                                 IControlMeasurerHost host)
        {
            return new SectionMeasurer((Instance.Section)item, host);
        }

        #endregion Factory Method

        #region Private Properties
        private Instance.Section Section { get; set; }
        private IControlMeasurerHost Host { get; set; }
        #endregion Private Properties
    }
}
