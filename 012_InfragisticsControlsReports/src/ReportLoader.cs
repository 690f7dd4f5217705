namespace Infragistics.Controls.Reports
{
    using System;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using Infragistics.Models.Data.Serialization;
    using Infragistics.Reports;
    using Infragistics.Reports.Engine;

    /// <summary>
    /// Loads a compiled report definition (the definition's XML) from a buffer or a Uri on a
    /// worker thread and reports it through <see cref="DownloadCompleted"/>.
    /// </summary>
    internal sealed class ReportLoader : IDisposable
    {
        private readonly byte[] _definitionBuffer;
        private readonly Uri _definitionUri;
        private WebClient _webClient;
        private SynchronizationContext _context;

        public ReportLoader(byte[] definitionBuffer)
        {
            this._definitionBuffer = definitionBuffer;
        }

        public ReportLoader(Uri definitionUri)
        {
            this._definitionUri = definitionUri;
        }

        public event EventHandler<ReportDownloadCompletedEventArgs> DownloadCompleted;

        /// <summary>
        /// Starts loading. The event is raised once, with the report or with the error.
        /// </summary>
        public void LoadReportAsync()
        {
            // The event is raised on the thread that started the load (the viewer's UI thread).
            this._context = SynchronizationContext.Current;
            if (this._definitionBuffer == null && this._definitionUri != null && this._definitionUri.IsAbsoluteUri &&
                (this._definitionUri.Scheme == Uri.UriSchemeHttp || this._definitionUri.Scheme == Uri.UriSchemeHttps))
            {
                this._webClient = new WebClient();
                this._webClient.DownloadDataCompleted += (s, e) => this.Complete(e.Error == null ? e.Result : null, e.Error);
                this._webClient.DownloadDataAsync(this._definitionUri);
                return;
            }

            ThreadPool.QueueUserWorkItem(state =>
            {
                byte[] data = null;
                Exception error = null;
                try
                {
                    data = this._definitionBuffer ?? this.ReadLocalDefinition();
                }
                catch (Exception ex)
                {
                    error = ex;
                }

                this.Complete(data, error);
            });
        }

        /// <summary>
        /// Returns the assembly a pack or component Uri names ("/Assembly;component/Report.igr"), or
        /// null when the definition does not come from an assembly.
        /// </summary>
        public Assembly LoadAssemblyFromUri()
        {
            string assemblyName = GetAssemblyName(this._definitionUri);
            return assemblyName == null ? null : Assembly.Load(assemblyName);
        }

        public void Dispose()
        {
            if (this._webClient != null)
            {
                this._webClient.Dispose();
                this._webClient = null;
            }
        }

        private static string GetAssemblyName(Uri uri)
        {
            if (uri == null)
            {
                return null;
            }

            string path = uri.IsAbsoluteUri ? uri.AbsolutePath : uri.OriginalString;
            int component = path.IndexOf(";component/", StringComparison.OrdinalIgnoreCase);
            if (component < 0)
            {
                return null;
            }

            return path.Substring(0, component).TrimStart('/').Split(';')[0];
        }

        private byte[] ReadLocalDefinition()
        {
            Stream stream;
            if (GetAssemblyName(this._definitionUri) != null)
            {
                Uri resourceUri = this._definitionUri.IsAbsoluteUri
                    ? this._definitionUri
                    : new Uri("pack://application:,,," + (this._definitionUri.OriginalString.StartsWith("/", StringComparison.Ordinal) ? string.Empty : "/") + this._definitionUri.OriginalString);
                stream = Application.GetResourceStream(resourceUri).Stream;
            }
            else
            {
                stream = File.OpenRead(this._definitionUri.IsAbsoluteUri ? this._definitionUri.LocalPath : this._definitionUri.OriginalString);
            }

            using (stream)
            {
                return stream.ReadFully();
            }
        }

        private void Complete(byte[] data, Exception error)
        {
            Report report = null;
            if (error == null)
            {
                try
                {
                    report = DataXmlReader.LoadFromString<Report>(Encoding.UTF8.GetString(data), new DataXmlReaderSettings(DataXmlFormat.Default));
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }

            var args = new ReportDownloadCompletedEventArgs(report, error);
            if (this._context != null)
            {
                this._context.Post(state => this.DownloadCompleted?.Invoke(this, args), null);
            }
            else
            {
                this.DownloadCompleted?.Invoke(this, args);
            }
        }
    }
}
