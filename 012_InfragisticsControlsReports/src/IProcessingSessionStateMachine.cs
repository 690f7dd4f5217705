using System;
using System.Collections.Generic;
using System.Printing;
using Infragistics.Reports;
using Infragistics.Reports.Client;
using Infragistics.Reports.Engine;
using Infragistics.Reports.Instance;
using System.Reflection;
using Parameter = Infragistics.Reports.Engine.Parameter;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Interface declaring properties and methods for managing report processing.
    /// </summary>
    internal interface IProcessingSessionStateMachine
    {
        /// <summary>
        /// Gets or sets the report definition.
        /// </summary>
        Report ReportDefinition { get; set; }

        /// <summary>
        /// Gets or sets the report processing mode.
        /// </summary>
        ReportProcessingMode ProcessingMode { get; set; }

        /// <summary>
        /// Gets or sets the report definition uri.
        /// </summary>
        Uri DefinitionUri { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether report definition stream is set.
        /// </summary>
        bool DefinitionStreamSet { get; set; }

        /// <summary>
        /// Gets or sets the report server uri.
        /// </summary>
        Uri ServerUri { get; set; }

        /// <summary>
        /// Gets or sets the dictionary of report parameters.
        /// </summary>
        IDictionary<string, string> SelectedParameterValues { get; set; }

        /// <summary>
        /// Gets a value indicating whether render is in progress.
        /// </summary>
        bool RenderInProgress { get; }

        /// <summary>
        /// Gets collection of all embedded images.
        /// </summary>
        IEnumerable<EmbeddedImage> EmbeddedImages { get; }

        /// <summary>
        /// Occurs when the specific page is available.
        /// </summary>
        event EventHandler<ProcessingSessionPageAvailableEventArgs> PageAvailable;

        /// <summary>
        /// Occurs when the processing has been completed.
        /// </summary>
        event EventHandler<ReportProcessorEventArgs> ProcessingCompleted;

        /// <summary>
        /// Occurs when the repagination has been completed.
        /// </summary>
        event EventHandler<ReportProcessorEventArgs> RepaginatingCompleted;

        /// <summary>
        /// Occurs when the process of cancellation has been completed.
        /// </summary>
        event EventHandler<ReportProcessorEventArgs> CancelProcessingCompleted;

        /// <summary>
        /// Occurs when the report has been sent to the printer.
        /// </summary>
        event EventHandler<PrintServiceStartedEventArgs> PrintStarted;

        /// <summary>
        /// Occurs when the report printing has been completed.
        /// </summary>
        event EventHandler<PrintServiceFinishedEventArgs> PrintFinished;

        /// <summary>
        /// Occurs when the page is ready.
        /// </summary>
        event EventHandler<PrintServicePageReadyEventArgs> PageReady;

        /// <summary>
        /// Occurs when the print dialog is opened.
        /// </summary>
        event EventHandler<EventArgs> PrintDialogOpened;

        /// <summary>
        /// Occurs when the print dialog is closed.
        /// </summary>
        event EventHandler<PrintServicePrintDialogClosedEventArgs> PrintDialogClosed;

        /// <summary>
        /// Occurs when the process of preparing before printing is started.
        /// </summary>
        event EventHandler<PrintServicePreparingStartedEventArgs> PrintPreparingStarted;

        /// <summary>
        /// Occurs when the process of preparing before printing is finished.
        /// </summary>
        event EventHandler<PrintServicePreparingFinishedEventArgs> PrintPreparingFinished;
        
        /// <summary>
        /// Creates the report processor.
        /// </summary>
        /// <param name="renderingEngineFactory">Object responsible for creating rendering engine.</param>
        /// <param name="externalDataSources">Collection of external data sources.</param>
        /// <param name="reportDefinition">The report definition to render.</param>
        /// <param name="reportAssembly">Assembly containing report definition and external data sources.</param>
        /// <returns>True if session is successfully created; otherwise false.</returns>
        bool CreateProcessor(IRenderingEngineFactory renderingEngineFactory, IEnumerable<IExternalDataSource> externalDataSources, Report reportDefinition, Assembly reportAssembly);
        
        /// <summary>
        /// Process the report.
        /// </summary>
        /// <param name="pageSettingsData">Object containing page settings settings.</param>
        void ProcessReport(PageSettingsData pageSettingsData);
        
        /// <summary>
        /// Gets specific page from the server.
        /// </summary>
        /// <param name="pageNumber">Index of requested page.</param>
        /// <param name="callback">Callback to invoke when page is available.</param>
        void GetPage(int pageNumber, IAsyncReportProcessorAction<Page> callback);

        /// <summary>
        /// Checks if provided page settings are valid.
        /// </summary>
        /// <param name="settings">The page settings to check.</param>
        /// <returns>True if provided settings are valid. False otherwise.</returns>
        bool ValidPageSettings(PageSettingsData settings);

        /// <summary>
        /// Repaginates report.
        /// </summary>
        /// <param name="pageSettingsData">New settings for report render.</param>
        void Repaginate(PageSettingsData pageSettingsData);

        /// <summary>
        /// Prints report with provided settings.
        /// </summary>
        /// <param name="currentPageSettingsData">Settings give to viewer (to safely change them).</param>
        void Print(PageSettingsData currentPageSettingsData);
        
        /// <summary>
        /// Cancels pending printing operation.
        /// </summary>
        void CancelPrinting();
        
        /// <summary>
        /// Prepares to dispose and dispose object.
        /// </summary>
        void Close();

        /// <summary>
        /// Checks if processor has ended report processing.
        /// </summary>
        /// <returns>True if processing is ended, otherwise false.</returns>
        bool HasEndedProcessing();

        /// <summary>
        /// Checks if processor has ended repatinating of report.
        /// </summary>
        /// <returns>True if repaginating is ended, otherwise false.</returns>
        bool HasEndedRepaginating();
        
        /// <summary>
        /// Gets object enabling to export report data.
        /// </summary>
        /// <returns>Object enabling to export report data.</returns>
        IReportExporter GetReportExporter();

        /// <summary>
        /// Gets page settings of current report.
        /// </summary>
        /// <returns>Object with page settings.</returns>
        PageSettings GetPageSettings();

        /// <summary>
        /// Gets the parameters values.
        /// </summary>
        /// <param name="selectedParameterValues">The selected parameters values.</param>
        /// <param name="action">The action.</param>
        void GetParametersValues(IDictionary<string, string> selectedParameterValues, IAsyncReportProcessorAction<IEnumerable<Parameter>> action);

        /// <summary>
        /// Calls the action with the page count once it resolves.
        /// </summary>
        /// <param name="callback">Callback to invoke when page is available.</param>
        void PageCount( IAsyncReportProcessorAction<int> callback);

        /// <summary>
        /// Prints report with provided settings.
        /// </summary>
        /// <param name="currentPageSettingsData">Settings give to viewer (to safely change them).</param>
        /// <param name="printTicket">A PrintTicket that defines attributes such as orientation or intended media size for the PrintQueue.</param>
        /// <param name="printer">Queue to which to print.</param>
        /// <param name="range">The range of pages to print.</param>
        /// <param name="displayPrintDialogOnConflict">if set to <c>true</c> [when validation occur we should display the print dialog].</param>
        void Print(PageSettingsData currentPageSettingsData, PrintTicket printTicket, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false);

        /// <summary>
        /// Prints report with provided settings.
        /// </summary>
        /// <param name="currentPageSettingsData">Settings give to viewer (to safely change them).</param>
        /// <param name="paperSettings">The paper settings.</param>
        /// <param name="printer">Queue to which to print.</param>
        /// <param name="range">The range of pages to print.</param>
        /// <param name="displayPrintDialogOnConflict">if set to <c>true</c> [when validation occur we should display the print dialog].</param>
        void Print(PageSettingsData currentPageSettingsData, PaperSettings paperSettings, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false);
    }
}
