// Stands in for the processed (instance) model types that no file of the first commit holds (Page,
// Section, Table, TableRecord, TableRecordField); written from their callers in the processors,
// measurers, paginators and the viewer's bindings. Like the existing instance items (Label,
// Fragment) they declare their content as data properties, so that the document's clone, the
// engine's binary serializer and the viewer's dependencies see it, and their Process visits their
// children after themselves, as Fragment.Process does.
using System.Collections.Generic;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Reports.Instance
{
	/// <summary>A page of the processed report: its sections and its place in the page grid.</summary>
	internal class Page : ReportItem
	{
		private PageSettings _pageSettings;
		private int _pageNumber;
		private int _pageColumn;
		private int _pageRow;
		private bool _headerAndFooter;
		private DataCollection<Section> _sections;

		public Page()
		{
		}

		public Page(PageSettings pageSettings)
			: this()
		{
			this.PageSettings = pageSettings;
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports.Instance", "Page", DataTypeKind.Class, typeof(Page), typeof(ReportItem), null, t => new Page(), LoadTypeMembers);

		public static readonly DataProperty PageSettingsProperty = DataProperty.Create(DataTypeInstance, "PageSettings", typeof(PageSettings), null, DataPropertyFlags.IsDataObject | DataPropertyFlags.IsReference);
		public static readonly DataProperty PageNumberProperty = DataProperty.Create(DataTypeInstance, "PageNumber", typeof(int), 0);
		public static readonly DataProperty PageColumnProperty = DataProperty.Create(DataTypeInstance, "PageColumn", typeof(int), 0);
		public static readonly DataProperty PageRowProperty = DataProperty.Create(DataTypeInstance, "PageRow", typeof(int), 0);
		public static readonly DataProperty HeaderAndFooterProperty = DataProperty.Create(DataTypeInstance, "HeaderAndFooter", typeof(bool), false);
		public static readonly DataProperty SectionsProperty = DataProperty.Create(DataTypeInstance, "Sections", typeof(DataCollection<Section>), null);

		public PageSettings PageSettings
		{
			get { return _pageSettings; }
			private set { if (_pageSettings != value) DataObjectImpl.SetDataObjectValue(this, PageSettingsProperty, value, null, ref _pageSettings); }
		}

		public int PageNumber
		{
			get { return _pageNumber; }
			set { if (_pageNumber != value) DataObjectImpl.SetValue(this, PageNumberProperty, value, null, ref _pageNumber); }
		}

		public int PageColumn
		{
			get { return _pageColumn; }
			set { if (_pageColumn != value) DataObjectImpl.SetValue(this, PageColumnProperty, value, null, ref _pageColumn); }
		}

		public int PageRow
		{
			get { return _pageRow; }
			set { if (_pageRow != value) DataObjectImpl.SetValue(this, PageRowProperty, value, null, ref _pageRow); }
		}

		public bool HeaderAndFooter
		{
			get { return _headerAndFooter; }
			set { if (_headerAndFooter != value) DataObjectImpl.SetValue(this, HeaderAndFooterProperty, value, null, ref _headerAndFooter); }
		}

		public DataCollection<Section> Sections
		{
			get
			{
				if (_sections == null)
				{
					_sections = new DataCollection<Section>(this, SectionsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, SectionsProperty, _sections);
				}
				return _sections;
			}
		}

		public override Infragistics.Reports.ReportItem RelatedReportItem { get { return null; } }
		public override ReportItem CreateNewEmptyReportItemBasedOn() { return new Page(this.PageSettings); }

		public override void Process(IPostProcessor visitor)
		{
			visitor.PostProcessReportItem(this);
			foreach (Section section in this.Sections)
				section.Process(visitor);
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 6;
			collection.Add(PageSettingsProperty);
			collection.Add(PageNumberProperty);
			collection.Add(PageColumnProperty);
			collection.Add(PageRowProperty);
			collection.Add(HeaderAndFooterProperty);
			collection.Add(SectionsProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteDataObject(PageSettingsProperty, _pageSettings);
			writer.WriteInt(PageNumberProperty, _pageNumber);
			writer.WriteInt(PageColumnProperty, _pageColumn);
			writer.WriteInt(PageRowProperty, _pageRow);
			writer.WriteBool(HeaderAndFooterProperty, _headerAndFooter);
			if (_sections != null)
				writer.WriteDataObject(SectionsProperty, _sections);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == PageSettingsProperty) return this.PageSettings;
			if (prop == PageNumberProperty) return this.PageNumber;
			if (prop == PageColumnProperty) return this.PageColumn;
			if (prop == PageRowProperty) return this.PageRow;
			if (prop == HeaderAndFooterProperty) return this.HeaderAndFooter;
			if (prop == SectionsProperty) return this.Sections;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == PageSettingsProperty) { this.PageSettings = (PageSettings)value; return; }
			if (prop == PageNumberProperty) { this.PageNumber = (int)value; return; }
			if (prop == PageColumnProperty) { this.PageColumn = (int)value; return; }
			if (prop == PageRowProperty) { this.PageRow = (int)value; return; }
			if (prop == HeaderAndFooterProperty) { this.HeaderAndFooter = (bool)value; return; }
			if (prop == SectionsProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("Sections");
			base.SetValue(prop, value);
		}
	}

	/// <summary>The binding values the engine stores on processed items.</summary>
	internal static class ReportItemProperties
	{
		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports.Instance", "ReportItemProperties", DataTypeKind.Class, typeof(ReportItemProperties), null, null, DataObjectImpl.ThrowCreateInstanceNotSupported, LoadTypeMembers);

		public static readonly DataProperty BindingValuesExtensionProperty = DataProperty.Create(DataTypeInstance, "BindingValues", typeof(DataCollection<BindingValue>), null, DataPropertyFlags.Extension);

		/// <summary>The binding values of the item; with create set, an empty collection is stored when there is none.</summary>
		public static DataCollection<BindingValue> GetBindingValues(DataObject item, bool create)
		{
			var values = (DataCollection<BindingValue>)BindingValuesExtensionProperty.GetValue(item);
			if (values == null && create)
				BindingValuesExtensionProperty.SetValue(item, values = new DataCollection<BindingValue>());
			return values;
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Add(BindingValuesExtensionProperty);
		}
	}

	/// <summary>A processed section: the items laid out for one section definition.</summary>
	internal class Section : ReportItem
	{
		private SectionBase _relatedSection;
		private DataCollection<ReportItem> _items;
		private double _safeHeight;
		private double _overlappedHeight;
		private bool _headerAndFooter;
		private bool _measuringRequired;
		private Color _background;

		public Section()
		{
		}

		public Section(SectionBase relatedSection)
			: this()
		{
			this.RelatedSection = relatedSection;
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports.Instance", "Section", DataTypeKind.Class, typeof(Section), typeof(ReportItem), null, t => new Section(), LoadTypeMembers);

		public static readonly DataProperty RelatedSectionProperty = DataProperty.Create(DataTypeInstance, "RelatedSection", typeof(SectionBase), null, DataPropertyFlags.IsDataObject | DataPropertyFlags.IsReference);
		public static readonly DataProperty ItemsProperty = DataProperty.Create(DataTypeInstance, "Items", typeof(DataCollection<ReportItem>), null);
		public static readonly DataProperty SafeHeightProperty = DataProperty.Create(DataTypeInstance, "SafeHeight", typeof(double), 0d);
		public static readonly DataProperty OverlappedHeightProperty = DataProperty.Create(DataTypeInstance, "OverlappedHeight", typeof(double), 0d);
		public static readonly DataProperty HeaderAndFooterProperty = DataProperty.Create(DataTypeInstance, "HeaderAndFooter", typeof(bool), false);
		public static readonly DataProperty MeasuringRequiredProperty = DataProperty.Create(DataTypeInstance, "MeasuringRequired", typeof(bool), false);
		public static readonly DataProperty BackgroundProperty = DataProperty.Create(DataTypeInstance, "Background", ColorDataType.Instance, default(Color));

		public SectionBase RelatedSection
		{
			get { return _relatedSection; }
			set { if (_relatedSection != value) DataObjectImpl.SetDataObjectValue(this, RelatedSectionProperty, value, null, ref _relatedSection); }
		}

		public DataCollection<ReportItem> Items
		{
			get
			{
				if (_items == null)
				{
					_items = new DataCollection<ReportItem>(this, ItemsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, ItemsProperty, _items);
				}
				return _items;
			}
		}

		public double SafeHeight
		{
			get { return _safeHeight; }
			set { if (_safeHeight != value) DataObjectImpl.SetValue(this, SafeHeightProperty, value, null, ref _safeHeight); }
		}

		public double OverlappedHeight
		{
			get { return _overlappedHeight; }
			set { if (_overlappedHeight != value) DataObjectImpl.SetValue(this, OverlappedHeightProperty, value, null, ref _overlappedHeight); }
		}

		public bool HeaderAndFooter
		{
			get { return _headerAndFooter; }
			set { if (_headerAndFooter != value) DataObjectImpl.SetValue(this, HeaderAndFooterProperty, value, null, ref _headerAndFooter); }
		}

		public bool MeasuringRequired
		{
			get { return _measuringRequired; }
			set { if (_measuringRequired != value) DataObjectImpl.SetValue(this, MeasuringRequiredProperty, value, null, ref _measuringRequired); }
		}

		public new Color Background
		{
			get { return _background; }
			set { if (_background != value) DataObjectImpl.SetValue(this, BackgroundProperty, value, null, ref _background); }
		}

		public override Infragistics.Reports.ReportItem RelatedReportItem { get { return this.RelatedSection; } }
		public override ReportItem CreateNewEmptyReportItemBasedOn() { return new Section(this.RelatedSection) { HeaderAndFooter = this.HeaderAndFooter }; }

		public override void Process(IPostProcessor visitor)
		{
			visitor.PostProcessReportItem(this);
			foreach (ReportItem item in this.Items)
				item.Process(visitor);
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 7;
			collection.Add(RelatedSectionProperty);
			collection.Add(ItemsProperty);
			collection.Add(SafeHeightProperty);
			collection.Add(OverlappedHeightProperty);
			collection.Add(HeaderAndFooterProperty);
			collection.Add(MeasuringRequiredProperty);
			collection.Add(BackgroundProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteDataObject(RelatedSectionProperty, _relatedSection);
			if (_items != null)
				writer.WriteDataObject(ItemsProperty, _items);
			writer.WriteDouble(SafeHeightProperty, _safeHeight);
			writer.WriteDouble(OverlappedHeightProperty, _overlappedHeight);
			writer.WriteBool(HeaderAndFooterProperty, _headerAndFooter);
			writer.WriteBool(MeasuringRequiredProperty, _measuringRequired);
			writer.WriteObject(BackgroundProperty, _background);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == RelatedSectionProperty) return this.RelatedSection;
			if (prop == ItemsProperty) return this.Items;
			if (prop == SafeHeightProperty) return this.SafeHeight;
			if (prop == OverlappedHeightProperty) return this.OverlappedHeight;
			if (prop == HeaderAndFooterProperty) return this.HeaderAndFooter;
			if (prop == MeasuringRequiredProperty) return this.MeasuringRequired;
			if (prop == BackgroundProperty) return this.Background;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == RelatedSectionProperty) { this.RelatedSection = (SectionBase)value; return; }
			if (prop == ItemsProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("Items");
			if (prop == SafeHeightProperty) { this.SafeHeight = (double)value; return; }
			if (prop == OverlappedHeightProperty) { this.OverlappedHeight = (double)value; return; }
			if (prop == HeaderAndFooterProperty) { this.HeaderAndFooter = (bool)value; return; }
			if (prop == MeasuringRequiredProperty) { this.MeasuringRequired = (bool)value; return; }
			if (prop == BackgroundProperty) { this.Background = (Color)value; return; }
			base.SetValue(prop, value);
		}
	}

	/// <summary>A processed table: its records and the measured column widths and row heights.</summary>
	internal class Table : ReportItem
	{
		private Infragistics.Reports.Table _relatedTable;
		private DataCollection<TableRecord> _records;
		private DataCollection<double> _columnWidths;
		private DataCollection<double> _rowHeights;
		private int _columnsCount;
		private Thickness _borderThickness;
		private Measure _gridLinesThickness;
		private Color _borderColor;
		private Color _gridLinesColor;

		public Table()
		{
		}

		public Table(Infragistics.Reports.Table relatedTable)
			: this()
		{
			this.RelatedTable = relatedTable;
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports.Instance", "Table", DataTypeKind.Class, typeof(Table), typeof(ReportItem), null, t => new Table(), LoadTypeMembers);

		public static readonly DataProperty RelatedTableProperty = DataProperty.Create(DataTypeInstance, "RelatedTable", typeof(Infragistics.Reports.Table), null, DataPropertyFlags.IsDataObject | DataPropertyFlags.IsReference);
		public static readonly DataProperty RecordsProperty = DataProperty.Create(DataTypeInstance, "Records", typeof(DataCollection<TableRecord>), null);
		public static readonly DataProperty ColumnWidthsProperty = DataProperty.Create(DataTypeInstance, "ColumnWidths", typeof(DataCollection<double>), null);
		public static readonly DataProperty RowHeightsProperty = DataProperty.Create(DataTypeInstance, "RowHeights", typeof(DataCollection<double>), null);
		public static readonly DataProperty ColumnsCountProperty = DataProperty.Create(DataTypeInstance, "ColumnsCount", typeof(int), 0);
		public static readonly DataProperty BorderThicknessProperty = DataProperty.Create(DataTypeInstance, "BorderThickness", ThicknessDataType.Instance, default(Thickness));
		public static readonly DataProperty GridLinesThicknessProperty = DataProperty.Create(DataTypeInstance, "GridLinesThickness", MeasureDataType.Instance, default(Measure));
		public static readonly DataProperty BorderColorProperty = DataProperty.Create(DataTypeInstance, "BorderColor", ColorDataType.Instance, default(Color));
		public static readonly DataProperty GridLinesColorProperty = DataProperty.Create(DataTypeInstance, "GridLinesColor", ColorDataType.Instance, default(Color));

		public Infragistics.Reports.Table RelatedTable
		{
			get { return _relatedTable; }
			set { if (_relatedTable != value) DataObjectImpl.SetDataObjectValue(this, RelatedTableProperty, value, null, ref _relatedTable); }
		}

		public DataCollection<TableRecord> Records
		{
			get
			{
				if (_records == null)
				{
					_records = new DataCollection<TableRecord>(this, RecordsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, RecordsProperty, _records);
				}
				return _records;
			}
		}

		public DataCollection<double> ColumnWidths
		{
			get
			{
				if (_columnWidths == null)
				{
					_columnWidths = new DataCollection<double>(this, ColumnWidthsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, ColumnWidthsProperty, _columnWidths);
				}
				return _columnWidths;
			}
		}

		public DataCollection<double> RowHeights
		{
			get
			{
				if (_rowHeights == null)
				{
					_rowHeights = new DataCollection<double>(this, RowHeightsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, RowHeightsProperty, _rowHeights);
				}
				return _rowHeights;
			}
		}

		public int ColumnsCount
		{
			get { return _columnsCount; }
			set { if (_columnsCount != value) DataObjectImpl.SetValue(this, ColumnsCountProperty, value, null, ref _columnsCount); }
		}

		public Thickness BorderThickness
		{
			get { return _borderThickness; }
			set { if (_borderThickness != value) DataObjectImpl.SetValue(this, BorderThicknessProperty, value, null, ref _borderThickness); }
		}

		public Measure GridLinesThickness
		{
			get { return _gridLinesThickness; }
			set { if (_gridLinesThickness != value) DataObjectImpl.SetValue(this, GridLinesThicknessProperty, value, null, ref _gridLinesThickness); }
		}

		public Color BorderColor
		{
			get { return _borderColor; }
			set { if (_borderColor != value) DataObjectImpl.SetValue(this, BorderColorProperty, value, null, ref _borderColor); }
		}

		public Color GridLinesColor
		{
			get { return _gridLinesColor; }
			set { if (_gridLinesColor != value) DataObjectImpl.SetValue(this, GridLinesColorProperty, value, null, ref _gridLinesColor); }
		}

		/// <summary>The fields of all records, in the order of CellRects.</summary>
		public IEnumerable<TableRecordField> Fields { get { return this.Records.SelectMany(r => r.Fields); } }

		/// <summary>The place of each field inside the table borders, in pixels, from the column widths and row heights.</summary>
		public IEnumerable<System.Windows.Rect> CellRects
		{
			get
			{
				double left = double.IsNaN(this.BorderThickness.Left.Value) ? 0 : this.BorderThickness.Left.InPixels;
				double top = double.IsNaN(this.BorderThickness.Top.Value) ? 0 : this.BorderThickness.Top.InPixels;
				return this.Fields.Select(f => new System.Windows.Rect(
					left + this.ColumnWidths.Take(f.Column).Sum(), top + this.RowHeights.Take(f.Row).Sum(),
					this.ColumnWidths.Skip(f.Column).Take(f.ColumnSpan).Sum(), this.RowHeights.Skip(f.Row).Take(f.RowSpan).Sum())).ToList();
			}
		}

		public override Infragistics.Reports.ReportItem RelatedReportItem { get { return this.RelatedTable; } }
		public override ReportItem CreateNewEmptyReportItemBasedOn()
		{
			return new Table(this.RelatedTable) { ColumnsCount = this.ColumnsCount, BorderThickness = this.BorderThickness, GridLinesThickness = this.GridLinesThickness, BorderColor = this.BorderColor, GridLinesColor = this.GridLinesColor };
		}

		public override void Process(IPostProcessor visitor)
		{
			visitor.PostProcessReportItem(this);
			foreach (TableRecord record in this.Records)
				record.Process(visitor);
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 9;
			collection.Add(RelatedTableProperty);
			collection.Add(RecordsProperty);
			collection.Add(ColumnWidthsProperty);
			collection.Add(RowHeightsProperty);
			collection.Add(ColumnsCountProperty);
			collection.Add(BorderThicknessProperty);
			collection.Add(GridLinesThicknessProperty);
			collection.Add(BorderColorProperty);
			collection.Add(GridLinesColorProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteDataObject(RelatedTableProperty, _relatedTable);
			if (_records != null)
				writer.WriteDataObject(RecordsProperty, _records);
			if (_columnWidths != null)
				writer.WriteDataObject(ColumnWidthsProperty, _columnWidths);
			if (_rowHeights != null)
				writer.WriteDataObject(RowHeightsProperty, _rowHeights);
			writer.WriteInt(ColumnsCountProperty, _columnsCount);
			writer.WriteObject(BorderThicknessProperty, _borderThickness);
			writer.WriteObject(GridLinesThicknessProperty, _gridLinesThickness);
			writer.WriteObject(BorderColorProperty, _borderColor);
			writer.WriteObject(GridLinesColorProperty, _gridLinesColor);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == RelatedTableProperty) return this.RelatedTable;
			if (prop == RecordsProperty) return this.Records;
			if (prop == ColumnWidthsProperty) return this.ColumnWidths;
			if (prop == RowHeightsProperty) return this.RowHeights;
			if (prop == ColumnsCountProperty) return this.ColumnsCount;
			if (prop == BorderThicknessProperty) return this.BorderThickness;
			if (prop == GridLinesThicknessProperty) return this.GridLinesThickness;
			if (prop == BorderColorProperty) return this.BorderColor;
			if (prop == GridLinesColorProperty) return this.GridLinesColor;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == RelatedTableProperty) { this.RelatedTable = (Infragistics.Reports.Table)value; return; }
			if (prop == RecordsProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("Records");
			if (prop == ColumnWidthsProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("ColumnWidths");
			if (prop == RowHeightsProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("RowHeights");
			if (prop == ColumnsCountProperty) { this.ColumnsCount = (int)value; return; }
			if (prop == BorderThicknessProperty) { this.BorderThickness = (Thickness)value; return; }
			if (prop == GridLinesThicknessProperty) { this.GridLinesThickness = (Measure)value; return; }
			if (prop == BorderColorProperty) { this.BorderColor = (Color)value; return; }
			if (prop == GridLinesColorProperty) { this.GridLinesColor = (Color)value; return; }
			base.SetValue(prop, value);
		}
	}

	/// <summary>A processed table row: its fields.</summary>
	internal class TableRecord : ReportItem
	{
		internal double maxHeight;

		private TableRowBase _relatedTableRow;
		private DataCollection<TableRecordField> _fields;
		private int _row;
		private int _columnsCount;
		private bool _isTableHeader;

		public TableRecord()
		{
		}

		public TableRecord(TableRowBase relatedTableRow)
			: this()
		{
			this.RelatedTableRow = relatedTableRow;
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports.Instance", "TableRecord", DataTypeKind.Class, typeof(TableRecord), typeof(ReportItem), null, t => new TableRecord(), LoadTypeMembers);

		public static readonly DataProperty RelatedTableRowProperty = DataProperty.Create(DataTypeInstance, "RelatedTableRow", typeof(TableRowBase), null, DataPropertyFlags.IsDataObject | DataPropertyFlags.IsReference);
		public static readonly DataProperty FieldsProperty = DataProperty.Create(DataTypeInstance, "Fields", typeof(DataCollection<TableRecordField>), null);
		public static readonly DataProperty RowProperty = DataProperty.Create(DataTypeInstance, "Row", typeof(int), 0);
		public static readonly DataProperty ColumnsCountProperty = DataProperty.Create(DataTypeInstance, "ColumnsCount", typeof(int), 0);
		public static readonly DataProperty IsTableHeaderProperty = DataProperty.Create(DataTypeInstance, "IsTableHeader", typeof(bool), false);

		public TableRowBase RelatedTableRow
		{
			get { return _relatedTableRow; }
			set { if (_relatedTableRow != value) DataObjectImpl.SetDataObjectValue(this, RelatedTableRowProperty, value, null, ref _relatedTableRow); }
		}

		public DataCollection<TableRecordField> Fields
		{
			get
			{
				if (_fields == null)
				{
					_fields = new DataCollection<TableRecordField>(this, FieldsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, FieldsProperty, _fields);
				}
				return _fields;
			}
		}

		public int Row
		{
			get { return _row; }
			set { if (_row != value) DataObjectImpl.SetValue(this, RowProperty, value, null, ref _row); }
		}

		public int ColumnsCount
		{
			get { return _columnsCount; }
			set { if (_columnsCount != value) DataObjectImpl.SetValue(this, ColumnsCountProperty, value, null, ref _columnsCount); }
		}

		public bool IsTableHeader
		{
			get { return _isTableHeader; }
			set { if (_isTableHeader != value) DataObjectImpl.SetValue(this, IsTableHeaderProperty, value, null, ref _isTableHeader); }
		}

		public override Infragistics.Reports.ReportItem RelatedReportItem { get { return this.RelatedTableRow; } }
		public override ReportItem CreateNewEmptyReportItemBasedOn() { return new TableRecord(this.RelatedTableRow) { Row = this.Row, ColumnsCount = this.ColumnsCount, IsTableHeader = this.IsTableHeader }; }

		public override void Process(IPostProcessor visitor)
		{
			visitor.PostProcessReportItem(this);
			foreach (TableRecordField field in this.Fields)
				field.Process(visitor);
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 5;
			collection.Add(RelatedTableRowProperty);
			collection.Add(FieldsProperty);
			collection.Add(RowProperty);
			collection.Add(ColumnsCountProperty);
			collection.Add(IsTableHeaderProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteDataObject(RelatedTableRowProperty, _relatedTableRow);
			if (_fields != null)
				writer.WriteDataObject(FieldsProperty, _fields);
			writer.WriteInt(RowProperty, _row);
			writer.WriteInt(ColumnsCountProperty, _columnsCount);
			writer.WriteBool(IsTableHeaderProperty, _isTableHeader);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == RelatedTableRowProperty) return this.RelatedTableRow;
			if (prop == FieldsProperty) return this.Fields;
			if (prop == RowProperty) return this.Row;
			if (prop == ColumnsCountProperty) return this.ColumnsCount;
			if (prop == IsTableHeaderProperty) return this.IsTableHeader;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == RelatedTableRowProperty) { this.RelatedTableRow = (TableRowBase)value; return; }
			if (prop == FieldsProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("Fields");
			if (prop == RowProperty) { this.Row = (int)value; return; }
			if (prop == ColumnsCountProperty) { this.ColumnsCount = (int)value; return; }
			if (prop == IsTableHeaderProperty) { this.IsTableHeader = (bool)value; return; }
			base.SetValue(prop, value);
		}
	}

	/// <summary>A cell of a processed row: the item it holds and its place and span.</summary>
	internal class TableRecordField : ReportItem
	{
		private ReportItem _item;
		private int _row;
		private int _column;
		private int _rowSpan = 1;
		private int _columnSpan = 1;
		private bool _keepTogether;

		public TableRecordField()
		{
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports.Instance", "TableRecordField", DataTypeKind.Class, typeof(TableRecordField), typeof(ReportItem), null, t => new TableRecordField(), LoadTypeMembers);

		public static readonly DataProperty ItemProperty = DataProperty.Create(DataTypeInstance, "Item", typeof(ReportItem), null);
		public static readonly DataProperty RowProperty = DataProperty.Create(DataTypeInstance, "Row", typeof(int), 0);
		public static readonly DataProperty ColumnProperty = DataProperty.Create(DataTypeInstance, "Column", typeof(int), 0);
		public static readonly DataProperty RowSpanProperty = DataProperty.Create(DataTypeInstance, "RowSpan", typeof(int), 1);
		public static readonly DataProperty ColumnSpanProperty = DataProperty.Create(DataTypeInstance, "ColumnSpan", typeof(int), 1);
		public static readonly DataProperty KeepTogetherProperty = DataProperty.Create(DataTypeInstance, "KeepTogether", typeof(bool), false);

		public ReportItem Item
		{
			get { return _item; }
			set { if (_item != value) DataObjectImpl.SetDataObjectValue(this, ItemProperty, value, null, ref _item); }
		}

		public int Row
		{
			get { return _row; }
			set { if (_row != value) DataObjectImpl.SetValue(this, RowProperty, value, null, ref _row); }
		}

		public int Column
		{
			get { return _column; }
			set { if (_column != value) DataObjectImpl.SetValue(this, ColumnProperty, value, null, ref _column); }
		}

		public int RowSpan
		{
			get { return _rowSpan; }
			set { if (_rowSpan != value) DataObjectImpl.SetValue(this, RowSpanProperty, value, null, ref _rowSpan); }
		}

		public int ColumnSpan
		{
			get { return _columnSpan; }
			set { if (_columnSpan != value) DataObjectImpl.SetValue(this, ColumnSpanProperty, value, null, ref _columnSpan); }
		}

		public bool KeepTogether
		{
			get { return _keepTogether; }
			set { if (_keepTogether != value) DataObjectImpl.SetValue(this, KeepTogetherProperty, value, null, ref _keepTogether); }
		}

		public override Infragistics.Reports.ReportItem RelatedReportItem { get { return this.Item != null ? this.Item.RelatedReportItem : null; } }
		public override ReportItem CreateNewEmptyReportItemBasedOn() { return new TableRecordField { Row = this.Row, Column = this.Column, RowSpan = this.RowSpan, ColumnSpan = this.ColumnSpan, KeepTogether = this.KeepTogether }; }

		/// <summary>
		/// The field shares its item's definition (and so its bindings); the item is the one
		/// post-processed.
		/// </summary>
		public override void Process(IPostProcessor visitor)
		{
			if (this.Item != null)
				this.Item.Process(visitor);
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 6;
			collection.Add(ItemProperty);
			collection.Add(RowProperty);
			collection.Add(ColumnProperty);
			collection.Add(RowSpanProperty);
			collection.Add(ColumnSpanProperty);
			collection.Add(KeepTogetherProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteDataObject(ItemProperty, _item);
			writer.WriteInt(RowProperty, _row);
			writer.WriteInt(ColumnProperty, _column);
			writer.WriteInt(RowSpanProperty, _rowSpan);
			writer.WriteInt(ColumnSpanProperty, _columnSpan);
			writer.WriteBool(KeepTogetherProperty, _keepTogether);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == ItemProperty) return this.Item;
			if (prop == RowProperty) return this.Row;
			if (prop == ColumnProperty) return this.Column;
			if (prop == RowSpanProperty) return this.RowSpan;
			if (prop == ColumnSpanProperty) return this.ColumnSpan;
			if (prop == KeepTogetherProperty) return this.KeepTogether;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == ItemProperty) { this.Item = (ReportItem)value; return; }
			if (prop == RowProperty) { this.Row = (int)value; return; }
			if (prop == ColumnProperty) { this.Column = (int)value; return; }
			if (prop == RowSpanProperty) { this.RowSpan = (int)value; return; }
			if (prop == ColumnSpanProperty) { this.ColumnSpan = (int)value; return; }
			if (prop == KeepTogetherProperty) { this.KeepTogether = (bool)value; return; }
			base.SetValue(prop, value);
		}
	}
}
