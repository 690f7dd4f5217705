/*
 * Turns a horizontal line definition into a report instance placed inside its container. The
 * attributed factory builds one processor per line, together with its host. ProcessItem places the
 * instance at the top-left of the given boundaries and sizes it from the definition. It then has
 * the host resolve bindings and marks processing as finished. Restart puts the processor back to
 * NotStarted so ProcessItem can run again, and Cancel is passed on to the host.
 */
using System;
using Infragistics.Models.Data;
using static Infragistics.Reports.DataContract;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Returns processed information for HorizontalLine report item.
    /// </summary>
    internal class HorizontalLineProcessor : IReportItemProcessor
    {
        #region .ctor

        /// <summary>
        /// Initializes a new instance of <see cref="HorizontalLineProcessor"/> class.
        /// </summary>
        /// <param name="line">The HorizontalLine.</param>
        /// <param name="host">The host.</param>
        internal HorizontalLineProcessor(Infragistics.Reports.HorizontalLine line, IControlProcessorHost host)
        {
            this.Line = line;
            this.Host = host;
            // A new processor starts as NotStarted, which is one of the two states Restart
            // accepts.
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
            get { return this.Line; }
        }

        #endregion ReportItemDefinition

        #region PrepareControl

        /// <summary>
        /// Process a specified item.
        /// </summary>
        /// <param name="boundaries">The boundaries of the Report Item's container. These boundaries
        /// determine the area in which a report item can be placed.</param>
        /// <returns>Processed HorizontalLine.</returns>
        public Infragistics.Reports.Instance.ReportItem ProcessItem(Rectangle boundaries)
        {
            NotNull(boundaries, "boundaries");
            try
            {
                // Width falls back to the container width only when the definition's width value
                // is NaN. For example, boundaries 300 px wide and a NaN width give WidthInPx 300;
                // any other value, including zero, uses the definition's own pixel width. Height
                // comes from the line thickness, never from the container.
                var instance = new Infragistics.Reports.Instance.HorizontalLine(this.Line)
                                   {
                                       PositionXInPx = boundaries.Left,
                                       PositionYInPx = boundaries.Top,
                                       WidthInPx = double.IsNaN(this.Line.Width.Value)
                                                       ? boundaries.Width
                                                       : this.Line.Width.InPixels,
                                       HeightInPx = this.Line.LineThickness.InPixels
                                   };

                // Bindings are resolved on the instance after it is sized. Status becomes Finished
                // only after this call returns, so a failure here leaves the earlier status in
                // place.
                Host.ResolveBindings(instance);

                this.ProcessingStatus = ProcessingStatus.Finished;
                return instance;
            }
            catch (InternalEngineException) { throw; }
            catch (Exception ex)
            {
                // Any failure other than an engine exception is wrapped with a message built from
                // this item's definition, and the original exception is kept as the inner
                // exception.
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
            // Restart is refused unless processing has not started or has already finished.
            DataContract.Precondition(() => this.ProcessingStatus == ProcessingStatus.NotStarted ||
                                            this.ProcessingStatus == ProcessingStatus.Finished,
                                      SR.CannotRestartUnfinishedProccessingcursor);
            this.ProcessingStatus = ProcessingStatus.NotStarted;
        }

        #endregion Restart

        #endregion Implementation of IReportItemProcessor

        #region Factory Method

        [ControlProcessorFactory(typeof(Infragistics.Reports.HorizontalLine))]
        internal static IReportItemProcessor LineProcessorFactory(Infragistics.Reports.ReportItem item, IControlProcessorHost host)
        {
            // The attribute binds this factory to HorizontalLine definitions, and the cast throws
            // InvalidCastException for any other item type.
            return new HorizontalLineProcessor((Infragistics.Reports.HorizontalLine)item, host);
        }
        #endregion Factory Method

        #region Private Properties

        private Infragistics.Reports.HorizontalLine Line { get; set; }
        private IControlProcessorHost Host { get; set; }

        #endregion Private Properties
    }
}
