using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using NA5.Toolkit.Excel;
using SYSALIN;
using SYSALIN.NA5.UI;
using Xunit;

namespace NA5.Tests
{
    /// <summary>
    /// The result tree and the PDF report run through ResultTreeItemVM, whose colours are WPF
    /// brushes, so they cannot load under Mono; the parts below can.
    /// </summary>
    [Collection("server")]
    public class ResultsTests
    {
        /// <summary>The finished sample scan, fetched in full as the Sessions tab does on selection.</summary>
        internal static XmlNode SelectSampleScan(out XmlNode session)
        {
            var sessions = new SessionsVM();
            try
            {
                sessions.Init();
            }
            finally
            {
                sessions.StopRefresher();
            }
            session = sessions.SessionsNode.SelectSingleNode("session[basic/_id='s1']");
            sessions.SelectedSessionNode = session;
            sessions.SelectedScanNode = session.SelectSingleNode("scans/scan[_id='sc1']");
            return sessions.SelectedScanNode;
        }

        [Fact]
        public void TheExcelReportListsShownAndScreenedOutResults()
        {
            XmlNode session;
            XmlNode scan = SelectSampleScan(out session);
            var items = scan.SelectNodes("reports/report/Report/ReportHost/ReportItem").Cast<XmlNode>().ToList();
            items[0].SetText("reason", "accepted risk");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

            ExcelReporter2.GenerateExcelReport(items.Skip(1).ToList(), items.Take(1).ToList(), scan, session, file);

            using (var document = SpreadsheetDocument.Open(file, false))
            {
                Assert.Empty(new OpenXmlValidator().Validate(document));
                var rows = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>()
                    .Select(p => ((WorksheetPart)document.WorkbookPart.GetPartById(p.Id)).Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>().Count());
                Assert.Equal(new[] { 2, 5, 2 }, rows);
                Assert.Contains(document.WorkbookPart.WorksheetParts.SelectMany(p => p.Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Text>()), p => p.Text == "accepted risk");
            }
            File.Delete(file);
        }

        [Fact]
        public void FilterEntriesAreKeptAndSavedUnderANewName()
        {
            var filters = new FiltersVM();
            FilterVM filter = filters.SelectedFilter;
            var entry = new XmlDocument().AddChildNode("ReportItem");
            entry.AddAttribute("pluginID", "42873").AddAttribute("port", "*");
            entry.SetText("reason", "accepted risk");

            filter.Add(entry);
            filter.Save("Accepted risks");
            try
            {
                var reloaded = new FiltersVM();
                FilterVM saved = reloaded.Filters.Single(p => p.Name == "Accepted risks");
                Assert.False(saved.IsNull);
                Assert.Equal("accepted risk", saved.FilterNode.GetText("es/ReportItem[@pluginID='42873']/reason"));
            }
            finally
            {
                filters.SelectedFilter.Delete();
                filter.SelectedItem = filter.Items.Last();
                filter.Remove();
            }
            Assert.DoesNotContain(new FiltersVM().Filters, p => p.Name == "Accepted risks");
        }

        [Fact]
        public void ComparingAScanWithItselfMarksEveryResultTheSame()
        {
            XmlNode session;
            XmlNode scan = SelectSampleScan(out session);
            var pick = new PickScanVM();
            pick.SelectedScan = scan;
            Assert.Equal(1, pick.Report.Count);

            // The two pick dialogs hand their choice over the same way.
            var compare = new ResultCompareVM();
            typeof(ResultCompareVM).GetField("_leftNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(compare, pick.Report[0].CloneNode(true));
            typeof(ResultCompareVM).GetField("_rightNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(compare, pick.Report[0].CloneNode(true));
            compare.Init();

            var items = compare.ComparingResultsNode.SelectNodes("Report/ReportHost/ReportItem").Cast<XmlNode>().ToList();
            Assert.Equal(5, items.Count);
            Assert.All(items, p => Assert.Equal("yes", p.GetText("@same")));
        }

        [Fact]
        public void ComparingAgainWithANewRightReportStartsFromTheLeftReport()
        {
            XmlNode session;
            var pick = new PickScanVM();
            pick.SelectedScan = SelectSampleScan(out session);
            var compare = new ResultCompareVM();
            FieldInfo right = typeof(ResultCompareVM).GetField("_rightNode", BindingFlags.NonPublic | BindingFlags.Instance);
            typeof(ResultCompareVM).GetField("_leftNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(compare, pick.Report[0].CloneNode(true));
            right.SetValue(compare, pick.Report[0].CloneNode(true));
            compare.Init();
            XmlNode first = compare.ComparingResultsNode;

            right.SetValue(compare, pick.Report[0].CloneNode(true));
            compare.Init();
            Assert.NotSame(first, compare.ComparingResultsNode);
            var items = compare.ComparingResultsNode.SelectNodes("Report/ReportHost/ReportItem").Cast<XmlNode>().ToList();
            Assert.Equal(5, items.Count);
            Assert.All(items, p => Assert.Equal("yes", p.GetText("@same")));
        }
    }
}
