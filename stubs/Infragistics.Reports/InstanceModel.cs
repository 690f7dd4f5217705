// Stands in for the processed (instance) model types that no file of the first commit holds (Page,
// Section, Table, TableRecord, TableRecordField); written from their callers in the processors,
// measurers, paginators and the viewer's bindings. They follow the existing instance items (Label,
// Image) on ReportItem.
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Instance
{
	/// <summary>A page of the processed report: its sections and its place in the page grid.</summary>
	internal class Page : ReportItem
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports.Instance", "Page", Infragistics.Models.Data.DataTypeKind.Class, typeof(Page), typeof(ReportItem), null, t => new Page());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public Page()
		{
			this.Sections = new List<Section>();
		}

		public Page(PageSettings pageSettings)
			: this()
		{
			this.PageSettings = pageSettings;
		}

		public PageSettings PageSettings { get; private set; }
		public int PageNumber { get; set; }
		public int PageColumn { get; set; }
		public int PageRow { get; set; }
		public bool HeaderAndFooter { get; set; }
		public List<Section> Sections { get; private set; }

		public override Infragistics.Reports.ReportItem RelatedReportItem { get { return null; } }
		public override ReportItem CreateNewEmptyReportItemBasedOn() { return new Page(this.PageSettings); }
		public override void Process(IPostProcessor visitor) { visitor.PostProcessReportItem(this); }
	}

	/// <summary>The binding values the engine stores on processed items.</summary>
	internal static class ReportItemProperties
	{
		public static readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports.Instance", "ReportItemProperties", Infragistics.Models.Data.DataTypeKind.Class, typeof(ReportItemProperties), null, null, Infragistics.Models.Data.DataObjectImpl.ThrowCreateInstanceNotSupported, LoadTypeMembers);

		public static readonly Infragistics.Models.Data.DataProperty BindingValuesExtensionProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "BindingValues", typeof(Infragistics.Models.Data.DataCollection<BindingValue>), null, Infragistics.Models.Data.DataPropertyFlags.Extension);

		/// <summary>The binding values of the item; with create set, an empty collection is stored when there is none.</summary>
		public static Infragistics.Models.Data.DataCollection<BindingValue> GetBindingValues(Infragistics.Models.Data.DataObject item, bool create)
		{
			var values = (Infragistics.Models.Data.DataCollection<BindingValue>)BindingValuesExtensionProperty.GetValue(item);
			if (values == null && create)
				BindingValuesExtensionProperty.SetValue(item, values = new Infragistics.Models.Data.DataCollection<BindingValue>());
			return values;
		}

		private static void LoadTypeMembers(Infragistics.Models.Data.DataType type, Infragistics.Models.Data.DataCollection<Infragistics.Models.Data.DataMember> collection)
		{
			collection.Add(BindingValuesExtensionProperty);
		}
	}

	/// <summary>A processed section: the items laid out for one section definition.</summary>
	internal class Section : ReportItem
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports.Instance", "Section", Infragistics.Models.Data.DataTypeKind.Class, typeof(Section), typeof(ReportItem), null, t => new Section());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public Section()
		{
			this.Items = new List<ReportItem>();
		}

		public Section(SectionBase relatedSection)
			: this()
		{
			this.RelatedSection = relatedSection;
		}

		public SectionBase RelatedSection { get; set; }
		public List<ReportItem> Items { get; private set; }
		public double SafeHeight { get; set; }
		public double OverlappedHeight { get; set; }
		public bool HeaderAndFooter { get; set; }
		public bool MeasuringRequired { get; set; }
		public bool BelongsToPageHeader { get; set; }
		public bool BelongsToPageFooter { get; set; }
		public new Color Background { get; set; }

		public override Infragistics.Reports.ReportItem RelatedReportItem { get { return this.RelatedSection; } }
		public override ReportItem CreateNewEmptyReportItemBasedOn() { return new Section(this.RelatedSection) { HeaderAndFooter = this.HeaderAndFooter }; }
		public override void Process(IPostProcessor visitor) { visitor.PostProcessReportItem(this); }
	}

	/// <summary>A processed table: its records and the measured column widths and row heights.</summary>
	internal class Table : ReportItem
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports.Instance", "Table", Infragistics.Models.Data.DataTypeKind.Class, typeof(Table), typeof(ReportItem), null, t => new Table());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public Table()
		{
			this.Records = new Infragistics.Models.Data.DataCollection<TableRecord>(this, null);
			this.ColumnWidths = new List<double>();
			this.RowHeights = new List<double>();
		}

		public Table(Infragistics.Reports.Table relatedTable)
			: this()
		{
			this.RelatedTable = relatedTable;
		}

		public Infragistics.Reports.Table RelatedTable { get; set; }
		public Infragistics.Models.Data.DataCollection<TableRecord> Records { get; private set; }
		public List<double> ColumnWidths { get; private set; }
		public List<double> RowHeights { get; private set; }
		public int ColumnsCount { get; set; }
		public Thickness BorderThickness { get; set; }
		public Measure GridLinesThickness { get; set; }
		public Color BorderColor { get; set; }
		public Color GridLinesColor { get; set; }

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
		public override void Process(IPostProcessor visitor) { visitor.PostProcessReportItem(this); }
	}

	/// <summary>A processed table row: its fields.</summary>
	internal class TableRecord : ReportItem
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports.Instance", "TableRecord", Infragistics.Models.Data.DataTypeKind.Class, typeof(TableRecord), typeof(ReportItem), null, t => new TableRecord());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		internal double maxHeight;

		public TableRecord()
		{
			this.Fields = new List<TableRecordField>();
		}

		public TableRecord(TableRowBase relatedTableRow)
			: this()
		{
			this.RelatedTableRow = relatedTableRow;
		}

		public TableRowBase RelatedTableRow { get; set; }
		public List<TableRecordField> Fields { get; private set; }
		public int Row { get; set; }
		public int ColumnsCount { get; set; }
		public bool IsTableHeader { get; set; }

		public override Infragistics.Reports.ReportItem RelatedReportItem { get { return this.RelatedTableRow; } }
		public override ReportItem CreateNewEmptyReportItemBasedOn() { return new TableRecord(this.RelatedTableRow) { Row = this.Row, ColumnsCount = this.ColumnsCount, IsTableHeader = this.IsTableHeader }; }
		public override void Process(IPostProcessor visitor) { visitor.PostProcessReportItem(this); }
	}

	/// <summary>A cell of a processed row: the item it holds and its place and span.</summary>
	internal class TableRecordField : ReportItem
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports.Instance", "TableRecordField", Infragistics.Models.Data.DataTypeKind.Class, typeof(TableRecordField), typeof(ReportItem), null, t => new TableRecordField());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public TableRecordField()
		{
			this.RowSpan = 1;
			this.ColumnSpan = 1;
		}

		public ReportItem Item { get; set; }
		public int Row { get; set; }
		public int Column { get; set; }
		public int RowSpan { get; set; }
		public int ColumnSpan { get; set; }
		public bool KeepTogether { get; set; }

		public override Infragistics.Reports.ReportItem RelatedReportItem { get { return this.Item != null ? this.Item.RelatedReportItem : null; } }
		public override ReportItem CreateNewEmptyReportItemBasedOn() { return new TableRecordField { Row = this.Row, Column = this.Column, RowSpan = this.RowSpan, ColumnSpan = this.ColumnSpan, KeepTogether = this.KeepTogether }; }
		public override void Process(IPostProcessor visitor) { visitor.PostProcessReportItem(this); }
	}
}
