using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SYSALIN.Updater;
using Xunit;

namespace NA5.Tests
{
    public class UpdaterTests
    {
        [Fact]
        public void NewerFilesAreFoundDownloadedAndCopiedOverByProcessUpdate()
        {
            string root = Path.Combine(Path.GetTempPath(), "na5 update " + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(root, "source");
            string application = Path.Combine(root, "application folder");
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(application);
            File.WriteAllText(Path.Combine(source, "update.xml"),
                "<update><file name=\"readme.txt\" version=\"5.1\" description=\"new text\"/>"
                + "<file name=\"SYSALIN.Updater.dll\" version=\"0.0.0.0\"/></update>");
            File.WriteAllText(Path.Combine(source, "readme.txt"), "new");
            File.WriteAllText(Path.Combine(application, "readme.txt"), "old");
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(bin, "SYSALIN.Updater.dll"), Path.Combine(application, "SYSALIN.Updater.dll"));
            string processUpdate = Path.Combine(bin, SPUpdater.ProcessUpdateFileName);
            File.Copy(processUpdate, Path.Combine(application, SPUpdater.ProcessUpdateFileName));

            // The running program the copy waits for.
            var program = Process.Start(new ProcessStartInfo("sleep", "1") { UseShellExecute = false });
            var updater = new SPUpdater(source, application, "true", program.Id);

            var checkedEvent = new ManualResetEvent(false);
            updater.OnCheckUpdateFinish += () => checkedEvent.Set();
            updater.CheckUpdates();
            Assert.True(checkedEvent.WaitOne(10000));
            Assert.Equal("readme.txt", updater.UpdateEntries.Single().FileName);

            var downloaded = new ManualResetEvent(false);
            updater.OnDownloadUpdateFinish += () => downloaded.Set();
            updater.DownloadUpdates();
            Assert.True(downloaded.WaitOne(10000));
            Assert.True(updater.IsDone);

            updater.PerformUpdates();
            string target = Path.Combine(application, "readme.txt");
            for (int i = 0; i < 100 && File.ReadAllText(target) != "new"; i++) Thread.Sleep(100);
            Assert.Equal("new", File.ReadAllText(target));
            Directory.Delete(root, true);
        }

        [Fact]
        public void AMissingUpdateSourceOffersNothing()
        {
            var updater = new SPUpdater(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), Path.GetTempPath(), "true", 0);
            var finished = new ManualResetEvent(false);
            updater.OnCheckUpdateFinish += () => finished.Set();
            updater.CheckUpdates();
            Assert.True(finished.WaitOne(10000));
            Assert.Empty(updater.UpdateEntries);
            Assert.Null(updater.Error);
        }
    }
}
