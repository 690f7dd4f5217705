using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Xml;

namespace SYSALIN.Updater
{
    /// <summary>
    /// Updates the files of an application folder from an update source (a folder or an http
    /// address) that holds the newer files and a list of them, update.xml:
    /// &lt;update&gt;&lt;file name="App.exe" version="5.1.0.0" description="..."/&gt;...&lt;/update&gt;.
    /// A file is updated when the listed version is newer than the one in the application folder
    /// (or the file is missing there); a source folder that does not exist offers none. Checking and downloading run on a worker thread and end
    /// with their event; performing hands the copy and the restart to the ProcessUpdate program.
    /// </summary>
    public class SPUpdater : ISPUpdater
    {
        public const string ListFileName = "update.xml";
        public const string ProcessUpdateFileName = "SYSALIN.Updater.ProcessUpdate.exe";

        private readonly Uri _source;
        private readonly string _applicationFolder;
        private readonly string _restartFileName;
        private readonly int _processId;
        private readonly string _downloadFolder;
        private List<SPUpdateEntry> _entries = new List<SPUpdateEntry>();
        private volatile bool _cancelChecking;
        private volatile bool _cancelDownloading;

        /// <param name="source">The update source folder or http address.</param>
        /// <param name="applicationFolder">The folder whose files are updated.</param>
        /// <param name="restartFileName">The program started again after the copy.</param>
        /// <param name="processId">The process the copy waits for (the running program).</param>
        public SPUpdater(string source, string applicationFolder, string restartFileName, int processId)
        {
            _source = new Uri(source.EndsWith("/") || source.EndsWith("\\") ? source : source + "/");
            _applicationFolder = applicationFolder;
            _restartFileName = restartFileName;
            _processId = processId;
            _downloadFolder = Path.Combine(Path.GetTempPath(), "SYSALIN.Updater", Guid.NewGuid().ToString("N"));
        }

        public event Action OnCheckUpdateFinish;
        public event Action OnDownloadUpdateFinish;

        public IEnumerable<SPUpdateEntry> UpdateEntries
        {
            get { return _entries; }
        }

        /// <summary>True once the last check or download has ended.</summary>
        public bool IsDone { get; private set; }

        public bool IsCancelledChecking
        {
            get { return _cancelChecking; }
        }

        /// <summary>The message of the error that ended the last check or download, if any.</summary>
        public string Error { get; private set; }

        public void CheckUpdates()
        {
            IsDone = false;
            _cancelChecking = false;
            Run(() =>
            {
                var entries = new List<SPUpdateEntry>();
                _entries = entries;
                // A source folder that does not exist offers nothing.
                if (_source.IsFile && !Directory.Exists(_source.LocalPath)) return;
                var list = new XmlDocument();
                list.LoadXml(Download(ListFileName));
                foreach (XmlElement file in list.SelectNodes("update/file"))
                {
                    if (_cancelChecking) return;
                    var entry = new SPUpdateEntry
                    {
                        FileName = file.GetAttribute("name"),
                        NewVersion = new Version(file.GetAttribute("version")),
                        Description = file.GetAttribute("description"),
                        LocalVersion = LocalVersion(Path.Combine(_applicationFolder, file.GetAttribute("name")))
                    };
                    if (entry.LocalVersion == null || entry.NewVersion > entry.LocalVersion)
                        entries.Add(entry);
                }
                _entries = entries;
            }, () => OnCheckUpdateFinish);
        }

        public void CancelCheckUpdates()
        {
            _cancelChecking = true;
        }

        public void DownloadUpdates()
        {
            IsDone = false;
            _cancelDownloading = false;
            Run(() =>
            {
                foreach (SPUpdateEntry entry in _entries)
                {
                    if (_cancelDownloading) return;
                    string target = Path.Combine(_downloadFolder, entry.FileName);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (var client = new WebClient())
                        client.DownloadFile(new Uri(_source, entry.FileName.Replace('\\', '/')), target);
                    entry.IsDownloaded = true;
                }
            }, () => OnDownloadUpdateFinish);
        }

        public void CancelDownloadUpdates()
        {
            _cancelDownloading = true;
        }

        /// <summary>
        /// Starts ProcessUpdate from the application folder with its four arguments: the download
        /// folder, the application folder, the program to restart and the id of the process to
        /// wait for, each with its spaces written as '$'. The caller then ends the program.
        /// </summary>
        public void PerformUpdates()
        {
            if (!_entries.Any() || _entries.Any(p => !p.IsDownloaded))
                throw new InvalidOperationException("The updates have not been downloaded.");

            string arguments = string.Join(" ", new[] { _downloadFolder, _applicationFolder, _restartFileName }
                .Select(p => (p ?? string.Empty).Replace(' ', '$'))
                .Concat(new[] { _processId.ToString() }));
            Process.Start(new ProcessStartInfo(Path.Combine(_applicationFolder, ProcessUpdateFileName), arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = _applicationFolder
            });
        }

        private string Download(string fileName)
        {
            using (var client = new WebClient())
                return client.DownloadString(new Uri(_source, fileName));
        }

        private static Version LocalVersion(string path)
        {
            if (!File.Exists(path)) return null;
            try
            {
                return AssemblyName.GetAssemblyName(path).Version;
            }
            catch (BadImageFormatException)
            {
                string version = FileVersionInfo.GetVersionInfo(path).FileVersion;
                return string.IsNullOrEmpty(version) ? new Version(0, 0) : new Version(version);
            }
        }

        private void Run(Action work, Func<Action> finished)
        {
            var thread = new Thread(() =>
            {
                try
                {
                    Error = null;
                    work();
                }
                catch (Exception ex)
                {
                    Error = ex.Message;
                }
                IsDone = true;
                Action handler = finished();
                if (handler != null) handler();
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
