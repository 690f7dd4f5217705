using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using SYSALIN.NA5.UI;

namespace SYSALIN.Updater
{
    /// <summary>
    /// The client's update steps: check the update source, show what is new, download it and let
    /// ProcessUpdate copy it over the program, which then starts again.
    /// </summary>
    public static class Updater
    {
        /// <summary>The updater for this program, reading the source from the settings.</summary>
        public static ISPUpdater Create()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string source = SYSALIN.NA5.UI.Properties.Settings.Default.UpdateSource;
            if (!Path.IsPathRooted(source) && !source.Contains("://"))
                source = Path.Combine(folder, source);
            Process process = Process.GetCurrentProcess();
            return new SPUpdater(source, folder, process.MainModule.FileName, process.Id);
        }

        /// <summary>
        /// From the ribbon: shows the check in progress, then the result, and installs on request.
        /// </summary>
        public static void Perform()
        {
            ISPUpdater updater = Create();
            var checking = new CheckingUpdateDialog();
            checking.Title = "Checking for updates";
            updater.OnCheckUpdateFinish += () => checking.Dispatcher.BeginInvoke(new Action(() => checking.Close()));
            checking.Cancelled += updater.CancelCheckUpdates;
            updater.CheckUpdates();
            checking.ShowDialog();

            if (updater.IsCancelledChecking)
                return;
            if (!updater.UpdateEntries.Any())
            {
                string error = (updater as SPUpdater)?.Error;
                MessageBox.Show(error == null ? "NetAudit is up to date." : "Checking Update failed with error : " + error, "Update");
                return;
            }
            Offer(updater);
        }

        /// <summary>
        /// At start-up: checks without showing anything, and offers the update only when there is
        /// one. A failed check throws.
        /// </summary>
        public static void PerformInSilence()
        {
            ISPUpdater updater = Create();
            var finished = new ManualResetEvent(false);
            updater.OnCheckUpdateFinish += () => finished.Set();
            updater.CheckUpdates();
            finished.WaitOne();

            string error = (updater as SPUpdater)?.Error;
            if (error != null)
                throw new Exception(error);
            if (updater.UpdateEntries.Any())
                Offer(updater);
        }

        /// <summary>
        /// At start-up no main window exists yet and a new window would become it, so closing the
        /// dialog would end the program; the dialog is detached first, as the login dialog is.
        /// </summary>
        private static bool? ShowDialog(Window dialog)
        {
            if (Application.Current != null && Application.Current.MainWindow == dialog)
                Application.Current.MainWindow = null;
            return dialog.ShowDialog();
        }

        /// <summary>Lists the new files; Update downloads them and installs them.</summary>
        private static void Offer(ISPUpdater updater)
        {
            string details = string.Join(Environment.NewLine, updater.UpdateEntries.Select(p =>
                p.FileName + " " + p.NewVersion + (string.IsNullOrEmpty(p.Description) ? "" : " : " + p.Description)));
            if (ShowDialog(new CheckUpdateDialog(details)) != true)
                return;

            if (ShowDialog(new DownloadUpdateDialog(updater)) != true)
                return;

            updater.PerformUpdates();
            Application.Current.Shutdown();
        }
    }
}
