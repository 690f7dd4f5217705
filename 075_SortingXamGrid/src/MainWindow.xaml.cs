using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.IO;
using Infragistics.Olap.Excel;
using Infragistics.Olap.FlatData;
using Infragistics.Olap;
using Infragistics.Controls.Grids;
using System.Linq.Expressions;
using System.Linq;


namespace SortingXamGrid
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // The data is loaded in the constructor, so a missing or locked file fails while the
            // window is being created and it never opens.
            LoadExcelFileData();           
        }



        private void LoadExcelFileData()
        {
            //load the excel file to Flat data source
            ///------------------------------------------------
            //Step1: get file path
            string filePath = @"C:\Test.xls";
            //Step2: generate excel stream object
            Stream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            //Step3: create flatDataSource object
            FlatDataSource fd = CreateDataSource(fileStream);
            //Step4: assign flat data source object to Pivot grid
            PivotGrid.DataSource = fd;
            // Both controls get the same FlatDataSource instance, so layout changes made in the
            // data selector show up in the pivot grid and the reverse.
            dataSelector.DataSource = fd;
            //Step5: Close stream object
            fileStream.Close();          
        }


        /// <summary>
        /// This method returns the FlatDataSource object as output from its fileStream input.
        /// This is done by specifying various required parameters of FlatDataSource object.
        /// The various parameters related to HierarchyDescriptors (part of FlatDataSource object) 
        /// is created here to allow binding of columns in the excel file to be displayed correctly
        /// in the data selector at the bottom of the screen.
        /// 
        /// The cubeSettings part of FLatDataSource object is used to give a nice name for drag and 
        /// dropping at the cube selection part of data selector panel.
        /// </summary>
        /// <param name="fileStream"></param>
        /// <returns></returns>        
        private FlatDataSource CreateDataSource(Stream fileStream)
        {
            FlatDataSource fd = new FlatDataSource();            
            ExcelDataConnectionSettings cd = new ExcelDataConnectionSettings()
            {
                FileStream = fileStream,
                GeneratedTypeName = "ExcelData",
                WorksheetName = "Sheet1"
            };
            // The key has to match the sheet's cell format string character for character, with
            // the quotes and backslashes in it, or the mapping is never applied.
            string metadataFormat = "\"$\"#,##0.00_);[Red]\\(\"$\"#,##0.00\\)";
            string runtimeFormat = "{0:C3}";
            // This mapping is registered on the settings class, not on this instance, so it holds
            // for every Excel connection in the process and accumulates if the method runs again.
            ExcelDataConnectionSettings.AddExcelCellFormatMapping(metadataFormat, runtimeFormat);
            //---------------------------------------------------------------------------
            //step 1: set the cube property of the FlatData to return a default name at 
            //the bottom of pivot.
            fd.Cube = FlatDataSource.GenerateInitialCube("ExcelData");
            // These unique names are tied to the sheet's column headers; if a column is renamed or
            // missing, the initial row layout cannot be resolved.
            fd.Rows = FlatDataSource.GenerateInitialItems("[CATEGORYINFO].[CATEGORYINFO],[LEVELINFO].[LEVELINFO],[SOURCEINFO].[SOURCEINFO]");
            fd.Measures = DataSourceBase.GenerateInitialItems("TOTAL_COUNT");          

            //---------------------------------------------------------------------------------
            //IConnectionSettings
            fd.ConnectionSettings = cd;            
            //step 3: set the cube name for dynamic cubes selection.
            //Description of this is given in step 1            
            fd.CubesSettings.Add(new CubeMetadata { DataTypeFullName = "ExcelData", DisplayName = "Sheet1 Data" });


            //----------------------------------------------

            HierarchyDescriptor hmd;

            #region Primitive Hierachy Descriptor
            // This descriptor applies to every string property of the generated type, so each text
            // column gets a one-level hierarchy.
            hmd = new HierarchyDescriptor()
            {
                AppliesToPropertiesOfType = typeof(string)
            };
            // The identity lambda s => s exposes the string value as it is as the single level of
            // every string-typed hierarchy.
            ParameterExpression p = System.Linq.Expressions.Expression.Parameter(typeof(string), "s");
            System.Linq.Expressions.Expression member = p;
            hmd.AddLevel(System.Linq.Expressions.Expression.Lambda<Func<string, object>>(member, new[] { p }), "SOURCEINFO");
            fd.HierarchyDescriptors.Add(hmd);
            #endregion
            return fd;
        }





    }
}
