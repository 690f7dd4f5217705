/*
 * Loads an Excel workbook from a stream and turns one worksheet into a list of objects of a type
 * generated at runtime, with one property per header column, to serve as flat data for the OLAP
 * layer. Assigning FileStream loads the workbook and starts a BackgroundWorker. Its DoWork picks
 * the sheet by name or index and calls BuildFlatData, and the finished list is published through
 * ItemsSource, which raises ItemsSourceChanged. The static constructor registers this settings
 * type with four OLAP containers and fills built-in tables that map Excel format codes to .NET
 * format strings; static methods add custom mappings that are looked up first. WorksheetName,
 * WorksheetIndex and GeneratedTypeName are read when the worker runs, so they belong before the
 * FileStream assignment.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel.DataAnnotations;

using Infragistics.Excel;
using Infragistics.Excel.CalcEngine;
using Infragistics.Olap.Data;
using Infragistics.Olap.FlatData;


namespace Infragistics.Olap.Excel
{

    /// <summary>
    /// Settings object that carries the Excel source and exposes the rows it yields as ItemsSource.
    /// </summary>
    public class ExcelDataConnectionSettings : IFlatDataConnectionSettings
    {

        #region Members

        /// <summary>
        /// Fallback name for the generated type when GeneratedTypeName is null or empty.
        /// </summary>
        const string ExcelDynamicDataTypeName = "ExcelData";
        const string ExcelDynamicDataAssemblyName = "ExcelData";
        /// <summary>
        /// Name of the DisplayFormatAttribute property that is set on each generated property.
        /// </summary>
        const string DataFormatStringPropertyName = "DataFormatString";
        Stream _fileStream;
        IEnumerable _itemsSource;
        /// <summary>
        /// Worker for the latest load; RunWorkerCompleted compares against it to drop results from
        /// replaced workers.
        /// </summary>
        BackgroundWorker _backgroundWorker;

        /// <summary>
        /// Loaded synchronously in the FileStream setter and handed to the worker as its argument.
        /// </summary>
        Workbook _excelWorkbook;

        /// <summary>
        /// Custom tables are filled by the public static methods and take precedence over the
        /// built-in tables; being static, they affect every instance and every later load.
        /// </summary>
        static readonly Dictionary<string, string> CustomExcelToSystemFormats;
        static readonly Dictionary<string, string> ExcelToSystemFormats;

        static readonly Dictionary<string, string> CustomExcelDateTimeToSystemFormats;
        static readonly Dictionary<string, string> ExcelDateTimeToSystemFormats;

        #endregion

        #region Events
        public event EventHandler<EventArgs> ItemsSourceChanged;
        #endregion

        #region Static Constructor

        /// <summary>
        /// Runs once, before the type is first used, so the container registrations and built-in
        /// format tables exist before any instance loads data. Each composition is registered under
        /// typeof(ExcelDataConnectionSettings).
        /// </summary>
        static ExcelDataConnectionSettings()
        {
            CustomExcelToSystemFormats = new Dictionary<string, string>();
            ExcelToSystemFormats = new Dictionary<string, string>();

            CustomExcelDateTimeToSystemFormats = new Dictionary<string, string>();
            ExcelDateTimeToSystemFormats = new Dictionary<string, string>();

            var VMComposition = new OlapComposition();

            VMComposition.AddOlapPart<FlatDataSource>(typeof(IDataProvider));
            VMComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            VMComposition.AddOlapPart<ExcelDataConnectionSettings>();

            OlapContainer<IOlapViewModel>.Instance.Register(typeof(ExcelDataConnectionSettings), VMComposition);

            var OlapServiceComposition = new OlapComposition();

            OlapServiceComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings), typeof(Dictionary<ICube, CubeMetadata>), typeof(List<HierarchyDescriptor>));
            OlapServiceComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            OlapServiceComposition.AddOlapPart<ExcelDataConnectionSettings>();

            OlapContainer<IDataProvider>.Instance.Register(typeof(ExcelDataConnectionSettings), OlapServiceComposition);

            var FilterOlapComposition = new OlapComposition();

            FilterOlapComposition.AddOlapPart<FilterViewModelBase>(typeof(IDataProvider), typeof(ICube), typeof(IHierarchy), typeof(bool));
            FilterOlapComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings), typeof(Dictionary<ICube, CubeMetadata>), typeof(List<HierarchyDescriptor>));
            FilterOlapComposition.AddOlapPart<ExcelDataConnectionSettings>();
            FilterOlapComposition.AddOlapPart<Infragistics.Olap.Data.Base.Cube>();
            FilterOlapComposition.AddOlapPart<Infragistics.Olap.Data.Base.Hierarchy>();

            OlapContainer<IFilterViewModel>.Instance.Register(typeof(ExcelDataConnectionSettings), FilterOlapComposition);

            var MeasureOlapComposition = new OlapComposition();

            MeasureOlapComposition.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IMeasure));
            MeasureOlapComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            MeasureOlapComposition.AddOlapPart<ExcelDataConnectionSettings>();
            MeasureOlapComposition.AddOlapPart<Infragistics.Olap.Data.Base.Cube>();
            MeasureOlapComposition.AddOlapPart<Infragistics.Olap.Data.Base.Measure>();

            OlapContainer<IMeasureViewModel>.Instance.Register(typeof(ExcelDataConnectionSettings), MeasureOlapComposition);

            // "General" maps to the empty string, which is also what GetValueFormat returns for an
            // unknown code, so both mean no format.
            ExcelToSystemFormats.Add("General", // __excelFormat
                                    string.Empty); // __systemFormat

            // Date entries turn Excel codes into .NET custom DateTime patterns: month "m" becomes
            // "M", because lowercase "m" is minutes in .NET, and prefixes such as "[$-409]" and
            // the ";@" text section are dropped. For example, "[$-409]d\\-mmm;@" becomes
            // "d\\-MMM".
            ExcelDateTimeToSystemFormats.Add("m/d/yy", "M/d/yyyy");
            ExcelDateTimeToSystemFormats.Add("[$-F800]dddd\\,\\ mmmm\\ dd\\,\\ yyyy", "dddd\\,\\ MMMM\\ dd\\,\\ yyyy");
            ExcelDateTimeToSystemFormats.Add("m/d;@", "M/d");
            ExcelDateTimeToSystemFormats.Add("m/d/yy;@", "M/d/yy");
            ExcelDateTimeToSystemFormats.Add("mm/dd/yy;@", "MM/dd/yy");
            ExcelDateTimeToSystemFormats.Add("[$-409]d\\-mmm;@", "d\\-MMM");
            ExcelDateTimeToSystemFormats.Add("[$-409]d\\-mmm\\-yy;@", "d\\-MMM\\-yy");
            ExcelDateTimeToSystemFormats.Add("[$-409]dd\\-mmm\\-yy;@", "dd\\-MMM\\-yy");
            ExcelDateTimeToSystemFormats.Add("[$-409]mmm\\-yy;@", "MMM\\-yy");
            ExcelDateTimeToSystemFormats.Add("[$-409]mmmm\\-yy;@", "MMMM\\-yy");
            ExcelDateTimeToSystemFormats.Add("[$-409]mmmm\\ d\\,\\ yyyy;@", "MMMM\\ d\\,\\ yyyy");
            ExcelDateTimeToSystemFormats.Add("[$-409]m/d/yy\\ h:mm\\ AM/PM;@", "M/d/yy\\ h:mm");
            ExcelDateTimeToSystemFormats.Add("m/d/yy\\ h:mm;@", "M/d/yy\\ H:mm");
            ExcelDateTimeToSystemFormats.Add("[$-409]mmmmm;@", "MMMM");
            ExcelDateTimeToSystemFormats.Add("[$-409]mmmmm\\-yy;@", "MMMM\\-yy");
            ExcelDateTimeToSystemFormats.Add("m/d/yyyy;@", "M/d/yyyy");
            ExcelDateTimeToSystemFormats.Add("[$-409]d\\-mmm\\-yyyy;@", "d\\-MMM\\-yyyy");
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Only a different stream reference triggers work, so reassigning the same stream does not
        /// reload. Workbook.Load runs on the caller's thread, so its exceptions reach the caller of
        /// the setter, while sheet reading happens later on the worker.
        /// </summary>
        public Stream FileStream
        {
            get
            {
                return _fileStream;
            }
            set
            {
                if (_fileStream != value)
                {
                    _fileStream = value;
                    _excelWorkbook = Workbook.Load(_fileStream);

                    CreateData();
                }
            }
        }

        /// <summary>
        /// When non-empty, this takes precedence over WorksheetIndex.
        /// </summary>
        public string WorksheetName { get; set; }

        /// <summary>
        /// Used only when WorksheetName is null or empty; with the default 0 it selects the first
        /// entry of the Worksheets collection.
        /// </summary>
        public int WorksheetIndex { get; set; }

        public string GeneratedTypeName { get; set; }

        /// <summary>
        /// Holds a List&lt;T&gt; of the generated type once a load completes. Every assignment
        /// raises ItemsSourceChanged, even when the value is unchanged.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            private set
            {
                _itemsSource = value;
                OnItemsSourceChanged();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds or overwrites a custom mapping. Because custom entries are checked first, this can
        /// override built-in entries such as "General". A null key makes the Dictionary throw
        /// ArgumentNullException.
        /// </summary>
        public static void AddExcelCellFormatMapping(string excelCellFormat, string systemValueFormat)
        {
            if (CustomExcelToSystemFormats.ContainsKey(excelCellFormat))
            {
                CustomExcelToSystemFormats[excelCellFormat] = systemValueFormat;
            }
            else
            {
                CustomExcelToSystemFormats.Add(excelCellFormat, systemValueFormat);
            }
        }

        public static void AddExcelDateTimeCellFormatMapping(string excelCellFormat, string systemValueFormat)
        {
            if (CustomExcelDateTimeToSystemFormats.ContainsKey(excelCellFormat))
            {
                CustomExcelDateTimeToSystemFormats[excelCellFormat] = systemValueFormat;
            }
            else
            {
                CustomExcelDateTimeToSystemFormats.Add(excelCellFormat, systemValueFormat);
            }
        }

        /// <summary>
        /// Looks in the custom table, then the built-in table. For example, "General" yields ""
        /// unless a custom entry overrides it, and an unknown code also yields "".
        /// </summary>
        public static string GetValueFormat(string excelCellFormat)
        {
            string systemCellFormat;


            if (!CustomExcelToSystemFormats.TryGetValue(excelCellFormat, out systemCellFormat))
            {
                ExcelToSystemFormats.TryGetValue(excelCellFormat, out systemCellFormat);
            }

            // On a miss, TryGetValue leaves the out value null, so this turns a double miss into
            // the empty string.
            return systemCellFormat ?? string.Empty;
        }

        /// <summary>
        /// A non-empty result is what BuildFlatData uses to treat a double column as a date column.
        /// For example, "m/d/yy" yields "M/d/yyyy".
        /// </summary>
        public static string GetDateTimeValueFormat(string excelCellDateTimeFormat)
        {
            string systemCellFormat;


            if (!CustomExcelDateTimeToSystemFormats.TryGetValue(excelCellDateTimeFormat, out systemCellFormat))
            {
                ExcelDateTimeToSystemFormats.TryGetValue(excelCellDateTimeFormat, out systemCellFormat);
            }

            return systemCellFormat ?? string.Empty;
        }

        /// <summary>
        /// Removes only a custom entry, so a built-in entry for the same code becomes visible again
        /// and built-ins can't be removed.
        /// </summary>
        public static void RemoveExcelCellFormatMapping(string excelCellFormat)
        {
            if (CustomExcelToSystemFormats.ContainsKey(excelCellFormat))
            {
                CustomExcelToSystemFormats.Remove(excelCellFormat);
            }
        }

        public static void RemoveExcelDateTimeCellFormatMapping(string excelCellFormat)
        {
            if (CustomExcelDateTimeToSystemFormats.ContainsKey(excelCellFormat))
            {
                CustomExcelDateTimeToSystemFormats.Remove(excelCellFormat);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        void OnItemsSourceChanged()
        {
            if (ItemsSourceChanged != null)
            {
                ItemsSourceChanged(this, EventArgs.Empty);
            }
        }

        void CreateData()
        {
            // BackgroundWorker throws InvalidOperationException if RunWorkerAsync is called while
            // it is busy, so a busy worker is replaced by a fresh one. An idle worker is reused
            // with its handlers already attached, so DoWork is not subscribed twice.
            if (_backgroundWorker == null || _backgroundWorker.IsBusy)
            {
                _backgroundWorker = new BackgroundWorker();
                _backgroundWorker.WorkerSupportsCancellation = false;
                _backgroundWorker.WorkerReportsProgress = false;

                _backgroundWorker.DoWork += new DoWorkEventHandler(DoWork);
                _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
            }

            // A worker still busy with a previous load is replaced, and its result is ignored when
            // it completes.
            _backgroundWorker.RunWorkerAsync(_excelWorkbook);
        }

        /// <summary>
        /// Completion of the current worker only. An exception from DoWork, such as a missing
        /// worksheet or header value, is rethrown here and ItemsSource keeps its old value.
        /// Cancellation is never requested, since WorkerSupportsCancellation is false.
        /// </summary>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (sender != _backgroundWorker)
                return;

            if (e.Error != null)
                throw e.Error;

            if (!e.Cancelled)
            {
                ItemsSource = (IEnumerable)e.Result;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and reads WorksheetName and WorksheetIndex at that moment,
        /// not when FileStream was set.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            Worksheet sheet;
            // The argument is the workbook captured when the worker started, so a later FileStream
            // change does not affect this run.
            var workbook = (Workbook)e.Argument;

            if (!string.IsNullOrEmpty(WorksheetName))
            {
                sheet = workbook.Worksheets[WorksheetName];
            }
            else
            {
                sheet = workbook.Worksheets[WorksheetIndex];
            }

            e.Result = BuildFlatData(sheet);
        }

        /// <summary>
        /// Row 0 supplies property names, row 1 supplies each column's type and format, and every
        /// row from index 1 on becomes an item. For example, headers "Date" and "Amount" over a
        /// row-1 double formatted "m/d/yy" and a double formatted "General" give a DateTime
        /// property with format "M/d/yyyy" and a double property with format "". The worksheet
        /// needs at least these two rows.
        /// </summary>
        IEnumerable BuildFlatData(Worksheet worksheet)
        {
            List<DynamicTypePropertyInfo> dynamicProperties = new List<DynamicTypePropertyInfo>();
            string typeName = this.GeneratedTypeName;
            if (string.IsNullOrEmpty(typeName))
            {
                typeName = ExcelDynamicDataTypeName;
            }

            // Create a dynamic type from metadata
            var dynamicTypeBuilder = new DynamicTypeBuilder { DynamicAssemblyName = ExcelDynamicDataAssemblyName, DynamicTypeName = typeName };

            var headersRow = worksheet.Rows[0];
            var detailsRow = worksheet.Rows[1];

            var indexPropertyNameMap = new Dictionary<int, string>();

            // Read headers
            if (headersRow.Cells != null)
            {
                // The header row's cell count sets the column count; each column reads the row-1
                // cell at the same index, and every header cell in that range needs a non-null
                // value for ToString.
                for (int i = 0; i < headersRow.Cells.Count; i++)
                {
                    var cell = detailsRow.Cells[i];

                    // The format comes from the data cell in row 1, not from the header cell.
                    string valueFormatString = GetValueFormat(cell.CellFormat.FormatString);

                    // A blank cell in the first data row makes the column an object column.
                    Type columnType = cell.Value == null ? typeof(object) : cell.Value.GetType();

                    // Excel stores dates as serial numbers, so only a double whose format code is
                    // a known date code can become a DateTime column.
                    if (columnType == typeof(double))
                    {
                        string valueFormatDateTimeString = GetDateTimeValueFormat(cell.CellFormat.FormatString);

                        if (valueFormatDateTimeString != string.Empty)
                        {
                            var cellValue = (double)cell.Value;

                            var newTime = ExcelCalcValue.ExcelDateToDateTime(worksheet.Workbook, cellValue);

                            if (newTime != null)
                            {
                                columnType = typeof(DateTime);
                                valueFormatString = valueFormatDateTimeString;
                            }
                        }
                    }

                    // Puts DisplayFormatAttribute on the property with DataFormatString set to the
                    // chosen format, so the .NET format travels with the generated type.
                    var customAttributeBuilder = new DynamicCustomAttributeBuilder(typeof(DisplayFormatAttribute));
                    var displayFormatAttributeBuilder = customAttributeBuilder;
                    customAttributeBuilder.NamedProperties = new string[] { DataFormatStringPropertyName };
                    customAttributeBuilder.NamedPropertiesValues = new object[] { valueFormatString };

                    var developerCodeCustomAttributeBuilder = displayFormatAttributeBuilder;
                    var column = new DynamicTypePropertyInfo { PropertyName = headersRow.Cells[i].Value.ToString(), PropertyType = columnType };

                    var propertyInfo = column;
                    propertyInfo.DynamicCustomAttributeBuilders.Add(developerCodeCustomAttributeBuilder);

                    dynamicProperties.Add(propertyInfo);

                    // Maps column position to property name so data cells can be matched by index;
                    // data cells beyond the header width have no entry and are skipped.
                    indexPropertyNameMap.Add(i, propertyInfo.PropertyName);
                }
            }


            // Generate the type
            var t = dynamicTypeBuilder.GenerateType(dynamicProperties);

            // Create a List<T> where T is the dynamic type (its number of properties depends on the worksheet columns)
            // and populate it using reflection to create instances and set property values from the worksheet rows



            Type genericListType = typeof(List<>);
            // The element type exists only after GenerateType, so List<T> is built by reflection
            // and filled through the non-generic IList.
            var listType = genericListType.MakeGenericType(t);


            var value = Activator.CreateInstance(listType);
            var ilist = (IList)value;


            var rows = worksheet.Rows;

            // Read details
            for (int j = 1; j < rows.Count; j++)
            {
                // Create a new instance of the dynamic type 
                object dataItem = Activator.CreateInstance(t);

                // Each row's own cell count drives the inner loop, so rows may be shorter or
                // longer than the header.
                var cells = worksheet.Rows[j].Cells;
                // Fill it with data
                for (int k = 0; k < cells.Count; k++)
                {

                    // The data object and column info that we're going to populate
                    object cellDataObject = worksheet.Rows[j].Cells[k].Value;
                    // A data cell beyond the header width has no column.
                    string indexPropertyName;
                    if (!indexPropertyNameMap.TryGetValue(k, out indexPropertyName))
                    {
                        continue;
                    }
                    // Looks the property up by name on the generated type; a null result skips the
                    // cell.
                    System.Reflection.PropertyInfo indexPropertyInfo = t.GetProperty(indexPropertyName);

                    // Set the data object as the value of the instance's property
                    if (indexPropertyInfo != null)
                    {
                        // Only DateTime columns get conversion. Null and non-double values pass
                        // through unchanged, and SetValue throws ArgumentException when a value
                        // does not fit the property type, such as text in a double column.
                        if (indexPropertyInfo.PropertyType == typeof(DateTime))
                        {
                            if (cellDataObject != null && cellDataObject.GetType() == typeof(double))
                            {
                                // Uses the same conversion that made the column a DateTime column,
                                // so values match the type chosen from row 1.
                                cellDataObject = ExcelCalcValue.ExcelDateToDateTime(worksheet.Workbook, (double)cellDataObject);
                            }
                        }

                        indexPropertyInfo.SetValue(dataItem, cellDataObject, null);
                    }
                }
                // Added even if no cell set a property, so such a row becomes an item with default
                // values.
                ilist.Add(dataItem);
            }

            // Becomes e.Result in DoWork and then ItemsSource on completion.
            return ilist;
        }

        #endregion

    }
}
