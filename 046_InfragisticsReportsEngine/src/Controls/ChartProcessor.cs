/*
 * Turns a chart definition into a chart instance placed at the given boundaries. It adds one
 * instance series per definition series, each carrying the data source id the host resolves for
 * it. The RequireDataStore attribute links the processor to ChartDataStoreRequirements and
 * ChartDataStoreLoader, which later fill those series with data. ProcessingStatus goes from Idle
 * to Processed on a successful ProcessItem and back to Idle through Restart.
 */
using System;
using System.Linq;
using Infragistics.Models.Data;
using IR = Infragistics.Reports;
using IRI = Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine.Controls
{
    [RequireDataStore(typeof(ChartDataStoreRequirements), typeof(ChartDataStoreLoader))]
    internal class ChartProcessor : IReportItemProcessor
    {
        internal ChartProcessor(Chart chart, IControlProcessorHost host)
        {
            Chart = chart;
            Host = host;
            ProcessingStatus = ProcessingStatus.Idle;
        }

        public ProcessingStatus ProcessingStatus
        {
            get;
            private set;
        }

        public IR.ReportItem ReportItemDefinition
        {
            get { return Chart; }
        }

        public IRI.ReportItem ProcessItem(Rectangle boundaries)
        {
            DataContract.NotNull(boundaries, "boundaries");

            // Engine exceptions pass through unchanged; any other failure is wrapped in
            // InternalProcessorException with the chart processing message.
            try
            {
                // Position comes from the top-left of the boundaries, but size comes from the
                // definition's own width and height in pixels.
                var chart = new IRI.Chart(Chart)
                                {
                                    PositionXInPx = boundaries.Left,
                                    PositionYInPx = boundaries.Top,
                                    WidthInPx = Chart.Width.InPixels,
                                    HeightInPx = Chart.Height.InPixels,
                                };
                
                Host.ResolveBindings(chart);

                // DataMapping starts empty; data is attached later by series index, which matches
                // the order in which series are added here.
                foreach (var series in Chart.ChartSeries.Select(series => new IRI.ChartSeries(series)
                                                                               {
                                                                                   DataMapping = String.Empty,
                                                                                   ReportDataSourceId = Host.GetReportDataSourceId(series)
                                                                               }))
                {
                    chart.ChartSeries.Add(series);
                }

                // Reached only on success, so a failed call leaves the status unchanged.
                ProcessingStatus = ProcessingStatus.Processed;
                return chart;
            }
            catch (InternalEngineException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new InternalProcessorException(SR.ChartProcessingErrorMsg, ex);
            }
        }

        public void Cancel()
        {
            // Forwards to the host; ProcessingStatus is left as it is.
            Host.Cancel();
        }

        public void Restart()
        {
            // Restart is allowed only from Idle or Processed; any other status fails the
            // precondition with the unfinished-cursor message.
            DataContract.Precondition(() => ProcessingStatus == ProcessingStatus.Idle || ProcessingStatus == ProcessingStatus.Processed, SR.CannotRestartUnfinishedProccessingcursor);

            ProcessingStatus = ProcessingStatus.Idle;
        }

        [ControlProcessorFactory(typeof(IR.Chart))]
        internal static IReportItemProcessor ChartProcessorFactory(IR.ReportItem item, IControlProcessorHost host)
        {
            return new ChartProcessor((IR.Chart)item, host);
        }

        private IR.Chart Chart { get; set; }

        private IControlProcessorHost Host { get; set; }
    }
}
