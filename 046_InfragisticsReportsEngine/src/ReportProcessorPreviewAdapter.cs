namespace Infragistics.Reports.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security;
    using System.Security.Permissions;
    using System.Security.Policy;
    using System.Text;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    using Infragistics.Reports.Client;
    using Infragistics.Reports.Instance;
    using Infragistics.Reports.Logging;
    using Infragistics.Reports.Server;

    /// <summary>
    /// Remote controller to run in remote <see cref="AppDomain"/>
    /// </summary>
    internal class ReportProcessorPreviewAdapter : MarshalByRefObject, IReportProcessor, IReportExporter, IDisposable, IReportProcessingCallbacks
    {
        private readonly IEnumerable<string> _assemblyPaths;
        private readonly IDictionary<string, ConnectionStringData> _connectionStrings;
        private readonly string _configFilePath;
        private Report _reportDefinition;
        private RemoteReportProcessor _remoteProcessor;
        private bool _disposed;

        private static readonly ILogger Logger = LogManager.GetLogger("Engine");

        /// <summary>
        /// Occurs after the process report action is start.
        /// </summary>
        public event EventHandler<ReportProcessorEventArgs> ProcessReportStarted;

        /// <summary>
        /// Occurs after the process report action is completed.
        /// </summary>
        public event EventHandler<ReportProcessorEventArgs> ProcessReportCompleted;

        /// <summary>
        /// Occurs after the report processing was successfully canceled.
        /// </summary>
        public event EventHandler<ReportProcessorEventArgs> CancelProcessingCompleted;

        /// <summary>
        /// Occurs after the report repagination is called.
        /// </summary>
        public event EventHandler<ReportProcessorEventArgs> RepaginationCompleted;

        /// <summary>
        /// Occurs when a new page is available to use.
        /// </summary>
        public event EventHandler<PageAvailableEventArgs> PageAvailable;

        /// <summary>
        /// Creates an app domain to run the report processor
        /// </summary>
        /// <returns>The <see cref="AppDomain"/> to run the report processor</returns>
        public static AppDomain InitAppDomain(
            string basePath,
            IDictionary<string, ConnectionStringData> connectionStrings,
            Configuration config)
        {
            Logger.Info(LogSR.ReportProcessorPreviewAdapter_InitAppDomainStart);

            foreach (var connectionString in connectionStrings.Values)
            {
                config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings
                {
                    Name = connectionString.Name,
                    ConnectionString = connectionString.ConnectionString,
                    ProviderName = connectionString.ProviderName,
                });
            }

            // This check skips building the joined string when informational logging is off.
            if (Logger.ShouldLogLevel(LogLevel.Info))
            {
                Logger.LogEvent(LogLevel.Info, LogSR.ReportProcessorPreviewAdapter_ConnectionStrings, string.Join(Environment.NewLine, config.ConnectionStrings.ConnectionStrings));
            }

            // The new domain reads its configuration file only when it is created. The connection
            // strings must therefore be saved before AppDomain.CreateDomain runs, or the processor
            // will not see them.
            config.Save();

            // Shadow copying loads copies of the assemblies, so the originals under
            // ApplicationBase are not locked while the report domain runs. The property takes the
            // string "true", not a bool.
            var setup = new AppDomainSetup
            {
                ApplicationBase = AssemblyExtensions.GetAssemblyBasePath(Assembly.GetExecutingAssembly()),
                DisallowBindingRedirects = false,
                ConfigurationFile = config.FilePath,
                ShadowCopyFiles = "true"
            };

            Logger.Info(LogSR.ReportProcessorPreviewAdapter_AppDomainSetup);

            var reportProcessorDomain = AppDomain.CreateDomain(
                "reportProcessorDomain",
                null,
                setup);

            // Connection strings that contain |DataDirectory| are resolved against this value
            // inside the new domain, so the setting must be in place before any data source opens
            // a connection there.
            reportProcessorDomain.SetData("DataDirectory", basePath);

            Logger.LogEvent(LogLevel.Info, LogSR.ReportProcessorPreviewAdapter_AppDomainCreated, reportProcessorDomain.Id);

            // this will avoid to remove the report processor when
            // it has inactivity during a period time
            reportProcessorDomain.InitializeLifetimeService();

            Logger.Info(LogSR.ReportProcessorPreviewAdapter_InitAppDomainEnd);

            return reportProcessorDomain;
        }

        /// <summary>
        /// Creates an instance with the specified paths
        /// </summary>
        /// <param name="assemblyPaths">Custom assemblies to load</param>
        /// <param name="connectionStrings">Connection strings to be added to the new loaded ReportProcessor</param>
        /// <param name="configFilePath">The .net configuration full path where connectionStrings are saved</param>
        public ReportProcessorPreviewAdapter(IEnumerable<string> assemblyPaths,
            IDictionary<string, ConnectionStringData> connectionStrings, string configFilePath)
        {
            _assemblyPaths = assemblyPaths;
            _connectionStrings = connectionStrings;
            _configFilePath = configFilePath;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Obtains a lifetime service object to control the lifetime policy for this instance.
        /// </summary>
        /// <returns>Lifetime service object</returns>
        [SecurityCritical, SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.RemotingConfiguration)]
        public override object InitializeLifetimeService()
        {
            // A null lease means remoting never expires this object, so it stays alive as long as
            // its domain does. The remote processor keeps a reference to this adapter for
            // callbacks, and those callbacks must not fail after a period of inactivity.
            return null;
        }

        /// <summary>
        /// Handles the report processor page available event
        /// </summary>
        /// <param name="sender">The report processor instance</param>
        /// <param name="e">The event data.</param>
        public void ReportProcessorPageAvailable(object sender, PageAvailableEventArgs e)
        {
            if (this.PageAvailable != null)
            {
                this.PageAvailable(this, e);
            }
        }

        /// <summary>
        /// Handles the report processor cancel processing completed event
        /// </summary>
        /// <param name="sender">The report processor instance</param>
        /// <param name="e">The event data.</param>
        public void ReportProcessorCancelProcessingCompleted(object sender, ReportProcessorEventArgs e)
        {
            if (this.CancelProcessingCompleted != null)
            {
                this.CancelProcessingCompleted(this, e);
            }
        }

        /// <summary>
        /// Handles the report processor process report completed event
        /// </summary>
        /// <param name="sender">The report processor instance</param>
        /// <param name="e">The event data.</param>
        public void ReportProcessorProcessReportCompleted(object sender, ReportProcessorEventArgs e)
        {
            if (this.ProcessReportCompleted != null)
            {
                this.ProcessReportCompleted(this, e);
            }
        }

        /// <summary>
        /// Handles the report processor process report async start event
        /// </summary>
        /// <param name="sender">The report processor instance</param>
        /// <param name="e">The event data.</param>
        public void ReportProcessorProcessReportStarted(object sender, ReportProcessorEventArgs e)
        {
            if (this.ProcessReportStarted != null)
            {
                this.ProcessReportStarted(this, e);
            }
        }

        /// <summary>
        /// Handles the report processor repagination completed event
        /// </summary>
        /// <param name="sender">The report processor instance</param>
        /// <param name="e">The event data.</param>
        public void ReportProcessorRepaginationCompleted(object sender, ReportProcessorEventArgs e)
        {
            if (this.RepaginationCompleted != null)
            {
                this.RepaginationCompleted(this, e);
            }
        }

        #region IReportProcessor Members

        /// <summary>
        /// Gets the report definition to be used
        /// </summary>
        public Report ReportDefinition
        {
            get { return _reportDefinition; }
        }

        /// <summary>
        /// When supported returns a collection of parameters values according to the parameters supplied and the report definition.
        /// </summary>
        /// <param name="parameters">The supplied parameters</param>
        /// <param name="callback">The async execution context.</param>
        public void GetParametersValues(IDictionary<string, string> parameters, IAsyncReportProcessorAction<IEnumerable<Parameter>> callback)
        {
            // After disposal the request is dropped without invoking the callback at all. Callers
            // waiting on a Result or AsyncError get neither.
            if (_disposed)
            {
                // if we disposed, don't make the call
                return;
            }

            var callbackAdapted = new RemoteAsyncReportProcessorAction<IEnumerable<Parameter>>
            {
                Result = parms => callback.Result(parms),
                AsyncError = ex =>
                {
                    // InternalEngineException means that the internal error is already wrapped and should not be wrapped here again
                    var internalEngineException = ex as InternalEngineException;
                    EngineException engineException;
                    if (internalEngineException != null)
                    {
                        // Already-wrapped errors are copied as they are, so they are not wrapped a
                        // second time. Unlike GetEngineException, this path does not carry over
                        // the inner exception.
                        engineException = new EngineException(internalEngineException.Message);
                        engineException.AddErrorRange(internalEngineException.Errors);
                    }
                    else
                    {
                        var error = new GetParametersEngineError(ex);
                        engineException = new EngineException(error.Message);
                        engineException.AddError(error);
                    }

                    callback.AsyncError(engineException);
                }
            };

            var reportDefinition = this.ReportDefinition;
            if (reportDefinition != null)
            {
                // Date parameters are normalized against the definition before they are sent to
                // the other domain. This is skipped when no definition has been set.
                Parameter.NormalizeDateParameters(reportDefinition.Parameters, parameters);
            }

            // _remoteProcessor is assigned only by InitializeReportProcessor, so that method must
            // run before any request is forwarded.
            _remoteProcessor.GetParametersValues(parameters, callbackAdapted);
        }

        public void ProcessReport(IDictionary<string, string> parameters, PageSettingsData pageSettingsData)
        {
            this.ProcessReport(parameters, pageSettingsData, null);
        }

        /// <summary>
        /// Processes the specified <see cref="Report"/> using the specified parameters
        /// </summary>
        /// <param name="parameters">The name/parameter value pairs for the report. Can be null.</param>
        /// <param name="pageSettingsData">Optional. Overrides the default paging strategy.<see cref="PageSettingsData"/></param>
        /// <param name="callback">The async execution context.</param>
        public void ProcessReport(IDictionary<string, string> parameters, PageSettingsData pageSettingsData, IAsyncReportProcessorAction<int> callback)
        {
            if (_disposed)
            {
                // if we disposed, don't make the call
                return;
            }

            DataContract.NotNull(pageSettingsData, "pageSettingsData");

            var callbackAdapted = new RemoteAsyncReportProcessorAction<int>()
            {
                Result = (pagesCount) =>
                {
                    // A null callback is allowed, and the page count is then discarded.
                    if (callback != null)
                    {
                        // make sure the callback is assigned
                        callback.Result(pagesCount);
                    }
                },
                AsyncError = (ex) =>
                {
                    // Processing errors are not passed to callback.AsyncError. They surface only
                    // through ProcessReportCompleted, which is raised with a null sender and the
                    // exception in its event args.
                    var engineException = GetEngineException(ex, e => new ProcessingReportEngineError(e));

                    // we need to trigger the completed event in this case because we
                    // are handling the error here
                    if (ProcessReportCompleted != null)
                    {
                        ProcessReportCompleted(null, new ReportProcessorEventArgs(engineException));
                    }
                }
            };

            var reportDefinition = this.ReportDefinition;
            if (reportDefinition != null)
            {
                Parameter.NormalizeDateParameters(reportDefinition.Parameters, parameters);
            }

            _remoteProcessor.ProcessReport(parameters, pageSettingsData, callbackAdapted);
        }

        /// <summary>
        /// Gets the page count with respect to the current pages that are in memory or are read.
        /// </summary>
        /// <param name="callback">The async execution context. <see cref="IAsyncReportProcessorAction{T}"/></param>
        public void PageCount(IAsyncReportProcessorAction<int> callback)
        {
            if (_disposed)
            {
                // if we disposed, don't make the call
                return;
            }

            _remoteProcessor.PageCount(new RemoteAsyncReportProcessorAction<int>(callback));
        }

        /// <summary>
        /// Gets the page specified by the provided index.
        /// </summary>
        /// <param name="pageNumber">The pageNumber to retrieve the page.</param>
        /// <param name="callback">The async execution context. <see cref="IAsyncReportProcessorAction{T}"/></param>
        public void GetPage(int pageNumber, IAsyncReportProcessorAction<Page> callback)
        {
            if (_disposed)
            {
                // if we disposed, don't make the call
                return;
            }

            // A single page is requested as a one-page range, so pageNumber 3 becomes "3-3" and
            // goes through the same validation and data-source merging as GetPageRange.
            var pageRange = string.Format(CultureInfo.InvariantCulture, "{0}-{0}", pageNumber);

            var callbackAdapatedWithDataSources = new AsyncReportProcessorAction<IEnumerable<Page>>
            {
                AsyncError = callback.AsyncError,
                Result = pages =>
                {
                    // All with a predicate that always returns true visits every page and delivers
                    // each one to callback.Result separately. A one-page range therefore gives one
                    // call.
                    pages.All(
                        page =>
                        {
                            callback.Result(page);
                            return true;
                        });
                }
            };

            GetPageRangeHelper(pageRange, callbackAdapatedWithDataSources);
        }

        /// <summary>
        /// Gets a list of pages specified by the provided page range.
        /// </summary>
        /// <param name="range">The pages range like 1-3,5,10</param>
        /// <param name="callback">The async execution context. <see cref="IAsyncReportProcessorAction{T}"/></param>
        public void GetPageRange(string range, IAsyncReportProcessorAction<IEnumerable<Page>> callback)
        {
            if (this._disposed)
            {
                // if we disposed, don't make the call
                return;
            }

            GetPageRangeHelper(range, callback);
        }

        /// <summary>
        /// Cancels the report processing async.
        /// </summary>
        /// <param name="cleanReportResources">if set to <c>true</c> [clean report resources].</param>
        ///  <param name="callback">The async execution context. <see cref="IAsyncReportProcessorAction{T}"/></param>
        public void CancelProcessing(bool cleanReportResources, IAsyncReportProcessorAction<bool> callback)
        {
            if (_disposed)
            {
                // if we disposed, don't make the call
                return;
            }

            _remoteProcessor.CancelProcessing(cleanReportResources, new RemoteAsyncReportProcessorAction<bool>(callback));
        }

        /// <summary>
        /// Returns true if the report processing has ended.
        /// </summary>
        /// <returns></returns>
        public bool HasEndedProcessing()
        {
            // Once disposed, this reports the work as ended without contacting the remote domain,
            // so callers polling it will stop.
            return this._disposed || _remoteProcessor.HasEndedProcessing();
        }

        /// <summary>
        /// Returns true if the report repaginating has ended.
        /// </summary>
        /// <returns></returns>
        public bool HasEndedRepaginating()
        {
            return this._disposed || _remoteProcessor.HasEndedRepaginating();
        }

        /// <summary>
        /// Returns true if the report processing has been cancelled.
        /// </summary>
        public void HasEndedCancelProcessing(IAsyncReportProcessorAction<bool> callback)
        {
            if (_disposed)
            {
                // if we disposed, don't make the call
                return;
            }

            _remoteProcessor.HasEndedCancelProcessing(new RemoteAsyncReportProcessorAction<bool>(callback));
        }

        /// <summary>
        /// Returns true if the report processing has ended. Async call. Defaults to true if there is an exception.
        /// </summary>
        public void HasEndedProcessing(IAsyncReportProcessorAction<bool> callback)
        {
            if (_disposed)
            {
                // if we disposed, don't make the call
                return;
            }

            _remoteProcessor.HasEndedProcessing(new RemoteAsyncReportProcessorAction<bool>(callback));
        }

        /// <summary>
        /// Gets a list of report fragments based on current paging strategy <see cref="ReportProcessor.PageSettingsData"/>
        /// where the page heights are larger than the limit allowed
        /// </summary>
        /// <param name="callback">The async execution context. <see cref="IAsyncReportProcessorAction{T}"/></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Scope = "member", Justification = "Need to encapsulate errors to not crash callers")]
        public void GetFragments(IAsyncReportProcessorAction<IEnumerable<Fragment>> callback)
        {
            if (_disposed)
            {
                // if we disposed, don't make the call
                return;
            }

            // This checks the callback before building the adapted action, because every result
            // and error path dereferences it.
            DataContract.NotNull(callback, "callback");

            Func<Exception, EngineError> getFragmentsErrorBuilder = ex => new GetFragmentsEngineError(ex);

            var callbackAdapted = new RemoteAsyncReportProcessorAction<ReportFragments>
            {
                AsyncError = ex =>
                {
                    var engineException = GetEngineException(ex, getFragmentsErrorBuilder);
                    callback.AsyncError(engineException);
                },
                Result = (reportFragments) =>
                {
                    try
                    {
                        // The dictionary maps each data source id to its UTF-8 XML. A duplicate id
                        // makes Add throw, and the catch below reports that through
                        // callback.AsyncError.
                        var mapDsids = new Dictionary<Guid, byte[]>();
                        if (reportFragments.SerializedReportDataSources != null)
                        {
                            foreach (var reportDataSource in reportFragments.SerializedReportDataSources)
                            {
                                mapDsids.Add(reportDataSource.ReportDataSourceId, Encoding.UTF8.GetBytes(reportDataSource.ReportDataSource));
                            }
                        }

                        var fragments = new List<Fragment>();

                        var settings = this.ReaderSettings;
                        foreach (var fragmentSer in reportFragments.Fragments)
                        {
                            // Fragments arrive as UTF-8 byte arrays, while pages arrive as
                            // strings.
                            var fragment = DataXmlReader.LoadFromString<Fragment>(new UTF8Encoding().GetString(fragmentSer), settings);

                            // change data sources reference to be consistent with remote calls
                            var visitor = new FragmentDataSourceMergeVisitor(fragment, mapDsids);
                            // The visitor replaces data source references in the fragment with the
                            // entries from mapDsids, so deserialized fragments share the data sent
                            // alongside them.
                            visitor.VisitEnter();

                            fragments.Add(fragment);
                        }

                        // If any deserialization fails, no fragments are delivered, and the
                        // failure goes to AsyncError instead.
                        if (callback.Result != null)
                        {
                            // make sure the callback is assigned
                            callback.Result(fragments);
                        }
                    }
                    catch (Exception ex)
                    {
                        var engineException = GetEngineException(ex, getFragmentsErrorBuilder);
                        callback.AsyncError(engineException);
                    }
                }
            };

            _remoteProcessor.GetFragments(callbackAdapted);
        }

        /// <summary>
        /// Reprocess the cached report with the specified paging strategy without performing any data retrieval.
        /// Returns the page count
        /// </summary>
        /// <param name="pageSettingsData">Paging strategy</param>
        /// <param name="callback">The async execution context. <see cref="IAsyncReportProcessorAction{T}"/></param>
        public void Repaginate(PageSettingsData pageSettingsData, IAsyncReportProcessorAction<int> callback)
        {
            if (_disposed)
            {
                // if we disposed, don't make the call
                return;
            }

            DataContract.NotNull(pageSettingsData, "pageSettingsData");

            var callbackAdapted = new RemoteAsyncReportProcessorAction<int>()
            {
                Result = (pagesCount) =>
                {
                    if (callback != null)
                    {
                        // make sure the callback is assigned
                        callback.Result(pagesCount);
                    }
                },
                AsyncError = (ex) =>
                {
                    // Repagination errors go to both the callback and RepaginationCompleted. The
                    // event is raised with a null sender, even when the callback is null.
                    var engineException = GetEngineException(ex, e => new ProcessingReportEngineError(e));

                    // we need to trigger the completed event in this case because we
                    // are handling the error here
                    if (callback != null)
                    {
                        callback.AsyncError(engineException);
                    }

                    if (this.RepaginationCompleted != null)
                    {
                        this.RepaginationCompleted(null, new ReportProcessorEventArgs(engineException));
                    }
                }
            };

            _remoteProcessor.Repaginate(pageSettingsData, callbackAdapted);
        }

        /// <summary>
        /// Request the closure of the report processor
        /// </summary>
        public void CloseProcessor()
        {
            // delete the used configuration file
            if (this._configFilePath != null && File.Exists(this._configFilePath))
            {
                File.Delete(this._configFilePath);
            }

            this.Dispose();
        }

        #endregion

        #region IReportExporter Members

        /// <summary>
        /// Exports asynchronously this report. After the process ends when all the pages were exported. <see cref="IReportExporter"/>
        /// </summary>
        /// <param name="bitmapRenderingService">The bitmap rendering service used to allow indepenedant pixel measurement services during image export.</param>
        /// <param name="targetStream">The target stream buffer.</param> 
        /// <param name="renderingFormat">The identifier for the rendering format which the EF should produce.</param>
        /// <param name="callback">The event to invoke when the document produces new data or encounters errors. Can be null</param>
        /// <param name="embeddedFonts">Embedded fonts to use in generated PDFs. Will override any fonts embedded in the report if matching on the NameInFiles.</param>
        /// <param name="totalPages">Number of exported pages. If zero, all report pages are exported.</param>
        public IReportExporter Export(Infragistics.Reports.Controls.IBitmapRenderingService bitmapRenderingService, Stream targetStream, String renderingFormat, ExportCallback callback, IEnumerable<EmbeddedFont> embeddedFonts, int totalPages)
        {
            Assembly pdfRendererAssembly = TryLoadAssembly(MefReportItemRendererFactory.PdfRendererAssemblyFullName);
            Assembly excelRendererAssembly = TryLoadAssembly(MefReportItemRendererFactory.ExcelRendererAssemblyFullName);

            List<Assembly> assemblies = null;
            // When neither renderer assembly is available, the list stays null and ReportExporter
            // receives null for its assemblies.
            if (pdfRendererAssembly != null || excelRendererAssembly != null)
            {
                assemblies = new List<Assembly>(2);
                if (pdfRendererAssembly != null)
                {
                    assemblies.Add(pdfRendererAssembly);
                }
                if (excelRendererAssembly != null)
                {
                    assemblies.Add(excelRendererAssembly);
                }
            }

            // The exporter is given this adapter as its processor, so pages for export are fetched
            // through the same remote calls used by preview.
            var reportExporter = new ReportExporter(this, availableRenderers: assemblies);

            return reportExporter.Export(bitmapRenderingService, targetStream, renderingFormat, callback, embeddedFonts, totalPages);
        }

        /// <summary>
        /// Cancels the asynchornous export process
        /// </summary>
        /// <param name="exporter">The instance of the exporter to cancel</param>
        public void CancelExport(IReportExporter exporter)
        {
            if (exporter != null)
            {
                // The cancel request is forwarded with no callback.
                exporter.CancelExport(null);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the report processing and the specified app domain.
        /// </summary>
        /// <param name="reportProcessorDomain">A specific domain to allow the new loaded <see cref="IReportProcessor"/> window to live.</param>
        /// <param name="reportDefinition">A <see cref="Report"/> object to be used in the new instance.<see cref="Report"/></param>
        public void InitializeReportProcessor(AppDomain reportProcessorDomain, Report reportDefinition)
        {
            Logger.LogEvent(LogLevel.Info, LogSR.ReportProcessorPreviewAdapter_InitializeReportProcessorStart);

            // This is stored before the remote processor is created, because ReaderSettings and
            // the date normalization both read it.
            _reportDefinition = reportDefinition;

            // in order to allow shadow copy we need to create the model in this domain
            // but we need to load it from the remote domain
            var remoteReportProcessorType = typeof(RemoteReportProcessor);

            var remoteAssemblyName = remoteReportProcessorType.Assembly.GetName().FullName;
            // Type.FullName can be null, and this falls back to an empty name so the argument is
            // never null.
            var remoteReportProcessorTypeName = remoteReportProcessorType.FullName ?? string.Empty;

            if (Logger.ShouldLogLevel(LogLevel.Info))
            {
                Logger.LogEvent(LogLevel.Info, LogSR.ReportProcessorPreviewAdapter_CreateReportProcessor, remoteAssemblyName, remoteReportProcessorTypeName);
            }

            // The cast only works because the type is looked up by the full name of the assembly
            // this adapter was built against. A different version resolved in the remote domain
            // would fail here.
            _remoteProcessor = (RemoteReportProcessor)reportProcessorDomain.CreateInstanceAndUnwrap(remoteAssemblyName, remoteReportProcessorTypeName);

            Logger.LogEvent(LogLevel.Info, LogSR.ReportProcessorPreviewAdapter_ReportProcessorCreated);

            // The definition crosses the domain boundary as XML text instead of a live object
            // graph. Passing this adapter as the callbacks target works because it derives from
            // MarshalByRefObject, so the remote side calls back through a proxy.
            var serializedReportDefinition = DataXmlWriter.SaveToString(reportDefinition, new DataXmlWriterSettings(false, DataXmlFormat.RuntimeAttributes));

            _remoteProcessor.Initialize(_assemblyPaths, serializedReportDefinition, _connectionStrings, this);

            Logger.LogEvent(LogLevel.Info, LogSR.ReportProcessorPreviewAdapter_InitializeReportProcessorEnd);
        }

        #region Internal Implementation

        /// <summary>
        /// Gets the engine exception from supplied error and/or specific error builder
        /// </summary>
        /// <param name="ex">Original exception that generated the error</param>
        /// <param name="specificErrorBuilder">An specific function to build the engine error in case the exception is not already an engine exception</param>
        /// <returns>The engine exception that represents the original error</returns>
        private static EngineException GetEngineException(Exception ex, Func<Exception, EngineError> specificErrorBuilder)
        {
            // An existing EngineException is returned unchanged, so errors raised by this adapter
            // are not wrapped again on the way back.
            var engineException = ex as EngineException;
            if (engineException != null)
            {
                return engineException;
            }

            // InternalEngineException means that the internal error is already wrapped and should not be wrapped here again
            var internalEngineException = ex as InternalEngineException;
            if (internalEngineException != null)
            {
                // The message, the inner exception and the collected errors of the internal
                // exception are kept, and no new error is created.
                engineException = new EngineException(internalEngineException.Message, internalEngineException.InnerException);
                engineException.AddErrorRange(internalEngineException.Errors);
            }
            else
            {
                // Only unrecognized exceptions reach the specific builder. For example, a plain
                // IOException during GetPageRange becomes an EngineException holding one
                // GetPageRangeEngineError.
                var error = specificErrorBuilder(ex);
                engineException = new EngineException(error.Message);
                engineException.AddError(error);
            }

            return engineException;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Scope = "member", Justification = "Need to encapsulate errors to not crash callers")]
        private void GetPageRangeHelper(string range, IAsyncReportProcessorAction<IEnumerable<Page>> callback)
        {
            if (_disposed)
            {
                // if we disposed, don't make the call
                return;
            }

            DataContract.NotNull(range, "range");
            DataContract.NotNull(callback, "callback");

            // An invalid range is reported through AsyncError and the remote domain is never
            // called. The exception carries only the message of InvalidPageRangeEngineError, not
            // the error itself.
            if (!Utilities.ValidatePageRange(range))
            {
                var error = new InvalidPageRangeEngineError();
                callback.AsyncError(new EngineException(error.Message));
                return;
            }

            Func<Exception, EngineError> getPageRangeErrorBuilder = ex => new GetPageRangeEngineError(ex);

            var callbackAdapted = new RemoteAsyncReportProcessorAction<ReportPageRange>
            {
                AsyncError = ex =>
                {
                    var engineException = GetEngineException(ex, getPageRangeErrorBuilder);
                    callback.AsyncError(engineException);
                },
                Result = (reportPageRange) =>
                {
                    try
                    {
                        var mapDsids = new Dictionary<Guid, byte[]>();
                        if (reportPageRange.SerializedReportDataSources != null)
                        {
                            foreach (var reportDataSource in reportPageRange.SerializedReportDataSources)
                            {
                                // A duplicate data source id makes Add throw. The catch below
                                // reports this as a page range error.
                                mapDsids.Add(reportDataSource.ReportDataSourceId, Encoding.UTF8.GetBytes(reportDataSource.ReportDataSource));
                            }
                        }

                        var pages = new List<Page>();

                        var settings = this.ReaderSettings;
                        foreach (var pageSer in reportPageRange.Pages)
                        {
                            var page = DataXmlReader.LoadFromString<Page>(pageSer, settings);

                            // change data sources reference to be consistent with remote calls
                            var visitor = new DataSourceMergeVisitor(page, mapDsids);
                            // This rebinds the page's data source references to the data sent with
                            // the range, keeping pages consistent with what the remote processor
                            // used.
                            visitor.VisitEnter();

                            pages.Add(page);
                        }

                        // Pages are delivered only after the whole range has been deserialized.
                        // Any failure turns the entire range into a single AsyncError.
                        if (callback.Result != null)
                        {
                            // make sure the callback is assigned
                            callback.Result(pages);
                        }
                    }
                    catch (Exception ex)
                    {
                        var engineException = GetEngineException(ex, getPageRangeErrorBuilder);
                        callback.AsyncError(engineException);
                    }
                }
            };

            _remoteProcessor.GetPageRange(range, callbackAdapted);
        }

        /// <summary>
        /// Loads the assembly with the given full name, or returns null when it is not installed.
        /// </summary>
        private static Assembly TryLoadAssembly(string fullName)
        {
            try
            {
                return Assembly.Load(new AssemblyName(fullName));
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the data xml reader settings
        /// </summary>
        private DataXmlReaderSettings ReaderSettings
        {
            get
            {
                // Each access builds fresh settings that point at the current definition, so pages
                // and fragments can resolve references to it. Reading this before a definition is
                // set passes a document wrapping null.
                return new DataXmlReaderSettings
                {
                    ExternalDocuments = new[] { new DataDocument(this._reportDefinition) },
                    ReferenceCollector = null,
                };
            }
        }
        #endregion
    }

}
