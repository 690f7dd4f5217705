/*
 * Runs an update download behind a small status window. The constructor wires Cancel to the
 * updater, subscribes to its finish event and only then starts the download. When the finish event
 * fires, the status text and the Finish button are refreshed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SYSALIN.Toolkit;
using SYSALIN.Updater;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for DownloadUpdateDialog.xaml
    /// </summary>
    public partial class DownloadUpdateDialog : Window
    {
        public DownloadUpdateDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Downloads the updater's entries; Finish (enabled once they are all downloaded) returns
        /// true, Cancel stops the download.
        /// </summary>
        public DownloadUpdateDialog(ISPUpdater updater)
            : this()
        {
            var status = new TextBlock { Margin = new Thickness(10), Text = "Downloading " + updater.UpdateEntries.Count() + " file(s) ..." };
            contentArea.Children.Add(status);
            btnFinish.IsEnabled = false;
            btnFinish.Click += (sender, e) => DialogResult = true;
            btnCancel.Click += (sender, e) => updater.CancelDownloadUpdates();
            // Work is queued through the Dispatcher, so the controls are touched on the UI thread
            // whichever thread raises the event.
            updater.OnDownloadUpdateFinish += () => Dispatcher.BeginInvoke(new Action(() =>
            {
                // Any entry still not downloaded counts as a failure, which keeps Finish disabled.
                bool done = updater.UpdateEntries.All(p => p.IsDownloaded);
                // An error text is only available when the updater is the concrete SPUpdater;
                // otherwise it stays null.
                string error = (updater as SPUpdater)?.Error;
                status.Text = done ? "Download finished." : "Download failed" + (error == null ? "." : " : " + error);
                btnFinish.IsEnabled = done;
            }));
            updater.DownloadUpdates();
        }
    }
}
