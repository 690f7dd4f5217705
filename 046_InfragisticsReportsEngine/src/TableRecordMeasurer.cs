/*
 * Measures every field of a table record and brings the record's height in line with them. It
 * grows the record and its one-row cells to the tallest changed one-row cell plus the grid line
 * thickness.
 */
using System;
using System.Linq;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;

	/// <summary>
	/// measures and lays-out a table record.
	/// </summary>
	internal class TableRecordMeasurer : IReportItemMeasurer
	{
		internal TableRecordMeasurer(TableRecord record, IControlMeasurerHost host)
		{
			Record = record;
			Table = record.Parent as Table;
			Host = host;
			// Zero when the record's parent is not a Table.
			GridLinesThickness = this.Table != null ? this.Table.GridLinesThickness.InPixels : 0;
		}

		#region IReportItemMeasurer Members
		public IDisplacementManager Displacer { get; set; }
		#endregion

		#region IReportItemMeasurer Members


		public bool MeasureAndRelayout()
		{
			bool sizeChanged = false;
			double maxCellHeight = 0;

			double maxHeight = this.Record.HeightInPx;
			foreach (var field in Record.Fields)
			{
				int rowSpan = Infragistics.Reports.Cell.GetRowSpan(field.Item.RelatedReportItem);
				var measurer = Host.GetMeasurerFor(field);
                bool fieldChanged = measurer.MeasureAndRelayout();

				if (fieldChanged)
				{
					sizeChanged = true;

					// Only fields that changed and span one row set the target cell height; taller
					// multi-row cells affect maxHeight alone.
					if (rowSpan == 1)
						maxCellHeight = Math.Max(maxCellHeight, field.HeightInPx);
				}

                maxHeight = Math.Max(maxHeight, field.HeightInPx + this.GridLinesThickness);
			}

			// all fields in a row need to have a height that is at least the max row span = 1 cell in the record
			if (sizeChanged)
			{
				// Example with a 1 px grid line and a 20 px record: a changed 30 px one-row cell
				// makes the record 31 px and stretches an 18 px one-row sibling to 30 px. A 50 px
				// two-row cell keeps maxHeight at 51.
				if (this.Record.HeightInPx < maxCellHeight + this.GridLinesThickness)
				{
					// if the record itself has to grow, make sure the fields are updated
					this.Record.HeightInPx = maxCellHeight + this.GridLinesThickness;

					foreach(var f in Record.Fields.Where( f=> Infragistics.Reports.Cell.GetRowSpan(f.Item.RelatedReportItem) == 1))
					{
						if (f.HeightInPx < maxCellHeight)
							f.Item.HeightInPx = f.HeightInPx = maxCellHeight;

						maxHeight = Math.Max(maxHeight, f.HeightInPx + this.GridLinesThickness);	
					}
				}
			}

			// Stored even when nothing changed, as the largest of the record height and each field
			// height plus the grid line.
			this.Record.maxHeight = maxHeight;

			return sizeChanged;
		}

		#endregion

		[ControlMeasurerFactory( typeof( TableRecord ) )]
		public static IReportItemMeasurer TableRecordMeasurerFactory( ReportItem item, IControlMeasurerHost host )
		{
			return new TableRecordMeasurer( item as TableRecord, host );
		}

		#region Properties (private)
		private TableRecord Record { get; set; }

		private Table Table { get; set; }

		private double GridLinesThickness { get; set; }

		private IControlMeasurerHost Host { get; set; }
		#endregion
	} //TableRecordMeasurer
} //Infragistics.Reports.Engine
