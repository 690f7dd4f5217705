/*
 * Lets the user pick an .xls workbook, reads the first table listed in its schema into a DataTable
 * through OLE DB, then turns every row into an instance of a type generated at run time whose
 * properties mirror the columns. The list of those objects becomes a flat OLAP source shared by
 * the data selector and the pivot grid. Browse_Click drives the order: it sets the file name
 * field, calls LoadExcelFileData, stores the result in the table field, and calls BuildDataSource
 * only when a table came back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Grids;
using Infragistics.Olap.FlatData;
using Infragistics.Olap;
using System.Data;
using System.Reflection;
using Microsoft.Win32;
using System.Data.OleDb;

namespace PivotGridTestApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        

        /// <summary>
        /// Reset to empty at the start of each browse and read by LoadExcelFileData as the data
        /// source path.
        /// </summary>
        string _FilenName;
        DataTable _DataTble;
        double _prevoiusTotalCount = 0;
        double _prevoiusExceptionCount = 0;
        int _count=1;

      	public MainWindow()
        {
            InitializeComponent();

    
        }
        /// <summary>
        /// Any exception is shown in a message box and swallowed; the result is null only if the
        /// failure comes before the table is created, otherwise a possibly empty table is returned.
        /// </summary>
        private DataTable LoadExcelFileData()
        {
            DataTable dtexcel = null;
            try
            {
                OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
                builder.Provider = "Microsoft.Jet.OLEDB.4.0";
                builder.DataSource = _FilenName;
                // Makes the Jet provider read the file as a legacy .xls workbook, the only type
                // the dialog filter offers.
                builder["Extended Properties"] = "Excel 8.0";
                string connectionstring = builder.ConnectionString;
                OleDbConnection connection = new OleDbConnection(connectionstring);
                connection.Open();
                dtexcel = new DataTable();
                DataTable schemaTable = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                OleDbDataAdapter adapter;
                // Uses the first schema row as the sheet name; a workbook with no tables throws
                // here and ends in the catch.
                string strsheetName = schemaTable.Rows[0]["TABLE_NAME"].ToString();
                adapter = new OleDbDataAdapter("select * from [" + strsheetName + "]", connection);
                adapter.Fill(dtexcel as DataTable);
                connection.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return dtexcel;

        }
        private void BuildDataSource()
        {
            DynamicTypeBuilder _builder = new DynamicTypeBuilder();
            _builder.DynamicAssemblyName = "MyAssembly";
            _builder.DynamicTypeName = "Pane";
            IList<DynamicTypePropertyInfo> _dynamicPropertyList = new List<DynamicTypePropertyInfo>();
            foreach (System.Data.DataColumn col in _DataTble.Columns)
            {
               
                DynamicTypePropertyInfo info = new DynamicTypePropertyInfo { PropertyName = col.ColumnName, PropertyType = col.DataType };
                _dynamicPropertyList.Add(info);
            }
            // One property per column, with the column's name and data type, so each row value can
            // be set by name below.
            Type dynamicType = _builder.GenerateType(_dynamicPropertyList);
            Type listtype = typeof(List<>);
            // The element type exists only at run time, so the List is built by reflection and
            // used through IList.
            Type constructedListType = listtype.MakeGenericType(dynamicType);
            IList _list = (IList)Activator.CreateInstance(constructedListType);
            foreach (System.Data.DataRow row in _DataTble.Rows)
            {
               
                object objdyno = Activator.CreateInstance(dynamicType);
                foreach (System.Data.DataColumn col in _DataTble.Columns)
                {
                    
                    // getting dynamic type's properties and set the same to _DataTable valus     

                    PropertyInfo info = dynamicType.GetProperty(col.ColumnName);
                    // DBNull cannot be assigned to a typed property, so null cells leave the
                    // property at its default value.
                    if (row[col] != System.DBNull.Value)
                    {
                        info.SetValue(objdyno, row[col], null);

                    }
                }
                _list.Add(objdyno);
            }
            // The cube name "Pane" is the same string given as DynamicTypeName.
            FlatDataSource dataSource = new FlatDataSource { ItemsSource = _list, Cube = DataSourceBase.GenerateInitialCube("Pane"), Rows = DataSourceBase.GenerateInitialItems("[Row]"), Columns = DataSourceBase.GenerateInitialItems("[Column]"), Measures = DataSourceBase.GenerateInitialItems("[Row]") };
            dataSelector.DataSource = dataSource;
            pivotGrid.DataSource = dataSource;
        
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            _FilenName = string.Empty;
            OpenFileDialog dig = new OpenFileDialog();
            //Set the default extension name
            dig.DefaultExt = ".xls";
            //set the Filtering 
            dig.Filter = "Excel (.xls)|*.xls";
            bool? result = dig.ShowDialog();
            // ShowDialog returns a nullable bool; on cancel the name stays empty, yet loading is
            // still attempted.
            if (result.HasValue == true && result.Value == true)
            {
                _FilenName = dig.FileName;
            }
            _DataTble = LoadExcelFileData();

            if (_DataTble != null)
            {
                BuildDataSource();
            }

          

        }
 }
}
