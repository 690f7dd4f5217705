// Stand-in for the Excel 2007 / 97-2003 workbook writers: it hands the writing on to NPOI (XSSF for
// the Excel 2007 format, HSSF for Excel 97-2003). Written: worksheets in order with their cells'
// values (text, numbers, booleans, dates; other values as their text) and the cell formats the
// model keeps (alignment, shrink to fit, solid fill), merged regions, frozen panes, column
// widths, hidden and outlined columns and the default column width.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal static class WorkbookSerializer
	{
		internal static void Save( Workbook workbook, string fileName )
		{
			using ( FileStream stream = File.Create( fileName ) )
				Save( workbook, stream );
		}

		internal static void Save( Workbook workbook, Stream stream )
		{
			IWorkbook target = workbook.CurrentFormat == WorkbookFormat.Excel2007
				? (IWorkbook)new XSSFWorkbook()
				: new HSSFWorkbook();

			Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();

			foreach ( Worksheet worksheet in workbook.Worksheets )
			{
				ISheet sheet = target.CreateSheet( worksheet.Name );

				foreach ( WorksheetRow row in worksheet.Rows.CreatedRows )
				{
					IRow targetRow = sheet.CreateRow( row.Index );

					foreach ( WorksheetCell cell in row.Cells.CreatedCells )
						WriteCell( targetRow.CreateCell( cell.ColumnIndex ), cell, styles );
				}

				WriteLayout( worksheet, sheet );
			}

			// The caller owns the stream and closes it.
			target.Write( stream, true );
		}

		private static void WriteCell( ICell target, WorksheetCell cell, Dictionary<string, ICellStyle> styles )
		{
			object value = cell.Value;

			if ( value is bool )
				target.SetCellValue( (bool)value );
			else if ( value is DateTime )
				target.SetCellValue( (DateTime)value );
			else if ( value is byte || value is sbyte || value is short || value is ushort || value is int || value is uint
				|| value is long || value is ulong || value is float || value is double || value is decimal )
				target.SetCellValue( Convert.ToDouble( value ) );
			else if ( value != null && !( value is DBNull ) )
				target.SetCellValue( value.ToString() );

			WorksheetCellFormat format = cell.CellFormatIfCreated;
			if ( format == null && !( value is DateTime ) )
				return;

			CellFill fill = format != null ? format.Fill : null;
			string key = format == null
				? "date"
				: string.Join( "|", format.Alignment, format.VerticalAlignment, format.ShrinkToFit,
					fill != null ? GetFillKey( fill ) : "", value is DateTime );

			ICellStyle style;
			if ( !styles.TryGetValue( key, out style ) )
				styles.Add( key, style = CreateStyle( target.Sheet.Workbook, format, fill, value is DateTime ) );

			target.CellStyle = style;
		}

		private static ICellStyle CreateStyle( IWorkbook workbook, WorksheetCellFormat format, CellFill fill, bool isDate )
		{
			ICellStyle style = workbook.CreateCellStyle();

			// Without a date format Excel shows a date as its serial number.
			if ( isDate )
				style.DataFormat = workbook.CreateDataFormat().GetFormat( "m/d/yy h:mm" );

			if ( format == null )
				return style;

			// Both alignment enums list their members in the file format's order.
			style.Alignment = (HorizontalAlignment)(int)format.Alignment;
			style.VerticalAlignment = (VerticalAlignment)(int)format.VerticalAlignment;
			style.ShrinkToFit = format.ShrinkToFit == ExcelDefaultableBoolean.True;

			if ( fill != null )
				ApplyFill( workbook, style, fill );

			return style;
		}

		// The fill members touch the WPF colour type only when a cell has a fill.
		private static string GetFillKey( CellFill fill )
		{
			CellFillPattern pattern = fill as CellFillPattern;
			return pattern != null ? pattern.PatternStyle + pattern.BackgroundColor.ToString() : "";
		}

		private static void ApplyFill( IWorkbook workbook, ICellStyle style, CellFill fill )
		{
			CellFillPattern pattern = fill as CellFillPattern;

			// A solid fill shows the fill's background colour.
			if ( pattern == null || pattern.PatternStyle != FillPatternStyle.Solid )
				return;

			Color color = pattern.BackgroundColor;
			XSSFCellStyle xssfStyle = style as XSSFCellStyle;

			if ( xssfStyle != null )
				xssfStyle.SetFillForegroundColor( new XSSFColor( new byte[] { color.R, color.G, color.B } ) );
			else
				style.FillForegroundColor = ( (HSSFWorkbook)workbook ).GetCustomPalette().FindSimilarColor( color.R, color.G, color.B ).Indexed;

			style.FillPattern = FillPattern.SolidForeground;
		}

		private static void WriteLayout( Worksheet worksheet, ISheet sheet )
		{
			foreach ( WorksheetMergedCellsRegion region in worksheet.MergedCellsRegions.Regions )
				sheet.AddMergedRegion( new CellRangeAddress( region.FirstRow, region.LastRow, region.FirstColumn, region.LastColumn ) );

			// Column widths are kept in 1/256 of a character, as the file writes them.
			if ( worksheet.DefaultColumnWidth > 0 )
				sheet.DefaultColumnWidth = worksheet.DefaultColumnWidth / 256d;

			foreach ( WorksheetColumn column in worksheet.Columns.CreatedColumns )
			{
				if ( column.Width > 0 )
					sheet.SetColumnWidth( column.Index, column.Width );

				// Each grouping raises the column's outline level by one.
				for ( int level = 0; level < column.OutlineLevel; level++ )
					sheet.GroupColumn( column.Index, column.Index );

				if ( column.Hidden )
					sheet.SetColumnHidden( column.Index, true );
			}

			if ( worksheet.DisplayOptions.PanesAreFrozen )
			{
				FrozenPaneSettings frozen = worksheet.DisplayOptions.FrozenPaneSettings;
				sheet.CreateFreezePane( frozen.FrozenColumns, frozen.FrozenRows );
			}
		}
	}
}
