// Stand-in for the DataPresenter Excel exporter (which writes a grid's records to a workbook
// through the grid engine): it creates the workbook file it is asked for, in the requested
// format, through the Documents.Excel Workbook, with no grid content.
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
            workbook.Save(fileName);
            return workbook;
        }
    }
}
