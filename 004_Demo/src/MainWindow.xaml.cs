/*
 * Exports the grid's contents to an Excel 2007 workbook when the grid is double-clicked, then
 * starts a process with that workbook's file name.
 */
using Infragistics.Windows.DataPresenter.ExcelExporter;
using Infragistics.Documents.Excel;
using System.Windows;
using System.Windows.Input;
namespace Demo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void TestXamDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataPresenterExcelExporter exporter = new DataPresenterExcelExporter();
            // The relative name resolves against the current working directory, and the process
            // below is given the same name.
            exporter.Export(this.TestXamDataGrid, "test.xlsx", WorkbookFormat.Excel2007);
            System.Diagnostics.Process openxlsx = new System.Diagnostics.Process();
            openxlsx.StartInfo.FileName = "test.xlsx";
            openxlsx.Start();
        }
    }
}
