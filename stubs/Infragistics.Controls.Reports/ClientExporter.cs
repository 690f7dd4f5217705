// Stand-in for the viewer's client exporter (the IClientExporter that XamReportViewer.CreateExporter
// returns; the first commit holds only its states, ClientExporterState). Plain: ExportAsync loads the
// definition with the viewer's ReportLoader, processes it on the local engine (or on the report
// server when a service endpoint is given) with the exporter's parameters and data sources, and
// exports the processed report through the engine's exporter, raising the exporter's events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Infragistics.Reports;
using Infragistics.Reports.Client;
using Infragistics.Reports.Engine;
using Infragistics.Reports.Engine.Data;

namespace Infragistics.Controls.Reports
{
    internal sealed class ClientExporter : IClientExporter, IReportExporterEventsNotifier
    {
        private readonly object _lock = new object();
        private ClientExporterState _state = ClientExporterState.Idle;
        private IReportProcessor _processor;
        private IReportExporter _exporter;
        private Stream _targetStream;
        private string _renderingFormat;

        public ClientExporter(Uri definitionUri, Stream definitionStream, Uri serviceEndpointUri)
        {
            this.DefinitionUri = definitionUri;
            this.DefinitionStream = definitionStream;
            this.ServiceEndpointUri = serviceEndpointUri;
        }

        public event EventHandler<EventArgs> ExportStarted;
        public event EventHandler<ExportCompletedEventArgs> ExportCompleted;
        public event EventHandler<ExportCanceledEventArgs> ExportCanceled;
        public event EventHandler<ExportProgressEventArgs> ExportProgress;

        public Uri DefinitionUri { get; private set; }
        public Stream DefinitionStream { get; private set; }
        public Uri ServiceEndpointUri { get; private set; }
        public IEnumerable<DataSourceValue> DataSources { get; set; }
        public IEnumerable<ParameterValue> Parameters { get; set; }

        public IEnumerable<string> AvailableFormats
        {
            get { return XamReportViewer.AvailableExportFormats; }
        }

        public void ExportAsync(Stream targetStream, string renderingFormat)
        {
            lock (this._lock)
            {
                if (this._state != ClientExporterState.Idle)
                {
                    throw new InvalidOperationException();
                }

                this._state = ClientExporterState.Started;
                this._targetStream = targetStream;
                this._renderingFormat = renderingFormat;
            }

            this.ExportStarted?.Invoke(this, EventArgs.Empty);

            var loader = this.DefinitionStream != null ? new ReportLoader(this.DefinitionStream.ReadFully()) : new ReportLoader(this.DefinitionUri);
            loader.DownloadCompleted += this.LoaderDownloadCompleted;
            this._state = ClientExporterState.Downloading;
            loader.LoadReportAsync();
        }

        public void Cancel()
        {
            Stream stream;
            lock (this._lock)
            {
                if (this._state == ClientExporterState.Idle || this._state == ClientExporterState.Canceling)
                {
                    return;
                }

                this._state = ClientExporterState.Canceling;
                stream = this._targetStream;
                if (this._exporter != null)
                {
                    this._exporter.CancelExport(this._exporter);
                }
                else if (this._processor != null)
                {
                    this._processor.CancelProcessing(true, new AsyncReportProcessorAction<bool> { Result = r => { }, AsyncError = e => { } });
                }
            }

            this.ExportCanceled?.Invoke(this, new ExportCanceledEventArgs { Stream = stream });
        }

        public void Dispose()
        {
            lock (this._lock)
            {
                this._state = ClientExporterState.Disposing;
                (this._processor as IDisposable)?.Dispose();
                this._processor = null;
                this._exporter = null;
            }
        }

        void IReportExporterEventsNotifier.NotifyExportProgress(int elementsProcessed, int totalElements, bool isSaving)
        {
            this.ExportProgress?.Invoke(this, new ExportProgressEventArgs(elementsProcessed, totalElements, isSaving));
        }

        void IReportExporterEventsNotifier.NotifyExportWarning(Exception warning)
        {
        }

        private void LoaderDownloadCompleted(object sender, ReportDownloadCompletedEventArgs e)
        {
            var loader = (ReportLoader)sender;
            loader.DownloadCompleted -= this.LoaderDownloadCompleted;
            try
            {
                if (e.Error != null)
                {
                    this.Complete(e.Error);
                    return;
                }

                lock (this._lock)
                {
                    if (this._state != ClientExporterState.Downloading)
                    {
                        return;
                    }

                    this._state = ClientExporterState.Processing;
                    var factory = new RenderingEngineFactory();
                    var reportSource = new ReportSource { Uri = this.DefinitionUri, Report = e.Report };
                    this._processor = this.ServiceEndpointUri != null
                        ? factory.CreateRemoteEngine(reportSource, this.ServiceEndpointUri)
                        : factory.CreateLocalEngine(reportSource, loader.LoadAssemblyFromUri(), this.CreateExternalDataSources());
                    this._processor.ProcessReportCompleted += this.ProcessorProcessReportCompleted;
                }

                this._processor.ProcessReport(this.CreateParameterValues(), null, new AsyncReportProcessorAction<int> { Result = pages => { }, AsyncError = this.Complete });
            }
            catch (Exception ex)
            {
                this.Complete(ex);
            }
            finally
            {
                loader.Dispose();
            }
        }

        private void ProcessorProcessReportCompleted(object sender, ReportProcessorEventArgs e)
        {
            if (e.Error != null)
            {
                this.Complete(e.Error);
                return;
            }

            try
            {
                lock (this._lock)
                {
                    if (this._state != ClientExporterState.Processing)
                    {
                        return;
                    }

                    this._state = ClientExporterState.Exporting;
                    var callback = new ExportCallback
                    {
                        Notifier = this,
                        CompletedCallback = new AsyncReportProcessorAction<Stream> { Result = stream => this.Complete(null), AsyncError = this.Complete }
                    };
                    this._exporter = ((IReportExporter)this._processor).Export(null, this._targetStream, this._renderingFormat, callback, null, 0);
                }
            }
            catch (Exception ex)
            {
                this.Complete(ex);
            }
        }

        /// <summary>Ends the export, with or without an error, and returns the exporter to its idle state.</summary>
        private void Complete(Exception error)
        {
            lock (this._lock)
            {
                if (this._state == ClientExporterState.Idle || this._state == ClientExporterState.Canceling || this._state == ClientExporterState.Disposing)
                {
                    return;
                }

                this._state = ClientExporterState.Idle;
                this._exporter = null;
            }

            this.ExportCompleted?.Invoke(this, new ExportCompletedEventArgs { Stream = this._targetStream, Format = this._renderingFormat, Error = error });
        }

        private IDictionary<string, string> CreateParameterValues()
        {
            return (this.Parameters ?? Enumerable.Empty<ParameterValue>()).ToDictionary(
                p => p.Name,
                p => p.Value == null ? null : Convert.ToString(p.Value, CultureInfo.InvariantCulture));
        }

        private IEnumerable<IExternalDataSource> CreateExternalDataSources()
        {
            return (this.DataSources ?? Enumerable.Empty<DataSourceValue>())
                .Select(d => (IExternalDataSource)new EnumerableExternalDataSource(d.Name, (IEnumerable)d.Value))
                .ToList();
        }
    }
}
