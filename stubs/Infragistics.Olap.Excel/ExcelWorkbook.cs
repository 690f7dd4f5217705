// Stands in for the library's Excel reading assembly (namespace Infragistics.Excel): the few workbook,
// worksheet, row and cell members the Excel flat-data settings of part 064 read, handed on to NPOI.
// Internal, so that it meets no other assembly's Excel types.
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Infragistics.Excel
{
    internal class Workbook
    {
        private Workbook(IWorkbook workbook)
        {
            this.Inner = workbook;
            this.Worksheets = new WorksheetCollection(this);
        }

        internal IWorkbook Inner { get; private set; }

        public WorksheetCollection Worksheets { get; private set; }

        internal bool Date1904
        {
            get
            {
                var xssf = this.Inner as XSSFWorkbook;
                if (xssf != null)
                {
                    return xssf.IsDate1904();
                }
                var hssf = this.Inner as HSSFWorkbook;
                return hssf != null && hssf.InternalWorkbook.IsUsing1904DateWindowing;
            }
        }

        /// <summary>
        /// Reads an .xls or .xlsx workbook from the stream.
        /// </summary>
        public static Workbook Load(Stream stream)
        {
            return new Workbook(WorkbookFactory.Create(stream));
        }
    }

    internal class WorksheetCollection
    {
        private readonly Workbook _workbook;

        internal WorksheetCollection(Workbook workbook)
        {
            _workbook = workbook;
        }

        public Worksheet this[int index]
        {
            get { return new Worksheet(_workbook, _workbook.Inner.GetSheetAt(index)); }
        }

        public Worksheet this[string name]
        {
            get
            {
                ISheet sheet = _workbook.Inner.GetSheet(name);
                if (sheet == null)
                {
                    throw new InvalidOperationException("The workbook has no worksheet named " + name + ".");
                }
                return new Worksheet(_workbook, sheet);
            }
        }
    }

    internal class Worksheet
    {
        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            this.Workbook = workbook;
            this.Rows = new RowCollection(sheet);
        }

        public Workbook Workbook { get; private set; }

        public RowCollection Rows { get; private set; }
    }

    /// <summary>
    /// The rows down to the last one that holds a cell; a row with no cells comes back empty.
    /// </summary>
    internal class RowCollection
    {
        private readonly ISheet _sheet;

        internal RowCollection(ISheet sheet)
        {
            _sheet = sheet;
        }

        public int Count
        {
            get { return _sheet.PhysicalNumberOfRows == 0 ? 0 : _sheet.LastRowNum + 1; }
        }

        public WorksheetRow this[int index]
        {
            get { return new WorksheetRow(_sheet.GetRow(index)); }
        }
    }

    internal class WorksheetRow
    {
        internal WorksheetRow(IRow row)
        {
            this.Cells = new CellCollection(row);
        }

        public CellCollection Cells { get; private set; }
    }

    /// <summary>
    /// The cells of a row up to the last one that exists; a missing cell reads as an empty one.
    /// </summary>
    internal class CellCollection
    {
        private readonly IRow _row;

        internal CellCollection(IRow row)
        {
            _row = row;
        }

        public int Count
        {
            get { return _row == null || _row.LastCellNum < 0 ? 0 : _row.LastCellNum; }
        }

        public WorksheetCell this[int index]
        {
            get { return new WorksheetCell(_row == null ? null : _row.GetCell(index)); }
        }
    }

    internal class WorksheetCell
    {
        private readonly ICell _cell;

        internal WorksheetCell(ICell cell)
        {
            _cell = cell;
            this.CellFormat = new CellFormat(cell == null || cell.CellStyle == null ? "General" : cell.CellStyle.GetDataFormatString());
        }

        public CellFormat CellFormat { get; private set; }

        /// <summary>
        /// A number as double, text as string, a truth value as bool; a formula gives its cached
        /// result; an empty cell gives null.
        /// </summary>
        public object Value
        {
            get
            {
                if (_cell == null)
                {
                    return null;
                }
                CellType type = _cell.CellType == CellType.Formula ? _cell.CachedFormulaResultType : _cell.CellType;
                switch (type)
                {
                    case CellType.Numeric:
                        return _cell.NumericCellValue;
                    case CellType.String:
                        return _cell.StringCellValue;
                    case CellType.Boolean:
                        return _cell.BooleanCellValue;
                    default:
                        return null;
                }
            }
        }
    }

    internal class CellFormat
    {
        internal CellFormat(string formatString)
        {
            this.FormatString = formatString;
        }

        public string FormatString { get; private set; }
    }
}

namespace Infragistics.Excel.CalcEngine
{
    internal static class ExcelCalcValue
    {
        /// <summary>
        /// The date of an Excel serial date number, by the workbook's 1900 or 1904 date system.
        /// </summary>
        public static DateTime? ExcelDateToDateTime(Infragistics.Excel.Workbook workbook, double excelDate)
        {
            if (!NPOI.SS.UserModel.DateUtil.IsValidExcelDate(excelDate))
            {
                return null;
            }
            return NPOI.SS.UserModel.DateUtil.GetJavaDate(excelDate, workbook.Date1904);
        }
    }
}
