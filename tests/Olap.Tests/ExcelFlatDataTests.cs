using System;
using System.IO;
using System.Linq;
using System.Threading;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Infragistics.Olap.Excel;
using Infragistics.Olap.FlatData;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Olap.Tests
{
    public class ExcelFlatDataTests
    {
        private static MemoryStream Sheet()
        {
            var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet("Sheet1");
            object[][] rows =
            {
                new object[] { "City", "Product", "Amount" },
                new object[] { "Sofia", "A", 1.0 },
                new object[] { "Sofia", "B", 2.0 },
                new object[] { "Varna", "A", 5.0 },
                new object[] { "Varna", "A", 7.0 },
            };
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    var cell = row.CreateCell(c);
                    if (rows[r][c] is double) cell.SetCellValue((double)rows[r][c]);
                    else cell.SetCellValue((string)rows[r][c]);
                }
            }
            var buffer = new MemoryStream();
            workbook.Write(buffer, true);
            buffer.Position = 0;
            return buffer;
        }

        private static ExcelDataConnectionSettings Load(XSSFWorkbook workbook, string typeName)
        {
            var buffer = new MemoryStream();
            workbook.Write(buffer, true);
            buffer.Position = 0;
            var loaded = new ManualResetEventSlim();
            var settings = new ExcelDataConnectionSettings();
            settings.ItemsSourceChanged += (s, e) => loaded.Set();
            settings.WorksheetName = "Sheet1";
            settings.GeneratedTypeName = typeName;
            settings.FileStream = buffer;
            Assert.True(loaded.Wait(TimeSpan.FromSeconds(20)));
            return settings;
        }

        [Fact]
        public void LoadsAWorksheetAsFlatDataAndPivotsIt()
        {
            var loaded = new ManualResetEventSlim();
            var settings = new ExcelDataConnectionSettings();
            settings.ItemsSourceChanged += (s, e) => loaded.Set();
            settings.WorksheetName = "Sheet1";
            settings.GeneratedTypeName = "ExcelData";
            settings.FileStream = Sheet();
            Assert.True(loaded.Wait(TimeSpan.FromSeconds(20)));

            var dataSource = new FlatDataSource();
            dataSource.Cube = DataSourceBase.GenerateInitialCube("ExcelData");
            dataSource.Rows = DataSourceBase.GenerateInitialItems("[City]");
            dataSource.Columns = DataSourceBase.GenerateInitialItems("[Product]");
            dataSource.Measures = DataSourceBase.GenerateInitialItems("Amount");
            dataSource.ConnectionSettings = settings;

            IResult result = FlatDataPivotTests.Run(dataSource);

            Assert.Equal("12", FlatDataPivotTests.Cell(result, "Varna", "A"));
            Assert.Equal("2", FlatDataPivotTests.Cell(result, "Sofia", "B"));
        }

        [Fact]
        public void AnEmptyCellInADateColumnDoesNotStopTheLoad()
        {
            var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet("Sheet1");
            var date = workbook.CreateCellStyle();
            date.DataFormat = workbook.CreateDataFormat().GetFormat("m/d/yy");
            var header = sheet.CreateRow(0);
            header.CreateCell(0).SetCellValue("When");
            header.CreateCell(1).SetCellValue("Amount");
            var first = sheet.CreateRow(1);
            first.CreateCell(0).SetCellValue(45000.0);
            first.GetCell(0).CellStyle = date;
            first.CreateCell(1).SetCellValue(1.0);
            sheet.CreateRow(2).CreateCell(1).SetCellValue(2.0);
            Assert.Equal(2, Load(workbook, "ExcelDates").ItemsSource.Cast<object>().Count());
        }

        [Fact]
        public void ABlankCellInTheFirstDataRowDoesNotStopTheLoad()
        {
            var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet("Sheet1");
            var header = sheet.CreateRow(0);
            header.CreateCell(0).SetCellValue("City");
            header.CreateCell(1).SetCellValue("Amount");
            sheet.CreateRow(1).CreateCell(1).SetCellValue(1.0);
            var second = sheet.CreateRow(2);
            second.CreateCell(0).SetCellValue("Sofia");
            second.CreateCell(1).SetCellValue(2.0);
            Assert.Equal(2, Load(workbook, "ExcelBlank").ItemsSource.Cast<object>().Count());
        }

        [Fact]
        public void ACellPastTheLastHeaderIsSkipped()
        {
            var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet("Sheet1");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Amount");
            sheet.CreateRow(1).CreateCell(0).SetCellValue(1.0);
            var second = sheet.CreateRow(2);
            second.CreateCell(0).SetCellValue(2.0);
            second.CreateCell(1).SetCellValue("note");
            Assert.Equal(2, Load(workbook, "ExcelWide").ItemsSource.Cast<object>().Count());
        }
    }
}
