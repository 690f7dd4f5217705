// Stands in for the worksheet model of the Excel workbook engine (worksheets, rows, columns, cells,
// cell formats and fills, merged regions, frozen panes, hyperlinks, formatted strings, fonts, styles,
// protected ranges, data validation): plain holders that keep what is set in memory, for the
// spreadsheet (033) and the programs' exports (074, the DataPresenter exporter), which the workbook's
// save writes out. No formulas, no layout, no rendering.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media;

namespace Infragistics.Documents.Excel
{
	public enum CellReferenceMode
	{
		A1,
		R1C1
	}

	public enum HorizontalCellAlignment
	{
		General,
		Left,
		Center,
		Right,
		Fill,
		Justify,
		CenterAcrossSelection,
		Distributed
	}

	public enum VerticalCellAlignment
	{
		Top,
		Center,
		Bottom,
		Justify,
		Distributed
	}

	public enum CellBorderLineStyle
	{
		None,
		Thin,
		Medium,
		Dashed,
		Dotted,
		Thick,
		Double,
		Hair
	}

	public enum FillPatternStyle
	{
		None,
		Solid
	}

	public class WorksheetCollection : IEnumerable<Worksheet>
	{
		private readonly List<Worksheet> _worksheets = new List<Worksheet>();

		internal WorksheetCollection()
		{
		}

		public Worksheet Add( string name )
		{
			Worksheet worksheet = new Worksheet( name );
			_worksheets.Add( worksheet );
			return worksheet;
		}

		public IEnumerator<Worksheet> GetEnumerator()
		{
			return _worksheets.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	public class Worksheet
	{
		internal Worksheet( string name )
		{
			this.Name = name;
			this.Rows = new WorksheetRowCollection();
			this.Columns = new WorksheetColumnCollection();
			this.DisplayOptions = new WorksheetDisplayOptions();
			this.MergedCellsRegions = new WorksheetMergedCellsRegionCollection();
		}

		public string Name { get; set; }

		public WorksheetRowCollection Rows { get; private set; }

		public WorksheetColumnCollection Columns { get; private set; }

		public WorksheetDisplayOptions DisplayOptions { get; private set; }

		public WorksheetMergedCellsRegionCollection MergedCellsRegions { get; private set; }

		public int DefaultColumnWidth { get; set; }

		/// <summary>
		/// The hyperlink of a cell; null when it has none.
		/// </summary>
		public WorksheetHyperlink GetCellHyperlink(WorksheetRow row, int rowIndex, int columnIndex)
		{
			return null;
		}
	}

	public class WorksheetDisplayOptions
	{
		internal WorksheetDisplayOptions()
		{
			this.FrozenPaneSettings = new FrozenPaneSettings();
		}

		public bool PanesAreFrozen { get; set; }

		public FrozenPaneSettings FrozenPaneSettings { get; private set; }
	}

	public class FrozenPaneSettings
	{
		internal FrozenPaneSettings()
		{
		}

		public int FrozenRows { get; set; }

		public int FrozenColumns { get; set; }
	}

	public class WorksheetRow
	{
		internal WorksheetRow( int index )
		{
			this.Index = index;
			this.Cells = new WorksheetCellCollection( this );
		}

		public int Index { get; internal set; }

		public WorksheetCellCollection Cells { get; private set; }
	}

	public class WorksheetRowCollection
	{
		private readonly Dictionary<int, WorksheetRow> _rows = new Dictionary<int, WorksheetRow>();

		/// <summary>
		/// The row at the index, created when first asked for.
		/// </summary>
		public WorksheetRow this[int index]
		{
			get
			{
				WorksheetRow row;
				if ( !_rows.TryGetValue( index, out row ) )
					_rows.Add( index, row = new WorksheetRow( index ) );

				return row;
			}
		}

		/// <summary>
		/// The row if it was created; null otherwise (a row is created when something is stored in it).
		/// </summary>
		public WorksheetRow GetIfCreated(int index)
		{
			WorksheetRow row;
			_rows.TryGetValue( index, out row );
			return row;
		}

		internal IEnumerable<WorksheetRow> CreatedRows
		{
			get { return _rows.Values; }
		}
	}

	public class WorksheetColumn
	{
		internal WorksheetColumn( int index )
		{
			this.Index = index;
		}

		public int Index { get; private set; }

		public int Width { get; set; }

		public int OutlineLevel { get; set; }

		public bool Hidden { get; set; }
	}

	public class WorksheetColumnCollection
	{
		private readonly Dictionary<int, WorksheetColumn> _columns = new Dictionary<int, WorksheetColumn>();

		/// <summary>
		/// The column at the index, created when first asked for.
		/// </summary>
		public WorksheetColumn this[int index]
		{
			get
			{
				WorksheetColumn column;
				if ( !_columns.TryGetValue( index, out column ) )
					_columns.Add( index, column = new WorksheetColumn( index ) );

				return column;
			}
		}

		internal IEnumerable<WorksheetColumn> CreatedColumns
		{
			get { return _columns.Values; }
		}
	}

	public class WorksheetCell
	{
		private WorksheetCellFormat _cellFormat;

		internal WorksheetCell( WorksheetRow row, int columnIndex )
		{
			this.Row = row;
			this.ColumnIndex = columnIndex;
		}

		public WorksheetRow Row { get; private set; }

		public int ColumnIndex { get; private set; }

		public object Value { get; set; }

		public WorksheetCellFormat CellFormat
		{
			get
			{
				if ( _cellFormat == null )
					_cellFormat = new WorksheetCellFormat();

				return _cellFormat;
			}
		}

		/// <summary>
		/// The cell's format if one was asked for; null otherwise.
		/// </summary>
		internal WorksheetCellFormat CellFormatIfCreated
		{
			get { return _cellFormat; }
		}
	}

	public class WorksheetCellCollection
	{
		private readonly WorksheetRow _row;
		private readonly Dictionary<int, WorksheetCell> _cells = new Dictionary<int, WorksheetCell>();

		internal WorksheetCellCollection( WorksheetRow row )
		{
			_row = row;
		}

		/// <summary>
		/// The cell of the row at the column index, created when first asked for.
		/// </summary>
		public WorksheetCell this[int columnIndex]
		{
			get
			{
				WorksheetCell cell;
				if ( !_cells.TryGetValue( columnIndex, out cell ) )
					_cells.Add( columnIndex, cell = new WorksheetCell( _row, columnIndex ) );

				return cell;
			}
		}

		/// <summary>
		/// The cell if it was created; null otherwise (a cell is created when first asked for).
		/// </summary>
		public WorksheetCell GetIfCreated( int columnIndex )
		{
			WorksheetCell cell;
			_cells.TryGetValue( columnIndex, out cell );
			return cell;
		}

		internal IEnumerable<WorksheetCell> CreatedCells
		{
			get { return _cells.Values; }
		}
	}

	/// <summary>
	/// The format of one cell.
	/// </summary>
	public class WorksheetCellFormat
	{
		internal WorksheetCellFormat()
		{
		}

		public ExcelDefaultableBoolean ShrinkToFit { get; set; }

		public HorizontalCellAlignment Alignment { get; set; }

		public VerticalCellAlignment VerticalAlignment { get; set; }

		public CellFill Fill { get; set; }
	}

	/// <summary>
	/// A block of cells shown as one cell.
	/// </summary>
	public class WorksheetMergedCellsRegion
	{
		internal WorksheetMergedCellsRegion( int firstRow, int firstColumn, int lastRow, int lastColumn )
		{
			this.FirstRow = firstRow;
			this.FirstColumn = firstColumn;
			this.LastRow = lastRow;
			this.LastColumn = lastColumn;
		}

		public int FirstRow { get; private set; }

		public int FirstColumn { get; private set; }

		public int LastRow { get; private set; }

		public int LastColumn { get; private set; }
	}

	public class WorksheetMergedCellsRegionCollection
	{
		private readonly List<WorksheetMergedCellsRegion> _regions = new List<WorksheetMergedCellsRegion>();

		public WorksheetMergedCellsRegion Add( int firstRow, int firstColumn, int lastRow, int lastColumn )
		{
			WorksheetMergedCellsRegion region = new WorksheetMergedCellsRegion( firstRow, firstColumn, lastRow, lastColumn );
			_regions.Add( region );
			return region;
		}

		internal IEnumerable<WorksheetMergedCellsRegion> Regions
		{
			get { return _regions; }
		}
	}

	public class WorksheetHyperlink
	{
		public bool GetIsVisitedResolved()
		{
			return false;
		}
	}

	public class FormattedString
	{
		public string UnformattedString { get; }

		public override string ToString()
		{
			return this.UnformattedString;
		}
	}

	public abstract class CellFill
	{
		internal CellFill()
		{
		}

		/// <summary>
		/// A fill of a pattern in the pattern colour over the background colour.
		/// </summary>
		public static CellFillPattern CreatePatternFill( Color backgroundColor, Color patternColor, FillPatternStyle patternStyle )
		{
			return new CellFillPattern( backgroundColor, patternColor, patternStyle );
		}
	}

	public class CellFillPattern : CellFill
	{
		internal CellFillPattern( Color backgroundColor, Color patternColor, FillPatternStyle patternStyle )
		{
			this.BackgroundColor = backgroundColor;
			this.PatternColor = patternColor;
			this.PatternStyle = patternStyle;
		}

		public Color BackgroundColor { get; private set; }

		public Color PatternColor { get; private set; }

		public FillPatternStyle PatternStyle { get; private set; }
	}

	public interface IWorkbookFont
	{
		string Name { get; set; }
	}

	public class WorkbookStyle
	{
		public string Name { get; set; }
	}

	public class WorksheetProtectedRange
	{
	}

	public class DataValidationRule
	{
	}
}
