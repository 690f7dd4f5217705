using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace ProcessUpdate.Tests
{
    // Program is internal and Main private: the tests load it by name and call Main as the runtime does.
    public class ProgramTests : IDisposable
    {
        private readonly string _root;
        private readonly string _oldCwd;

        public ProgramTests()
        {
            _root = Path.Combine(Path.GetTempPath(), "pu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_root);
            _oldCwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = _root;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _oldCwd;
            Directory.Delete(_root, true);
        }

        private static readonly Type Program = Assembly.Load("SYSALIN.Updater.ProcessUpdate").GetType("SYSALIN.Toolkit.ProcessUpdate.Program", true);

        private static void RunMain(params string[] args)
        {
            Program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        [Fact]
        public void CopiesNestedTreeOverExistingTargetAndSkipsItself()
        {
            string source = Path.Combine(_root, "new version");
            string target = Path.Combine(_root, "app");
            Directory.CreateDirectory(Path.Combine(source, "lib", "deep"));
            File.WriteAllText(Path.Combine(source, "a.txt"), "new a");
            File.WriteAllText(Path.Combine(source, "lib", "deep", "b.txt"), "new b");
            File.WriteAllText(Path.Combine(source, "SYSALIN.Updater.ProcessUpdate.exe"), "self");
            Directory.CreateDirectory(Path.Combine(target, "lib"));
            File.WriteAllText(Path.Combine(target, "a.txt"), "old a");
            File.WriteAllText(Path.Combine(target, "keep.txt"), "kept");

            // '$' stands for a space; a pid of no running process is logged and the copy goes on.
            RunMain(source.Replace(' ', '$'), target, "", "-1");

            Assert.Equal("new a", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal("new b", File.ReadAllText(Path.Combine(target, "lib", "deep", "b.txt")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(target, "keep.txt")));
            Assert.False(File.Exists(Path.Combine(target, "SYSALIN.Updater.ProcessUpdate.exe")));
            Assert.Contains("failed with", File.ReadAllText(Path.Combine(_root, "ProcessUpdate.Log.txt")));
        }

        [Fact]
        public void CopiesOnlyAfterTheGivenProcessEnds()
        {
            string source = Path.Combine(_root, "src");
            string target = Path.Combine(_root, "dst");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "a.txt"), "a");
            // The shell starts the waited-for process, so the runtime did not start it; the shell reaps it.
            var shell = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("/bin/sh", "-c \"sleep 2 & echo $!; wait\"") { RedirectStandardOutput = true, UseShellExecute = false });
            string pid = shell.StandardOutput.ReadLine();
            var watch = System.Diagnostics.Stopwatch.StartNew();

            RunMain(source, target, "", pid);

            Assert.True(watch.Elapsed.TotalSeconds > 1.5, watch.Elapsed.ToString());
            Assert.True(shell.WaitForExit(1000));
            Assert.Equal("a", File.ReadAllText(Path.Combine(target, "a.txt")));
        }

        [Fact]
        public void WrongArgumentCountLogsAndCopiesNothing()
        {
            string source = Path.Combine(_root, "src");
            string target = Path.Combine(_root, "dst");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "a.txt"), "a");

            RunMain(source, target, "restart.exe");

            Assert.False(Directory.Exists(target));
            Assert.Contains("Args number not equal 4", File.ReadAllText(Path.Combine(_root, "ProcessUpdate.Log.txt")));
        }

        [Fact]
        public void BadPidIsLoggedAndNothingIsCopied()
        {
            string source = Path.Combine(_root, "src");
            string target = Path.Combine(_root, "dst");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "a.txt"), "a");

            RunMain(source, target, "", "not-a-pid");

            Assert.False(Directory.Exists(target));
            Assert.True(File.Exists(Path.Combine(_root, "ProcessUpdate.Log.txt")));
        }

        [Fact]
        public void AssemblyFileNameIsTheNameTheCopySkips()
        {
            string file = Path.GetFileName(Program.Assembly.Location);
            Assert.Equal(Program.GetProperty("SelfName").GetValue(null), file);
        }
    }
}
