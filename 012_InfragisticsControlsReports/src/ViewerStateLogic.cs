namespace Infragistics.Controls.Reports
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Infragistics.Reports;
    using Infragistics.Reports.Client;
    using Infragistics.Reports.Engine;

    /// <summary>
    /// The viewer state machine's work that does not touch the control: page settings of the
    /// current report and the start of an export over the current processing session.
    /// </summary>
    internal sealed class ViewerStateLogic
    {
        private readonly IErrorNotifier _errorNotifier;
        private readonly IExportCompletedNotifier _exportCompletedNotifier;
        private readonly IReportExporterEventsNotifier _exportEventsNotifier;

        public ViewerStateLogic(IErrorNotifier errorNotifier, IExportCompletedNotifier exportCompletedNotifier, IReportExporterEventsNotifier exportEventsNotifier)
        {
            this._errorNotifier = errorNotifier;
            this._exportCompletedNotifier = exportCompletedNotifier;
            this._exportEventsNotifier = exportEventsNotifier;
        }

        /// <summary>
        /// Gets or sets the session whose report is shown.
        /// </summary>
        public IProcessingSessionStateMachine ProcessingSession { get; set; }

        /// <summary>
        /// Returns the report's own page settings as plain data in pixels (1/96 inch, as the print service compares them with the printable area), or null while no report
        /// is there to read them from.
        /// </summary>
        public PageSettingsData CreatePageSettingsData()
        {
            PageSettings pageSettings = this.ProcessingSession != null ? this.ProcessingSession.GetPageSettings() : null;
            if (pageSettings == null || pageSettings.PaperSize == null)
            {
                return null;
            }

            var data = new PageSettingsData
            {
                IsLandscape = pageSettings.Landscape,
                Width = pageSettings.PaperSize.Width.InPixels,
                Height = pageSettings.PaperSize.Height.InPixels
            };

            if (pageSettings.Margin != null)
            {
                data.LeftMargin = pageSettings.Margin.Left.InPixels;
                data.TopMargin = pageSettings.Margin.Top.InPixels;
                data.RightMargin = pageSettings.Margin.Right.InPixels;
                data.BottomMargin = pageSettings.Margin.Bottom.InPixels;
            }

            return data;
        }

        /// <summary>
        /// Starts exporting the processed report to the stream. Completion, with or without an
        /// error, is reported to the export-completed notifier; progress goes to the events notifier.
        /// </summary>
        public IReportExporter Export(Stream targetStream, string renderingFormat, IViewboxFactory viewboxFactory, IEnumerable<EmbeddedFont> embeddedFonts, int totalPages)
        {
            if (this.ProcessingSession == null)
            {
                throw new ReportViewerException(SR.ReportProcessingNotStartedErrorMsg);
            }

            IReportExporter exporter = this.ProcessingSession.GetReportExporter();
            var callback = new ExportCallback
            {
                Notifier = this._exportEventsNotifier,
                CompletedCallback = new AsyncReportProcessorAction<Stream>
                {
                    Result = stream => this._exportCompletedNotifier.NotifyExportCompleted(new ExportCompletedEventArgs { Stream = stream, Format = renderingFormat }),
                    AsyncError = ex => this._exportCompletedNotifier.NotifyExportCompleted(new ExportCompletedEventArgs { Stream = targetStream, Format = renderingFormat, Error = ex })
                }
            };

            return exporter.Export(null, targetStream, renderingFormat, callback, embeddedFonts, totalPages);
        }
    }
}
