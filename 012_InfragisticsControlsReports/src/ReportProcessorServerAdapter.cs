namespace Infragistics.Controls.Reports
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Text;
    using System.Threading;
    using System.Windows.Threading;
    using Infragistics.Controls.Reports.ReportProcessorService;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    using Infragistics.Reports;
    using Infragistics.Reports.Client;
    using Infragistics.Reports.Controls;
    using Infragistics.Reports.Engine;
    using Infragistics.Reports.Engine.Pagination;
    using Infragistics.Reports.Excel;
    using Infragistics.Reports.Instance;
    using Infragistics.Reports.Pdf;
    using Infragistics.Reports.Server;
    using Parameter = Infragistics.Reports.Engine.Parameter;

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "To be reviewed")]
    internal sealed class ReportProcessorServerAdapter : IReportProcessor, IReportExporter, IDisposable
    {
        #region Fields

        /// <summary>
        /// Page ranges currently requested from the server. Guarded by locking the list itself.
        /// </summary>
        private readonly IList<Range> _requestedRanges = new List<Range>();
        private readonly object _isCancelLock = new object();

        /// <summary>
        /// Upper bound on the prefetch range size that ComputePrefetchingRange still tries to grow
        /// from. The resulting range can reach this size plus two.
        /// </summary>
        private const int PrefetchingRangeSize = 7;
        private const string CustomServiceBindingConfigurationName = "CustomBinding_IReportProcessorService";

        private readonly object _synclock = new object();
        private readonly ReportSource _reportSource;
        private readonly double _systemDpi;
        private readonly Cache<int, Page> _cache;
        private readonly IDictionary<string, IAsyncReportProcessorAction<IEnumerable<Page>>> _activeCallbacks = new Dictionary<string, IAsyncReportProcessorAction<IEnumerable<Page>>>();

        private Report _reportDefinition;
        private ReportData _reportData;
        private ReportProcessorServiceClient _service;

        private IAsyncReportProcessorAction<IEnumerable<Fragment>> _getFragmentsCallback;
        private IAsyncReportProcessorAction<IEnumerable<Parameter>> _getParametersValuesCallback;
        private IAsyncReportProcessorAction<int> _processReportCallback;
        private IAsyncReportProcessorAction<int> _repaginateCallback;
        private IAsyncReportProcessorAction<int> _pageCountCallback;
        private IAsyncReportProcessorAction<bool> _hasEndedProcessingCallback;
        private IAsyncReportProcessorAction<bool> _cancelProcessingCallback;

        /// <summary>
        /// The page last asked for through GetPage and the page last handed back. Both are updated
        /// under _synclock.
        /// </summary>
        private volatile int _lastRequestedPage;
        private volatile int _lastReturneddPage;
        /// <summary>
        /// Counts Repaginate calls. Page responses compare it with the value captured at request
        /// time to drop results from an older layout.
        /// </summary>
        private volatile int _repaginationsLaunched;
        private volatile bool _disposed;
        private volatile bool _processingCompleted;
        private volatile bool _isCanceled;

        #endregion Fields

        #region Constructors

        /// <summary>
        ///  Initializes a new instance of the ReportProcessorServerAdapter class.
        /// </summary>
        /// <param name="reportSource">Defines the report source.</param>
        /// <param name="reportServerUrl">The URI of the server endpoint that handles report processing requests.</param>
        /// <param name="systemDpi">The DPI at which the system is running.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Work in progress.")]
        public ReportProcessorServerAdapter(ReportSource reportSource, Uri reportServerUrl, double systemDpi)
        {
            _reportSource = reportSource;
            _systemDpi = systemDpi;
            _cache = new Cache<int, Page>(new TimeSpan(-1), 50);

            ConfigureReportsServer(reportServerUrl);

            // Attach to events
            AttachServerEvents(true);
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Event raised when process report is started.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "Left for backwards compatibility")]
        public event EventHandler<ReportProcessorEventArgs> ProcessReportStarted;

        /// <summary>
        /// Event raised when process report is completed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "Left for backwards compatibility")]
        public event EventHandler<ReportProcessorEventArgs> ProcessReportCompleted;

        /// <summary>
        /// Event raised when cancel processing is completed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "Left for backwards compatibility")]
        public event EventHandler<ReportProcessorEventArgs> CancelProcessingCompleted;

        /// <summary>
        /// Event raised when repagination is completed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "Left for backwards compatibility")]
        public event EventHandler<ReportProcessorEventArgs> RepaginationCompleted;

        /// <summary>
        /// Occurs when a page is generated.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "Left for backwards compatibility")]
        public event EventHandler<PageAvailableEventArgs> PageAvailable;

        #endregion Events

        #region Helpers

        /// <summary>
        /// Interprets the exception returned by the call to the service and converts it to the appropriate client exception for the related context.
        /// </summary>
        /// <param name="ex">Exception returned by the server call.</param>
        /// <returns>Client equivalent exception.</returns>
        public static EngineException CreateReportServerCustomException(Exception ex)
        {
            // Maps service failures to client exceptions. An unreachable endpoint gives a fixed
            // message with no inner exception. A typed server fault carries over the server's
            // engine error list and detail. Anything else is wrapped with the original as inner
            // exception.
            if (ex is EndpointNotFoundException)
            {
                return new ReportServerException(SR.InvalidEndpointErrorMsg);
            }

            var genericEx = ex as FaultException<ReportProcessorServiceErrorData>;
            if (genericEx != null)
            {
                var engineException = new EngineException(genericEx.Message);
                engineException.AddErrorRange(genericEx.Detail.EngineErrorsList);
                engineException.Detail = genericEx.Detail.Detail;

                return engineException;
            }

            return new ReportServerException(SR.ServerConnectionErrorMsg, ex);
        }

        #endregion Helpers

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and, optionally, managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members

        #region IReportProcessor Members

        /// <summary>
        /// Gets the report definition.
        /// </summary>
        public Report ReportDefinition
        {
            get { return _reportDefinition; }
        }

        /// <summary>
        /// Starts asynchronous processing of a report.
        /// </summary>
        /// <param name="selectedParameterValues">A Name/value dictionary of the parameters selected for the report.</param>
        /// <param name="pageSettingsData">Report object with all the page settings of a report.</param>
        /// <param name="callback">The action that wil execute when the operation is completed.</param>
        public void ProcessReport(IDictionary<string, string> selectedParameterValues, PageSettingsData pageSettingsData, IAsyncReportProcessorAction<int> callback)
        {
            DataContract.NotNull(callback, "callback");

            RemoveAllPagesFromCache();

            _processingCompleted = false;
            _processReportCallback = callback;
            _pageSettingsData = pageSettingsData;

            // Formatted with the invariant culture so the DPI is always written with a '.' decimal
            // separator, whatever the client's culture.
            var additionalParameters = new Dictionary<string, string>
                {
                    {"systemDpi", _systemDpi.ToString(CultureInfo.InvariantCulture)}
                };

            additionalParameters["CLIENTTYPE"] = "WPF";
            // Only a Dictionary<string, string> is kept. Any other IDictionary implementation
            // becomes null here. The values are sent later, when the session reply arrives.
            _selectedParameterValues = selectedParameterValues as Dictionary<string, string>;
            _service.CreateSessionForReportAsync(_reportSource, additionalParameters);
        }

        /// <summary>
        /// Starts processing of a report.
        /// </summary>
        /// <param name="parameters">A Name/value dictionary of the parameters selected for the report.</param>
        /// <param name="pageSettingsData">Report object with all the page settings of a report.</param>
        public void ProcessReport(IDictionary<string, string> parameters, PageSettingsData pageSettingsData)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Cancels the asynchronous processing of the report.
        /// </summary>
        /// <param name="cleanReportResources">Defines whether the report resources and objects (including temporary files) should be cleaned at the end of the operation.</param>
        /// <param name="callback">The action that wil execute when the operation is completed.</param>
        public void CancelProcessing(bool cleanReportResources, IAsyncReportProcessorAction<bool> callback)
        {
            DataContract.NotNull(callback, "callback");

            _cancelProcessingCallback = callback;

            _cache.Reset();

            // In order for the CancelAsync not to be started before the result from CreateSessionForReport is	
            // received, block it using the isCancelLock						
            lock (_isCancelLock)
            {
                if (_reportData == null)
                {
                    _isCanceled = true;
                    return;
                }
            }

            StopGetPageCountTimer();
            // Every completion handler except CancelCompleted is detached, so late replies from
            // the cancelled run are ignored while ServiceCancelCompleted can still fire. That
            // handler then detaches cancel too. Events are attached only in the constructor, so
            // after a completed cancel this instance handles no further service replies.
            DetachServerEvents(false);
            _service.CancelAsync(_reportData.Token, cleanReportResources);
        }

        /// <summary>
        /// Checks if the server is still processing the report.		
        /// </summary>
        /// <param name="callback">The action that wil execute when the operation is completed.</param>
        public void HasEndedProcessing(IAsyncReportProcessorAction<bool> callback)
        {
            DataContract.NotNull(callback, "callback");

            // Before a session exists this returns without invoking the callback. GetPage,
            // GetPageRange, GetFragments and PageCount do the same.
            if (_reportData == null)
            {
                return;
            }

            // Single callback slot, like PageCount and GetFragments.
            _hasEndedProcessingCallback = callback;

            // Once completion is known locally, the answer comes from the flag without a round
            // trip.
            if (_processingCompleted)
            {
                _hasEndedProcessingCallback.Result(_processingCompleted);
            }
            else
            {
                _service.HasEndedProcessingAsync(_reportData.Token);
            }
        }

        /// <summary>
        /// Checks if the server is still processing the report in synchronous mode.
        /// </summary>
        /// <returns><c>true</c> if server is not processing the report; otherwise, <c>false</c>.</returns>
        public bool HasEndedProcessing()
        {
            return _processingCompleted;
        }

        /// <summary>
        /// Checks if the server has ended repaginating.
        /// </summary>
        /// <returns>true if server has ended repaginating the report; otherwise, false.</returns>
        public bool HasEndedRepaginating()
        {
            return _processingCompleted;
        }

        /// <summary>
        /// Checks if the server has ended canceling.
        /// </summary>
        /// <param name="callback">The action that wil execute when the operation is completed.</param>
        public void HasEndedCancelProcessing(IAsyncReportProcessorAction<bool> callback)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the page by a specified page number.
        /// </summary>
        /// <param name="pageNumber">Page number to retrieve.</param>
        /// <param name="callback">The action that wil execute when the operation is completed.</param>
        public void GetPage(int pageNumber, IAsyncReportProcessorAction<Page> callback)
        {
            DataContract.NotNull(callback, "callback");

            if (_reportData == null)
            {
                return;
            }

            Page page = null;
            lock (_synclock)
            {
                _lastRequestedPage = pageNumber;
                // The cache is checked only when the requested page differs from the last page
                // returned. Asking again for the page just returned skips the cache and goes back
                // to the server.
                if (_lastRequestedPage != _lastReturneddPage && _cache.TryGet(pageNumber, out page))
                {
                    _lastReturneddPage = _lastRequestedPage;
                }
            }

            if (page != null)
            {
                callback.Result(page);
                return;
            }

            int repaginationsCount = _repaginationsLaunched;
            Range range = ComputePrefetchingRange(pageNumber);
            lock (_requestedRanges)
            {
                // A page inside a range already in flight gets no second request. This call
                // returns without invoking the callback, and the pending response delivers the
                // page if it is still the last one requested.
                if (_requestedRanges.Any(r => r.From <= pageNumber && pageNumber <= r.To))
                {
                    return;
                }

                _requestedRanges.Add(range);
            }

            var callbackWrapper = new AsyncReportProcessorAction<IEnumerable<Page>>
            {
                Result = pages =>
                {
                    Page returnedPage = null;
                    lock (_requestedRanges)
                    {
                        // The range is removed on both success and error so the same pages can be
                        // requested again later.
                        _requestedRanges.Remove(range);
                    }

                    // Discard any change made after repagination was launched
                    if (_repaginationsLaunched != repaginationsCount)
                    {
                        return;
                    }

                    lock (_synclock)
                    {
                        foreach (Page currentPage in pages)
                        {
                            // Pages that still require post-processing are cached only while
                            // processing runs. RemoveInvalidPagesFromCache evicts them when
                            // processing or repagination completes, so a stale copy is not served
                            // afterwards.
                            if (!_processingCompleted || !currentPage.RequiresPostProcessing)
                            {
                                _cache.Set(currentPage.PageNumber, currentPage);
                            }

                            // Only the page most recently asked for through GetPage is handed to
                            // the caller, and only once. The rest of the range just fills the
                            // cache. If the user moved to another page while this range was in
                            // flight, nothing is returned here.
                            if (currentPage.PageNumber == _lastRequestedPage && _lastRequestedPage != _lastReturneddPage)
                            {
                                _lastReturneddPage = _lastRequestedPage;
                                returnedPage = currentPage;
                            }
                        }
                    }

                    if (returnedPage != null)
                    {
                        callback.Result(returnedPage);
                    }
                },
                AsyncError = ex =>
                {
                    lock (_requestedRanges)
                    {
                        _requestedRanges.Remove(range);
                    }

                    callback.AsyncError(ex);
                }
            };

            GetPageRangeAsync(range.ToString(), callbackWrapper);
        }

        /// <summary>
        /// Gets a specified page range.
        /// Server side request.
        /// </summary>
        /// <param name="range">The range of pages to retrieve.</param>
        /// <param name="callback">The action that wil execute when the operation is completed.</param>
        public void GetPageRange(string range, IAsyncReportProcessorAction<IEnumerable<Page>> callback)
        {
            DataContract.NotNull(callback, "callback");

            if (_reportData == null)
            {
                return;
            }

            // A malformed range is reported through the callback instead of being sent to the
            // server.
            if (Utilities.ValidatePageRange(range) == false)
            {
                callback.AsyncError(new EngineException(SR.InvalidPageRangeErrorMsg));
                return;
            }

            GetPageRangeAsync(range, callback);
        }

        /// <summary>
        /// Gets the fragments.
        /// </summary>
        /// <param name="callback">The action that wil execute when the operation is completed.</param>
        public void GetFragments(IAsyncReportProcessorAction<IEnumerable<Fragment>> callback)
        {
            DataContract.NotNull(callback, "callback");

            if (_reportData == null)
            {
                return;
            }

            // Single callback slot: a second call before the reply arrives replaces the first
            // callback.
            _getFragmentsCallback = callback;
            _service.GetFragmentsAsync(_reportData.Token);
        }

        /// <summary>
        /// Gets the page count.
        /// </summary>
        /// <param name="callback">The action that wil execute when the operation is completed.</param>
        public void PageCount(IAsyncReportProcessorAction<int> callback)
        {
            DataContract.NotNull(callback, "callback");

            if (_reportData == null)
            {
                return;
            }

            // Only one page count request has a callback slot. A later call, including the timer
            // tick, replaces it, and the reply goes to whichever callback was set last.
            _pageCountCallback = callback;
            _service.PageCountAsync(_reportData.Token);
        }

        /// <summary>
        /// Repaginates the report using the specified page settings.
        /// </summary>
        /// <param name="pageSettingsData">Report object with all the page settings of a report.</param>
        /// <param name="callback">The action that wil execute when the operation is completed.</param>
        public void Repaginate(PageSettingsData pageSettingsData, IAsyncReportProcessorAction<int> callback)
        {
            DataContract.NotNull(callback, "callback");

            RemoveAllPagesFromCache();
            _processingCompleted = false;
            // Bumped before the new request is sent so that any GetPage response already in flight
            // is discarded by its wrapper.
            Interlocked.Increment(ref _repaginationsLaunched);
            _repaginateCallback = callback;
            // Uses _reportData.Token, so a session must already exist when Repaginate is called.
            StopGetPageCountTimer();
            _getPageCountDispatcherTimer = new DispatcherTimer();
            _getPageCountDispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            _getPageCountDispatcherTimer.Tick += GetPageDispatcherTimerTick;
            _getPageCountDispatcherTimer.Start();
            _service.RepaginateAsync(_reportData.Token, pageSettingsData);
        }

        /// <summary>
        /// Exports the working report instance using the specified bitmap rendering service, the specified rendering format into the specified target stream.
        /// </summary>
        /// <param name="bitmapRenderingService">An object that implements the IBitmapRenderingService interface.</param>
        /// <param name="targetStream">Output stream for the export file.</param>
        /// <param name="renderingFormat">Name of a known rendering format, as accepted by the default rendering extensions (“PDF”, “PDFA”, “XLS”, “XLSX”).</param>
        /// <param name="callback">The action that wil execute when the operation is completed.</param>
        /// <param name="embeddedFonts">The list of embedded fonts.</param>
        /// <param name="totalPages">The number of pages to export.</param>
        /// <returns>An instance of type ReportExporter that can be used to cancel the export at a later time.</returns>
        public IReportExporter Export(IBitmapRenderingService bitmapRenderingService, Stream targetStream, string renderingFormat, ExportCallback callback, IEnumerable<EmbeddedFont> embeddedFonts, int totalPages)
        {
            var additionalAssemblies = new List<Assembly> { typeof(PdfDocument).Assembly, typeof(ExcelDocument).Assembly };

            var reportExporter = new ReportExporter(this, additionalAssemblies, null, null);
            return reportExporter.Export(bitmapRenderingService, targetStream, renderingFormat, callback, embeddedFonts, totalPages);
        }

        /// <summary>
        /// Exports the complete report to a specified format
        /// Client side only.
        /// </summary>
        /// <param name="bitmapRenderingService">An object that implements the IBitmapRenderingService interface.</param>
        /// <param name="targetStream">Output stream for the export file.</param>
        /// <param name="renderingFormat">Name of a known rendering format, as accepted by the default rendering extensions (“PDF”, “PDFA”, “XLS”, “XLSX”).</param>
        /// <param name="embeddedFonts">The list of embedded fonts.</param>
        /// <param name="totalPages">The number of pages to export.</param>
        public void Export(IBitmapRenderingService bitmapRenderingService, Stream targetStream, string renderingFormat, IEnumerable<EmbeddedFont> embeddedFonts, int totalPages)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Cancels the specified exporter.
        /// </summary>
        /// <param name="exporter">The exporter to cancel.</param>
        public void CancelExport(IReportExporter exporter)
        {
            if (exporter != null)
            {
                exporter.CancelExport(null);
            }
        }

        /// <summary>
        /// Gets the parameter values for the report.
        /// </summary>
        /// <param name="selectedParametersValues">A Name/value dictionary of the parameters selected for the report.</param>
        /// <param name="callback">The action that wil execute when the operation is completed.</param>
        public void GetParametersValues(IDictionary<string, string> selectedParametersValues, IAsyncReportProcessorAction<IEnumerable<Parameter>> callback)
        {
            _getParametersValuesCallback = callback;

            // Date parameters are normalized only once a session has loaded the report definition.
            // Before that the values are sent as given.
            if (_reportDefinition != null)
            {
                Infragistics.Reports.Parameter.NormalizeDateParameters(this._reportDefinition.Parameters, selectedParametersValues);
            }

            // Same cast as in ProcessReport: a non-Dictionary implementation is sent as null.
            var parameters = selectedParametersValues as Dictionary<string, string>;
            _service.GetParametersValuesAsync(_reportSource, parameters);
        }


        /// <summary>
        /// Finishes the ReportProcessor's work. Must be called once and at the end of its using.
        /// </summary>
        public void CloseProcessor()
        {
        }

        #endregion IReportProcessor Members

        #region Methods

        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "Stream.Dipose can be called multiple times without raising ObjectDisposedException")]
        private static byte[] Decompress(byte[] compressedData)
        {
            using (var inputStream = new MemoryStream(compressedData))
            {
                using (var decompress = new DeflateStream(inputStream, CompressionMode.Decompress))
                {
                    using (var outStream = new MemoryStream())
                    {
                        decompress.CopyTo(outStream);
                        return outStream.ToArray();
                    }
                }
            }
        }

        private void GetPageRangeAsync(string range, IAsyncReportProcessorAction<IEnumerable<Page>> callback)
        {
            // Several range requests can be in flight and all complete through the single
            // GetPageRangeCompleted event. The GUID matches each reply to the callback that issued
            // it.
            string requestId = Guid.NewGuid().ToString();
            _activeCallbacks[requestId] = callback;

            _service.GetPageRangeAsync(_reportData.Token, requestId, range, requestId);
        }

        /// <summary>
        /// The callback is removed on lookup, so each one is invoked at most once. An unknown or
        /// already handled id yields null.
        /// </summary>
        private IAsyncReportProcessorAction<IEnumerable<Page>> GetPageRangeCallback(string requestId)
        {
            IAsyncReportProcessorAction<IEnumerable<Page>> callback;
            if (_activeCallbacks.TryGetValue(requestId, out callback))
            {
                _activeCallbacks.Remove(requestId);
                return callback;
            }

            return null;
        }

        private Range ComputePrefetchingRange(int pageNumber)
        {
            var newRange = new Range
            {
                From = pageNumber,
                To = pageNumber,
            };

            bool fromCanBeSafelyDecremented = true;
            bool toCanBeSafelyIncremented = true;
            // Grows the range one page on each side per pass while its size is at most
            // PrefetchingRangeSize, so it ends at up to 9 pages. With nothing cached, page 10
            // gives 9-11, 8-12, 7-13, then 6-14 and stops. From page 1 the lower side stops at
            // once and the upper side grows alone: 1-2, 1-3, and so on up to 1-8. No upper limit
            // is checked here, so To can pass the report's last page.
            while ((fromCanBeSafelyDecremented || toCanBeSafelyIncremented) && newRange.Size <= PrefetchingRangeSize)
            {
                int newFrom = newRange.From - 1;
                TryToExtendRange(newFrom, newValue => newRange.From = newValue, ref fromCanBeSafelyDecremented);
                int newTo = newRange.To + 1;
                TryToExtendRange(newTo, newValue => newRange.To = newValue, ref toCanBeSafelyIncremented);
            }

            return newRange;
        }

        /// <summary>
        /// Extends one side of the range only while that side is still open, the position is at
        /// least 1 and the page is not cached. The first cached page or position 0 closes that side
        /// for good. This keeps a prefetch range from reaching over pages already held locally.
        /// </summary>
        private void TryToExtendRange(int position, Action<int> action, ref bool recompute)
        {
            if (recompute && position >= 1)
            {
                Page page;
                if (!_cache.TryGet(position, out page))
                {
                    action(position);
                    return;
                }
            }

            recompute = false;
        }

        private void GetPageDispatcherTimerTick(object sender, EventArgs e)
        {
            //// Implementation of this event is done to be backward compatible with the old behavior of Infragistics Xaml Reporting 
            //// which fires a PageAvailable event while repaginating the report. 
            var callback = new AsyncReportProcessorAction<int>
            {
                Result = pageCount =>
                {
                    // Raised only while processing is still running. Once completion is flagged,
                    // the completion handler raises the final count instead.
                    if (pageCount > 0 && PageAvailable != null && !_processingCompleted)
                    {
                        PageAvailable(this, new PageAvailableEventArgs(pageCount, false, null));
                    }
                },
                AsyncError = ex =>
                {
                    // Errors from the polling request are reported through
                    // CancelProcessingCompleted.
                    if (ex != null && CancelProcessingCompleted != null)
                    {
                        CancelProcessingCompleted(this, new ReportProcessorEventArgs(ex));
                    }
                }
            };

            // This goes through PageCount, which replaces _pageCountCallback. A callback a caller
            // passed to PageCount is overwritten by the timer's and does not receive a reply
            // arriving after this tick.
            this.PageCount(callback);
        }

        /// <summary>
        /// Does nothing when no timer is running. Tick is detached before stopping, and the field
        /// is cleared so a later call is a no-op.
        /// </summary>
        private void StopGetPageCountTimer()
        {
            if (_getPageCountDispatcherTimer != null)
            {
                try
                {
                    _getPageCountDispatcherTimer.Tick -= GetPageDispatcherTimerTick;
                    _getPageCountDispatcherTimer.Stop();
                    _getPageCountDispatcherTimer = null;
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        private void ServicePageCountCompleted(object sender, PageCountCompletedEventArgs e)
        {
            if (_pageCountCallback == null)
            {
                return;
            }

            if (e.Error != null)
            {
                var engineException = CreateReportServerCustomException(e.Error);
                _pageCountCallback.AsyncError(engineException);
            }
            else
            {
                _pageCountCallback.Result(e.Result);
            }
        }

        private void ServiceGetPageRangeCompleted(object sender, GetPageRangeCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                var engineException = CreateReportServerCustomException(e.Error);
                var callbackError = GetPageRangeCallback((string)e.UserState);
                callbackError.AsyncError(engineException);
            }
            else
            {
                ServiceGetPageRangeCompletedHelper(e.Result);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch generic exception here.")]
        private void ServiceGetPageRangeCompletedHelper(ReportPageRange result)
        {
            var callback = GetPageRangeCallback(result.RequestId);
            if (callback == null)
            {
                return;
            }

            try
            {
                //// A new DataDocument is created to be used in the DataXmlReaderSettings.Data property. This
                //// forces loading of previous DataObjects into the DataDocument's local cache
                //// (instead of storing them in DataObject's cache), which in turn maximizes object reusability.
                ////
                var dataDocument = new DataDocument(_reportDefinition);
                var settings = new DataXmlReaderSettings
                {
                    ExternalDocuments = new[] { dataDocument },
                    ReferenceCollector = null
                };

                var pages = new List<Page>();
                foreach (string eachPage in result.Pages)
                {
                    var page = DataXmlReader.LoadFromString<Page>(eachPage, settings);

                    //// For each page, rebuild its SerializedReportDataSource dictionary, in order to have
                    //// a custom cache for each page.
                    var serializedReportDataSources = new Dictionary<Guid, byte[]>();
                    // The Where is evaluated lazily against the dictionary as it fills, so of
                    // several entries with the same ReportDataSourceId only the first is kept and
                    // Add does not throw on duplicates. Each page gets its own dictionary holding
                    // every data source in the response.
                    foreach (var serializedReportDataSource in result.SerializedReportDataSources.Where(serializedReportDataSource => serializedReportDataSources.ContainsKey(serializedReportDataSource.ReportDataSourceId) == false))
                    {
                        serializedReportDataSources.Add(serializedReportDataSource.ReportDataSourceId, System.Text.Encoding.UTF8.GetBytes(serializedReportDataSource.ReportDataSource));
                    }

                    //// Resolve all DataObject references
                    var dataSourceMergeVisitor = new DataSourceMergeVisitor(page, serializedReportDataSources);
                    dataSourceMergeVisitor.VisitEnter();

                    pages.Add(page);
                }

                callback.Result(pages);
            }
            catch (Exception ex)
            {
                var engineException = new EngineException(SR.GetPageRangeErrorMsg, ex);
                callback.AsyncError(engineException);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch generic exception here.")]
        private void ServiceGetFragmentsCompleted(object sender, GetFragmentsCompletedEventArgs e)
        {
            if (_getFragmentsCallback == null)
            {
                return;
            }

            try
            {
                if (e.Error != null)
                {
                    var engineException = CreateReportServerCustomException(e.Error);
                    _getFragmentsCallback.AsyncError(engineException);
                }
                else
                {
                    //// A new DataDocument is created to be used in the DataXmlReaderSettings.Data property. This
                    //// forces loading of previous DataObjects into the DataDocument's local cache
                    //// (instead of storing them in DataObject's cache), which in turn maximizes object reusability.
                    ////
                    var dataDocument = new DataDocument(_reportDefinition);
                    var settings = new DataXmlReaderSettings
                    {
                        ExternalDocuments = new[] { dataDocument },
                        ReferenceCollector = null
                    };

                    ReportFragments reportFragments = e.Result;
                    var fragments = new List<Fragment>();
                    var encoding = new UTF8Encoding();

                    // Each fragment arrives as raw Deflate data and is decoded as UTF-8 XML after
                    // inflating.
                    foreach (byte[] fragment in reportFragments.Fragments)
                    {
                        byte[] uncompressedFragment = Decompress(fragment);
                        var fragmentItem = DataXmlReader.LoadFromString<Fragment>(encoding.GetString(uncompressedFragment, 0, uncompressedFragment.Length), settings);

                        //// For each page, use only those serialized report data sources which belong to it.
                        var serializedReportDataSources = new Dictionary<Guid, byte[]>();
                        // Same lazy de-duplication as for pages: the first data source with a
                        // given id wins.
                        foreach (SerializedReportDataSource serializedReportDataSource in reportFragments.SerializedReportDataSources.Where(serializedReportDataSource => serializedReportDataSources.ContainsKey(serializedReportDataSource.ReportDataSourceId) == false))
                        {
                            serializedReportDataSources.Add(serializedReportDataSource.ReportDataSourceId, System.Text.Encoding.UTF8.GetBytes(serializedReportDataSource.ReportDataSource));
                        }

                        //// Replace all DataSource placeholders with actual ones.
                        var dataSourceMergeVisitor = new FragmentDataSourceMergeVisitor(fragmentItem, serializedReportDataSources);
                        dataSourceMergeVisitor.VisitEnter();

                        fragments.Add(fragmentItem);
                    }

                    _getFragmentsCallback.Result(fragments);
                }
            }
            catch (Exception ex)
            {
                var engineException = new EngineException(SR.GetFragmentsErrorMsg, ex);
                _getFragmentsCallback.AsyncError(engineException);
            }
        }

        private void ServiceHasEndedProcessingCompleted(object sender, HasEndedProcessingCompletedEventArgs e)
        {
            if (_hasEndedProcessingCallback == null)
            {
                return;
            }

            if (e.Error != null)
            {
                var engineException = CreateReportServerCustomException(e.Error);
                _hasEndedProcessingCallback.AsyncError(engineException);
            }
            else
            {
                _hasEndedProcessingCallback.Result(e.Result);
            }
        }

        private void RemoveAllPagesFromCache()
        {
            _cache.Reset();

            lock (_requestedRanges)
            {
                // Forgetting in-flight ranges lets the same pages be requested again after the
                // reset.
                _requestedRanges.Clear();
            }

            lock (_synclock)
            {
                // Page numbers start at 1, so 0 means no page has been returned and the next
                // GetPage for any page is answered.
                _lastReturneddPage = 0;
            }
        }

        private void RemoveInvalidPagesFromCache()
        {
            IEnumerable<Page> invalidPages = _cache.Where(page => page.RequiresPostProcessing);
            foreach (var page in invalidPages)
            {
                _cache.Remove(page.PageNumber);

                // If the evicted page is the one last returned, the marker is reset so a new
                // request for that page is answered again.
                if (page.PageNumber == _lastReturneddPage)
                {
                    lock (_synclock)
                    {
                        _lastReturneddPage = 0;
                    }
                }
            }
        }

        private void ServiceProcessReportCompleted(object sender, ProcessReportCompletedEventArgs e)
        {
            // Cache cleanup and the completion flag are applied even when no callback is
            // registered. The timer is stopped before the flag is set.
            RemoveInvalidPagesFromCache();

            StopGetPageCountTimer();
            _processingCompleted = true;

            if (_processReportCallback == null)
            {
                return;
            }

            if (e.Error != null)
            {
                var engineException = CreateReportServerCustomException(e.Error);
                _processReportCallback.AsyncError(engineException);
            }
            else
            {
                //// Process report messaging has completed so fire events and trigger delegates
                ////
                int pageCount = e.Result;
                // Order is final page count through PageAvailable, then ProcessReportCompleted,
                // then the caller's callback.
                if (pageCount > 0 && PageAvailable != null)
                {
                    PageAvailable(this, new PageAvailableEventArgs(pageCount, false, null));
                }

                if (ProcessReportCompleted != null)
                {
                    ProcessReportCompleted(this, new ReportProcessorEventArgs(null));
                }

                _processReportCallback.Result(e.Result);
            }
        }

        private void ServiceCancelCompleted(object sender, AsyncCompletedEventArgs e)
        {
            DetachServerEvents(true);

            if (_cancelProcessingCallback == null)
            {
                return;
            }

            if (e.Error != null)
            {
                var engineException = CreateReportServerCustomException(e.Error);
                _cancelProcessingCallback.AsyncError(engineException);
            }
            else
            {
                _cancelProcessingCallback.Result(true);
            }
        }

        private void RaiseProcessReportStartedEvent(Exception error)
        {
            if (ProcessReportStarted != null)
            {
                // The sender is null for this event.
                ProcessReportStarted(null, new ReportProcessorEventArgs(error));
            }
        }

        private void GetParametersValuesCompleted(object sender, GetParametersValuesCompletedEventArgs e)
        {
            if (_getParametersValuesCallback == null)
            {
                return;
            }

            if (e.Error != null)
            {
                var engineException = CreateReportServerCustomException(e.Error);
                _getParametersValuesCallback.AsyncError(engineException);
            }
            else
            {
                _getParametersValuesCallback.Result(e.Result);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to catch generic exception here.")]
        private void ServiceCreateSessionForReportCompleted(object sender, CreateSessionForReportCompletedEventArgs e)
        {
            if (_processReportCallback == null)
            {
                return;
            }

            try
            {
                if (e.Error != null)
                {
                    var engineException = CreateReportServerCustomException(e.Error);
                    _processReportCallback.AsyncError(engineException);
                    return;
                }

                // _reportData is published under the lock so that a cancel issued before this
                // point is seen here, and one issued after it finds the token.
                lock (_isCancelLock)
                {
                    _reportData = e.Result;
                    if (_isCanceled)
                    {
                        _service.CancelAsync(_reportData.Token, true);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                var engineException = CreateReportServerCustomException(ex);
                _processReportCallback.AsyncError(engineException);
                return;
            }

            try
            {
                // The definition has to be loaded before date parameters can be normalized against
                // it, and normalization has to happen before the values go to ProcessReportAsync.
                _reportDefinition = DataXmlReader.LoadFromString<Report>(_reportData.ReportDefinition, null);
                Infragistics.Reports.Parameter.NormalizeDateParameters(this._reportDefinition.Parameters, this._selectedParameterValues);
                _service.ProcessReportAsync(_reportData.Token, _selectedParameterValues, _pageSettingsData);

                // e.Error is always null at this point because the error case returned above.
                RaiseProcessReportStartedEvent(e.Error);

                // Polls the page count once a second while the server processes, so PageAvailable
                // reports progress. The DispatcherTimer ticks on the dispatcher of the thread that
                // created it. The timer is stopped when processing or repagination completes, or
                // on cancel.
                _getPageCountDispatcherTimer = new DispatcherTimer();
                _getPageCountDispatcherTimer.Interval = new TimeSpan(0, 0, 1);
                _getPageCountDispatcherTimer.Tick += GetPageDispatcherTimerTick;
                _getPageCountDispatcherTimer.Start();
            }
            catch (Exception ex)
            {
                _processReportCallback.AsyncError(new ReportServerException(SR.UnableToProcessResponseErrorMsg, ex));
            }
        }

        private Dictionary<string, string> _selectedParameterValues;

        private DispatcherTimer _getPageCountDispatcherTimer;

        private PageSettingsData _pageSettingsData;

        private void ServiceRepaginateCompleted(object sender, RepaginateCompletedEventArgs e)
        {
            // Same completion sequence as ServiceProcessReportCompleted: evict post-processing
            // pages, stop polling, flag completion.
            RemoveInvalidPagesFromCache();

            StopGetPageCountTimer();
            _processingCompleted = true;

            if (_repaginateCallback == null)
            {
                return;
            }

            // Process repaginating messaging has completed so fire events and trigger delegates	
            if (e.Error != null)
            {
                var engineException = CreateReportServerCustomException(e.Error);
                _repaginateCallback.AsyncError(engineException);
            }
            else
            {
                int pageCount = e.Result;
                if (pageCount > 0 && PageAvailable != null)
                {
                    PageAvailable(this, new PageAvailableEventArgs(pageCount, false, null));
                }

                if (ProcessReportCompleted != null)
                {
                    ProcessReportCompleted(this, new ReportProcessorEventArgs(null));
                }

                _repaginateCallback.Result(e.Result);
            }
        }

        private void AttachServerEvents(bool attachCancel)
        {
            _service.CreateSessionForReportCompleted += ServiceCreateSessionForReportCompleted;
            _service.GetParametersValuesCompleted += GetParametersValuesCompleted;
            _service.ProcessReportCompleted += ServiceProcessReportCompleted;
            _service.HasEndedProcessingCompleted += ServiceHasEndedProcessingCompleted;
            _service.PageCountCompleted += ServicePageCountCompleted;
            _service.GetPageRangeCompleted += ServiceGetPageRangeCompleted;
            _service.GetFragmentsCompleted += ServiceGetFragmentsCompleted;
            _service.RepaginateCompleted += ServiceRepaginateCompleted;

            if (attachCancel)
            {
                _service.CancelCompleted += ServiceCancelCompleted;
            }
        }

        private void DetachServerEvents(bool detachCancel)
        {
            _service.CreateSessionForReportCompleted -= ServiceCreateSessionForReportCompleted;
            _service.GetParametersValuesCompleted -= GetParametersValuesCompleted;
            _service.ProcessReportCompleted -= ServiceProcessReportCompleted;
            _service.HasEndedProcessingCompleted -= ServiceHasEndedProcessingCompleted;
            _service.PageCountCompleted -= ServicePageCountCompleted;
            _service.GetPageRangeCompleted -= ServiceGetPageRangeCompleted;
            _service.GetFragmentsCompleted -= ServiceGetFragmentsCompleted;
            _service.RepaginateCompleted -= ServiceRepaginateCompleted;

            if (detachCancel)
            {
                _service.CancelCompleted -= ServiceCancelCompleted;
            }
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls are ignored after the first.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                StopGetPageCountTimer();
                _cache.Dispose();
                if (_service != null)
                {
                    _service.Close();
                }
            }

            _disposed = true;
        }

        private void ConfigureReportsServer(Uri serviceUri)
        {
            var endpoint = new EndpointAddress(serviceUri);
            try
            {
                // Uses the named endpoint configuration when the application configuration defines
                // it. The WCF client constructor throws InvalidOperationException when that
                // configuration is not found, which selects the manual binding below.
                _service = new ReportProcessorServiceClient(CustomServiceBindingConfigurationName, endpoint);
            }
            catch (InvalidOperationException)
            {
                //// When a ReportProcessor is loaded from a System.dll, there is no configuration available on the client. 
                //// Construct the binding manually and make sure communication endpoints factory is loaded in XAML
                var msgEncodingBindingElement = new BinaryMessageEncodingBindingElement();
                // Binary encoding over HTTP with every quota at int.MaxValue (2147483647), so
                // large pages and fragments are not rejected by size limits. Cookies are off.
                msgEncodingBindingElement.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                msgEncodingBindingElement.ReaderQuotas.MaxArrayLength = int.MaxValue;
                var httpTransportBindingElement = new HttpTransportBindingElement
                {
                    MaxBufferSize = int.MaxValue,
                    MaxReceivedMessageSize = 2147483647L,
                    AllowCookies = false
                };
                var customBinding = new CustomBinding(msgEncodingBindingElement, httpTransportBindingElement);

                _service = new ReportProcessorServiceClient(customBinding, endpoint);

                //// This is used because we know that processing and exporting larger report might require longer than the default 1 min.
                _service.Endpoint.Behaviors.Add(new ReportProcessorServiceBehavior());
                // The one-hour operation timeout and the behavior apply only to this fallback
                // binding. The configured path takes its values from configuration.
                _service.InnerChannel.OperationTimeout = new TimeSpan(1, 0, 0);
            }
        }

        #endregion Methods

        #region Range Nested Class
        private struct Range
        {
            public int Size
            {
                // Both ends are inclusive: 6-14 has size 9.
                get { return this.To - this.From + 1; }
            }

            public int From;

            public int To;

            public override string ToString()
            {
                // Written as "From-To", for example "6-14", with invariant digits. This is the
                // range string sent to the server.
                return string.Format(CultureInfo.InvariantCulture, "{0}-{1}", From, To);
            }
        }
        #endregion
    }
}
