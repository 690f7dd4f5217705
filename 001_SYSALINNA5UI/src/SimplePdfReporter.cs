/*
 * Builds a PDF scan report as a byte array from XML scan results in three passes. A cover
 * template's form fields are filled from the session and scan nodes and then flattened. A second
 * in-memory document receives five numbered chapters (executive summary, totals, result lists,
 * result details, scan configurations) built from the report item nodes. PdfCopy then joins the
 * cover page and the content pages into the final file, copying the content document's bookmarks
 * and shifting them by one page for the cover. A static chapter counter is reset at the start of
 * each report and advanced by every chapter created, so chapter numbers follow the call order
 * inside GeneratePdfReport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using SYSALIN.Toolkit;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Every member is static, and the only state kept between calls is the chapter counter; the
    /// helpers build iTextSharp cells, chapters and sections with fixed fonts and colors.
    /// </summary>
    public class SimplePdfReporter
    {
        /// <summary>
        /// Next chapter number handed out by getChapter; shared by all calls in the process and set
        /// back to 1 when a report starts.
        /// </summary>
        private static int _chapterNumber = 1;

        /// <summary>
        /// Point sizes: the configuration tables pass the small size explicitly, while the
        /// four-argument createCell overload uses the large one.
        /// </summary>
        const int smallFontSize = 5;
        const int largeFontSize = 8;
        /// <summary>
        /// Font family constants; only f1 is used, passed as text to SetFamily in the helpers
        /// below.
        /// </summary>
        const int f1 = Font.TIMES_ROMAN;
        const int f2 = Font.COURIER;

        //scanNodeList and sessionNodeList define the session and scan info, while nessusReportItemList
        //contains all results of vulnerabilities(or securities, normal messages).
        //if the two lists have multiple nodes and are matched one by one,
        //it means it contains multiple scans' results, which should be saved into a single PDF.
        public static byte[] GeneratePdfReport(List<XmlNode> nessusReportItemList, List<XmlNode> screenOutReportItemList,
            List<XmlNode> scanNodeList, List<XmlNode> sessionNodeList)
        {
            // Reset so the first chapter of this report is numbered 1 whatever earlier reports
            // advanced the counter to.
            _chapterNumber = 1;

            //generate cover and fill title, date and approver info
            PdfReader coverReader = new PdfReader(Properties.Resources.coverPageWithForm);
            //create a memory pdf, to which we save all edits, and then close pdfStamper
            MemoryStream pdfWithSignMemoryStream = new MemoryStream();
            //reader to pdfStamper, and then to the memory PDF
            PdfStamper pdfStamper = new PdfStamper(coverReader, pdfWithSignMemoryStream);

            // One session writes its name to the cover, while zero or several write "Multiple". An
            // empty session list still fails later, where First() on it throws
            // InvalidOperationException.
            if (sessionNodeList.Count == 1)
            {
                string scanName = sessionNodeList.Single().GetText("basic/name");

                pdfStamper.AcroFields.SetField("scanName", scanName);
            }
            else
            {
                pdfStamper.AcroFields.SetField("scanName", "Multiple");
            }

            if (scanNodeList.Count == 1)
            {
                string strScanTime = scanNodeList.Single().GetText("started");
                DateTime scanTime;

                // With one scan, a blank or unparsable start time leaves the scanTime field as the
                // template has it; zero or several scans write "Multiple".
                if (!string.IsNullOrWhiteSpace(strScanTime) && DateTime.TryParse(strScanTime, out scanTime))
                {
                    pdfStamper.AcroFields.SetField("scanTime", scanTime.ToShortDateString());
                }
            }
            else
            {
                pdfStamper.AcroFields.SetField("scanTime", "Multiple");
            }

            // The report date uses the local clock and the current culture's short date format.
            pdfStamper.AcroFields.SetField("reportTime", DateTime.Now.ToShortDateString());

            // Flattening turns the filled fields into static page content, so the cover copies
            // into the final report as an ordinary, non-editable page.
            pdfStamper.FormFlattening = true;
            // Close must run before the stream's bytes are read below, or the stamped output would
            // be incomplete; MemoryStream.ToArray still returns the data after the stream is
            // closed.
            pdfStamper.Close();

            //create and open a reader on that memory PDF
            PdfReader coverPdfReader = new PdfReader(pdfWithSignMemoryStream.ToArray());

            //generate all other chapters
            Document htmlDoc = new Document(coverPdfReader.GetPageSizeWithRotation(1));
            // Receives the content pages only; the cover is joined later, and the chapters and
            // sections written here become the bookmarks.
            MemoryStream htmlMemoryStream = new MemoryStream();

            // The writer binds the document to the stream and has to exist before Open.
            PdfWriter writer = PdfWriter.GetInstance(htmlDoc, htmlMemoryStream);

            htmlDoc.Open();

            // The call order fixes the chapter numbers 1 to 5 through the shared counter. The
            // executive summary throws if the session and scan counts differ, so no report is
            // produced then.
            AddExecutiveSummaryChapter(htmlDoc, nessusReportItemList, sessionNodeList, scanNodeList);

            AddTotalsChapter(htmlDoc, nessusReportItemList);

            AddScanResultLists(htmlDoc, nessusReportItemList);

            AddScanResultDetails(htmlDoc, nessusReportItemList);

            // Only the first session feeds the Targets section, even when several scans are
            // combined.
            AddScanCongigurations(htmlDoc, nessusReportItemList, screenOutReportItemList, sessionNodeList.First());
            
            // Closing finishes the content PDF so its bytes can be reopened by a reader below.
            htmlDoc.Close();

            //now we need to create a bookmark and then add that to our report.

            Document document = new Document(coverPdfReader.GetPageSizeWithRotation(1));
            MemoryStream reportMemoryStream = new MemoryStream();
            // PdfCopy imports whole pages from readers instead of laying out new content.
            PdfCopy copy = new PdfCopy(document, reportMemoryStream);

            document.Open();

            // Page 1 of the flattened cover becomes page 1 of the final report.
            PdfImportedPage page = copy.GetImportedPage(coverPdfReader, 1);
            copy.AddPage(page);

            //now generate bookmarks based on the content document
            PdfReader htmlPdfReader = new PdfReader(htmlMemoryStream.ToArray());

            //iterate thru the pages of the "report pdf, now with content (no bookmarks here)"
            //and add that to our real report pdf

            for (int i = 0; i < htmlPdfReader.NumberOfPages; i++)
                copy.AddPage(copy.GetImportedPage(htmlPdfReader, i + 1));

            //now bookmark the htmlPdfReader
            var bookmarks = SimpleBookmark.GetBookmark(htmlPdfReader);

            //move all bookmark page nums up by the single cover page
            SimpleBookmark.ShiftPageNumbers(bookmarks, 1, null);

            // Set before the document closes so the outline is written; after the shift, a
            // bookmark for content page 1 points to report page 2.
            copy.Outlines = bookmarks;

            document.Close();

            return reportMemoryStream.ToArray();
        }

        /// <summary>
        /// Adds the "Scan Configurations" chapter with four sections. Server preferences and the
        /// NVT family selection are read from the policy reached from the first report item, target
        /// IP ranges from the given session node, and screened-out findings from their own list.
        /// The report item list must be non-empty, because First() on an empty list throws.
        /// </summary>
        private static void AddScanCongigurations(Document doc, List<XmlNode> nessusReportItemList, List<XmlNode> screenOutReportItemList, XmlNode sessionNode)
        {
            //create a chapter
            Chapter chapter = getChapter("Scan Configurations");

            //create sections
            Section preferencesSection = addSection(chapter, "Preferences", 2);

            // Three columns share the 500-point width equally; LockedWidth makes TotalWidth the
            // actual width rather than a percentage of the page.
            PdfPTable prefrencesTable = new PdfPTable(3);
            prefrencesTable.TotalWidth = 500;
            prefrencesTable.LockedWidth = true;

            prefrencesTable.AddCell(createCell("Preference Family", true, 1, null, smallFontSize));
            prefrencesTable.AddCell(createCell("Preference", true, 1, null, smallFontSize));
            prefrencesTable.AddCell(createCell("Value", true, 1, null, smallFontSize));

            prefrencesTable.SpacingBefore = 3;

            XmlNode firstNessusReportItem = nessusReportItemList.First();

            // From a report item the path climbs three ancestors and then descends into Policy, so
            // the preferences come from the XML document holding the first item.
            foreach (XmlNode node4 in firstNessusReportItem.SelectNodes("../../../Policy/Preferences/ServerPreferences/preference"))
            {
                string name = node4.GetText("name");

                // plugin_set is left out here, because the executive summary shows it as the count
                // of used NVTs. The family column is filled with empty cells.
                if (name != "plugin_set")
                {
                    prefrencesTable.AddCell(createCell("", false, 1, null, smallFontSize));
                    prefrencesTable.AddCell(createCell(name, false, 1, null, smallFontSize));
                    prefrencesTable.AddCell(createCell(node4.GetText("value"), false, 1, null, smallFontSize));
                }
            }

            preferencesSection.Add(prefrencesTable);


            //target section
            if (sessionNode != null)
            {

                Section targetSection = addSection(chapter, "Targets", 2);

                // Twelve columns, so the header spans add up to 1+2+2+2+2+1+1+1 = 12; each data
                // row below uses the same spans and fills exactly one row.
                PdfPTable ipDescriptTable = new PdfPTable(12);
                ipDescriptTable.TotalWidth = 500;
                ipDescriptTable.LockedWidth = true;

                ipDescriptTable.AddCell(createCell("Included", true, 1, null, smallFontSize));
                ipDescriptTable.AddCell(createCell("Type", true, 2, null, smallFontSize));
                ipDescriptTable.AddCell(createCell("From IP", true, 2, null, smallFontSize));
                ipDescriptTable.AddCell(createCell("To IP", true, 2, null, smallFontSize));
                ipDescriptTable.AddCell(createCell("Mask", true, 2, null, smallFontSize));
                ipDescriptTable.AddCell(createCell("CIDR", true, 1, null, smallFontSize));
                ipDescriptTable.AddCell(createCell("URL", true, 1, null, smallFontSize));
                ipDescriptTable.AddCell(createCell("Count", true, 1, null, smallFontSize));

                foreach (XmlNode node in sessionNode.SelectNodes("basic/ip_ranges/ip_range"))
                {
                    // Rows get red text unless the use value is exactly "exclude", which switches
                    // them to green.
                    BaseColor color = new BaseColor(255, 0, 0);

                    var useValue = node.GetText("use");
                    if (useValue == "exclude")
                        color = new BaseColor(0, 255, 0);
                    var value = node.GetText("value");

                    ipDescriptTable.AddCell(createCell(useValue, false, 1, color, smallFontSize));
                    ipDescriptTable.AddCell(createCell("Type", false, 2, color, smallFontSize));
                    // The range columns are derived from the raw value by IPRangeFormatter; the
                    // URL column shows the value only when it is in URL format, and is empty
                    // otherwise.
                    ipDescriptTable.AddCell(createCell(IPRangeFormatter.GetFrom(value), false, 2, color, smallFontSize));
                    ipDescriptTable.AddCell(createCell(IPRangeFormatter.GetTo(value), false, 2, color, smallFontSize));
                    ipDescriptTable.AddCell(createCell(IPRangeFormatter.GetMask(value), false, 2, color, smallFontSize));
                    ipDescriptTable.AddCell(createCell(IPRangeFormatter.GetCIDR(value), false, 1, color, smallFontSize));
                    ipDescriptTable.AddCell(createCell(IPRangeFormatter.IsURLFormat(value)?value:string.Empty, false, 1, color, smallFontSize));
                    ipDescriptTable.AddCell(createCell(IPRangeFormatter.GetCount(value).ToString(), false, 1, color, smallFontSize));
                }

                ipDescriptTable.SpacingBefore = 3;

                targetSection.Add(ipDescriptTable);
            }

            //NVTs section
            Section NVTsSection = addSection(chapter, "NVTs", 2);

            PdfPTable NVTsTable = new PdfPTable(2);
            NVTsTable.TotalWidth = 500;
            NVTsTable.LockedWidth = true;

            NVTsTable.AddCell(createCell("Family", true, 1, null, smallFontSize));
            NVTsTable.AddCell(createCell("Status", true, 1, null, smallFontSize));

            // One row per FamilyItem, giving its family name and status.
            foreach (XmlNode node4 in firstNessusReportItem.SelectNodes("../../../Policy/FamilySelection/FamilyItem"))
            {
                NVTsTable.AddCell(createCell(node4.GetText("FamilyName"), false, 1, null, smallFontSize));
                NVTsTable.AddCell(createCell(node4.GetText("Status"), false, 1, null, smallFontSize));
            }

            NVTsTable.SpacingBefore = 3;

            NVTsSection.Add(NVTsTable);

            //screened out findings section
            Section screenoutedSection = addSection(chapter, "Screened Out Findings", 2);

            // The relative widths sum to 16 over 500 points, so Detail gets 6/16 × 500 = 187.5
            // points and Host gets 62.5.
            float[] withd = { 2, 2, 1, 1, 1,6,3 };
            PdfPTable ScreenOutedTable = new PdfPTable(withd);
            ScreenOutedTable.TotalWidth = 500;
            ScreenOutedTable.LockedWidth = true;

            ScreenOutedTable.AddCell(createCell("Host", true, 1, null, smallFontSize));
            ScreenOutedTable.AddCell(createCell("NVT", true, 1, null, smallFontSize));
            ScreenOutedTable.AddCell(createCell("Risk", true, 1, null, smallFontSize));
            ScreenOutedTable.AddCell(createCell("Protocol", true, 1, null, smallFontSize));
            ScreenOutedTable.AddCell(createCell("Port", true, 1, null, smallFontSize));
            ScreenOutedTable.AddCell(createCell("Detail", true, 1, null, smallFontSize));
            ScreenOutedTable.AddCell(createCell("Reason", true, 1, null, smallFontSize));
            

            // Screened-out items come from their own list, not the main item list; each host IP is
            // read from the HostProperties of the item's parent node.
            foreach (XmlNode node4 in screenOutReportItemList)
            {
                ScreenOutedTable.AddCell(createCell(node4.GetText("../HostProperties/tag[@name='host-ip']"), false, 1, null, smallFontSize));
                ScreenOutedTable.AddCell(createCell(node4.GetText("plugin_name"), false, 1, null, smallFontSize));
                ScreenOutedTable.AddCell(createCell(node4.GetText("risk_factor"), false, 1, null, smallFontSize));
                ScreenOutedTable.AddCell(createCell(node4.GetText("@protocol"), false, 1, null, smallFontSize));
                ScreenOutedTable.AddCell(createCell(node4.GetText("@port"), false, 1, null, smallFontSize));
                ScreenOutedTable.AddCell(createCell(node4.GetText("synopsis"), false, 1, null, smallFontSize));
                ScreenOutedTable.AddCell(createCell(node4.GetText("reason"), false, 1, null, smallFontSize));
            }

            ScreenOutedTable.SpacingBefore = 3;

            screenoutedSection.Add(ScreenOutedTable);

            //add the chapter to the document
            doc.Add(chapter);
        }

        /// <summary>
        /// Adds the "Scan Results Details" chapter with one section per distinct pluginID. Each
        /// section holds a six-column table of plugin facts followed by a nested list of every
        /// affected host, risk, port and protocol.
        /// </summary>
        private static void AddScanResultDetails(Document doc, List<XmlNode> nessusReportItemList)
        {
            //create a chapter
            Chapter chapter = getChapter("Scan Results Details");

            // Items with the same pluginID text share a group, and the groups come out in
            // first-seen order.
            var itemListGroupedByPluginID = from p in nessusReportItemList
                                         group p by p.GetText("@pluginID");

            foreach (var itemListWithSamePluginID in itemListGroupedByPluginID)
            {
                // Descriptive fields come from the first item of the group only; the other items
                // contribute just their host rows.
                XmlNode sameIDItem = itemListWithSamePluginID.First();

                if (sameIDItem == null)
                    continue;

                Section section = addSection(chapter, ResultTreeItemVM.GetValueByName("pluginName", sameIDItem), 2);

                // Each label cell spans 1 column and its value 5, so every pair fills one 6-column
                // row.
                PdfPTable table = new PdfPTable(6);
                table.TotalWidth = 500;
                table.LockedWidth = true;

                table.AddCell(createCell("Name", true, 1, null));
                table.AddCell(createCell(ResultTreeItemVM.GetValueByName("pluginName", sameIDItem), false, 5, null));
                table.AddCell(createCell("Summary", true, 1, null));
                table.AddCell(createCell(ResultTreeItemVM.GetValueByName("description", sameIDItem), false, 5, null));
                table.AddCell(createCell("Synopsis ", true, 1, null));
                table.AddCell(createCell(ResultTreeItemVM.GetValueByName("synopsis", sameIDItem), false, 5, null));
                table.AddCell(createCell("Family", true, 1, null));
                table.AddCell(createCell(ResultTreeItemVM.GetValueByName("pluginFamily", sameIDItem), false, 5, null));
                table.AddCell(createCell("Risk", true, 1, null));
                table.AddCell(createCell(ResultTreeItemVM.GetValueByName("risk_factor", sameIDItem), false, 5, null));
                table.AddCell(createCell("Version", true, 1, null));
                table.AddCell(createCell(ResultTreeItemVM.GetValueByName("plugin_version", sameIDItem), false, 5, null));

                // When there is no solution value, the description is shown a second time under
                // the "Description" label in its place.
                string solution = ResultTreeItemVM.GetValueByName("solution", sameIDItem);
                if (solution != null)
                {
                    table.AddCell(createCell("Solution", true, 1, null));
                    table.AddCell(createCell(solution, false, 5, null));
                }
                else
                {
                    table.AddCell(createCell("Description", true, 1, null));
                    table.AddCell(createCell(ResultTreeItemVM.GetValueByName("description", sameIDItem), false, 5, null));
                }

                // The Output row is left out when plugin_output is null.
                var output = ResultTreeItemVM.GetValueByName("plugin_output", sameIDItem);
                if (output != null)
                {
                    table.AddCell(createCell("Output", true, 1, null));
                    table.AddCell(createCell(output, false, 5, null));
                }

                // This label plus the nested table cell with colspan 5 fill the last 6-column row.
                table.AddCell(createCell("Affected Hosts", true, 1, null));
                table.SpacingBefore = 3;

                // table2 has no locked width, so it sizes itself to the cell that contains it.
                PdfPTable table2 = new PdfPTable(4);
                table2.AddCell(createCell("Host", true, 1, null));
                table2.AddCell(createCell("Risk", true, 1, null));
                table2.AddCell(createCell("Port", true, 1, null));
                table2.AddCell(createCell("Protocol", true, 1, null));

                foreach (var item in itemListWithSamePluginID)
                {
                    table2.AddCell(createCell(item.GetText("../HostProperties/tag[@name='host-ip']"), false, 1, null));
                    table2.AddCell(createCell(item.GetText("risk_factor"), false, 1, null));
                    table2.AddCell(createCell(item.GetText("@port"), false, 1, null));
                    table2.AddCell(createCell(item.GetText("@protocol"), false, 1, null));
                }

                PdfPCell pdfPCellWithTable2 = new PdfPCell(table2);
                pdfPCellWithTable2.NoWrap = false;

                pdfPCellWithTable2.BackgroundColor = new BaseColor(255, 255, 0);

                pdfPCellWithTable2.Colspan = 5;
                table.AddCell(pdfPCellWithTable2);
                // Overwrites the 3 set above, so 4 points of spacing are used.
                table.SpacingBefore = 4;

                section.Add(table);
            }

            //add the chapter to the document
            doc.Add(chapter);
        }

        /// <summary>
        /// Adds the "Scan Result Lists" chapter. A summary table counts each host's items by risk
        /// level, then one subsection per plugin_name lists each item's host, risk, protocol, port
        /// and synopsis.
        /// </summary>
        private static void AddScanResultLists(Document doc, List<XmlNode> nessusReportItemList)
        {
            //create a chapter
            Chapter chapter = getChapter("Scan Result Lists");

            //create sections
            Section section0 = addSection(chapter, "Summary", 2);

            // Eight relative columns summing to 11; the first header row spans 1+5+2 = 8 columns,
            // and the second fills one cell per column.
            PdfPTable userTable = new PdfPTable(new float[] { 2, 1, 1, 1, 1, 1, 2, 2 });

            userTable.TotalWidth = 500;
            userTable.LockedWidth = true;

            userTable.AddCell(createCell("", true, 1, null));
            userTable.AddCell(createCell("Risk", true, 5, null));
            userTable.AddCell(createCell("Exclude", true, 2, null));

            userTable.AddCell(createCell("Host", true, 1, null));
            userTable.AddCell(createCell("Critical", true, 1, null));
            userTable.AddCell(createCell("High", true, 1, null));
            userTable.AddCell(createCell("Medium", true, 1, null));
            userTable.AddCell(createCell("Low", true, 1, null));
            userTable.AddCell(createCell("None", true, 1, null));
            userTable.AddCell(createCell("Vendor", true, 1, null));
            userTable.AddCell(createCell("User Specified", true, 1, null));

            List<XmlNode> risks = nessusReportItemList;

            // Hosts are keyed by the host-ip tag of each item's parent HostProperties, in
            // first-seen order.
            var risksGroupedByIPs = from p in risks
                                    group p by p.GetText("../HostProperties/tag[@name='host-ip']");

            foreach (var ris in risksGroupedByIPs)
            {
                // Each count compares risk_factor with an exact, case-sensitive string, so other
                // values land in no column: items "Critical", "High" and "Info" give 1, 1, 0, 0,
                // 0.
                int criticalCount = (from p in ris where p.GetText("risk_factor") == "Critical" select p).Count();
                int HighCount = (from p in ris where p.GetText("risk_factor") == "High" select p).Count();
                int MediumCount = (from p in ris where p.GetText("risk_factor") == "Medium" select p).Count();
                int LowCount = (from p in ris where p.GetText("risk_factor") == "Low" select p).Count();
                int NoneCount = (from p in ris where p.GetText("risk_factor") == "None" select p).Count();
                // The five count cells are green when the host has any Critical or High item, and
                // red otherwise.
                BaseColor badColor = ((criticalCount > 0) || (HighCount)>0) ? new BaseColor(0, 255, 0) : new BaseColor(255, 0, 0);

                userTable.AddCell(createCell(ris.Key, false, 1, null));
                if (ris.Count() > 0)
                {
                    userTable.AddCell(createCell(criticalCount.ToString(), false, 1, badColor));
                    userTable.AddCell(createCell(HighCount.ToString(), false, 1, badColor));
                    userTable.AddCell(createCell(MediumCount.ToString(), false, 1, badColor));
                    userTable.AddCell(createCell(LowCount.ToString(), false, 1, badColor));
                    userTable.AddCell(createCell(NoneCount.ToString(), false, 1, badColor));
                    // The Vendor and User Specified exclude columns are written as "0".
                    userTable.AddCell(createCell("0", false, 1, null));
                    userTable.AddCell(createCell("0", false, 1, null));
                }
                else
                {
                    userTable.AddCell(createCell("Down", false, 6, badColor));
                }
            }

            userTable.SpacingBefore = 3;

            section0.Add(userTable);

            //detail table part
            Section section1 = addSection(chapter, "Details", 2);

            // One subsection per distinct plugin_name, in first-seen order.
            var riskGroupedByName = from p in risks
                                    group p by p.GetText("plugin_name");

            foreach (var ris in riskGroupedByName)
            {
                // Depth-3 subsection under Details, which gives it a grey title.
                var section2 = addSection(section1, ris.Key, 3); ;

                // The relative widths sum to 13, so Detail gets 8/13 × 500 ≈ 307.7 points.
                PdfPTable userTable2 = new PdfPTable(new float[] { 2, 1, 1, 1, 8 });
                userTable2.TotalWidth = 500;
                userTable2.LockedWidth = true;

                userTable2.AddCell(createCell("Host", true, 1, null));
                userTable2.AddCell(createCell("Risk", true, 1, null));
                userTable2.AddCell(createCell("Protocol", true, 1, null));
                userTable2.AddCell(createCell("Port", true, 1, null));
                userTable2.AddCell(createCell("Detail", true, 1, null));

                foreach (XmlNode item in ris)
                {
                    userTable2.AddCell(createCell(item.GetText("../HostProperties/tag[@name='host-ip']"), false, 1, null));
                    userTable2.AddCell(createCell(item.GetText("risk_factor"), false, 1, null));
                    userTable2.AddCell(createCell(item.GetText("@protocol"), false, 1, null));
                    userTable2.AddCell(createCell(item.GetText("@port"), false, 1, null));
                    userTable2.AddCell(createCell(item.GetText("synopsis"), false, 1, null));
                }

                userTable2.SpacingBefore = 3;

                section2.Add(userTable2);
            }

            //add the chapter to the document
            doc.Add(chapter);
        }

        /// <summary>
        /// Same as the five-argument overload, at the large font size.
        /// </summary>
        private static PdfPCell createCell(string title, bool isHeader, int colSpan, BaseColor foreColor)
        {
            return createCell(title, isHeader, colSpan, foreColor, largeFontSize);
        }

        /// <summary>
        /// Wraps the text in a phrase with a new font of the given size. A null foreColor keeps the
        /// font's default color, headers get a light grey background, and colSpan sets how many
        /// table columns the cell covers.
        /// </summary>
        private static PdfPCell createCell(string title, bool isHeader, int colSpan, BaseColor foreColor, int size)
        {
            var font = new Font();
            font.Size = size;
            font.SetFamily(f1.ToString());
            
            if (foreColor != null)
            {
                font.Color = foreColor;
            }
                
            var c = new PdfPCell(new Phrase(title, font));

            if (isHeader)
            {
                c.BackgroundColor = new BaseColor(192, 192, 192);
            }

            c.Colspan = colSpan;

            return c;
        }

        /// <summary>
        /// Adds the "Executive Summary" chapter with one untitled section per scan, listing the
        /// scan name, its begin and end times and the used NVT count. Sessions and scans are paired
        /// by index, so both lists must be in matching order.
        /// </summary>
        private static void AddExecutiveSummaryChapter(Document doc, List<XmlNode> nessusReportItemNodeList, List<XmlNode> sessionNodeList, List<XmlNode> scanNodeList)
        {

            //create a chapter
            Chapter chapter = getChapter("Executive Summary");

            // -1 remains only when the item list is empty. Once the loop runs, int.TryParse writes
            // 0 for a missing or non-numeric value: "abc" gives 0 and "1500" gives 1500.
            int pluginsCount = -1;

            foreach (XmlNode node0 in nessusReportItemNodeList)
            {
                int.TryParse(node0.GetText("../../../Policy/Preferences/ServerPreferences/preference[name='plugin_set']/value"), out pluginsCount);
                // Only the first item is read, and its count is shown for every scan.
                break;
            }

            //number of scans should be matchedby number of scan sessions count
            if (sessionNodeList.Count != scanNodeList.Count)
            {
                // Thrown after the cover page has already been stamped; no report bytes are
                // returned.
                throw new Exception("When generating report, the number of sessions is different from the number of scans, something must be wrong!");
            }

            for (int i = 0; i < sessionNodeList.Count; i++)
            {
                // Section with an empty black heading, added through the color overload at the
                // default depth.
                var section = addSection(chapter, "", new BaseColor(0, 0, 0));

                List t3 = new List();
                t3.IndentationLeft = 3;

                // Only the scan name line uses a 12-point blue font; the other lines use the
                // list's default font.
                ListItem t0 = new ListItem(FormatScanInfoLine("Scan Name", sessionNodeList[i].GetText("basic/name")), CreateFontByColor(new BaseColor(0, 0, 255)));
                ListItem t1 = new ListItem(FormatScanInfoLine("Scan Begin", scanNodeList[i].GetText("started")));
                ListItem t2 = new ListItem(FormatScanInfoLine("Scan End", scanNodeList[i].GetText("finished")));
                ListItem t4 = new ListItem(FormatScanInfoLine("Used NVTs", pluginsCount.ToString()));

                t3.Add(t0);
                t3.Add(t1);
                t3.Add(t2);
                t3.Add(t4);

                section.Add(t3);
            }

            //add the chapter to the document
            doc.Add(chapter);
            
        }
        /// <summary>
        /// Adds the "Totals" chapter with one section per risk level. Each section is titled with
        /// its item count and holds a per-plugin host count table when it has items.
        /// </summary>
        private static void AddTotalsChapter(Document doc, List<XmlNode> nessusReportItemNodeList)
        {
            // These queries are deferred: each later Count() and grouping runs the filter over the
            // full list again.
            IEnumerable<XmlNode> criticalRiskItems = from p in nessusReportItemNodeList where p.GetText("risk_factor") == "Critical" select p;
            IEnumerable<XmlNode> highRiskItems = from p in nessusReportItemNodeList where p.GetText("risk_factor") == "High" select p;
            IEnumerable<XmlNode> mediumRiskItems = from p in nessusReportItemNodeList where p.GetText("risk_factor") == "Medium" select p;
            IEnumerable<XmlNode> lowRiskItems = from p in nessusReportItemNodeList where p.GetText("risk_factor") == "Low" select p;
            IEnumerable<XmlNode> informationRiskItems = from p in nessusReportItemNodeList where p.GetText("risk_factor") == "None" select p;

            //create a chapter and then a session
            Chapter totalsChapter = getChapter("Totals");

            //session critical
            AddRiskItemsSection(totalsChapter, "Critical Risks", criticalRiskItems, new BaseColor(255, 0, 0));


            // Each risk level gets its own title color.
            AddRiskItemsSection(totalsChapter, "High Risks", highRiskItems, new BaseColor(255, 0, 255));
            AddRiskItemsSection(totalsChapter, "Medium Risks", mediumRiskItems, new BaseColor(0, 0, 255));
            AddRiskItemsSection(totalsChapter, "Low Risks", lowRiskItems, new BaseColor(64, 64, 64));
            AddRiskItemsSection(totalsChapter, "Information Notices", informationRiskItems, new BaseColor(0, 255, 0));

            //add the chapter to the document
            doc.Add(totalsChapter);
        }
        /// <summary>
        /// Adds a section titled like "High Risks (3)". The table is added only when the count is
        /// above zero, so empty levels show just their title.
        /// </summary>
        private static void AddRiskItemsSection(Chapter totalsChapter, string title, IEnumerable<XmlNode> riskItems, BaseColor color)
        {
            var criticalRiskSection = addSection(totalsChapter, title + " (" + riskItems.Count() + ")", color);
            if (riskItems.Count() > 0)
            {
                GroupByPluginNamesAndHostsCount(criticalRiskSection, title, riskItems);
            }
        }
        /// <summary>
        /// Builds a two-column table, with NVT name taking 3 parts of the width and the count 1.
        /// There is one row per pluginName attribute value giving its number of distinct host IPs,
        /// then a blue total row of distinct hosts across all items. A host hit by two plugins
        /// counts in both rows but once in the total: items (A,h1), (A,h2), (B,h1) give A 2, B 1
        /// and a total of 2.
        /// </summary>
        private static void GroupByPluginNamesAndHostsCount(Section setcion, string title, IEnumerable<XmlNode> criticalRiskItems)
        {
            BaseColor color = new BaseColor(0, 0, 0);
            // The grouping key is each item's pluginName attribute.
            var p2 = from p in criticalRiskItems
                     group p by p.GetText("@pluginName");

            PdfPTable t = new PdfPTable(new float[] { 3, 1});
            t.AddCell(createCell("NVT Name", true, 1, color));
            t.AddCell(createCell( "Number of Devices", true, 1, color));
            foreach (var item in p2)
            {
                var pluginName = item.Key;
                var pluginDeviceCount = item.Select(p => p.GetText("../HostProperties/tag[@name='host-ip']")).Distinct().Count();
                t.AddCell(createCell(pluginName, false, 1, color));
                t.AddCell(createCell(pluginDeviceCount.ToString(), false, 1, color));
            }

            t.AddCell(createCell("Number of devices with " + title, false, 1, new BaseColor(0, 0, 255)));
            var deviceCount = criticalRiskItems.Select(p => p.GetText("../HostProperties/tag[@name='host-ip']")).Distinct().Count();
            t.AddCell(createCell(deviceCount.ToString(), false, 1, new BaseColor(0, 0, 255)));

            t.SpacingBefore = 3;
            setcion.Add(t);
        }
        /// <summary>
        /// Pads the name on the right to 20 characters, so "Scan Name" (9 characters) is followed
        /// by 11 spaces and then the value; longer names are not cut.
        /// </summary>
        private static string FormatScanInfoLine(string name, string value)
        {
            return string.Format("{0,-20}{1}", name, value);
        }
        private static Font CreateFontByColor(BaseColor baseColor)
        {
            return new Font() { Size = 12, Color = baseColor };
        }

        /// <summary>
        /// Creates a chapter titled in 25-point bold blue. It takes its number from the shared
        /// counter, which is post-incremented so the next chapter gets the following number; these
        /// chapters are the bookmarks copied into the final report.
        /// </summary>
        private static Chapter getChapter(string title)
        {
            var font = new Font();
            font.SetFamily(f1.ToString());
            font.SetStyle(Font.BOLD);
            font.Size = 25;
            font.SetColor(0, 0, 255);

            var c = new Chapter(new Paragraph(title, font), _chapterNumber++);

            c.Indentation = 30;
            return c;
        }

        /// <summary>
        /// Adds a numbered subsection at the given depth. Depth 2 gets a magenta title and 20-point
        /// indentation, depth 3 a grey title, and any other depth keeps the font's default color.
        /// </summary>
        private static Section addSection(Section parent, string title, int level)
        {
            var font = new Font();
            font.SetFamily(f1.ToString());
            font.Size = 15;
            if (level == 2) font.Color = new BaseColor(255, 0, 255);
            else if (level == 3) font.Color = new BaseColor(64, 64, 64);

            var p1 = new Paragraph(title, font);

            var ret = parent.AddSection(p1, level);
            if (level == 2) ret.Indentation = 20;

            return ret;
        }

        /// <summary>
        /// Adds a subsection with its title in the given color, at AddSection's default depth one
        /// below the parent, without indentation.
        /// </summary>
        private static Section addSection(Section parent, string title, BaseColor color)
        {
            var font = new Font();
            font.SetFamily(f1.ToString());
            font.Size = 15;
            font.Color = color;

            var p1 = new Paragraph(title, font);
            var ret = parent.AddSection(p1);
            return ret;
        }
    }
}
