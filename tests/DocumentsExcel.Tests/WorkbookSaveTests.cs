using System;
using System.IO;
using Infragistics.Documents.Excel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace DocumentsExcel.Tests
{
    public class WorkbookSaveTests
    {
        // As 074's export does: a workbook made in the default format, switched to Excel 2007, saved to a stream.
        [Fact]
        public void SaveToStreamWritesWorksheetsTypedCellsAndFormats()
        {
            Workbook workbook = new Workbook();
            Worksheet first = workbook.Worksheets.Add("Main Report");
            first.Rows[0].Cells[0].Value = "Name";
            first.Rows[1].Cells[0].Value = 12.5;
            first.Rows[1].Cells[1].Value = true;
            first.Rows[1].Cells[2].Value = new DateTime(2016, 3, 1);
            first.Rows[0].Cells[0].CellFormat.Alignment = HorizontalCellAlignment.Center;
            first.MergedCellsRegions.Add(0, 0, 0, 2);
            workbook.Worksheets.Add("Second").Rows[3].Cells[1].Value = 7;
            workbook.SetCurrentFormat(WorkbookFormat.Excel2007);

            MemoryStream stream = new MemoryStream();
            workbook.Save(stream);

            IWorkbook saved = WorkbookFactory.Create(new MemoryStream(stream.ToArray()));
            Assert.IsType<XSSFWorkbook>(saved);
            Assert.Equal(2, saved.NumberOfSheets);
            ISheet sheet = saved.GetSheet("Main Report");
            Assert.Equal("Name", sheet.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal(HorizontalAlignment.Center, sheet.GetRow(0).GetCell(0).CellStyle.Alignment);
            Assert.Equal(12.5, sheet.GetRow(1).GetCell(0).NumericCellValue);
            Assert.True(sheet.GetRow(1).GetCell(1).BooleanCellValue);
            Assert.True(DateUtil.IsCellDateFormatted(sheet.GetRow(1).GetCell(2)));
            Assert.Equal(new DateTime(2016, 3, 1), sheet.GetRow(1).GetCell(2).DateCellValue);
            Assert.Equal("A1:C1", sheet.GetMergedRegion(0).FormatAsString());
            Assert.Equal(7, saved.GetSheet("Second").GetRow(3).GetCell(1).NumericCellValue);
        }

        [Fact]
        public void Excel97To2003FormatSavesAnXlsFile()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            workbook.Worksheets.Add("Sheet1").Rows[0].Cells[0].Value = "x";
            string path = Path.GetTempFileName();

            try
            {
                workbook.Save(path);
                using (FileStream stream = File.OpenRead(path))
                    Assert.IsType<HSSFWorkbook>(WorkbookFactory.Create(stream));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
