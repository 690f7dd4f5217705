namespace Infragistics.Controls.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Printing;
    using System.Reflection;
    using Infragistics.Models.Presentation;
    using Infragistics.Reports;
    using Infragistics.Reports.Client;
    using Infragistics.Reports.Engine;
    using Infragistics.Reports.Instance;
    using Parameter = Infragistics.Reports.Engine.Parameter;

    /// <summary>
    /// One processing session of the viewer: the engine that processes the report (local or
    /// remote) and the print service over it. The viewer makes a new session for every render and
    /// drops the old one.
    /// </summary>
    internal sealed class ProcessingSessionStateMachine : IProcessingSessionStateMachine
    {
        private readonly IErrorNotifier _errorNotifier;
        private readonly Func<Page, RenderedObject> _renderForPrinting;
        private IReportProcessor _processor;
        private IReportPrintService _printService;
        private bool _renderInProgress;

        public ProcessingSessionStateMachine(IErrorNotifier errorNotifier, Func<Page, RenderedObject> renderForPrinting)
        {
            this._errorNotifier = errorNotifier;
            this._renderForPrinting = renderForPrinting;
        }

        #region Properties

        public Report ReportDefinition { get; set; }

        public ReportProcessingMode ProcessingMode { get; set; }

        public Uri DefinitionUri { get; set; }

        public bool DefinitionStreamSet { get; set; }

        public Uri ServerUri { get; set; }

        public IDictionary<string, string> SelectedParameterValues { get; set; }

        public bool RenderInProgress
        {
            get { return this._renderInProgress; }
        }

        public IEnumerable<EmbeddedImage> EmbeddedImages
        {
            get
            {
                return this.ReportDefinition != null && this.ReportDefinition.EmbeddedImages != null
                    ? this.ReportDefinition.EmbeddedImages
                    : Enumerable.Empty<EmbeddedImage>();
            }
        }

        #endregion

        #region Events

        public event EventHandler<ProcessingSessionPageAvailableEventArgs> PageAvailable;
        public event EventHandler<ReportProcessorEventArgs> ProcessingCompleted;
        public event EventHandler<ReportProcessorEventArgs> RepaginatingCompleted;
        public event EventHandler<ReportProcessorEventArgs> CancelProcessingCompleted;
        public event EventHandler<PrintServiceStartedEventArgs> PrintStarted;
        public event EventHandler<PrintServiceFinishedEventArgs> PrintFinished;
        public event EventHandler<PrintServicePageReadyEventArgs> PageReady;
        public event EventHandler<EventArgs> PrintDialogOpened;
        public event EventHandler<PrintServicePrintDialogClosedEventArgs> PrintDialogClosed;
        public event EventHandler<PrintServicePreparingStartedEventArgs> PrintPreparingStarted;
        public event EventHandler<PrintServicePreparingFinishedEventArgs> PrintPreparingFinished;

        #endregion

        #region Methods

        /// <summary>
        /// Creates the engine: the remote one when a server is set, else the local one over the
        /// report definition and its assembly. Returns false when there is nothing to process.
        /// </summary>
        public bool CreateProcessor(IRenderingEngineFactory renderingEngineFactory, IEnumerable<IExternalDataSource> externalDataSources, Report reportDefinition, Assembly reportAssembly)
        {
            if (reportDefinition != null)
            {
                this.ReportDefinition = reportDefinition;
            }

            if (this.ReportDefinition == null && this.DefinitionUri == null)
            {
                return false;
            }

            var reportSource = new ReportSource { Uri = this.DefinitionUri, Report = this.ReportDefinition };
            this._processor = this.ServerUri != null
                ? renderingEngineFactory.CreateRemoteEngine(reportSource, this.ServerUri)
                : renderingEngineFactory.CreateLocalEngine(reportSource, reportAssembly, externalDataSources);

            this._processor.PageAvailable += this.ProcessorPageAvailable;
            this._processor.ProcessReportCompleted += this.ProcessorProcessReportCompleted;
            this._processor.RepaginationCompleted += this.ProcessorRepaginationCompleted;
            this._processor.CancelProcessingCompleted += this.ProcessorCancelProcessingCompleted;

            this._printService = new ReportPrintService(this._processor, this._renderForPrinting);
            this._printService.PrintStarted += (s, e) => this.PrintStarted?.Invoke(this, e);
            this._printService.PrintFinished += (s, e) => this.PrintFinished?.Invoke(this, e);
            this._printService.PageReady += (s, e) => this.PageReady?.Invoke(this, e);
            this._printService.PrintDialogOpened += (s, e) => this.PrintDialogOpened?.Invoke(this, e);
            this._printService.PrintDialogClosed += (s, e) => this.PrintDialogClosed?.Invoke(this, e);
            this._printService.PreparingStarted += (s, e) => this.PrintPreparingStarted?.Invoke(this, e);
            this._printService.PreparingFinished += (s, e) => this.PrintPreparingFinished?.Invoke(this, e);
            return true;
        }

        public void ProcessReport(PageSettingsData pageSettingsData)
        {
            this._renderInProgress = true;
            this._processor.ProcessReport(this.SelectedParameterValues, pageSettingsData, this.CreateErrorReportingAction<int>());
        }

        public void GetPage(int pageNumber, IAsyncReportProcessorAction<Page> callback)
        {
            this._processor.GetPage(pageNumber, callback);
        }

        /// <summary>
        /// Settings are valid when the paper has a size and the margins leave room on it.
        /// </summary>
        public bool ValidPageSettings(PageSettingsData settings)
        {
            return settings != null &&
                settings.Width > 0 && settings.Height > 0 &&
                settings.LeftMargin >= 0 && settings.RightMargin >= 0 && settings.TopMargin >= 0 && settings.BottomMargin >= 0 &&
                settings.LeftMargin + settings.RightMargin < settings.Width &&
                settings.TopMargin + settings.BottomMargin < settings.Height;
        }

        public void Repaginate(PageSettingsData pageSettingsData)
        {
            this._renderInProgress = true;
            this._processor.Repaginate(pageSettingsData, this.CreateErrorReportingAction<int>());
        }

        public void Print(PageSettingsData currentPageSettingsData)
        {
            this._printService.PrintWithDialog(currentPageSettingsData);
        }

        public void Print(PageSettingsData currentPageSettingsData, PrintTicket printTicket, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false)
        {
            this._printService.Print(currentPageSettingsData, printTicket, printer, range, displayPrintDialogOnConflict);
        }

        public void Print(PageSettingsData currentPageSettingsData, PaperSettings paperSettings, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false)
        {
            this._printService.Print(currentPageSettingsData, paperSettings, printer, range, displayPrintDialogOnConflict);
        }

        public void CancelPrinting()
        {
            if (this._printService != null)
            {
                this._printService.Cancel();
            }
        }

        /// <summary>
        /// Stops the engine and lets it free the report's resources; the session raises no more
        /// page events afterwards.
        /// </summary>
        public void Close()
        {
            this._renderInProgress = false;
            if (this._processor == null)
            {
                return;
            }

            this._processor.PageAvailable -= this.ProcessorPageAvailable;
            this._processor.ProcessReportCompleted -= this.ProcessorProcessReportCompleted;
            this._processor.RepaginationCompleted -= this.ProcessorRepaginationCompleted;

            IReportProcessor processor = this._processor;
            var action = new AsyncReportProcessorAction<bool>
            {
                Result = done => processor.CloseProcessor(),
                AsyncError = ex => processor.CloseProcessor()
            };
            processor.CancelProcessing(true, action);
        }

        public bool HasEndedProcessing()
        {
            return this._processor == null || this._processor.HasEndedProcessing();
        }

        public bool HasEndedRepaginating()
        {
            return this._processor == null || this._processor.HasEndedRepaginating();
        }

        public IReportExporter GetReportExporter()
        {
            return this._processor as IReportExporter;
        }

        public PageSettings GetPageSettings()
        {
            Report report = this.ReportDefinition ?? (this._processor != null ? this._processor.ReportDefinition : null);
            return report != null ? report.PageSettings : null;
        }

        public void GetParametersValues(IDictionary<string, string> selectedParameterValues, IAsyncReportProcessorAction<IEnumerable<Parameter>> action)
        {
            this._processor.GetParametersValues(selectedParameterValues, action);
        }

        public void PageCount(IAsyncReportProcessorAction<int> callback)
        {
            this._processor.PageCount(callback);
        }

        #endregion

        #region Private methods

        private IAsyncReportProcessorAction<T> CreateErrorReportingAction<T>()
        {
            return new AsyncReportProcessorAction<T>
            {
                Result = value => { },
                AsyncError = ex =>
                {
                    this._renderInProgress = false;
                    this._errorNotifier.CheckIfErrorOccurred(ex);
                }
            };
        }

        private void ProcessorPageAvailable(object sender, PageAvailableEventArgs e)
        {
            this.PageAvailable?.Invoke(this, new ProcessingSessionPageAvailableEventArgs(this, e));
        }

        private void ProcessorProcessReportCompleted(object sender, ReportProcessorEventArgs e)
        {
            this._renderInProgress = false;
            this.ProcessingCompleted?.Invoke(this, e);
        }

        private void ProcessorRepaginationCompleted(object sender, ReportProcessorEventArgs e)
        {
            this._renderInProgress = false;
            this.RepaginatingCompleted?.Invoke(this, e);
            // The viewer finishes a repagination the same way as a first processing.
            this.ProcessingCompleted?.Invoke(this, e);
        }

        private void ProcessorCancelProcessingCompleted(object sender, ReportProcessorEventArgs e)
        {
            this._renderInProgress = false;
            this.CancelProcessingCompleted?.Invoke(this, e);
        }

        #endregion
    }
}
