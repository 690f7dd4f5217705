using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using OpenXmlUtils;
using Xunit;

namespace NA5.Tests
{
    /// <summary>Runs alone: it changes the current directory, which the About test reads.</summary>
    [Collection("current directory")]
    public class OpenXmlUtilsTests
    {
        [Fact]
        public void TheTrialWorkbookPassesItsOwnCheck()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                HaveATry.Save("try.xlsx");
                try
                {
                    HaveATry.VerifyXLSXFile("try.xlsx");
                }
                catch (Win32Exception)
                {
                    // Opening the report in a viewer needs a desktop; the report is written first.
                }
                Assert.Equal("", File.ReadAllText("error.txt"));
                // Nothing holds the workbook open any more, so it opens unshared.
                File.Open("try.xlsx", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }
        }
    }

    [CollectionDefinition("current directory", DisableParallelization = true)]
    public class CurrentDirectoryCollection
    {
    }
}
