namespace Infragistics.Reports.Engine
{
    #region Using Directives
    
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Runtime.Remoting;
    using Infragistics.Reports.Client;
    using Infragistics.Reports.Instance;
    using Infragistics.Reports.Logging;
    using Infragistics.Reports.Expressions;

    #endregion

    /// <summary>
    /// Represents the report processor. It encapsulates the processor instance explicit implementation of the <see cref="IReportProcessor"/> interface.
    /// </summary>
    internal sealed class ReportProcessor : ServiceModelFacade<IReportProcessor>, IReportProcessor
    {
        #region Static fields

        /// <summary>
        /// Shared by all processor instances. It logs under the engine category.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(new[] { "Engine" });

        #endregion //Static fields

        #region Fields

        private readonly IPostProcessor postProcessor;
        private IDictionary<string, string> parameters;
        private IAsyncReportProcessorAction<IEnumerable<Parameter>> getParametersValuesCallback;
        private IAsyncReportProcessorAction<int> processReportCallback;
        private IAsyncReportProcessorAction<int> repaginateCallback;
        private CultureInfo currentCulture;
        private PageSettingsData pageSettingsData;
        #endregion //Fields

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportProcessor"/> class.
        /// </summary>
        /// <param name="serviceModel">The service model.</param>
        internal ReportProcessor(IServiceModelManager serviceModel)
            : base(serviceModel)
        {
            // A single post-processor is shared by every page and fragment request, and its
            // SerializedDataSources is reset on each one.
            this.postProcessor = new PostProcessorVisitor(serviceModel);
        }

        #endregion //Ctor

        #region IReportProcessor Members

        #region ReportDefinition

        /// <summary>
        /// Gets the report definition.
        /// </summary>
        public Report ReportDefinition
        {
            get { return this.ReportModel.ReportDefinition; }
        }

        #endregion //ReportDefinition

        #region ReportAssembly

        /// <summary>
        /// Gets the report assembly.
        /// </summary>
        public Assembly ReportAssembly
        {
            get { return this.ReportModel.ReportAssembly; }
        }

        #endregion // ReportAssembly


        #region ProcessReport

        /// <summary>
        /// Processes the report with the specified process settings.
        /// </summary>
        /// <param name="pParameters">The dictionary containing the parameters.</param>
        /// <param name="pPageSettingsData">The settings of the pages.</param>
        /// <exception cref="QueryExecutionException">Thrown when a data source query has finished executing with an error.</exception>
        /// <exception cref="ExpressionLinkException">Thrown when an expression link cannot be execute or has finished executing with an error.</exception>
        /// <exception cref="ExpressionLinkCodeDomException">Thrown when an expression link cannot be execute or has finished executing with an error. Thrown when compilation of the c# expression link is unsuccessful.</exception>
        /// <exception cref="SummaryException">Thrown when a summary cannot be calculated or has finished executing with an error.</exception>
        /// <exception cref="ValidationException">Thrown when the parameter or the report validations have failed.</exception>
        /// <exception cref="RequiredValueException">Thrown when the value of a required report parameter with no default value has not been set.</exception>
        /// <exception cref="InternalEngineException">Thrown when an internal exception in the engine is encountered.</exception>
        public void ProcessReport(IDictionary<string, string> pParameters, PageSettingsData pPageSettingsData)
        {
            this.ProcessReport(pParameters, pPageSettingsData, null);
        }
        #endregion //ProcessReport

        #region ProcessReportAsync

        /// <summary>
        /// Processes the report with the specified process settings.
        /// </summary>
        /// <param name="pParameters">The dictionary containing the parameters.</param>
        /// <param name="pPageSettingsData">The settings of the pages.</param>
        /// <param name="callback">An instance of the <see cref="IAsyncReportProcessorAction{TResult}"/> interface or null.</param>
        /// <exception cref="QueryExecutionException">Thrown when a data source query has finished executing with an error.</exception>
        /// <exception cref="ExpressionLinkException">Thrown when an expression link cannot be execute or has finished executing with an error.</exception>
        /// <exception cref="ExpressionLinkCodeDomException">Thrown when an expression link cannot be execute or has finished executing with an error. Thrown when compilation of the c# expression link is unsuccessful.</exception>
        /// <exception cref="SummaryException">Thrown when a summary cannot be calculated or has finished executing with an error.</exception>
        /// <exception cref="ValidationException">Thrown when the parameter or the report validations have failed.</exception>
        /// <exception cref="RequiredValueException">Thrown when the value of a required report parameter with no default value has not been set.</exception>
        /// <exception cref="InternalEngineException">Thrown when an internal exception in the engine is encountered.</exception>
        public void ProcessReport(IDictionary<string, string> pParameters, PageSettingsData pPageSettingsData, IAsyncReportProcessorAction<int> callback)
        {
            this.processReportCallback = callback;
            // The worker thread reads these fields rather than taking arguments, so they are
            // assigned before either path runs.
            this.parameters = pParameters;
            this.pageSettingsData = pPageSettingsData;

            if (callback == null)
            {
                this.ProcessReportInternal();
            }
            else
            {
                // Background threads here do not take on the caller's culture, so it is captured
                // now and applied on the worker by RestoreThreadCurrentCulture before any parsing
                // or formatting.
                this.currentCulture = Thread.CurrentThread.CurrentCulture;

                Thread processReportBackgroundThread = new Thread(this.ProcessReportInternal);
                processReportBackgroundThread.Name = "ReportProcessorBackgroundThread";
                // The worker is a foreground thread, so the process is kept alive until processing
                // ends even if the caller's threads exit.
                processReportBackgroundThread.IsBackground = false;
                processReportBackgroundThread.Start();

                // The count is read right after the worker starts, so it reflects whatever
                // PagesManager holds at that moment, not the final total of this run. The final
                // count reaches the caller through CheckForCancellation, the completion events and
                // PageCount.
                if (callback.Result != null)
                    callback.Result(this.PagesManager.TotalPages);
            }
        }

        #endregion //ProcessReportAsync

        #region CancelProcessing

        /// <summary>
        /// Cancels the processing.
        /// </summary>
        /// <param name="cleanReportResources">if set to <c>true</c> performs a full cleanup of the report resources.</param> 
        /// <param name="callback">The callback delegate instance.</param>
        public void CancelProcessing(bool cleanReportResources, IAsyncReportProcessorAction<bool> callback)
        {
            try
            {
                if (cleanReportResources)
                    ReportStorage.CleanupCurrentSession();

                // Cancel is requested only when the session could not be cleaned up directly.
                if (!ReportSession.Cleanup())
                    ReportSession.Cancel();

                if (callback != null)
                    callback.Result(true);
            }
            catch (Exception ex)
            {
                // When the caller supplies an error handler, the exception goes to it. Otherwise
                // it is rethrown to the caller.
                if (callback != null && callback.AsyncError != null)
                    callback.AsyncError(ex);
                else
                    throw;
            }
        }

        #endregion //CancelProcessing

        #region HasEndedProcessing

        /// <summary>
        /// Returns whether the report processing has completed and the result has been 
        /// produced.
        /// </summary>
        /// <param name="callback">The callback delegate instance.</param>
        public void HasEndedProcessing(IAsyncReportProcessorAction<bool> callback)
        {
            // The callback is always given false. Completion is read through the parameterless
            // overload, which reads the session flag.
            DataContract.NotNull(callback, "callback");

            try
            {
                // Do NOT check here whether the processing has finished. This is now a polling interface.
                callback.Result(false);
            }
            catch (Exception ex)
            {
                if (callback.AsyncError != null)
                    callback.AsyncError(ex);
                else
                    throw;
            }
        } 

        /// <summary>
        /// Polling form, reading the flag that the worker clears at the start of a run and sets
        /// after the build has drained.
        /// </summary>
        public bool HasEndedProcessing()
        {
            var processingFinished= this.ReportSession.ProcessingFinished;

            return processingFinished;
        }
        #endregion // HasEndedProcessing

        #region HasEndedRepaginating

        /// <summary>
        /// Returns whether the report repaginate has completed.
        /// </summary>
        public bool HasEndedRepaginating()
        {
            // Repagination shares the same session flag as processing, so this reports on
            // whichever run ran last.
            return ReportSession.ProcessingFinished;
        }
        #endregion // HasEndedRepaginating

        #region HasEndedCancelProcessing

        /// <summary>
        /// Returns whether the report processing cancellation has completed.
        /// </summary>
        /// <param name="callback">The callback delegate instance.</param>
        public void HasEndedCancelProcessing(IAsyncReportProcessorAction<bool> callback)
        {
            // The callback is always given false, so no completion state is read here.
            DataContract.NotNull(callback, "callback");

            try
            {
                // Do NOT check here whether the processing has finished. This is now a polling interface.
                callback.Result(false);
            }
            catch (Exception ex)
            {
                if (callback.AsyncError != null)
                    callback.AsyncError(ex);
                else
                    throw;
            }
        }

        #endregion //HasEndedCancelProcessing

        #region GetPage

        /// <summary>
        /// Gets a specific page.
        /// </summary>
        /// <param name="pageNumber">The number of the page (first page is 1).</param>
        /// <param name="callback">The callback delegate instance.</param>
        public void GetPage(int pageNumber, IAsyncReportProcessorAction<Page> callback)
        {
            DataContract.NotNull(pageNumber, "pageNumber");
            DataContract.NotNull(callback, "callback");

            // After cancellation the callback is never invoked, so a caller waiting on it gets no
            // result and no error.
            if (CancelationStatus.IsCanceled)
                return;

            try
            {
                var page= PagesManager.GetPage(pageNumber);
                this.PostProcess(page);

                callback.Result(page);
            }
            catch (Exception ex)
            {
                if (callback.AsyncError != null)
                    callback.AsyncError(ex);
                else
                    throw;
            }
        }

        #endregion //GetPage

        #region GetPageRange

        /// <summary>
        /// Gets a range of pages.
        /// </summary>
        /// <param name="range">The range of pages to retrieve. It's of the format "1, 3, 5-7" for example</param>
        /// <param name="callback">The callback delegate instance.</param>
        public void GetPageRange(string range, IAsyncReportProcessorAction<IEnumerable<Page>> callback)
        {
            DataContract.NotNull(range, "range");
            DataContract.NotNull(callback, "callback");

            if (CancelationStatus.IsCanceled)
                return;

            try
            {
                int fromPage, toPage;
                // A range that cannot be resolved against the current total yields an empty
                // sequence rather than an error.
                if (!Utilities.RetrieveFromAndToBoundariesFromPageRange(range, PagesManager.TotalPages, out fromPage, out toPage))
                {
                    callback.Result(Enumerable.Empty<Page>());
                    return;
                }

                // Select is deferred, so post-processing happens only when the caller enumerates,
                // and on the caller's thread. Pages share one post-processor and the page globals,
                // so they must be enumerated one at a time.
                callback.Result(PagesManager.GetPageRange(fromPage, toPage).Select(this.PostProcess));
            }
            catch (Exception ex)
            {
                if (callback.AsyncError != null)
                    callback.AsyncError(ex);
                else
                    throw;
            }
        }
        #endregion //GetPageRange

        #region GetFragments

        /// <summary>
        /// Gets the fragments for the Excel export.
        /// </summary>
        /// <param name="callback">The callback delegate instance.</param>
        public void GetFragments(IAsyncReportProcessorAction<IEnumerable<Fragment>> callback)
        {
            DataContract.NotNull(callback, "callback");

            if (CancelationStatus.IsCanceled)
                return;

            try
            {
                // Deferred as with page ranges, so each fragment is post-processed as it is
                // enumerated.
                callback.Result(FragmentsManager.AllFragments.Select(this.PostProcess));
            }
            catch (Exception ex)
            {
                if (callback.AsyncError != null)
                    callback.AsyncError(ex);
                else
                    throw;
            }
        }
        #endregion //GetFragments

        #region PageCount

        /// <summary>
        /// Gets the total number of pages obtained by running the report.
        /// </summary>
        /// <param name="callback">The callback delegate instance.</param>
        public void PageCount(IAsyncReportProcessorAction<int> callback)
        {
            DataContract.NotNull(callback, "callback");

            try
            {
                callback.Result(PagesManager.TotalPages);
            }
            catch (Exception ex)
            {
                if (callback.AsyncError != null)
                    callback.AsyncError(ex);
                else
                    throw;
            }
        }

        #endregion //PageCount

        #region Repaginate

        /// <summary>
        /// Set the page settings and redo the pagination.
        /// </summary>
        /// <param name="pPageSettingsData">The new page settings.</param>
        /// <param name="callback">The callback delegate instance.</param>
        public void Repaginate(PageSettingsData pPageSettingsData, IAsyncReportProcessorAction<int> callback)
        {
            DataContract.NotNull(pPageSettingsData, "pageSettingsData");

            this.repaginateCallback = callback;
            this.pageSettingsData = pPageSettingsData;

            if (callback == null)
            {
                this.RepaginateInternal();
            }
            else
            {
                this.currentCulture = Thread.CurrentThread.CurrentCulture;

                Thread backgroundThread = new Thread(this.RepaginateInternal);
                backgroundThread.Name = "ReportProcessorBackgroundThread";
                backgroundThread.IsBackground = false;
                backgroundThread.Start();

                if (callback.Result != null)
                    callback.Result(this.PagesManager.TotalPages);
            }
        }
        #endregion //Repaginate

        #region GetParametersValues

        /// <summary>
        /// Gets the parameters base on the definitions in the report.
        /// </summary>
        /// <param name="pParameters">The current parameter values definitions.</param>
        /// <param name="callback">The callback delegate instance.</param>
        public void GetParametersValues(IDictionary<string, string> pParameters, IAsyncReportProcessorAction<IEnumerable<Parameter>> callback)
        {
            DataContract.NotNull(callback, "callback");

            this.getParametersValuesCallback = callback;
            this.parameters = pParameters;

            try
            {
                // Captured for the worker thread, which restores it with RestoreThreadCurrentCulture
                // before evaluating the parameters.
                currentCulture = Thread.CurrentThread.CurrentCulture;

                Thread getParametersBackgroundThread = new Thread(this.GetParametersValuesInternal);
                getParametersBackgroundThread.Name = "ReportProcessorBackgroundThread";
                getParametersBackgroundThread.IsBackground = false;
                getParametersBackgroundThread.Start();
            }
            catch (Exception ex)
            {
                if (callback.AsyncError != null)
                    callback.AsyncError(ex);
                else
                    throw;
            }
        }
        #endregion //GetParametersValues

        #region Misc

        public void CloseProcessor()
        {
        }
        #endregion Misc

        #endregion //IReportProcessor Members

        #region Internal Methods

        #region GetParametersValuesInternal

        internal void GetParametersValuesInternal()
        {
            try
            {
                this.RestoreThreadCurrentCulture();

                // ToArray forces the whole evaluation to run on this worker, so its errors are
                // caught here rather than when the caller enumerates.
                var parametersValues = this.GetParametersValues(this.parameters).ToArray();

                if (this.getParametersValuesCallback != null && this.getParametersValuesCallback.Result != null)
                    this.getParametersValuesCallback.Result(parametersValues);
            }
            catch (Exception ex)
            {
                if (this.getParametersValuesCallback != null && this.getParametersValuesCallback.AsyncError != null)
                    this.getParametersValuesCallback.AsyncError(ex);
                else
                    throw;
            }
        }
        #endregion //GetParametersValuesInternal

        #region GetParametersValues

        /// <summary>
        /// Internal method that gets the parameters for the report.  It extracts all users configured parameters, gathers report specific information and evaluate hierarchies and default values.
        /// </summary>
        /// <param name="parametersValues">The supplied parameter values.</param>
        /// <returns>List of parameters with initialized and evaluated properties.</returns>
        internal IEnumerable<Parameter> GetParametersValues(IDictionary<string, string> parametersValues)
        {
            this.PrepareSqlDataSources();

            // Validate the Report
            ReportValidator rv = new ReportValidator(this.ReportModel.ReportDefinition, this.ControlModel);
            ThrowErrors(rv.ValidateParameters());

            ParametersHelper helper = new ParametersHelper(this);

            return helper.GetParametersValues(parametersValues);
        }
        #endregion //GetParametersValues

        #region ProcessReportInternal

        /// <summary>
        /// It will process the report with the specified settings.
        /// </summary>
        internal void ProcessReportInternal()
        {
            RxHelper rxHelper = new RxHelper(this.ServiceModel, RaisePageAvailableEvent);
            try
            {
                // Cleared first so that HasEndedProcessing pollers see the run as in progress from
                // the start, and set back to true only after the build has drained.
                this.ReportSession.ProcessingFinished = false;

                this.EvaluationContext.Globals.ExecutionStartTime = DateTime.Now;

                this.RaiseProcessReportStartedEvent(null);

                // This must come before data source preparation and validation, because both may
                // parse or format culture-sensitive values on this thread.
                this.RestoreThreadCurrentCulture();

                this.PrepareSqlDataSources();

                // Validate the Report
                this.ValidateReport();

                // Both counters are zeroed before the build, so page and fragment numbering
                // restart for this run instead of adding to a previous one.
                this.FragmentsManager.TotalFragments = 0;

                this.PagesManager.TotalPages = 0;
                
                this.ReportBuilder.BuildReport();

                // This waits for every queued page-available notification, so no PageAvailable
                // event fires after the completion event and cancellation is checked against the
                // full page count.
                rxHelper.WaitUntilFinish();

                // On cancellation this reports or raises the cancel outcome but does not stop the
                // method. ProcessingFinished is still set and ProcessReportCompleted still fires
                // afterwards.
                this.CheckForCancellation();

                this.ReportSession.ProcessingFinished = true;

                this.EvaluationContext.Globals.ExecutionEndTime = DateTime.Now;
                this.EvaluationContext.Globals.TotalPages = this.PagesManager.TotalPages;

                this.RaiseProcessReportCompletedEvent(null);
            }
            catch (Exception ex)
            {
                if (this.processReportCallback != null)
                {
                    try
                    {
                        if (this.processReportCallback.AsyncError != null)
                            this.processReportCallback.AsyncError(ex);
                    }
                    catch (RemotingException)
                    {
                        // The exception cannot always be transferred to a remote client.
                    }
                }
                else
                    throw;
            }
            finally
            {
                // Runs on success, failure and cancellation alike, so the page notification
                // subscription never outlives the run.
                rxHelper.Dispose();
            }
        }

        private static void ThrowErrors(IEnumerable<EngineError> validationErrors)
        {
            // A null error list counts as no errors. Any error at all, of any severity, is wrapped
            // under one general error and thrown as a single ValidationException.
            if ((validationErrors ?? Enumerable.Empty<EngineError>()).Any())
            {
                GeneralValidationEngineError generalError = new GeneralValidationEngineError(ErrorSeverity.Error);
                generalError.AddChildErrors(validationErrors);

                var validationException = new ValidationException(generalError.Message);
                validationException.AddError(generalError);
                throw validationException;
            }
        }

        private void CheckForCancellation()
        {
            if (this.CancelationStatus.IsCanceled)
            {
                // The count is read before Cleanup so that the number reported matches the state
                // before the session is cleaned.
                int totalPages = this.PagesManager.TotalPages;

                ReportSession.Cleanup();

                if (this.processReportCallback != null)
                {
                    if (this.processReportCallback.Result != null)
                        this.processReportCallback.Result(totalPages);

                    // With a callback, the caller is given the page count instead and
                    // CancelProcessingCompleted is not raised. Without one, only the event signals
                    // the cancellation.
                    return;
                }

                this.RaiseCancelProcessingCompletedEvent(null);
            }
        }

        private void RestoreThreadCurrentCulture()
        {
            if (this.currentCulture != null)
            {
                Thread.CurrentThread.CurrentCulture = this.currentCulture;
                currentCulture = null;
            }
        }

        private void PrepareSqlDataSources()
        {
            foreach (DataSource dataSource in this.ReportDefinition.DataSources)
            {
                SqlDataSource sqlDataSource = dataSource as SqlDataSource;
                if (sqlDataSource == null)
                    continue;

                string connectionString = sqlDataSource.ConnectionString;

                // Only an empty connection string stored in the resource file is replaced.
                if (!string.IsNullOrEmpty(connectionString) || sqlDataSource.ConnectionLocation != ConnectionLocation.ResourceFile)
                    continue;

                ConnectionStringData connectionStringData = ConnectionStringProvider.GetConnectionString(sqlDataSource.ConnectionName, ConnectionLocation.ResourceFile);

                // If no entry is found under the connection name, the data source keeps its empty
                // connection string and provider.
                if (connectionStringData != null)
                {
                    sqlDataSource.ConnectionString = connectionStringData.ConnectionString;
                    sqlDataSource.DataProvider = connectionStringData.ProviderName;
                }
            }
        }

        private void ValidateReport()
        {
            this.ValidatePageSettings();

            ParametersHelper helper = new ParametersHelper(this);
            // Parameters must exist before ConfigureEvaluationContext and validation, because the
            // validator and the later selected-value check both read them.
            helper.CreateParametersForProcessing(this.parameters, true);

            this.ConfigureEvaluationContext();

            Logger.Info(LogSR.ReportProcessor_ValidateReport);

            ReportValidator validator = new ReportValidator(this.ReportDefinition, this.ControlModel);
            ThrowErrors(validator.Validate());

            Infragistics.Reports.Parameter.ValidateParametersSelectedValues(this.parameters, this.ReportDefinition.Parameters);
        }

        private void ConfigureEvaluationContext()
        {
            this.EvaluationContext.Globals.CultureResolver = new CultureResolver(this.ReportModel.ReportDefinition);

            foreach (DataSource dataSource in this.ReportModel.ReportDataSources)
                this.EvaluationContext.AddDataSource(dataSource);
        }

        private void ValidatePageSettings()
        {
            // With no new settings, the page settings already on the model are validated as they
            // are.
            if (this.pageSettingsData != null)
                this.ReportModel.PageSettings = this.pageSettingsData.ToPageSettings();

            PageSettings pageSettings = this.ReportModel.PageSettings;

            // The usable width is the oriented page width minus both side margins. For example,
            // 816 px with 96 px on each side leaves 624 px. Zero, a negative value or NaN in
            // either dimension fails the check.
            double contentWidth = pageSettings.OrientedWidth.InPixels - pageSettings.Margin.Left.InPixels - pageSettings.Margin.Right.InPixels;
            double contentHeight = pageSettings.OrientedHeight.InPixels - pageSettings.Margin.Top.InPixels - pageSettings.Margin.Bottom.InPixels;

            if (double.IsNaN(contentWidth) || contentWidth <= 0d || double.IsNaN(contentHeight) || contentHeight <= 0d)
                throw new InternalEngineException(SR.NotEnoughSpaceForContentErrorMsg);
        }

        #endregion //ProcessReportInternal

        #region RepaginateInternal

        /// <summary>
        /// It will process the report with the specified settings.
        /// </summary>
        internal void RepaginateInternal()
        {
            RxHelper rxHelper = new RxHelper(this.ServiceModel, RaisePageAvailableEvent);
            try
            {
                ReportSession.ProcessingFinished = false;
                EvaluationContext.Globals.ExecutionStartTime = DateTime.Now;
                RaiseProcessReportStartedEvent(null);
                RestoreThreadCurrentCulture();

                // Repagination reuses the built fragments and only re-checks page settings.
                // Parameters and the report itself are not validated again.
                this.ValidatePageSettings();

                this.Repaginate();

                rxHelper.WaitUntilFinish();
                CheckForCancellation();

                ReportSession.ProcessingFinished = true;
                EvaluationContext.Globals.ExecutionEndTime = DateTime.Now;
                EvaluationContext.Globals.TotalPages = PagesManager.TotalPages;
                RaiseRepaginationCompletedEvent(null);
            }
            catch (Exception ex)
            {
                if (this.repaginateCallback != null && repaginateCallback.AsyncError != null)
                    repaginateCallback.AsyncError(ex);
                else
                    throw;
            }
            finally
            {
                rxHelper.Dispose();
            }
        }

        private void Repaginate()
        {
            // Captured before the managers are reset. The fragment whose Position equals this
            // count is passed to the paginator as the last one.
            int totalFragments = this.FragmentsManager.TotalFragments;

            this.PagesManager.ClearAll();
            this.FragmentsManager.Reset();
            this.FragmentPaginator.Reset();
            // Validate runs after Reset, so the paginator is checked in its cleared state before
            // any fragment is fed to it.
            this.FragmentPaginator.Validate();

            foreach (Fragment fragment in this.FragmentsManager.AllFragments)
                this.FragmentPaginator.ProcessFragment(fragment, fragment.Position == totalFragments);

            // With a callback, the final page count is delivered here from the worker, in addition
            // to the count sent when the thread started.
            if (this.repaginateCallback != null && this.repaginateCallback.Result != null)
                this.repaginateCallback.Result(this.PagesManager.TotalPages);
        }
        #endregion //RepaginateInternal

        #endregion //Internal Methods

        #region Events

        #region Internal Events

        private EventHandler<ReportProcessorEventArgs> processReportStartedEvent;
        private EventHandler<ReportProcessorEventArgs> processReportCompletedEvent;
        private EventHandler<ReportProcessorEventArgs> cancelProcessingCompletedEvent;
        private EventHandler<ReportProcessorEventArgs> repaginationCompletedEvent;
        private EventHandler<PageAvailableEventArgs> pageAvailableEvent;
        #endregion //Internal Events

        #region Public Events

        /// <summary>
        /// Fires when the report generation started.
        /// </summary>
        public event EventHandler<ReportProcessorEventArgs> ProcessReportStarted
        {
            add { this.processReportStartedEvent += value; }
            remove { this.processReportStartedEvent -= value; }
        }

        /// <summary>
        /// Fires when the report generation completed.
        /// </summary>
        public event EventHandler<ReportProcessorEventArgs> ProcessReportCompleted
        {
            add { this.processReportCompletedEvent += value; }
            remove { this.processReportCompletedEvent -= value; }
        }

        /// <summary>
        /// Fires when the report processing was cancelled.
        /// </summary>
        public event EventHandler<ReportProcessorEventArgs> CancelProcessingCompleted
        {
            add { this.cancelProcessingCompletedEvent += value; }
            remove { this.cancelProcessingCompletedEvent -= value; }
        }

        /// <summary>
        /// Fires when the repagination process finished.
        /// </summary>
        public event EventHandler<ReportProcessorEventArgs> RepaginationCompleted
        {
            add { this.repaginationCompletedEvent += value; }
            remove { this.repaginationCompletedEvent -= value; }
        }

        /// <summary>
        /// Fires when any page is ready.
        /// </summary>
        public event EventHandler<PageAvailableEventArgs> PageAvailable
        {
            add { this.pageAvailableEvent += value; }
            remove { this.pageAvailableEvent -= value; }
        }
        #endregion //Public Events  

        #region Event Raisers

        #region RaisePageAvailableEvent

        private void RaisePageAvailableEvent(object sender, PageAvailableEventArgs e)
        {
            if (this.pageAvailableEvent != null)
                this.pageAvailableEvent(null, e);
        }
        #endregion //RaisePageAvailableEvent

        #region RaiseProcessReportStartedEvent

        private void RaiseProcessReportStartedEvent(Exception error)
        {
            if (this.processReportStartedEvent != null)
                this.processReportStartedEvent(null, new ReportProcessorEventArgs(error));
        }
        #endregion //RaiseProcessReportStartedEvent

        #region RaiseProcessReportCompletedEvent

        private void RaiseProcessReportCompletedEvent(Exception error)
        {
            if (this.processReportCompletedEvent != null)
                this.processReportCompletedEvent(null, new ReportProcessorEventArgs(error));
        }
        #endregion //RaiseProcessReportCompletedEvent

        #region RaiseRepaginationCompletedEvent

        private void RaiseRepaginationCompletedEvent(Exception error)
        {
            if (this.repaginationCompletedEvent != null)
                this.repaginationCompletedEvent(null, new ReportProcessorEventArgs(error));
        }
        #endregion //RaiseRepaginationCompletedEvent

        #region RaiseCancelProcessingCompletedEvent

        private void RaiseCancelProcessingCompletedEvent(Exception error)
        {
            if (this.cancelProcessingCompletedEvent != null)
                this.cancelProcessingCompletedEvent(null, new ReportProcessorEventArgs(error));
        }
        #endregion //RaiseCancelProcessingCompletedEvent

        #endregion //Event Raisers

        #endregion //Events

        #region Private Methods

        private Page PostProcess(Page page)
        {
            // Cleared on every call, including for a null page, so each page merges only the data
            // sources serialized while processing it.
            this.postProcessor.SerializedDataSources.Clear();
            if (page != null )
            {
                // The page level globals must be set before processing, so paged aggregates are evaluated once per page.
                this.EvaluationContext.Globals.CurrentPage = page.PageNumber;
                // Taken from PagesManager at call time, so pages fetched while a build is still
                // running see the count reached so far.
                this.EvaluationContext.Globals.TotalPages = this.PagesManager.TotalPages;

                // This needs to come after all page level calculations have been done.
                page.Process(this.postProcessor);

                DataSourceMergeVisitor dataSourceVisitor = new DataSourceMergeVisitor(page, this.postProcessor.SerializedDataSources);
                dataSourceVisitor.VisitEnter();
            }

            return page;
        }

        private Fragment PostProcess(Fragment fragment)
        {
            this.postProcessor.SerializedDataSources.Clear();
            if (fragment != null)
            {
                // The page level globals must be set before processing, so paged aggregates are evaluated once per page.
                this.EvaluationContext.Globals.CurrentPage = 1;
                this.EvaluationContext.Globals.TotalPages = 1;

                // This needs to come after all page level calculations have been done.
                fragment.Process(this.postProcessor);

                FragmentDataSourceMergeVisitor dataSourceVisitor = new FragmentDataSourceMergeVisitor(fragment, this.postProcessor.SerializedDataSources);
                dataSourceVisitor.VisitEnter();
            }

            return fragment;
        }

        #endregion //Private Methods
    }
}
