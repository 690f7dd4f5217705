/*
 * Turns a label definition into a report instance that is placed, sized and given the definition's
 * text. The attributed factory builds one processor per label. ProcessItem anchors the instance at
 * the top-left of the container boundaries and lets a missing or zero width and height fill the
 * container. It then asks the host to resolve bindings and marks itself finished. Restart sets the
 * state back to NotStarted for another pass, and Cancel is forwarded to the host.
 */
using System;
using Infragistics.Models.Data;
using static Infragistics.Reports.DataContract;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Returns processed information for Label report item.
    /// </summary>
    internal class LabelProcessor : IReportItemProcessor
    {
        #region .ctor

        /// <summary>
        /// Initializes a new instance of <see cref="LabelProcessor"/> class.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="host">The host.</param>
        internal LabelProcessor(Infragistics.Reports.Label label, IControlProcessorHost host)
        {
            this.Label = label;
            this.Host = host;
            // Starting as NotStarted lets Restart run before the first ProcessItem call.
            this.ProcessingStatus = ProcessingStatus.NotStarted;
        }

        #endregion .ctor

        #region Implementation of IReportItemProcessor

        #region ProcessingStatus

        public ProcessingStatus ProcessingStatus { get; private set; }

        #endregion ProcessingStatus

        #region ReportItemDefinition

        public ReportItem ReportItemDefinition
        {
            get { return this.Label; }
        }

        #endregion ReportItemDefinition

        #region PrepareControl
        
        /// <summary>
        /// Process a specified item.
        /// </summary>
        /// <param name="boundaries">The boundaries of the Report Item's container. These boundaries
        /// determine the area in which a report item can be placed.</param>
        /// <returns>Processed label.</returns>
        public Infragistics.Reports.Instance.ReportItem ProcessItem(Rectangle boundaries)
        {
            NotNull(boundaries, "boundaries");
            try
            {
                // Unlike the line processor, both size values treat zero the same as NaN. A
                // Width.Value of 0 inside boundaries 200 px wide gives WidthInPx 200, and a NaN
                // Height.Value inside boundaries 40 px high gives HeightInPx 40. Any other value
                // is converted to pixels from the definition.
                var instance = new Infragistics.Reports.Instance.Label(this.Label)
                                   {
                                       PositionXInPx = boundaries.Left,
                                       PositionYInPx = boundaries.Top,
                                       WidthInPx = (double.IsNaN(this.Label.Width.Value) ||
                                                    this.Label.Width.Value == 0)
                                                       ? boundaries.Width
                                                       : this.Label.Width.InPixels,
                                       HeightInPx = (double.IsNaN(this.Label.Height.Value) ||
                                                     this.Label.Height.Value == 0)
                                                        ? boundaries.Height
                                                        : this.Label.Height.InPixels,
                                       Text = this.Label.Text
                                   };

                // Text, position and size are already set when the host resolves bindings. Status
                // changes to Finished only if this call succeeds.
                Host.ResolveBindings(instance);
                this.ProcessingStatus = ProcessingStatus.Finished;

                return instance;
            }
            catch (InternalEngineException) { throw; }
            catch (Exception ex)
            {
                // Non-engine exceptions are wrapped with a message naming this label's definition,
                // and the cause is kept as the inner exception. InternalEngineException is
                // rethrown unchanged by the clause above.
                throw new InternalProcessorException(Infragistics.Reports.SR.ReportItemProcessorErrorMsg(ReportItemDefinition), ex);
            }
        }

        #endregion PrepareControl

        #region Cancel

        public void Cancel()
        {
            this.Host.Cancel();
        }

        #endregion Cancel

        #region Restart

        public void Restart()
        {
            // Rejected unless the status is NotStarted or Finished. After the reset, ProcessItem
            // can be called again.
            DataContract.Precondition(() => this.ProcessingStatus == ProcessingStatus.NotStarted ||
                                            this.ProcessingStatus == ProcessingStatus.Finished,
                                      SR.CannotRestartUnfinishedProccessingcursor);
            this.ProcessingStatus = ProcessingStatus.NotStarted;
        }

        #endregion Restart

        #endregion Implementation of IReportItemProcessor

        #region Factory Method

        [ControlProcessorFactory(typeof(Infragistics.Reports.Label))]
        internal static IReportItemProcessor LabelProcessorFactory(Infragistics.Reports.ReportItem item, IControlProcessorHost host)
        {
            // Invoked for Label items, as the attribute declares, and any other item type fails
            // the cast.
            return new LabelProcessor((Infragistics.Reports.Label)item, host);
        }

        #endregion Factory Method

        #region Private Properties

        private Infragistics.Reports.Label Label { get; set; }
        private IControlProcessorHost Host { get; set; }

        #endregion Private Properties
    }
}
