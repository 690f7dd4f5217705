/*
 * Lays out a table's records top to bottom: each record is measured by its own measurer from the
 * host, then given a Y position and added to a running height that becomes the table's height.
 * Fields spanning several rows are remembered until their last row. There, the row grows to fit a
 * taller spanning field, or shorter spanning fields are stretched to the row's bottom.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;

	internal class TableMeasurer : IReportItemMeasurer
	{
		#region .ctor

		internal TableMeasurer(Table table, IControlMeasurerHost host)
		{
			Table = table;
			Host = host;

			BorderTop = Table.BorderThickness.Top.InPixels;
			BorderBottom = Table.BorderThickness.Bottom.InPixels;
			GridLinesThickness = Table.GridLinesThickness.InPixels;
			// Half of the grid line pads above the first row and below the last one.
			HalfGridLinesThickness = GridLinesThickness / 2;
		}

		#endregion

		#region IReportItemMeasurer Members

		public IDisplacementManager Displacer { get; set; }

		public bool MeasureAndRelayout()
		{
			bool somethingChanged = false;

			double rowsHeight = 0;
			var bottom = BorderTop + HalfGridLinesThickness;
			var bottomMax = 0d;

			var rowfields = new List<TableRecordField>();
			var belowHeight = new Dictionary<int, double>();

			foreach (var record in Table.Records)
			{
				var row = record.Row;
				var measurer = Host.GetMeasurerFor(record);

				// The OR keeps the flag set, so once any record changes, every later row also gets
				// the rowspan adjustment.
				somethingChanged |= measurer.MeasureAndRelayout();
				belowHeight[row] = rowsHeight;

				// Adjusting record heights for rowspans that end at this row
				if (somethingChanged)
				{
					// Example: a field starting 20px down, 50px high, with a 2px grid line, ends
					// at 72. If the row ends at 40+10=50, it is picked, and the record grows to
					// 20+50+2-40=32.
					var rowspanFields = rowfields.Where(field => (field.Row + field.RowSpan - 1 == row) && (belowHeight[field.Row] + field.HeightInPx + GridLinesThickness > rowsHeight + record.HeightInPx))
													.OrderByDescending(field => belowHeight[field.Row] + field.HeightInPx)
													.ToArray();

					if (rowspanFields.Any())
					{
						record.HeightInPx = belowHeight[rowspanFields[0].Row] + rowspanFields[0].HeightInPx + GridLinesThickness - rowsHeight;

						foreach (TableRecordField field in record.Fields.Where(f => f.RowSpan == 1))
						{
							field.HeightInPx = field.Item.HeightInPx = record.HeightInPx - GridLinesThickness;
						}
					}

					var rowAccumulatedHeight = rowsHeight + record.HeightInPx;
					// Spanning fields ending here that fall short are stretched so that their
					// bottom meets this row's bottom.
					foreach (var field in rowfields.Where(field => (field.Row + field.RowSpan - 1 == row) && (belowHeight[field.Row] + field.HeightInPx + GridLinesThickness < rowAccumulatedHeight)))
					{
						field.HeightInPx = field.Item.HeightInPx = rowAccumulatedHeight - belowHeight[field.Row] - GridLinesThickness;
					}
				}

				rowfields.AddRange(record.Fields.Where(f => f.RowSpan > 1));

				record.PositionYInPx = bottom;

				record.maxHeight = Math.Max(record.maxHeight, bottomMax);
				// Whatever part of maxHeight this record does not use is carried into the next
				// record.
				bottomMax = record.maxHeight - record.HeightInPx;

				rowsHeight += record.HeightInPx;

				bottom += record.HeightInPx;
			}

			bottom += HalfGridLinesThickness + BorderBottom;

			Table.HeightInPx = bottom;

			return somethingChanged;
		}

		[ControlMeasurerFactory(typeof(Table))]
		public static IReportItemMeasurer TableMeasurerFactory(ReportItem item, IControlMeasurerHost host)
		{
			return new TableMeasurer((Table)item, host);
		}
		#endregion

		#region Properties

		private Table Table { get; set; }
		private double BorderTop { get; set; }
		private double BorderBottom { get; set; }
		private double GridLinesThickness { get; set; }
		private double HalfGridLinesThickness { get; set; }
		private IControlMeasurerHost Host { get; set; }

		#endregion

	}
}
