namespace Infragistics.Controls.Reports
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using Infragistics.Reports;
    using Infragistics.Reports.Client;
    using Infragistics.Reports.Controls;
    using Infragistics.Reports.Engine;
    using Infragistics.Reports.Instance;
    using Parameter = Infragistics.Reports.Engine.Parameter;

    /// <summary>
    /// The local rendering engine: the Reports assembly's processor set up in this process over
    /// the report definition, its assembly and the viewer's data sources, plus an exporter over it.
    /// </summary>
    internal sealed class ReportProcessorLocalAdapter : IReportProcessor, IReportExporter, IDisposable
    {
        private readonly IReportProcessor _processor;
        private readonly ReportExporter _exporter;
        private bool _disposed;

        /// <param name="reportSource">The definition to process.</param>
        /// <param name="reportAssembly">The assembly the report was compiled into. The local engine resolves the report's static resources, such as images, against it.</param>
        /// <param name="externalDataSources">The data sources given to the viewer.</param>
        public ReportProcessorLocalAdapter(ReportSource reportSource, Assembly reportAssembly, IEnumerable<IExternalDataSource> externalDataSources)
        {
            DataContract.NotNull(reportSource, "reportSource");

            var configuration = new ServiceModelConfiguration
            {
                EngineMode = EngineMode.Local,
                SessionId = Guid.NewGuid().ToString(),
                ReportSource = reportSource,
                ReportDefinition = reportSource.Report,
                ReportAssembly = reportAssembly,
                ExternalDataSources = externalDataSources
            };

            this._processor = new ReportProcessor(ServiceModelBuilder.Setup(configuration));
            this._exporter = new ReportExporter(this._processor);
        }

        #region IReportProcessor

        public event EventHandler<ReportProcessorEventArgs> ProcessReportStarted
        {
            add { this._processor.ProcessReportStarted += value; }
            remove { this._processor.ProcessReportStarted -= value; }
        }

        public event EventHandler<ReportProcessorEventArgs> ProcessReportCompleted
        {
            add { this._processor.ProcessReportCompleted += value; }
            remove { this._processor.ProcessReportCompleted -= value; }
        }

        public event EventHandler<ReportProcessorEventArgs> CancelProcessingCompleted
        {
            add { this._processor.CancelProcessingCompleted += value; }
            remove { this._processor.CancelProcessingCompleted -= value; }
        }

        public event EventHandler<ReportProcessorEventArgs> RepaginationCompleted
        {
            add { this._processor.RepaginationCompleted += value; }
            remove { this._processor.RepaginationCompleted -= value; }
        }

        public event EventHandler<PageAvailableEventArgs> PageAvailable
        {
            add { this._processor.PageAvailable += value; }
            remove { this._processor.PageAvailable -= value; }
        }

        public Report ReportDefinition
        {
            get { return this._processor.ReportDefinition; }
        }

        public void GetParametersValues(IDictionary<string, string> parameters, IAsyncReportProcessorAction<IEnumerable<Parameter>> callback)
        {
            this._processor.GetParametersValues(parameters, callback);
        }

        public void ProcessReport(IDictionary<string, string> parameters, PageSettingsData pageSettingsData, IAsyncReportProcessorAction<int> callback)
        {
            this._processor.ProcessReport(parameters, pageSettingsData, callback);
        }

        public void ProcessReport(IDictionary<string, string> parameters, PageSettingsData pageSettingsData)
        {
            this._processor.ProcessReport(parameters, pageSettingsData);
        }

        public void PageCount(IAsyncReportProcessorAction<int> callback)
        {
            this._processor.PageCount(callback);
        }

        public void GetPage(int pageNumber, IAsyncReportProcessorAction<Page> callback)
        {
            this._processor.GetPage(pageNumber, callback);
        }

        public void GetPageRange(string range, IAsyncReportProcessorAction<IEnumerable<Page>> callback)
        {
            this._processor.GetPageRange(range, callback);
        }

        public void CancelProcessing(bool cleanReportResources, IAsyncReportProcessorAction<bool> callback)
        {
            this._processor.CancelProcessing(cleanReportResources, callback);
        }

        public bool HasEndedProcessing()
        {
            return this._processor.HasEndedProcessing();
        }

        public bool HasEndedRepaginating()
        {
            return this._processor.HasEndedRepaginating();
        }

        public void HasEndedCancelProcessing(IAsyncReportProcessorAction<bool> callback)
        {
            this._processor.HasEndedCancelProcessing(callback);
        }

        public void HasEndedProcessing(IAsyncReportProcessorAction<bool> callback)
        {
            this._processor.HasEndedProcessing(callback);
        }

        public void GetFragments(IAsyncReportProcessorAction<IEnumerable<Fragment>> callback)
        {
            this._processor.GetFragments(callback);
        }

        public void Repaginate(PageSettingsData pageSettingsData, IAsyncReportProcessorAction<int> callback)
        {
            this._processor.Repaginate(pageSettingsData, callback);
        }

        public void CloseProcessor()
        {
            this._processor.CloseProcessor();
        }

        #endregion

        #region IReportExporter

        public IReportExporter Export(IBitmapRenderingService bitmapRenderingService, Stream targetStream, string renderingFormat, ExportCallback callback, IEnumerable<EmbeddedFont> embeddedFonts, int totalPages)
        {
            return this._exporter.Export(bitmapRenderingService, targetStream, renderingFormat, callback, embeddedFonts, totalPages);
        }

        public void CancelExport(IReportExporter exporter)
        {
            this._exporter.CancelExport(exporter);
        }

        #endregion

        public void Dispose()
        {
            if (this._disposed)
            {
                return;
            }

            this._disposed = true;
            this._processor.CloseProcessor();
        }
    }
}
