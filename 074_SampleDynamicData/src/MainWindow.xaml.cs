/*
 * Builds a pivot grid over hard-coded vehicle price records and exports the grid's current layout
 * to an Excel workbook. The constructor calls LoadData, which copies the string records from Data
 * into a DataTable. BuildDataSource then generates a runtime type with one property per column,
 * fills a typed list with instances of it, and wraps the list in a FlatDataSource: Vehicle Type is
 * on columns, RowData on rows and UnitPrice is the measure. ExportToExcel has CreateWorkbook write
 * column headers, row headers and then data cells into one worksheet, each styled by SetCellValue,
 * and SaveExport writes the result to an .xlsx file.
 */
using Infragistics.Olap;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using SampleDynamicData.Properties;
using Infragistics.Controls.Grids;
using Infragistics.Olap.Data;
using Infragistics.Olap.FlatData;
using Infragistics.Documents.Excel;
using Infragistics;
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Drawing;

namespace SampleDynamicData
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Maps each column-header level name to an outline level number, numbered in the order
        /// names are first seen during export. It is never cleared, so names from an earlier export
        /// keep their numbers.
        /// </summary>
        Dictionary<string, int> levelNamesList = new Dictionary<string, int>();

        
		
        public MainWindow()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates pivotGrid from the XAML.
            pivotGrid.DataSource = LoadData();
            pivotGrid.CellControlAttached += pivotGrid_CellControlAttached;
        }
        void pivotGrid_CellControlAttached(object sender, PivotCellControlAttachedEventArgs e)
        {
            ICell cell = e.Cell.Data as ICell;            
        }

        /// <summary>
        /// Method to Load data
        /// </summary>
        public FlatDataSource LoadData()            
        {
            #region
			// Column order must match the order of values inside each record from Data. Only
			// UnitPrice is numeric; the other columns hold text.
			DataTable table = new DataTable();
            table.Columns.Add("RowData", typeof(string));
			table.Columns.Add("Vehicle Type", typeof(string));
            table.Columns.Add("VehicleName", typeof(string));
            table.Columns.Add("Rating", typeof(string));
            table.Columns.Add("UnitPrice", typeof(int));

			DataRow row;
			#endregion
			foreach (var record in Data())
            {				
					row = table.NewRow();
					
					row["RowData"] = record[0];
					row["Vehicle Type"] = record[1];
	                row["VehicleName"] = record[2];
					row["Rating"] = record[3];
					// A null or empty price becomes 0, as for the state rows "California" and
					// "Texas". Any other text must parse as an integer, or Convert.ToInt32 throws.
					row["UnitPrice"] = String.IsNullOrEmpty(record[4]) ? 0 : Convert.ToInt32(record[4]);

						
					table.Rows.Add(row);
			}
	            table.AcceptChanges();			
	            return BuildDataSource(table);            
        }
        /// <summary>
        /// Method to Builds data source
        /// </summary>
        /// <returns>FlatDataSource</returns>
        private FlatDataSource BuildDataSource(DataTable table)
        {
            // The generated type is named "Data", and both cube.DataTypeFullName and
            // GenerateInitialCube("Data") below refer to it by that name.
            DynamicTypeBuilder builder = new DynamicTypeBuilder
            {
                DynamicAssemblyName = "MyAssembly",
                DynamicTypeName = "Data"
            };
            IList<DynamicTypePropertyInfo> listOfPropertyInfos = new List<DynamicTypePropertyInfo>();
            foreach (DataColumn column in table.Columns)
            {
                // Each property takes the column's name and type, except that decimal columns
                // become decimal? so blank values can be null. This table has no decimal column,
                // so the properties are string or int.
                DynamicTypePropertyInfo propertyInfo = new DynamicTypePropertyInfo
                {
                    PropertyName = column.ColumnName,
                    PropertyType = column.DataType == typeof(decimal) ? typeof(decimal?) : column.DataType
                };
                listOfPropertyInfos.Add(propertyInfo);
            }
            Type type = builder.GenerateType(listOfPropertyInfos);

            Type listType = typeof(List<>);
            // Builds List<T> over the generated type, so the items source is a typed list rather
            // than a list of objects.
            Type typeOfList = listType.MakeGenericType(type);

            IList list = (IList)Activator.CreateInstance(typeOfList);
            foreach (DataRow row in table.Rows)
            {
                object instance = Activator.CreateInstance(type);
                foreach (DataColumn column in table.Columns)
                {
                    // Looks up the property by the exact column name, including the space in
                    // "Vehicle Type".
                    PropertyInfo propertyInfo = type.GetProperty(column.ColumnName);
                    if (column.DataType == typeof(decimal))
                        propertyInfo.SetValue(instance, row[column].ToString() == "" ? (decimal?)null : row[column], null);

                    // DBNull cells are skipped, so the property keeps its default value.
                    if (row[column] != DBNull.Value)
                        propertyInfo.SetValue(instance, row[column], null);
                }
                // Rows whose RowData is blank after trimming are dropped. The trim is used only
                // for this test, and the stored value keeps its leading spaces. Every sample
                // record has a RowData value, so all 16 are kept.
                if (!string.IsNullOrEmpty(row[0].ToString().Trim()))
                    list.Add(instance);
            }

            // RowData has no DimensionMetadata here, so its place on the row axis depends on the
            // dimensions that are generated from the item properties.
            FlatDataSource flatDataSource = new FlatDataSource {DimensionsGenerationMode = DimensionsGenerationMode.All };
            CubeMetadata cube = new CubeMetadata();
            cube.DisplayName = "My Data";
            cube.DataTypeFullName = builder.DynamicTypeName;
            DimensionMetadata columnDimension = new DimensionMetadata()
            {
                SourcePropertyName = "Vehicle Type",
                DisplayName = "Vehicle Type"
            };
            // Defines one three-level hierarchy: Vehicle Type, then Vehicle Name, then Rating. For
            // example, Honda expands to CBR 1000R, which expands to ratings such as 5.
            HierarchyDescriptor columnHierarchy = new HierarchyDescriptor() { SourcePropertyName = "Vehicle Type", HierarchyName = "Vehicle Type", HierarchyDisplayName = "Vehicle Type" };
            HierarchyLevelDescriptor hld = new HierarchyLevelDescriptor { LevelName = "Vehicle Type", LevelExpressionPath = "Vehicle Type" };
            columnHierarchy.LevelDescriptors.Add(hld); 
            
            // LevelExpressionPath must name the property, so this level reads VehicleName (no
            // space) even though its LevelName has a space.
            HierarchyLevelDescriptor hld1 = new HierarchyLevelDescriptor { LevelName = "Vehicle Name", LevelExpressionPath = "VehicleName" };
            columnHierarchy.LevelDescriptors.Add(hld1);
            
            HierarchyLevelDescriptor hld2 = new HierarchyLevelDescriptor { LevelName = "Rating", LevelExpressionPath = "Rating" };
            columnHierarchy.LevelDescriptors.Add(hld2);
            
            columnDimension.HierarchyDescriptors.Add(columnHierarchy);
            cube.DimensionSettings.Add(columnDimension);
            flatDataSource.CubesSettings.Add(cube);
            flatDataSource.ItemsSource = list;
            // Sets the initial view. Names use the [Dimension].[Hierarchy] form, and the cube name
            // matches the generated type name.
            flatDataSource.Cube = DataSourceBase.GenerateInitialCube("Data");
            flatDataSource.Columns = DataSourceBase.GenerateInitialItems("[Vehicle Type].[Vehicle Type]");
            flatDataSource.Rows = DataSourceBase.GenerateInitialItems("[RowData].[RowData]");
            flatDataSource.Measures = DataSourceBase.GenerateInitialItems("UnitPrice");            
            flatDataSource.ResultChanged += flatDataSource_ResultChanged;       
                
            return flatDataSource;
        }
        void flatDataSource_ResultChanged(object sender, ResultChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Method to build the sample records
        /// </summary>
        private List<string[]> Data()
        {
            // Each record holds RowData, Vehicle Type, VehicleName, Rating and UnitPrice, in that
            // order and all as text. State rows have no price. City rows are indented with five
            // spaces and still keep those spaces after the trim test.
            List<string[]> data = new List<string[]>();
            String[] Record1 = new String[]
                    {
						"California","Honda","CBR 1000R","5",null
                    };						
			String[] Record2 =new String[]
								{
										"     Los Angeles","Honda","CBR 1000R","4","11670"}
										;
			String[] Record3 =new String[]
								{"     Los Angeles","Honda","CBR 1000R","2","12499"};
			String[] Record4 =new String[]
								{
										"     Oakland","Honda","CBR 650F","5","15000"};
			String[] Record5 =new String[]
								{
										"     Oakland","Honda","CBR 650F","1","15000"};																												
			String[] Record6 =new String[]
								{
										"     Riverside","Honda","Interceptor","3","15999"};
			String[] Record7 =new String[]
								{
										"     Riverside","Honda","CBR 650F","2","8499"};					
			String[] Record8 =new String[]
								{	
										"     San Francisco","Honda","Interceptor","5","6499"};		
			String[] Record9 =new String[]
								{
										"Texas","Yamaha","R1","1",null	};	
			String[] Record10 =new String[]
								{
										"     Houston","Yamaha","R1","5","11670"};
			String[] Record11 =new String[]
								{
										"     Houston","Yamaha","R1","4","12499"
								};
			String[] Record12 =new String[]
								{
										"     Dallas","Yamaha","R1","5","15000"
								};
			String[] Record13 =new String[]
								{	
										"     Dallas","Yamaha","R6","2","15000"
								};
			String[] Record14 =new String[]
								{	
										"     Dallas","Yamaha","R6","3","15999"
								};
			String[] Record15 =new String[]
								{
										"     Austin","Yamaha","R6","1","8499"
								};
			String[] Record16 =new String[]
								{
										"     Austin","Yamaha","R6","4","6499"
								};
            
			// The order of these adds sets the row order in the table and in the item list.
			data.Add(Record1);
			data.Add(Record2);
			data.Add(Record3);
			data.Add(Record4);
			data.Add(Record5);
			data.Add(Record6);
			data.Add(Record7);
			data.Add(Record8);
			data.Add(Record9);
			data.Add(Record10);
			data.Add(Record11);
			data.Add(Record12);
			data.Add(Record13);
			data.Add(Record14);
			data.Add(Record15);
			data.Add(Record16);		
            return data;
        }        

        /// <summary>
        /// Method to Export data to Excel
        /// </summary>
        private void ExportToExcel(object sender, RoutedEventArgs e)
        {
            SaveExport(CreateWorkbook(pivotGrid));
        }
        /// <summary>
        /// Method to create Excel workbook
        /// </summary>
        private Workbook CreateWorkbook(XamPivotGrid pivotGrid)
        {
            // Compact layout is switched off so that each row-header level has its own column. The
            // original setting is restored before returning.
            bool allowCompactLayout = pivotGrid.AllowCompactLayout;
            if (allowCompactLayout) pivotGrid.AllowCompactLayout = false;
            // Header output starts at worksheet row 12. rowIndex2 is the number of column-header
            // rows and colIndex is the number of row-header columns. For example, with 3 header
            // rows, data begins at worksheet row 15, in column colIndex.
            int rowIndex = 12, rowIndex2 = 0, colIndex = 0;
            rowIndex2 = pivotGrid.GridLayout.PrivateRowsForColumnPanel.Count;
            colIndex = pivotGrid.GridLayout.PrivateColumnsForRowPanel.Count;

            Workbook workbook = new Workbook();
            Worksheet worksheet1 = workbook.Worksheets.Add("Main Report");
            worksheet1.DisplayOptions.PanesAreFrozen = true;
            // Freezes panes through the column-header rows and the row-header columns, so headers
            // stay visible while scrolling.
            worksheet1.DisplayOptions.FrozenPaneSettings.FrozenRows = rowIndex2 + rowIndex;
            worksheet1.DisplayOptions.FrozenPaneSettings.FrozenColumns = colIndex;
            worksheet1.DefaultColumnWidth = 6000;
            worksheet1.Columns[1].Width = 16000;
            int startCellIndex,startRowIndex,rowSpan,start2;
            string cellValue;
            int n = 1;
            // Despite their names, startCellIndex holds the header's column span, startRowIndex
            // the worksheet column and start2 the worksheet row.
            foreach (PivotColumnHeaderCell columnHeaderCell in
                pivotGrid.GridLayout.ColumnHeaderCells)
            {
                PivotColumnHeaderCell columnHeaderCell1 =
                    (PivotColumnHeaderCell)columnHeaderCell;
                startCellIndex = columnHeaderCell1.RealColumnSpan;
                // Each header is shifted right by colIndex so it sits above its data column, past
                // the row-header columns.
                startRowIndex = pivotGrid.GridLayout.Columns.IndexOf(
                    columnHeaderCell1.Column as PivotDataColumn)+colIndex;
                rowSpan = columnHeaderCell1.RowSpan;
                start2 =
                pivotGrid.GridLayout.PrivateRowsForColumnPanel.IndexOf(
                    columnHeaderCell1.Row as PivotHeaderRow) + rowIndex;
                cellValue = columnHeaderCell1.Member.Caption;
                // The first level name met gets 1 and the next new one gets 2. For example,
                // Vehicle Type gets 1 and Vehicle Name gets 2.
                if (!levelNamesList.ContainsKey(columnHeaderCell1.Member.LevelName))
                {
                    levelNamesList.Add(columnHeaderCell1.Member.LevelName, n);
                    n++;
                }
                // Total members whose expand toggle is hidden get " Total" added to their caption.
                if (columnHeaderCell1.Member.IsTotal && 
                    !columnHeaderCell1.IsToggleVisible)
                    cellValue += " Total";
                  
                // Spanning headers are merged. For example, a header at row 12, column 3 with span
                // 3 and row span 1 merges rows 12–12 and columns 3–5. Columns 3 and 4, every
                // column but the last, are then hidden and outlined at the header's level number.
                if (startCellIndex > 1 || rowSpan > 1)
                {
                    worksheet1.MergedCellsRegions.Add(start2, startRowIndex, start2 + rowSpan - 1, startRowIndex + startCellIndex - 1);
                    for (int i = startRowIndex; i <= startRowIndex + startCellIndex - 2; i++)
                    {
                        worksheet1.Columns[i].OutlineLevel =
                            levelNamesList.FirstOrDefault(
                            x => x.Key.Equals(columnHeaderCell1.Member.LevelName)).Value;
                        worksheet1.Columns[i].Hidden = true;
                    }
                }
                // A header captioned "N/A" hides its column and writes no header cell.
                if (cellValue.Equals("N/A"))
                {
                    worksheet1.Columns[startRowIndex].Hidden = true;
                    continue;
                }
                else
                    this.SetCellValue(worksheet1.Rows[start2].Cells[startRowIndex], cellValue, "TopHeader");
            }
            // Row headers go in the row-header column that holds them. Their worksheet row is the
            // data row index plus rowIndex2 and the 12-row offset, so the first data row with 3
            // header rows lands on row 15.
            foreach (PivotRowHeaderCell rowHeaderCell in pivotGrid.GridLayout.RowHeaderCells)
            {
                startCellIndex = rowHeaderCell.ColumnSpan;
                startRowIndex = pivotGrid.GridLayout.PrivateColumnsForRowPanel.IndexOf(
                    rowHeaderCell.Column as PivotHeaderColumn);
                rowSpan = rowHeaderCell.RealRowSpan;
                start2 = pivotGrid.GridLayout.Rows.IndexOf(rowHeaderCell.Row as PivotDataRow) 
                    + rowIndex2 + rowIndex;
                cellValue = rowHeaderCell.Member.Caption;
                if (rowHeaderCell.Member.IsTotal && !rowHeaderCell.IsToggleVisible)
                    cellValue += " Total";
                // Row headers are merged when they span, but they are never hidden or outlined.
                if (startCellIndex > 1 || rowSpan > 1)
                {
                    worksheet1.MergedCellsRegions.Add(start2, startRowIndex, start2 + rowSpan - 1, startRowIndex + startCellIndex - 1);                   
                }
                this.SetCellValue(
                    worksheet1.Rows[start2].Cells[startRowIndex], cellValue, "LeftHeader");
            }
            // rowIndex is now used as a running counter, so pivot row k is written to worksheet
            // row 12 + rowIndex2 + k. Cells go left to right starting at column colIndex.
            foreach (PivotDataRow pivotRow in pivotGrid.GridLayout.Rows)
            {
                int startCellIndex1 = 0;
                foreach (PivotCell cell in pivotRow.Cells)
                {
                    // Cells without data are written as empty strings. The others use the grid's
                    // formatted text, so numbers are stored as text.
                    if (cell.Data != null)
                    {
                        cellValue = 
                        (cell.Data as ICell).FormattedValue;
                    }
                    else
                    {
                        cellValue = string.Empty;
                    }
                    this.SetCellValue(worksheet1.Rows[rowIndex + rowIndex2].
                        Cells[startCellIndex1 + colIndex], cellValue, "Data");
                    startCellIndex1++;
                }
                rowIndex++;
            }
            // Turns compact layout back on if it was on before.
            if (allowCompactLayout) pivotGrid.AllowCompactLayout = true;
            return workbook;
        }
        /// <summary>
        /// Method to Set cell value
        /// </summary>
        private void SetCellValue(WorksheetCell cell, string cellValue, string cellType)
        {
            // Every cell gets its value as a string, is shrunk to fit and is centred both ways.
            cell.Value = cellValue;
			cell.CellFormat.ShrinkToFit = ExcelDefaultableBoolean.True;
            cell.CellFormat.VerticalAlignment = VerticalCellAlignment.Center;
            cell.CellFormat.Alignment = HorizontalCellAlignment.Center;			
			// The cellType string picks a solid fill colour. Any other value shows a message box
			// and leaves the cell without a fill. The callers here pass only "TopHeader",
			// "LeftHeader" or "Data".
			if (cellType == "TopHeader")
            { 
                cell.CellFormat.Fill = CellFill.CreatePatternFill(GetColor(255, 181, 212, 240), GetColor(255, 255, 255, 255), Infragistics.Documents.Excel.FillPatternStyle.Solid);
            }
            else if (cellType == "LeftHeader")
            {
                cell.CellFormat.Fill = CellFill.CreatePatternFill(GetColor(255, 200, 212, 240), GetColor(255, 255, 255, 255), Infragistics.Documents.Excel.FillPatternStyle.Solid);
            }
            else if (cellType == "Data")
            {
                cell.CellFormat.Fill = CellFill.CreatePatternFill(GetColor(255, 242, 244, 249), GetColor(255, 255, 255, 255), Infragistics.Documents.Excel.FillPatternStyle.Solid);
            }
            else {
                MessageBox.Show("Not located");
            }
        }
        /// <summary>
        /// Method to set color
        /// </summary>
        private System.Windows.Media.Color GetColor(int a, int r, int g, int b)
        {
            // Each int is cast to a byte, so only values from 0 to 255 map directly.
            return System.Windows.Media.Color.FromArgb((byte)a, (byte)r, (byte)g, (byte)b);
        }
        /// <summary>
        /// Method to save into Excel file
        /// </summary>
        private void SaveExport(Workbook dataWorkbook)
        {
            // GetTempFileName creates a .tmp file. Replacing ".tmp" in the path gives a separate
            // .xlsx path, and that is the file written below.
            string filePath = Path.GetTempFileName();                            
            filePath=filePath.Replace(".tmp", ".xlsx");
            
            // The Excel 2007 format matches the .xlsx extension given to the path.
            dataWorkbook.SetCurrentFormat(Infragistics.Documents.Excel.WorkbookFormat.Excel2007);
            
            // The .xlsx path does not exist yet, so OpenOrCreate creates a new file here.
            using (var stream = File.Open(filePath, FileMode.OpenOrCreate))
            {
                dataWorkbook.Save(stream);
                stream.Close();
            }
            // Hands the path to Process.Start so the saved workbook opens in the application
            // associated with .xlsx files.
            Process.Start(filePath);
        }
	}
}
