using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using OpenXmlUtils;
using SYSALIN;

namespace NA5.Toolkit.Excel
{
    /// <summary>
    /// Writes a scan's results as a workbook: a sheet of the shown results, one of the results
    /// screened out with their reasons, and one naming the sessions and scans.
    /// </summary>
    public static class ExcelReporter2
    {
        static readonly string[] ItemTitles = { "Host", "Port", "Protocol", "Plugin ID", "Name", "Family", "Severity", "Risk Factor", "Synopsis", "Solution" };

        public static void GenerateExcelReport(List<XmlNode> filteredReportItems, List<XmlNode> screenOutReportItems, XmlNode scanNode, XmlNode sessionNode, string file)
        {
            GenerateExcelReport(filteredReportItems, screenOutReportItems, new List<XmlNode> { scanNode }, new List<XmlNode> { sessionNode }, file);
        }

        /// <summary>The scans and sessions are matched one by one, as in the PDF report.</summary>
        public static void GenerateExcelReport(List<XmlNode> filteredReportItems, List<XmlNode> screenOutReportItems, List<XmlNode> scanNodes, List<XmlNode> sessionNodes, string file)
        {
            using (SpreadsheetDocument spreadsheet = SpreadsheetDocument.Create(file, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbookPart = spreadsheet.AddWorkbookPart();
                workbookPart.Workbook = new Workbook();
                Sheets sheets = workbookPart.Workbook.AppendChild(new Sheets());

                var scanRows = new List<string[]>();
                for (int i = 0; i < scanNodes.Count; i++)
                {
                    XmlNode session = i < sessionNodes.Count ? sessionNodes[i] : null;
                    scanRows.Add(new[] { session.GetText("basic/name"), scanNodes[i].GetText("_id"), scanNodes[i].GetText("state"), scanNodes[i].GetText("started"), scanNodes[i].GetText("finished") });
                }
                AddSheet(workbookPart, sheets, "Scans", new[] { "Session", "Scan", "State", "Started", "Finished" }, scanRows);
                AddSheet(workbookPart, sheets, "Results", ItemTitles, (filteredReportItems ?? new List<XmlNode>()).Select(ItemRow));
                AddSheet(workbookPart, sheets, "Screened Out", ItemTitles.Concat(new[] { "Reason" }).ToArray(),
                    (screenOutReportItems ?? new List<XmlNode>()).Select(p => ItemRow(p).Concat(new[] { p.GetText("reason") }).ToArray()));
                workbookPart.Workbook.Save();
            }
        }

        static string[] ItemRow(XmlNode item)
        {
            return new[]
            {
                item.GetText("../HostProperties/tag[@name='host-ip']") ?? item.GetText("../@name"),
                item.GetText("@port"), item.GetText("@protocol"), item.GetText("@pluginID"), item.GetText("@pluginName"),
                item.GetText("@pluginFamily"), item.GetText("@severity"), item.GetText("risk_factor"), item.GetText("synopsis"), item.GetText("solution")
            };
        }

        static void AddSheet(WorkbookPart workbookPart, Sheets sheets, string name, string[] titles, IEnumerable<string[]> rows)
        {
            WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
            SheetData sheetData = new SheetData();
            int rowIndex = 1;
            foreach (string[] values in new[] { titles }.Concat(rows))
            {
                Row row = new Row { RowIndex = (uint)rowIndex };
                for (int column = 0; column < values.Length; column++)
                    row.Append(new TextCell(ColumnName(column), values[column] ?? string.Empty, rowIndex));
                sheetData.Append(row);
                rowIndex++;
            }
            worksheetPart.Worksheet = new Worksheet(sheetData);
            sheets.Append(new Sheet { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = (uint)(sheets.Count() + 1), Name = name });
        }

        static string ColumnName(int column)
        {
            string name = string.Empty;
            for (column++; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }
    }
}
