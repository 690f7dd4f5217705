/*
 * Drives a report viewer control through loading a report definition, creating a processing
 * session, streaming pages into the viewer, and running export, print, repagination and
 * cancellation, while switching the viewer's visual states and toolbar buttons. Setting the
 * definition URI, stream or server URI cancels any running work and, through ApplyAutoRender,
 * leads to Render, which builds a fresh processing session and wires its page, completion and
 * print events back to handlers in this class. Page events are marshalled onto the viewer's
 * dispatcher, and ProcessingCompleted sets the flag that export, print and repaginate require
 * before they start. Errors from every path funnel into CheckIfErrorOccurred, which can cancel
 * everything and queues the error template on the dispatcher. A set of boolean flags is shared
 * between UI calls and processing callbacks, guarded in places by two lock objects, and an
 * application-exit subscription is held during long work so that shutdown runs Cancel.
 */
namespace Infragistics.Controls.Reports
{
    #region Using directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Printing;
    using System.Reflection;
    using System.Windows.Threading;
    using Forms = System.Windows.Forms;
    using Infragistics.Models.Presentation;
    using Infragistics.Reports;
    using Infragistics.Reports.Engine;
    using Infragistics.Reports.Engine.Data;
    using Infragistics.Reports.Instance;
    using Infragistics.Reports.Client;

    using Infragistics.Controls.Reports.ViewModel;

    #endregion

    #region ViewerStateMachine class

    /// <summary>
    /// Implements the viewer state machine and also the notifier interfaces, which is why the
    /// constructor hands itself to ViewerStateLogic three times; the notifier methods
    /// NotifyExportCompleted, NotifyExportProgress and NotifyExportWarning sit near the end of the
    /// class.
    /// </summary>
    internal class ViewerStateMachine : IViewerStateMachine, IExportCompletedNotifier, IDisposable, IErrorNotifier, IReportExporterEventsNotifier
    {
        #region Fields

        private readonly XamReportViewer _viewer;
        /// <summary>
        /// Holds its own reference to the current processing session, so RecreateProcessingSession
        /// sets it and CancelProcessing clears it in step with ProcessingSession.
        /// </summary>
        private readonly ViewerStateLogic _viewerStateLogic;

        /// <summary>
        /// Serializes Render, the download callback, Cancel and GetPageOnce; Monitor locks are
        /// reentrant, so a Cancel reached through CheckIfErrorOccurred while _lock is held on the
        /// same thread does not block.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Guards reads of _processingCompleted in Export and the Print methods against the write
        /// made in ProcessingCompleted.
        /// </summary>
        private readonly object _processingCompletedLock = new object();

        /// <summary>
        /// Set by GoToErrorState once the dispatcher runs it, cleared by Render, Repaginate and
        /// ErrorClosed; ProcessingCompletedActionHelper consumes it to skip one completion.
        /// </summary>
        private bool _isOnErrorState;

        /// <summary>
        /// Render returns early while _downloading is true and _downloaded is false, so a second
        /// Render during an asynchronous download is dropped rather than queued.
        /// </summary>
        private bool _downloading;
        private bool _downloaded;

        //Render
        private bool _waitingForRender;
        /// <summary>
        /// Set when a page request fails, so the first-page branch of PageAvailable returns before
        /// clearing _waitingForRender.
        /// </summary>
        private bool _cancelPageCompletedEvent;

        // Cancel
        private bool _cancelingProcessing;
        /// <summary>
        /// While true, assigning DefinitionUri, DefinitionStream or ServerUri only stores the value
        /// and skips the cancel and auto-render step.
        /// </summary>
        private bool _changingSettingsDemarcationFlag;

        /// <summary>
        /// One of the two inputs to IsRenderReady; only a false to true change triggers
        /// ApplyAutoRender.
        /// </summary>
        private bool _isVisualReady;

        // Processing
        private bool _processingCompleted;
        /// <summary>
        /// _exporting and _printing block each other and repagination; _repaginating is passed to
        /// the viewer's processing notifications to tell repagination apart from a normal run.
        /// </summary>
        private bool _exporting;
        private bool _printing;
        private bool _repaginating;

        //Page
        private bool _pageRequiresPostProcessing;
        /// <summary>
        /// Reentrancy guard for GetPageOnce: while a page is being requested, a nested call that
        /// does not need post-processing is ignored.
        /// </summary>
        private bool _gettingPage;

        //Dispose
        private bool _disposed;

        private Uri _definitionUri;
        /// <summary>
        /// Complete bytes of the last definition stream; Render prefers it over DefinitionUri when
        /// building the report loader.
        /// </summary>
        private byte[] _definitionBuffer;
        private Uri _serverUri;

        private IReportExporter _exporter;
        /// <summary>
        /// Kept so the same stream can be handed back through NotifyExportCanceled when an export
        /// is cancelled or fails.
        /// </summary>
        private Stream _exportStream;

        /// <summary>
        /// Cache behind CurrentPageSettingsData; cleared when the definition changes, when a
        /// session is cancelled and when repagination settings are rejected, so the next read
        /// rebuilds it.
        /// </summary>
        private PageSettingsData _currentPageSettingsData;
        private Report _reportDefinition;

        /// <summary>
        /// Carries the FirstRender flag and parameter values across the asynchronous download so
        /// ReportLoaderDownloadCompleted can resume with them.
        /// </summary>
        private RenderParameters _renderParameters;

        #endregion

        #region Constructor

        internal ViewerStateMachine(XamReportViewer viewer)
        {
            this._viewer = viewer;
            this._viewerStateLogic = new ViewerStateLogic(this, this, this);
            // Starting in the waiting state makes the first page event after construction take the
            // first-page branch in PageAvailable.
            this._waitingForRender = true;
            this.RenderingEngineFactory = new RenderingEngineFactory();

            // The UiThreadHelper.DoInUiThread calls made throughout this class use this
            // dispatcher, so it must be assigned before any processing callback arrives.
            UiThreadHelper.UiThreadDispatcher = _viewer.Dispatcher;
        }

        ~ViewerStateMachine()
        {
            // The finalizer path runs the same steps as Dispose, including CancelProcessing.
            this.Dispose(false);
        }

        #endregion

        #region Public Properties

        public bool IsVisualReady
        {
            get { return _isVisualReady; }
            set
            {
                // Only a real change is acted on, so setting true twice triggers one auto-render.
                if (this._isVisualReady != value)
                {
                    this._isVisualReady = value;
                    if (this._isVisualReady)
                        ApplyAutoRender();
                }
            }
        }

        public bool IsExporting
        {
            get { return _exporting; }
        }

        public bool IsPrinting
        {
            get { return _printing; }
        }

        public IRenderingEngineFactory RenderingEngineFactory { get; set; }

        /// <summary>
        /// Assigned from the page number of each PageAvailable event, so it grows as pages arrive
        /// and equals the page count once processing completes.
        /// </summary>
        public int TotalPages { get; private set; }

        #endregion

        #region Data/Render

        public Uri DefinitionUri
        {
            get
            {
                return this._definitionUri;
            }

            set
            {
                // The value is stored even while the demarcation flag is set, so the batch of
                // settings is complete when the flag is cleared.
                this._definitionUri = value;

                if (this.ChangingSettingsDemarcationFlag) return;
                // Cancels any running session and then runs ApplyAutoRender, which starts a new
                // render only if auto-render is on and the settings are valid.
                this.CancelProcessingHelper(true, false);
            }
        }

        public Stream DefinitionStream
        {
            set
            {
                // A null stream clears the buffered definition, letting Render fall back to
                // DefinitionUri.
                if (value == null)
                {
                    this._definitionBuffer = null;
                }
                else
                {
                    // The whole stream is copied into memory and the given stream is disposed by
                    // this using block, so the caller cannot reuse it after the assignment.
                    using (Stream reportDefinition = value)
                    {
                        this._definitionBuffer = reportDefinition.ReadFully();
                    }
                }

                if (this.ChangingSettingsDemarcationFlag) return;
                this.CancelProcessingHelper(true, false);
            }
        }

        public Uri ServerUri
        {
            get
            {
                return this._serverUri;
            }

            set
            {
                // Like DefinitionUri, the value is stored first and the cancel is skipped while
                // the demarcation flag is set.
                this._serverUri = value;

                if (this.ChangingSettingsDemarcationFlag) return;
                this.CancelProcessingHelper(true, false);
            }
        }

        /// <summary>
        /// Unlike the URI setters, assigning a definition object does not cancel; it drops the
        /// cached page settings so they are rebuilt for the new definition and forces Local mode,
        /// even when assigning null.
        /// </summary>
        public Report ReportDefinition
        {
            get { return this._reportDefinition; }
            set
            {
                this._reportDefinition = value;
                this._currentPageSettingsData = null;
                this.ProcessingMode = ReportProcessingMode.Local;
            }
        }
        
        public IEnumerable<DataSource> DataSources { get; set; }

        /// <summary>
        /// Brackets a batch of setting changes: set true, assign settings, set false; only the
        /// final false triggers one cancel or render instead of one per setting.
        /// </summary>
        public bool ChangingSettingsDemarcationFlag
        {
            get
            {
                return this._changingSettingsDemarcationFlag;
            }

            set
            {
                // The flag is stored before the clears below, so the DefinitionUri and ServerUri
                // setters see it set and skip their own cancel.
                this._changingSettingsDemarcationFlag = value;

                if (value)
                {
                    this._definitionBuffer = null;
                    this.DefinitionUri = null;
                    this.ServerUri = null;
                }
                else
                {
                    // With a live session, clearing the flag cancels it and auto-renders; with
                    // none, the viewer's own ApplyAutoRender is asked to start rendering.
                    if (this.HasProcessingSession())
                    {
                        // it was unset (set to false), so Cancel
                        this.CancelProcessingHelper(true, false);
                    }
                    else
                    {
                        // it was unset (set to false), so ApplyAutoRender
                        this._viewer.ApplyAutoRender();
                    }
                }
            }
        }

        public ReportProcessingMode ProcessingMode { get; set; }

        public IDictionary<string, string> SelectedParameterValues { get; set; }

        public PageSettingsData CurrentPageSettingsData
        {
            get
            {
                // Created on first read from ViewerStateLogic and cached until one of the resets
                // clears the field.
                return this._currentPageSettingsData ?? (this._currentPageSettingsData = this._viewerStateLogic.CreatePageSettingsData());
            }

            set
            {
                this._currentPageSettingsData = value;
            }
        }

        private bool IsRenderReady
        {
            // Rendering needs both valid viewer settings and a ready visual tree; ApplyAutoRender,
            // Repaginate and GetParametersValues all return silently when this is false.
            get { return this._viewer.HasValidSettings() && this.IsVisualReady; }
        }

        #endregion

        #region Ready and Result State

        /// <summary>
        /// True from the first-page branch of PageAvailable until the requested page is rendered or
        /// fails; passed to the viewer's Render call.
        /// </summary>
        bool LoadingPage { get; set; }

        /// <summary>
        /// Null whenever no session exists; HasProcessingSession is the test used before touching
        /// it.
        /// </summary>
        private IProcessingSessionStateMachine ProcessingSession { get; set; }

        #endregion

        #region Finalizer/Dispose

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Guarded by _disposed, so repeated calls do nothing after the first.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this._disposed)
                return;

            // CancelProcessing leaves _cancelingProcessing true, so it is reset right after to
            // keep later page events from being ignored.
            this.CancelProcessing();
            this._cancelingProcessing = false;

            this._definitionBuffer = null;

            this._disposed = true;
        }

        #endregion

        #region Export

        /// <summary>
        /// Called when the exporter finishes, whether it succeeded or failed; all export state is
        /// cleared before the viewer is notified, so a handler may start a new export.
        /// </summary>
        public void NotifyExportCompleted(ExportCompletedEventArgs exportCompletedEventArgs)
        {
            this._exporting = false;

            // The panel collapse is queued with BeginInvoke on the viewer's dispatcher rather than
            // run inline.
            this._viewer.Dispatcher.BeginInvoke(new Action(this.CollapseExportPanel));
            this._exporter = null;
            // The stream is taken before the field is cleared so the error path can return it to
            // the viewer.
            Stream exportStream = this._exportStream;

            this._exportStream = null;
			
			// [Security/Trusted_Application] Unsubscribe from ApplicationExit event as we no longer need to Cancel Export.
            this.UnsubscribeFromApplicationExit();

            // On failure the viewer gets the cancel notification with the error and stream, then
            // the error is shown as non-fatal without cancelling processing or raising the
            // rendering error event.
            if (exportCompletedEventArgs.Error != null)
            {
                _viewer.NotifyExportCanceled(exportCompletedEventArgs.Error, exportStream);
                this.CheckIfErrorOccurred(exportCompletedEventArgs.Error, false, false);
            }
            else
                _viewer.NotifyExportCompleted(exportCompletedEventArgs);
        }

        /// <summary>
        /// Requires that no export or print is running and that processing has completed; each
        /// check throws a ReportViewerException with its own message.
        /// </summary>
        public void Export(Stream targetStream, string renderingFormat, IViewboxFactory viewboxFactory, IEnumerable<EmbeddedFont> embeddedFonts)
        {
            if (this.IsExporting)
            {
                throw new ReportViewerException(Infragistics.Reports.Engine.SR.ExportAlreadyInProgressErrorMsg);
            }

            if (this.IsPrinting)
            {
                throw new ReportViewerException(Infragistics.Reports.Engine.SR.CannotPrintAndExportAtTheSameTime);
            }

            lock (_processingCompletedLock)
            {
                if (!this._processingCompleted)
                    throw new ReportViewerException(SR.ReportHasNotFinishedLoadingErrorMsg);
            }

            // The visual state is set to Loaded before ExportingExpanded, then progress starts at
            // NaN until NotifyExportProgress supplies a percentage.
            this._viewer.SetVisualState("Loaded");
            this._exporting = true;

            this._viewer.SetExportProgress(double.NaN);
            this._viewer.SetVisualState("ExportingExpanded");
            this._exportStream = targetStream;

            try
            {
                // [Security/Trusted_Application] Subscribe to ApplicationExit so we can cancel Export and close the export file
                this.SubscribeToApplicationExit();

                // The returned exporter is kept so CancelExport and CancelProcessing can stop it;
                // TotalPages tells it how many pages the finished report has.
                this._exporter = this._viewerStateLogic.Export(targetStream, renderingFormat, viewboxFactory, embeddedFonts, this.TotalPages);
                this._viewer.NotifyExportStarted();
            }
            catch (ReportViewerException)
            {
                // NOTE: If a ReportViewerException was thrown, then the call to ExportAsync failed.
                this.UnsubscribeFromApplicationExit();
                // On a ReportViewerException every export change made above is undone before
                // rethrowing, leaving the machine as it was before the call.
                this.CollapseExportPanel();
                this._exporting = false;
                this._exporter = null;
                this._exportStream = null;
                throw;
            }
        }

        #endregion

        #region Render

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="We need this in order to be able to report the exceptions to the user.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "ReportLoader involves an async call. It is disposed in the DownloadCompleted event handler.")]
        public void Render(bool firstRender, IDictionary<string, string> selectedParameterValues)
        {
            // Packs the arguments so they survive the asynchronous download path.
            RenderParameters renderParameters = new RenderParameters() { FirstRender = firstRender, SelectedParameterValues = selectedParameterValues };

            // Returns without effect when there is no definition object and the render settings
            // are missing or incomplete, or while a download is still running.
            if (((this._viewer.ReportDefinition == null && (this._viewer.RenderSettings == null || !this._viewer.RenderSettings.IsRequiredConfigurationSet()))) || (this._downloading && !this._downloaded))
                return;

            lock (this._lock)
            {
                // A non-first render needs an existing session; without one it is promoted to a
                // first render so the parameter check runs.
                if (!firstRender && !this.HasProcessingSession())
                    renderParameters.FirstRender = true;

                // Cancels any existing session and builds a new one, Local when ProcessingMode is
                // Local and Server otherwise.
                RecreateProcessingSession(ProcessingMode == ReportProcessingMode.Local);
                this._viewer.DisableToolbar();
                this._isOnErrorState = false;
                // Errors from the previous run are forgotten before the loading template is shown.
                this.SetViewerLoadingState();

                // Try to download the report from a server
                var clientRenderSettings = this._viewer.RenderSettings as ClientRenderSettings;
                // A download is attempted only when no definition object was supplied and the
                // render settings are client settings; every other case renders straight away.
                if (ReportDefinition == null && clientRenderSettings != null)
                {
                    this._downloading = true;
                    this._renderParameters = renderParameters;

                    // A buffered definition stream takes priority over DefinitionUri.
                    var reportLoader = this._definitionBuffer != null ? new ReportLoader(this._definitionBuffer) : new ReportLoader(this.DefinitionUri);
                    
                    reportLoader.DownloadCompleted += this.ReportLoaderDownloadCompleted;
                    // Continues asynchronously in ReportLoaderDownloadCompleted, which also
                    // disposes the loader.
                    reportLoader.LoadReportAsync();
                }
                else
                {
                    // Prepare report locally
                    this._downloading = false;
                    // Marking the definition as downloaded keeps the download guard at the top of
                    // Render from blocking later renders.
                    this._downloaded = true;

                    RenderHelper(renderParameters, null, null);
                }
            }
        }

        /// <summary>
        /// Returns null for a null input; otherwise every source must name a target, an IEnumerable
        /// items source is wrapped directly, a non-enumerable one is accepted only if the
        /// reflection-based wrapper recognises its type, and anything else, including a null items
        /// source, throws; an empty input yields an empty list.
        /// </summary>
        private static IEnumerable<IExternalDataSource> CreateExternalDataSourceCollection(IEnumerable<DataSource> dataSources)
        {
            // Create the IExternalDataSource from the dataSources.
            if (dataSources != null)
            {
                if (!CheckDataSourceNames(dataSources))
                {
                    throw new ReportViewerException(SR.ExternalDataSourceTargetNameNullErrorMsg);
                }

                List<IExternalDataSource> externalDataSourceCollection = new List<IExternalDataSource>();

                foreach (DataSource dataSource in dataSources)
                {
                    IEnumerable enumerable = dataSource.ItemsSource as IEnumerable;
                    if (enumerable != null)
                    {
                        externalDataSourceCollection.Add(new EnumerableExternalDataSource(dataSource.TargetDataSource, enumerable));
                    }
                    else
                    {
                        // since there's no appropriate interface to cast to and the item source is not
                        // IEnumerable, we're going to try to reflect into the type to get the sources out
                        if (dataSource.ItemsSource == null)
                        {
                            throw new ReportViewerException(SR.ExternalDataSourceNullErrorMsg(dataSource.TargetDataSource));
                        }

                        Type itemsSourceType = dataSource.ItemsSource.GetType();
                        if (RiaServicesReflectionBasedExternalDataSource.IsRiaServicesDataSource(itemsSourceType))
                        {
                            externalDataSourceCollection.Add(new RiaServicesReflectionBasedExternalDataSource(dataSource.TargetDataSource, dataSource.ItemsSource));
                        }
                        else
                        {
                            throw new ReportViewerException(SR.ExternalDataSourceUnknownTypeErrorMsg(dataSource.ItemsSource.GetType().FullName, dataSource.TargetDataSource));
                        }
                    }
                }

                return externalDataSourceCollection;
            }
            return null;
        }

        private static bool CheckDataSourceNames(IEnumerable<DataSource> dataSources)
        {
            // All returns true for an empty sequence, so no data sources passes this check.
            return dataSources.All((DataSource dataSource) => !string.IsNullOrEmpty(dataSource.TargetDataSource));
        }

        /// <summary>
        /// Runs under _lock, so it cannot interleave with Render or Cancel on another thread.
        /// </summary>
        private void ReportLoaderDownloadCompleted(object sender, ReportDownloadCompletedEventArgs e)
        {
            lock(this._lock)
            {
                var reportLoader = (ReportLoader)sender;

                try
                {
                    // The flags are updated before rendering so the Render guard no longer treats
                    // a download as pending.
                    this._downloaded = true;
                    this._downloading = false;

                    reportLoader.DownloadCompleted -= this.ReportLoaderDownloadCompleted;

                    // On success the downloaded report and the assembly from the loader go to
                    // RenderHelper; on failure the error is shown as fatal, which also cancels the
                    // session.
                    if (e.Error == null)
                        this.RenderHelper(this._renderParameters, e.Report, reportLoader.LoadAssemblyFromUri());
                    else
                        this.CheckIfErrorOccurred(e.Error);
                }
                finally
                {
                    // The loader is disposed in finally, so it is released even if rendering
                    // throws.
                    if (reportLoader != null)
                        reportLoader.Dispose();
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch all possible errors.")]
        private void RenderHelper(RenderParameters renderParameters, Report reportDefinition, Assembly reportAssembly)
        {
            // Try to prepare the external data sources for passing to the report. 
            // Try to set the report definition property 
            // If an exception occurs, propagate to the UI

            bool firstRender = renderParameters.FirstRender;
            // Only the two packed values are read; the definition object and assembly come from
            // the arguments, which are null on the local path.
            IDictionary<string, string> selectedParameterValues = renderParameters.SelectedParameterValues;

            bool continueRendering;
            try
            {
                // Subscribed before anything can fail, so an exit during processing still triggers
                // Cancel.
                this.SubscribeToApplicationExit();
                IEnumerable<IExternalDataSource> externalDataSourceCollection = CreateExternalDataSourceCollection(this.DataSources);
                // Any exception from building data sources or the processor lands in the catch
                // below; a false result ends the render quietly with no error shown.
                continueRendering = ProcessingSession.CreateProcessor(this.RenderingEngineFactory, externalDataSourceCollection, reportDefinition, reportAssembly);
            }
            catch (Exception ex)
            {
                // An exception occurred. Set the error state and do not try to specify the report definition.
                this.CheckIfErrorOccurred(ex);
                // The error has already been shown and processing cancelled, so nothing else runs.
                return;
            }

            if (continueRendering)
            {
                // Parameter values are handed to the session before either branch needs them.
                ProcessingSession.SelectedParameterValues = selectedParameterValues;

                // A first render goes through the viewer's parameter check; later renders skip it
                // and process the report directly.
                if (firstRender)
                    _viewer.CheckForReportParameters(true, false);
                else
                    this.ProcessReport();
            }
        }

        #endregion

        #region CheckIfErrorOccurred

        /// <summary>
        /// Defaults to a fatal error that cancels processing and raises the rendering error event.
        /// </summary>
        public bool CheckIfErrorOccurred(Exception ex)
        {
            return this.CheckIfErrorOccurred(ex, true);
        }

        /// <summary>
        /// Keeps the rendering error event on and lets the caller choose whether processing stops.
        /// </summary>
        public bool CheckIfErrorOccurred(Exception ex, bool stopProcessing)
        {
            return this.CheckIfErrorOccurred(ex, stopProcessing, true);
        }

        #endregion

        #region ApplyAutoRender/Refresh/Repaginate

        public void ApplyAutoRender()
        {
            // Does nothing unless the viewer's AutoRender is on.
            if (!this._viewer.AutoRender) return;

            // Display the empty template
            if (!this._viewer.HasValidSettings())
            {
                // With invalid settings the empty template is shown even before the visual tree is
                // ready.
                this._viewer.SetVisualState("Empty");
                return;
            }

            // A render already in progress is left to finish rather than restarted.
            if (this.HasProcessingSession() && this.ProcessingSession.RenderInProgress) return;
            // If we don't have all the data needed to render yet, return.
            if (!this.IsRenderReady)
                return;

            this._viewer.NotifyReportProcessingRequested();
            // Always a first render, using the parameter values the viewer reads from its
            // bindings.
            this.Render(true, this._viewer.GetParameterValuesFromBinding());
        }

        /// <summary>
        /// Requires completed processing and no export or print, each throwing; when render
        /// prerequisites are missing it returns silently.
        /// </summary>
        public void Repaginate(PageSettingsData pageSettingsData)
        {
            // NOTE: The current process has not completed. Do not start another process
            if (!this._processingCompleted)
                throw new ReportViewerException(SR.ReportHasNotFinishedLoadingErrorMsg);

            if (this.IsExporting)
                throw new ReportViewerException(Infragistics.Reports.Engine.SR.CannotRepaginateAndExportAtTheSameTime);

            if (this.IsPrinting)
                throw new ReportViewerException(Infragistics.Reports.Engine.SR.CannotRepaginateAndPrintAtTheSameTime);

            if (!this._viewer.HasValidSettings() || !this.IsVisualReady || !this.IsRenderReady)
                return;

            // Rejected settings clear the cached page settings, so the next read falls back to
            // freshly created defaults, before the exception is thrown.
            if (!this.ProcessingSession.ValidPageSettings(pageSettingsData))
            {
                this.CurrentPageSettingsData = null;
                throw new ReportViewerException(SR.InvalidPageSettingsErrorMsg);
            }

            // Stored before starting so Print and later ProcessReport calls use the new layout.
            this.CurrentPageSettingsData = pageSettingsData;

            this._viewer.SetVisualState("Loading");
            this._viewer.DisableToolbar();
            this._isOnErrorState = false;
            // Waiting for render again makes the first page event after repagination reset the
            // viewer to page 1.
            this._waitingForRender = true;
            this.ClearPageContainer();

            // [Security/Trusted_Application] Subscribe to ApplicationExit so we can cancel Repagination
            this.SubscribeToApplicationExit();

            this._repaginating = true;
            // Cleared so Export and Print refuse to start until ProcessingCompleted sets it again.
            this._processingCompleted = false;
            this._viewer.NotifyProcessingStarted(this._repaginating);
            this.ProcessingSession.Repaginate(pageSettingsData);
        }

        #endregion

        #region Cancel

        /// <summary>
        /// Needs a live session; Cancel calls it before CancelProcessing for that reason, and the
        /// viewer hears a canceled print finish.
        /// </summary>
        public void CancelPrinting()
        {
            this._printing = false;

            this.UnsubscribeFromApplicationExit();
            this.ProcessingSession.CancelPrinting();

            this._viewer.NotifyPrintFinished(new PrintFinishedEventArgs(true));
        }

        /// <summary>
        /// Collapses the panel and notifies the viewer even when no exporter is running, in which
        /// case the stream passed may be null.
        /// </summary>
        public void CancelExport()
        {
            this.UnsubscribeFromApplicationExit();
            this.CollapseExportPanel();

            // Taken before the field is cleared so the viewer receives the stream that was being
            // written.
            Stream exportStream = this._exportStream;

            if (this._exporter != null)
            {
                this._exporter.CancelExport(null);
                this._exporter = null;
                this._exportStream = null;
                this._exporting = false;
            }

            this._viewer.NotifyExportCanceled(null, exportStream);
        }

        /// <summary>
        /// The order matters: export and print are cancelled while the session still exists, then
        /// CancelProcessing closes and drops the session.
        /// </summary>
        public void Cancel()
        {
            lock (this._lock)
            {
                if (this.IsExporting)
                {
                    this.CancelExport();
                }

                if (this.IsPrinting)
                {
                    this.CancelPrinting();
                }

                this.CancelProcessing();
                this.UnsubscribeFromApplicationExit();

                // The empty template is applied on the UI thread because Cancel can be reached
                // from processing callbacks.
                UiThreadHelper.DoInUiThread(new Action(this.SetViewerEmptyState),
                                            (Exception ex) => ex);

                // _cancelingProcessing stays true from CancelProcessing until here, so
                // PageAvailable and CurrentPageChanged ignore events that arrive while cancelling.
                this._cancelingProcessing = false;
            }
        }

        #endregion

        #region Print

        /// <summary>
        /// Checks completion first, then an existing print, then an export; the session shows the
        /// print dialog using the current page settings.
        /// </summary>
        public void PrintWithDialog()
        {
            lock (this._processingCompletedLock)
            {
                if (!this._processingCompleted)
                    throw new ReportViewerException(SR.ReportHasNotFinishedLoadingErrorMsg);
            }

            if (this.IsPrinting)
            {
                throw new ReportViewerException(SR.PrintInProgressErrorMsg);
            }

            if (this.IsExporting)
            {
                throw new ReportViewerException(Infragistics.Reports.Engine.SR.CannotPrintAndExportAtTheSameTime);
            }

            // Set before the session call so a second print request is refused; the print started,
            // finished and dialog closed handlers update it later.
            this._printing = true;

            this.SubscribeToApplicationExit();

            this.ProcessingSession.Print(this.CurrentPageSettingsData);
        }

        /// <summary>
        /// Same guards as PrintWithDialog; the ticket, queue, range and dialog-on-conflict choice
        /// are passed through to the session.
        /// </summary>
        public void Print(PrintTicket printTicket, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false)
        {
            lock (this._processingCompletedLock)
            {
                if (!this._processingCompleted)
                    throw new ReportViewerException(SR.ReportHasNotFinishedLoadingErrorMsg);
            }

            if (this.IsPrinting)
            {
                throw new ReportViewerException(SR.PrintInProgressErrorMsg);
            }

            if (this.IsExporting)
            {
                throw new ReportViewerException(Infragistics.Reports.Engine.SR.CannotPrintAndExportAtTheSameTime);
            }

            this._printing = true;

            this.SubscribeToApplicationExit();

            this.ProcessingSession.Print(this.CurrentPageSettingsData, printTicket, printer, range, displayPrintDialogOnConflict);
        }

        /// <summary>
        /// Same guards as the other print methods, with paper settings in place of a print ticket.
        /// </summary>
        public void Print(PaperSettings paperSettings, PrintQueue printer, PageRange range, bool displayPrintDialogOnConflict = false)
        {
            lock (this._processingCompletedLock)
            {
                if (!this._processingCompleted)
                    throw new ReportViewerException(SR.ReportHasNotFinishedLoadingErrorMsg);
            }

            if (this.IsPrinting)
            {
                throw new ReportViewerException(SR.PrintInProgressErrorMsg);
            }

            if (this.IsExporting)
            {
                throw new ReportViewerException(Infragistics.Reports.Engine.SR.CannotPrintAndExportAtTheSameTime);
            }

            this._printing = true;

            this.SubscribeToApplicationExit();

            this.ProcessingSession.Print(this.CurrentPageSettingsData, paperSettings, printer, range, displayPrintDialogOnConflict);
        }

        #endregion

        #region ClosePreview

        /// <summary>
        /// Cancels everything, clears the definition object, which also clears cached page settings
        /// and forces Local mode, and disposes the rendering engine factory when it is disposable.
        /// </summary>
        public void ClosePreview()
        {
            this.Cancel();

            this.ReportDefinition = null;

            IDisposable posableRenderingEngineFactory = this.RenderingEngineFactory as IDisposable;
            if (posableRenderingEngineFactory != null)
            {
                posableRenderingEngineFactory.Dispose();
            }
        }

        #endregion

        #region Parameters

        // called from viewer's Refresh()
        public void ParametersReady(IDictionary<string, string> selectedParameterValues)
        {
            // Shows the loading template and asks the viewer to refresh.
            this.SetViewerLoadingState();
            this._viewer.RefreshInternal();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch all exceptions.")]
        public void GetParametersValues(IDictionary<string, string> selectedParameterValues, bool isCascadeReload)
        {
            if (!this.HasProcessingSession())
                return;

            if (!this.IsRenderReady)
                return;

            IAsyncReportProcessorAction<IEnumerable<Infragistics.Reports.Engine.Parameter>> action = new AsyncReportProcessorAction<IEnumerable<Infragistics.Reports.Engine.Parameter>>();

            // Set action delegate to apply parameters
            action.Result = (IEnumerable<Infragistics.Reports.Engine.Parameter> parameters) =>
            {
                try
                {
                    UiThreadHelper.DoInUiThread(() =>
                    {
                        // Materialized once so the child test below can scan the full set for
                        // every parameter.
                        Infragistics.Reports.Engine.Parameter[] parms = parameters.ToArray();

                        // get the topmost parameters (those with no parents)
                        IEnumerable<Infragistics.Reports.Engine.Parameter> topmostParameters = parms.Where(
                            delegate(Infragistics.Reports.Engine.Parameter p)
                            {
                                return !Infragistics.Reports.Engine.Parameter.ParameterIsChild(p, parms);
                            });

                        // check if the binding paths are all bound to the report parameters
                        IEnumerable<string> checkParameterBindingsResultNodes = 
                            this.CheckParameterDependencyPathsCorrectlyBound(topmostParameters,
                            new List<string>(), 
                            false);

                        // There were a > 0 number of unbound parameters
                        if (checkParameterBindingsResultNodes != null)
                        {
                            // convert the list of parameter names into a path like "Parameter1->Parameter2->Parameter3"
                            string errorParameterList = 
                              checkParameterBindingsResultNodes.Aggregate(
                              string.Empty, 
                              (current, node) => current + (string.IsNullOrEmpty(current) ? node : "->" + node));

                            // report the error
                            this.CheckIfErrorOccurred(new ReportViewerException(SR.ParameterBindingsDependencyErrorMsg(errorParameterList)));
                            // A binding error stops here, so the parameter view model is not
                            // loaded.
                            return;
                        }
                        
                        // A cascade reload skips validation of the selected values, which may not
                        // fit the reloaded parameter set yet.
                        if (!isCascadeReload)
                        {
                            Infragistics.Reports.Parameter.ValidateParametersSelectedValues(selectedParameterValues, parms);
                        }

                        this._viewer.LoadParametersViewModel(parms);
                    }, 
                    (Exception e) => e);
                }
                catch (Exception ex)
                {
                    _viewer.NotifyReportParametersProcessingError(ex);
                    this.CheckIfErrorOccurred(ex);
                }
            };

            // A null exception is ignored, so only real failures reach the viewer.
            action.AsyncError = (Exception ex) =>
            {
                if (ex != null)
                {
                    _viewer.NotifyReportParametersProcessingError(ex);
                    this.CheckIfErrorOccurred(ex);
                }
            };

            // The loading template is shown before the request because the result arrives later
            // through the action.
            this.SetViewerLoadingState();
            this.ProcessingSession.GetParametersValues(selectedParameterValues, action);
        }

        /// <summary>
        /// Depth-first search returning the first parameter path whose binding order is invalid, or
        /// null; e.g. if A is not bound in the viewer but its child B is, A recurses with
        /// checkNotBound true, B matches, and [A, B] comes back, reported as A-&gt;B. If A is bound
        /// and B is not, the recursion runs with false and returns null.
        /// </summary>
        private IEnumerable<string> CheckParameterDependencyPathsCorrectlyBound(IEnumerable<Infragistics.Reports.Engine.Parameter> parameters, IEnumerable<string> currentPath, bool checkNotBound)
        {
            if (parameters == null)
                return null;

            // for each parameter
            foreach (Infragistics.Reports.Engine.Parameter parameter in parameters)
            {
                // check if the parameter name is defined as a parameter
                bool foundParameter = this._viewer.Parameters.Any(x => x.ParameterName.Equals(parameter.Name, StringComparison.OrdinalIgnoreCase));

                // add the name to the path
                List<string> parameterPath = new List<string>(currentPath);
                // Each level copies the path, so sibling branches do not share entries.
                parameterPath.Add(parameter.Name);

                // if we need to fine a parameter that's not set, return
                if (foundParameter && checkNotBound)
                    return parameterPath;

                // if we have child parameters, check those too
                bool hasChildren = parameter.ChildParameters != null && parameter.ChildParameters.Any();
                // Grandchildren are checked too: with A and B unbound and C bound, the flag stays
                // true below B and [A, B, C] is returned.
                if (hasChildren)
                {
                    // the checkNotBound flag is flipped because if this parameter is bound but a child is not,
                    // that is valid. But if this parameter is not bound, and a child is, that is not valid,
                    // so we check for not being bound
                    IEnumerable<string> result = this.CheckParameterDependencyPathsCorrectlyBound(parameter.ChildParameters, parameterPath, !foundParameter);
                    if (result != null)
                        return result;
                }
            }

            return null;
        }
        #endregion

        #region Viewer State helper methods

        /// <summary>
        /// Sets an error state on the Viewer by collapsing the main viewer UI and showing the error template. 
        /// Returns *true* if an error was passed in.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Needed to catch a COM exception on the Winforms designer")]
        private bool CheckIfErrorOccurred(Exception ex, bool stopProcessing, bool fireRenderingErrorEvent)
        {
            // A null exception means no error, so nothing changes and false is returned.
            if (ex == null)
                return false;

            // During repagination the settings that caused the failure are dropped so the next
            // read rebuilds them.
            if (this._repaginating)
                this.CurrentPageSettingsData = null;

            if (stopProcessing)
            {
                // Cancel runs before the viewer is notified; CancelProcessing clears _repaginating
                // when a session existed, so the value passed on is the one after cancellation.
                this.Cancel();
                this._viewer.NotifyProcessingCanceled(this._repaginating, ex);
            }

            Infragistics.Reports.ErrorEventArgs errorEventArgs = new Infragistics.Reports.ErrorEventArgs(ex) { IsFatal = stopProcessing };
            // When the viewer's rendering error handler returns true, no error template is queued,
            // though the method still reports that an error occurred.
            if (fireRenderingErrorEvent && this.NotifyRenderingError(errorEventArgs))
                return true;

            // NOTE: Allow Time For UI Update
            // ReSharper disable RedundantTypeArgumentsOfMethod
            this._viewer.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new XamReportViewer.GoToErrorStateDelegate(this.GoToErrorState), stopProcessing);
            // ReSharper restore RedundantTypeArgumentsOfMethod

            var exception = ex as EngineException;
            ErrorState error;
            try
            {
                // Engine exceptions use their own ErrorState overload; if building the state
                // throws, that new exception is shown instead.
                error = (exception == null) ? new ErrorState(ex) : new ErrorState(exception);
            }
            catch (Exception exception2)
            {
                error = new ErrorState(exception2);
            }

            var dispatcher = this.GetViewerDispatcher();

            // ReSharper disable RedundantCast
            // ReSharper disable RedundantTypeArgumentsOfMethod
            dispatcher.BeginInvoke(DispatcherPriority.Normal, new XamReportViewer.LoadErrorStateDelegate(this._viewer.LoadErrorState), error);
            // ReSharper restore RedundantTypeArgumentsOfMethod
            // ReSharper restore RedundantCast

            return true;
        }

        #endregion

        #region ReportPrintService event handling

        /// <summary>
        /// Restores the toolbar and the Loaded state before the viewer hears the result, so a
        /// handler sees the viewer usable again.
        /// </summary>
        private void ReportPrintServicePrintFinished(object sender, PrintServiceFinishedEventArgs e)
        {
            this._printing = false;
            // Enable export button and zoom and navigation buttons.
            this._viewer.EnableToolBarNavigationButtons();
            this._viewer.EnableToolBarExportButtons();
            this._viewer.EnableToolBarZoomButtons();
            this._viewer.SetVisualState  ("Loaded");

            // [Security/Trusted_Application] Unsubscribe from ApplicationExit event as we no longer need to Cancel Print.
            this.UnsubscribeFromApplicationExit();

            // A failed print shows a non-fatal error without cancelling processing and reports the
            // error; otherwise the finish reports whether it was canceled.
            if (e.Error != null)
            {
                this.CheckIfErrorOccurred(e.Error, false);
                this._viewer.NotifyPrintFinished(new PrintFinishedEventArgs(e.Error));
            }
            else
            {
                this._viewer.NotifyPrintFinished(new PrintFinishedEventArgs(e.Canceled));
            }
        }

        private void ReportPrintServicePrintStarted(object sender, PrintServiceStartedEventArgs e)
        {
            // Set again here because printing can also start from the session, not only from the
            // Print methods.
            this._printing = true;
            this._viewer.SetVisualState("Printing");
            this._viewer.DisableToolBarNavigationButtons();
            this._viewer.DisableToolBarExportButtons();
            this._viewer.DisableToolBarZoomButtons();

            this._viewer.NotifyPrintStarted(new EventArgs());
        }

        /// <summary>
        /// Progress is forwarded on the UI thread because page-ready events can arrive from
        /// processing callbacks.
        /// </summary>
        private void ReportPrintServicePageReady(object sender, PrintServicePageReadyEventArgs e)
        {
            Action action = new Action(() =>
                {
                    this._viewer.ReportPrintProgress(e.PageNumber, e.TotalPages);
                });

            UiThreadHelper.DoInUiThread(action, (Exception ex) => ex);
        }

        /// <summary>
        /// The current ProcessingMode is not changed here; the session gets Local only when
        /// the caller passes true.
        /// </summary>
        private void RecreateProcessingSession(bool areLocalSettingsSpecified)
        {
            // Any existing session is cancelled first, which also returns the viewer to the empty
            // template.
            if (this.HasProcessingSession())
                this.Cancel();

            // The session gets the URIs, the definition object and only whether a stream buffer
            // exists, not the bytes themselves.
            this.ProcessingSession = new ProcessingSessionStateMachine(this, this._viewer.RenderForPrinting)
            {
                DefinitionUri = this.DefinitionUri,
                DefinitionStreamSet = this._definitionBuffer != null,
                ServerUri = this.ServerUri,
                ReportDefinition = this._reportDefinition,
                ProcessingMode = areLocalSettingsSpecified ? ReportProcessingMode.Local : ReportProcessingMode.Server
            };
            // Each handler added here has a matching removal in CancelProcessing.
            this.ProcessingSession.PageAvailable += this.ReportProcessorPageAvailable;
            this.ProcessingSession.ProcessingCompleted += this.ProcessingCompleted;
            this.ProcessingSession.CancelProcessingCompleted += this.CancelProcessingCompleted;
            this.ProcessingSession.PrintStarted += this.ReportPrintServicePrintStarted;
            this.ProcessingSession.PrintFinished += this.ReportPrintServicePrintFinished;
            this.ProcessingSession.PageReady += this.ReportPrintServicePageReady;
            this.ProcessingSession.PrintDialogClosed += this.ReportPrintServicePrintDialogClosed;
            this.ProcessingSession.PrintDialogOpened += this.ReportPrintServicePrintDialogOpened;
            this.ProcessingSession.PrintPreparingStarted += this.ReportPrintServicePrintPreparingStarted;
            this.ProcessingSession.PrintPreparingFinished += this.ReportPrintServicePrintPreparingFinished;

            // Keeps ViewerStateLogic pointing at the same session for export and page settings.
            this._viewerStateLogic.ProcessingSession = this.ProcessingSession;
        }

        private void ReportPrintServicePrintPreparingFinished(object sender, PrintServicePreparingFinishedEventArgs e)
        {
            // Preparation finishing ends the print state and restores the toolbar; a preparation
            // error is shown as non-fatal.
            this._printing = false;
            this._viewer.EnableToolBarNavigationButtons();
            this._viewer.EnableToolBarExportButtons();
            this._viewer.EnableToolBarZoomButtons();
            this._viewer.SetVisualState("Loaded");

            if (e.Error != null)
            {
                this.CheckIfErrorOccurred(e.Error, false);
            }
        }

        private void ReportPrintServicePrintPreparingStarted(object sender, PrintServicePreparingStartedEventArgs e)
        {
            // Runs on the UI thread because preparation can start from a processing callback.
            Action action = new Action(() =>
            {
                this._viewer.SetVisualState("PreparingToPrint");
                this._viewer.DisableToolBarNavigationButtons();
                this._viewer.DisableToolBarExportButtons();
                this._viewer.DisableToolBarZoomButtons();
            });

            UiThreadHelper.DoInUiThread(action, (Exception ex) => ex);
        }

        private void ReportPrintServicePrintDialogOpened(object sender, EventArgs e)
        {
            // Toolbar changes around the dialog apply only when hosted in Windows Forms.
            if (_viewer.IsWindowsFormsContext == false)
                return;

            this._viewer.DisableToolBarExportButtons();
        }

        private void ReportPrintServicePrintDialogClosed(object sender, PrintServicePrintDialogClosedEventArgs e)
        {
            // A canceled dialog ends printing in every host, before the Windows Forms check.
            if (e.Canceled)
                this._printing = false;

            if (_viewer.IsWindowsFormsContext == false)
                return;

            this._viewer.EnableToolBarExportButtons();
        }
        #endregion

        #region Business Logic/Processing

        /// <summary>
        /// Every caller in this class passes true and false, so each call cancels and then attempts
        /// an auto-render; cancelOnly true would skip the render.
        /// </summary>
        private void CancelProcessingHelper(bool settingsChanged, bool cancelOnly)
        {
            this.Cancel();
            if (settingsChanged && !cancelOnly)
                this.ApplyAutoRender();
        }

        private bool HasProcessingSession()
        {
            return this.ProcessingSession != null;
        }

        /// <summary>
        /// When the viewer returns true, CheckIfErrorOccurred skips queuing the error template.
        /// </summary>
        private bool NotifyRenderingError(Infragistics.Reports.ErrorEventArgs eventArgs)
        {
            return this._viewer.NotifyRenderingError(eventArgs);
        }
        #endregion

        #region other UI-Related Operations

        private void ClearPageContainer()
        {
            this._viewer.ClearPageContainer();
        }

        #endregion

        #region Methods

        #region Business Logic/Processing

        /// <summary>
        /// Resets the page flags and clears pages before starting, so the first page event takes
        /// the first-page branch of PageAvailable.
        /// </summary>
        private void ProcessReport()
        {
            this._waitingForRender = true;
            this._cancelPageCompletedEvent = false;

            //Clear UI
            this.ClearPageContainer();

            this._viewer.NotifyProcessingStarted(false);

            // Process the whole report with the render result
            if (this.ProcessingSession != null)
            {
                // The page settings getter creates defaults here if none are cached.
                this.ProcessingSession.ProcessReport(this.CurrentPageSettingsData);
            }
        }

        


        #endregion

        #region CurrentPageChanged

        /// <summary>
        /// Requests a page only when something changed or post-processing is pending; the inner
        /// test omits the viewer page check, so if only the viewer's CurrentPage differs (actual 3,
        /// new 3, viewer on 2) the viewer is moved to 3 but no page is fetched.
        /// </summary>
        private void GetPageOnce(int actualPage, int newPage, IAsyncReportProcessorAction<Page> action)
        {
            //Page resetting . . .
            if ((this._waitingForRender || actualPage != newPage || this._viewer.CurrentPage != newPage) && !this._gettingPage ||
                (!this._processingCompleted && this._pageRequiresPostProcessing))
            {
                lock (this._lock)
                {
                    // Marked before setting CurrentPage so a nested call caused by that assignment
                    // does not issue a second request.
                    this._gettingPage = true;
                    this._viewer.CurrentPage = newPage; //Ask for the Page
                    if (this._waitingForRender || actualPage != newPage ||
                        (!this._processingCompleted && this._pageRequiresPostProcessing))
                        this.ProcessingSession.GetPage(newPage, action);
                    this._gettingPage = false;
                }
            }
        }

        #endregion

        #region ViewerStateMachine private members

        private Dispatcher GetViewerDispatcher()
        {
            return this._viewer.Dispatcher;
        }

        private void CancelProcessing()
        {
            // Set even when no session exists, and left set until Cancel or Dispose clears it.
            this._cancelingProcessing = true;
            if (this.HasProcessingSession())
            {
                // This field will become null (set to null) the first thing it does in its Dispose() method, 
                // so grab a copy.
                IProcessingSessionStateMachine processingSession = this.ProcessingSession;

                // Closed before the fields are nulled, using the local copy taken above.
                processingSession.Close();
                // Both references are cleared before the handlers are removed, so any new call
                // sees no session.
                this.ProcessingSession = null;
                this._viewerStateLogic.ProcessingSession = null;

                processingSession.PageAvailable -= this.ReportProcessorPageAvailable;
                processingSession.ProcessingCompleted -= this.ProcessingCompleted;
                processingSession.CancelProcessingCompleted -= this.CancelProcessingCompleted;
                processingSession.PrintStarted -= this.ReportPrintServicePrintStarted;
                processingSession.PrintFinished -= this.ReportPrintServicePrintFinished;
                processingSession.PageReady -= this.ReportPrintServicePageReady;
                processingSession.PrintPreparingStarted -= this.ReportPrintServicePrintPreparingStarted;
                processingSession.PrintPreparingFinished -= this.ReportPrintServicePrintPreparingFinished;

                // Resets every per-run flag so the next session starts clean.
                this._currentPageSettingsData = null;
                this._processingCompleted = false;
                this._repaginating = false;
                this._exporting = false;

                this._downloading = false;
                this._downloaded = false;

                // A running export is stopped as part of the session teardown.
                if (this._exporter != null)
                {
                    this._exporter.CancelExport(null);
                    this._exporter = null;
                    this._exportStream = null;
                }
            }
        }

        /// <summary>
        /// Runs on the dispatcher; events from an older session, events carrying an error, which is
        /// shown as fatal, and events during a cancel are ignored.
        /// </summary>
        private void PageAvailable(bool isFromCurrentProcessor, PageAvailableEventArgs e)
        {
            // Now check if we have an error
            if (!isFromCurrentProcessor || this.CheckIfErrorOccurred(e.Error) || this._cancelingProcessing)
                return;

            //First Page
            if (this._waitingForRender || this._viewer.CurrentPage == 0)
            {
                this.LoadingPage = true;
                // Assigning 0 then 1 makes the move to page 1 a change even when the viewer
                // already showed page 1.
                this._viewer.CurrentPage = 0;
                this._viewer.CurrentPage = 1;

                //The page request maybe was cancel by Display event
                if (this._cancelPageCompletedEvent) return;
                this._waitingForRender = false;
            }
            //Always refresh TotalPage
            this.TotalPages = e.PageNumber;

            if (this.TotalPages > 1)
                this._viewer.EnableToolBarNavigationButtons();
            else
                this._viewer.DisableToolBarNavigationButtons();

            this._viewer.UpdateToolBarTotalPages(this.TotalPages);

            // The repagination flag tells the viewer which kind of run is reporting progress.
            this._viewer.NotifyProcessingProgress(this._repaginating, e.PageNumber);
        }

        private void CancelProcessingCompleted(object sender, ReportProcessorEventArgs e)
        {
            // A null error does nothing; otherwise the error is treated as fatal and cancels
            // processing.
            this.CheckIfErrorOccurred(e.Error);
        }

        private void ProcessingCompleted(object sender, ReportProcessorEventArgs e)
        {
            // Processing is over, so exit no longer needs to trigger Cancel.
            this.UnsubscribeFromApplicationExit();

            // False when an error was reported or an error state was pending, in which case the
            // completion is not applied.
            bool uiThreadOperationSuccess = this.ProcessingCompletedActionHelper(e.Error);

            //If no error occurred and we are waiting render, we need to reload the page
            if (uiThreadOperationSuccess)
            {
                lock (this._processingCompletedLock)
                {
                    // Only the first completion is applied; a repeated event finds the flag set
                    // and does nothing.
                    if (!this._processingCompleted)
                    {
                        //Required by post process functions
                        if (this._pageRequiresPostProcessing)
                        {
                            // Asks for the currently shown page again so the post-processed
                            // version is fetched.
                            Action action = new Action(() =>
                                {
                                    //Force the reload of the page to apply POST process 
                                    this.CurrentPageChanged(this._viewer.CurrentPage, this._viewer.CurrentPage);
                                });

                            UiThreadHelper.DoInUiThread(action, (Exception ex) => ex);
                        }

                        this._processingCompleted = true;
                        this._viewer.NotifyProcessingCompleted(this._repaginating, this.TotalPages);
                        // Cleared after notifying, so the notification still says whether this was
                        // a repagination.
                        this._repaginating = false;
                    }
                }
            }
        }

        /// <summary>
        /// A new error is shown as fatal and returns false; a pending error state is consumed and
        /// returns false once; otherwise export buttons are enabled and true is returned.
        /// </summary>
        private bool ProcessingCompletedActionHelper(Exception ex)
        {
            // Now check if we have an error
            if (this.CheckIfErrorOccurred(ex))
            {
                this._isOnErrorState = false;
                return false;
            }

            if (this._isOnErrorState)
            {
                this._isOnErrorState = false;
                return false;
            }

            //Button Display
            this._viewer.EnableToolBarExportButtons();

            return true;
        }

        #endregion

        #region Refresh

        public bool CanNavigate()
        {
            // Example: while the first page is pending, or with TotalPages 0, navigation is
            // refused.
            return !this._waitingForRender && this.TotalPages >= 1;
        }

        /// <summary>
        /// Ignored while cancelling; throws when no session exists; otherwise clamps the requested
        /// page and fetches it through GetPageOnce.
        /// </summary>
        public void CurrentPageChanged(int actualPage, int newPage)
        {
            if (this._cancelingProcessing)
                return;

            if (!this.HasProcessingSession())
                throw new ReportViewerException(SR.ReportProcessingNotStartedErrorMsg);

            IAsyncReportProcessorAction<Page> action = new AsyncReportProcessorAction<Page>
            {
                Result = (Page page) =>
                {
                    this._cancelPageCompletedEvent = false;

                    // A null page leaves the view and toolbar untouched.
                    if (page == null)
                        return;

                    // Post-processing is tracked only while processing runs, so
                    // ProcessingCompleted knows whether to refetch.
                    if (!this._processingCompleted)
                        this._pageRequiresPostProcessing = page.Sections.Any(s => s.RequiresPostProcessing);
                    
                    this._viewer.Render(page, this.LoadingPage);
                    this.LoadingPage = false;
                    // Zoom buttons turn on once the first page has been rendered.
                    if (page.PageNumber == 1)
                        this._viewer.EnableToolBarZoomButtons();
                    this._viewer.UpdateToolBarCurrentPage(page.PageNumber);
                },
                AsyncError = (Exception ex) =>
                {
                    // A failed first-page load returns the viewer to Loaded so the loading
                    // template does not stay up.
                    if (this.LoadingPage)
                    {
                        UiThreadHelper.DoInUiThread(() => this._viewer.SetVisualState("Loaded"),
                                                     (Exception e) => e);
                        this.LoadingPage = false;
                    }

                    // If we have an error
                    if (ex != null)
                    {
                        // Blocks the first-page branch of PageAvailable, and the error is shown as
                        // non-fatal without cancelling.
                        this._cancelPageCompletedEvent = true;
                        this.CheckIfErrorOccurred(ex, false);
                    }
                }
            };

            // Clamping examples with TotalPages 10: page 0 or a pending first render fetches 1,
            // page 15 fetches 10, page 4 fetches 4; with TotalPages 0 and page 3 no branch matches
            // and nothing is fetched.
            if (newPage < 1 || this._waitingForRender)
                this.GetPageOnce(actualPage, 1, action);
            else if (newPage > this.TotalPages && this.TotalPages > 0)
                this.GetPageOnce(actualPage, this.TotalPages, action);
            else if (newPage <= this.TotalPages)
                this.GetPageOnce(actualPage, newPage, action);
        }

        #endregion

        #region Error State

        /// <summary>
        /// Closing the error template restores whatever visual state was active before it.
        /// </summary>
        public void ErrorClosed(object sender, EventArgs e)
        {
            this._isOnErrorState = false;
            this._viewer.SetVisualState(this._viewer.PreviousState);
        }

        private void SetViewerEmptyState()
        {
            this._viewer.DisableToolbar();

            // prepare xamReportViewer.
            // show empty template.
            // no report definition.
            // reset current page.
            // remove pages from the container.
            this._viewer.SetVisualState("Empty");
            // The current page is reset to 0, so the next PageAvailable takes the first-page
            // branch.
            this._viewer.CurrentPage = 0;
            this.ClearPageContainer();
        }

        private void SetViewerLoadingState()
        {
            this._viewer.SetVisualState("Loading");
            this._viewer.DisableToolbar();
        }

        private void GoToErrorState(bool hideReport)
        {
            // Set only when the dispatcher runs this, so ProcessingCompletedActionHelper can drop
            // a completion that arrives after an error.
            this._isOnErrorState = true;
            this._viewer.SetVisualState(hideReport ? "FatalErrorOccurred" : "NonFatalErrorOccurred");
        }

        #endregion

        #region Event Handlers

        private void ReportProcessorPageAvailable(object sender, ProcessingSessionPageAvailableEventArgs e)
        {
            // Invoke runs synchronously on the dispatcher; comparing the event's session with the
            // current one lets PageAvailable ignore events from a replaced session.
            this.GetViewerDispatcher().Invoke(new Action(() => this.PageAvailable(ReferenceEquals(e.ProcessingSession, this.ProcessingSession), e)));
        }

        #endregion

        #region ApplicationExit signals, used by Export and Print

        // [Security/Trusted_Application] We need to call Cancel when the Application.ApplicationExit is called, so
        // that the open export stream is closed and the data returned to the caller.
        private void SubscribeToApplicationExit()
        {
            // The handler goes to Windows Forms ApplicationExit or to the calling thread's
            // dispatcher shutdown; each call adds another copy of the handler and each Unsubscribe
            // removes one, so calls should be paired on the same thread.
            if (this._viewer.IsWindowsFormsContext)
            {
                Forms::Application.ApplicationExit += this.ApplicationExit;
            }
            else
            {
                Dispatcher.CurrentDispatcher.ShutdownStarted += this.ApplicationExit;
            }
        }

        private void UnsubscribeFromApplicationExit()
        {
            // Removing a handler that is not subscribed has no effect, so extra calls are
            // harmless.
            if (this._viewer.IsWindowsFormsContext)
            {
                Forms::Application.ApplicationExit -= this.ApplicationExit;
            }
            else
            {
                Dispatcher.CurrentDispatcher.ShutdownStarted -= this.ApplicationExit;
            }
        }

        private void ApplicationExit(object sender, EventArgs e)
        {
            // Unsubscribed first; the Cancel that follows unsubscribes again, which has no further
            // effect.
            this.UnsubscribeFromApplicationExit();
            this.Cancel();
        }
        #endregion

        #endregion

        public void NotifyExportProgress(int elementsProcessed, int totalElements, bool isSaving)
        {
            // Example: 30 of 120 elements gives 25.0; with totalElements 0 the double division
            // yields NaN or infinity, which is passed on as is.
            double progress = 100 * ((double)elementsProcessed / (double)totalElements);

            // ReSharper disable RedundantCast
            this._viewer.SetExportProgress(progress);
            // ReSharper restore RedundantCast

            this._viewer.NotifyExportProgress(elementsProcessed, totalElements, isSaving);
        }

        public void NotifyExportWarning(Exception warning)
        {
            // no implementation
        }

        /// <summary>
        /// Collapses the export panel and turns the export buttons back on; used after completion,
        /// cancel and a failed start.
        /// </summary>
        private void CollapseExportPanel()
        {
            // ReSharper disable RedundantTypeArgumentsOfMethod
            this._viewer.SetVisualState("ExportingCollapsed");
            // ReSharper restore RedundantTypeArgumentsOfMethod
            this._viewer.EnableToolBarExportButtons();
        }

        /// <summary>
        /// Holds the FirstRender flag and selected parameter values for the time between Render and
        /// RenderHelper.
        /// </summary>
        private class RenderParameters
        {
            public bool FirstRender { get; set; }

            public IDictionary<string, string> SelectedParameterValues { get; set; }
        }
    } // end of class ViewerStateMachine

    #endregion
} // end of namespace
