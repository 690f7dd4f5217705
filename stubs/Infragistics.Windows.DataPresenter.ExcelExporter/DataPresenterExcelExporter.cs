// Stand-in for the DataPresenter Excel exporter (which writes a grid's records to a workbook
// through the grid engine): it adds a worksheet to a new workbook in the requested format, writes
// a row of field labels, then one row per data record with each shown field's cell value as the
// record gives it (a group record's description with its child records below it; a data record's
// list fields' child records below it; a label row again where a data record's field layout
// differs from the one labelled last), and saves the workbook to the file.
// No styles, summaries or print settings.
using System.Windows;
using Infragistics.Documents.Excel;

namespace Infragistics.Windows.DataPresenter.ExcelExporter
{
    public class DataPresenterExcelExporter
    {
        /// <summary>
        /// Exports <paramref name="dataPresenter"/> to a new workbook saved as
        /// <paramref name="fileName"/>; returns that workbook.
        /// </summary>
        public Workbook Export(DataPresenterBase dataPresenter, string fileName, WorkbookFormat workbookFormat)
        {
            Workbook workbook = new Workbook(workbookFormat);
            Worksheet worksheet = workbook.Worksheets.Add("Sheet1");
            int rowIndex = 0;
            FieldLayout labelledLayout = null;

            ExportRecords(worksheet, dataPresenter.Records, ref rowIndex, ref labelledLayout);

            workbook.Save(fileName);
            return workbook;
        }

        private static void ExportRecords(Worksheet worksheet, RecordCollectionBase records, ref int rowIndex, ref FieldLayout labelledLayout)
        {
            foreach (Record record in records)
            {
                GroupByRecord groupByRecord = record as GroupByRecord;

                if (groupByRecord != null)
                {
                    worksheet.Rows[rowIndex++].Cells[0].Value = groupByRecord.DescriptionWithSummaries ?? (object)groupByRecord.CommonValueInternal;

                    if (groupByRecord.ChildRecords != null)
                        ExportRecords(worksheet, groupByRecord.ChildRecords, ref rowIndex, ref labelledLayout);

                    continue;
                }

                // a list field of a data record: its items' records
                ExpandableFieldRecord expandableFieldRecord = record as ExpandableFieldRecord;

                if (expandableFieldRecord != null)
                {
                    ExportRecords(worksheet, expandableFieldRecord.ChildRecords, ref rowIndex, ref labelledLayout);
                    continue;
                }

                DataRecord dataRecord = record as DataRecord;
                FieldLayout fieldLayout = record.FieldLayout;

                if (dataRecord == null || fieldLayout == null)
                    continue;

                if (fieldLayout != labelledLayout)
                {
                    WorksheetRow labelRow = worksheet.Rows[rowIndex++];
                    int labelColumn = 0;

                    foreach (Field field in fieldLayout.Fields)
                    {
                        if (IsExported(field))
                            labelRow.Cells[labelColumn++].Value = field.Label ?? field.Name;
                    }

                    labelledLayout = fieldLayout;
                }

                WorksheetRow row = worksheet.Rows[rowIndex++];
                int cellColumn = 0;

                foreach (Field field in fieldLayout.Fields)
                {
                    if (IsExported(field))
                        row.Cells[cellColumn++].Value = dataRecord.GetCellValue(field);
                }

                ExportRecords(worksheet, dataRecord.ChildRecords, ref rowIndex, ref labelledLayout);
            }
        }

        // A collapsed field is not shown; an expandable field shows child records, not a value.
        private static bool IsExported(Field field)
        {
            return field.VisibilityResolved != Visibility.Collapsed && !field.IsExpandableResolved;
        }
    }
}
