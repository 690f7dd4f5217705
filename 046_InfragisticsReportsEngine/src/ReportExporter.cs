/*
 * Exports a processed report into a target stream in a chosen rendering format. The export runs on
 * the calling thread, or on a new worker thread when a callback is supplied. Export normalizes the
 * format and wraps failures. ExportHelper composes the renderer factory and platform documents
 * through MEF, picks the matching document and builds a report visitor for it. ExportInternal
 * walks the report, saves the document, and reports completion or errors. The exporter passes
 * itself as the cancellation provider and progress notifier, so cancel checks go through a lock
 * and progress is forwarded to the notifier captured from the callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ComponentModel.Composition;
using Infragistics.Reports.Controls;
using Infragistics.Reports.Logging;
using System.Globalization;
using System.Threading;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;
    internal sealed  class ReportExporter : IReportExporter, IReportExporterEventsNotifier, ICancelationProvider
    {
        #region Members
        /// <summary>
        /// Guards reads and writes of Canceled so the worker thread and a canceling caller see a
        /// consistent flag.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Assemblies handed to the renderer factory; this stays null when the shorter constructor
        /// is used.
        /// </summary>
        private readonly IEnumerable<Assembly> _availableRenderers;
        private readonly ICancelationProvider _cancelationProvider;
        private readonly IReportProcessor _reportProcessor;
        private readonly ILogger _log;
        /// <summary>
        /// Progress target captured from the callback, on the asynchronous path only; it is null
        /// until such an export starts and is kept afterwards.
        /// </summary>
        private IReportExporterEventsNotifier _notifier;
        /// <summary>
        /// UI culture of the thread that started an asynchronous export, reapplied on the worker
        /// thread.
        /// </summary>
        private CultureInfo _currentUiCulture;
        /// <summary>
        /// Last nonzero total passed to NotifyExportProgress, reused when a caller passes zero.
        /// </summary>
        private int _totalElements;
        private IDictionary<string, string> _exportPreferences;
        #endregion // Members

        #region Construction

        internal ReportExporter(IReportProcessor reportProcessor, IDictionary<string, string> exportPreferences = null, ICancelationProvider cancelationProvider = null)
        {
            _exportPreferences = exportPreferences;
            _reportProcessor = reportProcessor;
            _log = LogManager.GetLogger("Engine", "Export");

            // Without a supplied provider, cancellation is tracked by a provider owned by this
            // exporter.
            if (cancelationProvider == null)
                cancelationProvider = new LocalCancelationProvider();

            _cancelationProvider = cancelationProvider;
        }

        internal ReportExporter(IReportProcessor reportProcessor, IEnumerable<Assembly> availableRenderers, IDictionary<string, string> exportPreferences = null, ICancelationProvider cancelationProvider = null)
            : this(reportProcessor, exportPreferences, cancelationProvider)
        {
            _availableRenderers = availableRenderers;
        }
        #endregion //Construction

        #region ICancelationProvider Implementation

        /// <summary>
        /// Delegates to the provider under Lock; ExportInternal receives this exporter as its
        /// provider, so its checks go through the lock too.
        /// </summary>
        public bool Canceled
        {
            get { lock (this.Lock) { return _cancelationProvider.Canceled; } }
            set { lock (this.Lock) { _cancelationProvider.Canceled = value; } }
        }

        #endregion //ICancelationProvider Implementation

        #region Internal Members

        internal object Lock { get { return _lock; } }

        /// <summary>
        /// Filled by SatisfyImports from the factory's container; because each entry is Lazy, a
        /// document instance is created only when its Value is read.
        /// </summary>
        [ImportMany(AllowRecomposition = true, RequiredCreationPolicy = CreationPolicy.Shared)]
        internal Lazy<IDocument, IRenderingSurfaceMetadata>[] PlatformsDocuments { get; set; }
        #endregion //Internal Members

        #region IReportExporter Members

        #region Export(...)

        /// <summary>
        /// Callback-driven entry point that returns once the worker thread has started; the stream
        /// arrives through CompletedCallback.Result. The format is uppercased with the invariant
        /// culture, so "pdf" becomes "PDF" before it is matched against platform metadata. A null
        /// format throws inside the try and is wrapped.
        /// </summary>
        public IReportExporter Export(IBitmapRenderingService bitmapRenderingService, Stream targetStream, string renderingFormat, ExportCallback callback, IEnumerable<EmbeddedFont> embeddedFonts, int totalPages)
        {
            DataContract.NotNull(callback, "callback");
            _log.Info(LogSR.ReportVisitorBase_ExportInitiated);

            try
            {
                this.ExportHelper(bitmapRenderingService, targetStream, renderingFormat.ToUpper(CultureInfo.InvariantCulture), callback, embeddedFonts, totalPages);
            }
            catch (EngineException)
            {
                // An EngineException already carries its errors, so it passes through unwrapped.
                throw; // re-throw
            }
            catch (Exception ex)
            {
                // Any other failure on the calling thread is wrapped with an ExporterEngineError,
                // then sent to AsyncError when one is set and thrown otherwise.
                EngineException e = new EngineException(SR.ExporterErrorMsg, ex);
                e.AddError(new ExporterEngineError(ex));
                _log.Error(LogSR.ReportVisitorBase_ExportAborted, ex);
                if (callback.CompletedCallback.AsyncError != null)
                {
                    callback.CompletedCallback.AsyncError(e);
                }
                else
                {
                    throw e;
                }
            }
            return this;
        }



        /// <summary>
        /// Synchronous entry point: the whole export runs on the calling thread, and failures
        /// surface as EngineException.
        /// </summary>
        public void Export(IBitmapRenderingService bitmapRenderingService, Stream targetStream, string renderingFormat, IEnumerable<EmbeddedFont> embeddedFonts, int totalPages)
        {
            _log.Info(LogSR.ReportVisitorBase_ExportInitiated);
            try
            {
                this.ExportHelper(bitmapRenderingService, targetStream, renderingFormat.ToUpper(CultureInfo.InvariantCulture), null, embeddedFonts, totalPages);
            }
            catch (EngineException)
            {
                throw; //Rethrow
            }
            catch (Exception ex)
            {
                EngineException e = new EngineException(SR.ExporterErrorMsg, ex);
                e.AddError(new ExporterEngineError(ex));
                _log.Error(LogSR.ReportVisitorBase_ExportAborted, ex);
                throw e;
            }
            return;
        }

        #endregion //Export(...)

        /// <summary>
        /// The exporter argument is ignored; the flag is set on this exporter's provider, which the
        /// visitor and ExportInternal check.
        /// </summary>
        public void CancelExport(IReportExporter exporter)
        {
            this.Canceled = true;
        }

        public void NotifyExportProgress(int elementsProcessed, int totalElements, bool isSaving)
        {
            // A zero total means the caller does not know it. For example, a call with (10, 40)
            // caches 40, and a later call with (40, 0) reports 40 of 40.
            if (totalElements == 0)
                totalElements = _totalElements;
            else
                _totalElements = totalElements;

            if (_notifier != null)
                _notifier.NotifyExportProgress(elementsProcessed, totalElements, isSaving);
        }

        public void NotifyExportWarning(Exception warning)
        {
            if (_notifier != null)
                _notifier.NotifyExportWarning(warning);
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Wraps ex in an EngineException, then reports it through AsyncError if one is set or
        /// throws it otherwise.
        /// </summary>
        private static void ExceptionHandler(IAsyncReportProcessorAction<Stream> callback, Exception ex)
        {
            EngineException e = new EngineException(SR.ExporterErrorMsg, ex);
            e.AddError(new ExporterEngineError(ex));
            if (callback != null && callback.AsyncError != null)
            {
                callback.AsyncError(e);
            }
            else
            {
                throw e;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Needed so that we can encapsulate in a catchable exception type in order to avoid crashes")]
        private void ExportInternal(IReportItemVisitor reportItemVisitor, IDocument document, Stream targetStream, ExportCallback callback, IReportItemRendererFactory factory, ICancelationProvider cancelationProvider)
        {
            ILogger log = LogManager.GetLogger("Engine", "Export");
            try
            {
                try
                {
                    // Applies the culture captured in ExportHelper; on the synchronous path this
                    // is null unless an earlier asynchronous export set it.
                    if (_currentUiCulture != null)
                        Thread.CurrentThread.CurrentUICulture = _currentUiCulture;

                    // The visitor must get the provider before VisitEnter so it can stop walking
                    // the report once canceled.
                    reportItemVisitor.CancelationProvider = cancelationProvider;
                    reportItemVisitor.VisitEnter();

                    // Read after the walk, since a cancel may arrive while the report is being
                    // visited.
                    bool canceled = cancelationProvider.Canceled;

                    if (!canceled)
                    {
                        // Reports every element as processed, with isSaving true, just before the
                        // document is written.
                        NotifyExportProgress(_totalElements, _totalElements, true);
                    }

                    if (!canceled)
                    {
                        try
                        {
                            // Writes the rendered document into targetStream.
                            document.Export(targetStream);
                        }
                        catch (Exception)
                        {
                            //See if we were canceled, if this was a cancel call it will have closed the document which will cause
                            //The Export above to throw.
                            canceled = cancelationProvider.Canceled;
                            if (!canceled)
                            {
                                throw;
                            }
                            else
                            {
                                log.Info(LogSR.ReportVisitorBase_ExportCanceled);
                                return;
                            }
                        }

                        // Success is reported only after the stream has been written.
                        if (callback != null && callback.CompletedCallback != null)
                            callback.CompletedCallback.Result(targetStream);
                        log.Info(LogSR.ReportVisitorBase_ExportFinished);
                    }
                    else
                    {
                        log.Info(LogSR.ReportVisitorBase_ExportCanceled);
                    }

                }
                catch (Exception ex)
                {
                    // Every error is logged here, whether or not it is passed on below.
                    log.Error(LogSR.ReportVisitorBase_ExportAborted, ex);

                    // Errors that occur after cancellation are only logged, because a cancel can
                    // make the document throw.
                    // On the worker thread, an error with no AsyncError handler is only logged.
                    if (!cancelationProvider.Canceled &&
                        (callback == null || (callback.CompletedCallback != null && callback.CompletedCallback.AsyncError != null)))
                    {
                        // With no callback this throws, so a synchronous export fails back to its
                        // caller; with an AsyncError set, the error goes there instead.
                        ExceptionHandler(callback == null ? null : callback.CompletedCallback, ex);
                    }
                }
            }
            finally
            {
                // Releases the factory when ExportInternal ends; on the asynchronous path this is
                // the only place it is disposed.
                var disposable = factory as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        private void ExportHelper(IBitmapRenderingService bitmapRenderingService, Stream targetStream,
            string renderingFormat, ExportCallback callback, IEnumerable<EmbeddedFont> embeddedFonts, int totalPages)
        {
            MefReportItemRendererFactory factory = null;
            try
            {
                // The factory's MEF container supplies both the renderers for this format and the
                // platform documents imported just below.
                factory = new MefReportItemRendererFactory(renderingFormat, _availableRenderers);
                this.SatisfyImports(factory);

                // When no platform documents are found, the export does nothing and no callback
                // fires.
                if (!PlatformsDocuments.Any())
                    return;

                // First throws when no platform's metadata contains the format, and Export wraps
                // that as an EngineException.
                var platformDocument = PlatformsDocuments.First(d => d.Metadata.Platform.Contains(renderingFormat));

                IDocument document = platformDocument.Value;
                document.ExportPreferences = _exportPreferences;
                // The exporter passes itself as the notifier, so document progress flows through
                // NotifyExportProgress.
                document.Initialize(bitmapRenderingService, renderingFormat, factory, _reportProcessor.ReportDefinition, embeddedFonts, this);
                IReportItemVisitor reportItemVisitor = this.GetReportItemVisitor(platformDocument.Metadata, document, this);
                var reportItemVisitorWithPages = reportItemVisitor as IReportItemVisitorWithTotalPages;
                if (reportItemVisitorWithPages != null)
                {
                    // Only visitors that track page totals receive the caller's page count.
                    reportItemVisitorWithPages.TotalPages = totalPages;
                }
                if (callback == null)
                {
                    this.ExportInternal(reportItemVisitor, document, targetStream, null, factory, this);
                }
                else
                {
                    // Captured before the thread starts so ExportInternal can apply the culture
                    // and forward progress on the worker thread.
                    _currentUiCulture = Thread.CurrentThread.CurrentUICulture;
                    _notifier = callback.Notifier;

                    Thread t = new Thread(() => { this.ExportInternal(reportItemVisitor, document, targetStream, callback, factory, this); });
                    t.Start();
                }
            }
            finally
            {
                // On the asynchronous path, the worker thread's ExportInternal disposes the
                // factory instead.
                if (callback == null)
                {
                    IDisposable disposable = factory;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        private void SatisfyImports(IReportItemRendererFactory factory)
        {
            DataContract.NotNull(factory, "factory");

            // Requires the concrete MEF factory, so any other IReportItemRendererFactory fails the
            // cast; imports from its container fill PlatformsDocuments.
            AttributedModelServices.SatisfyImportsOnce(((MefReportItemRendererFactory)factory).Container, this);
        }

        private IReportItemVisitor GetReportItemVisitor(IRenderingSurfaceMetadata metadata, IDocument document, IReportExporterEventsNotifier exporterEventsNotifier)
        {
            // Builds a short-lived container from the visitor type named in the platform metadata.
            // The processor, document and notifier are registered in it so the visitor's imports
            // resolve to this export's instances.
            using (var catalog = new TypeCatalog(metadata.ReportVisitor))
            {
                using (var container = new CompositionContainer(catalog))
                {
                    container.ComposeExportedValue<IReportProcessor>(_reportProcessor);
                    container.ComposeExportedValue<IDocument>(document);
                    container.ComposeExportedValue<IReportExporterEventsNotifier>(exporterEventsNotifier);

                    // Value is read before the container is disposed, so the visitor is created
                    // while its imports are still available.
                    Lazy<IReportItemVisitor> reportItemVisitor = container.GetExport<IReportItemVisitor>();

                    return reportItemVisitor == null ? null : reportItemVisitor.Value;
                }
            }
        }
        #endregion //PrivateMethods

    }
}
