/*
 * Measures a table record field by handing the work to the measurer the host supplies for the
 * field's inner item. When that measurer reports a change, it copies the item's new pixel height
 * onto the field.
 */
using Infragistics.Models.Data;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;

	/// <summary>
	/// Measurer for a <see cref="TableRecordField"/>.
	/// </summary>
	internal class TableRecordFieldMeasurer : IReportItemMeasurer
	{
		internal TableRecordFieldMeasurer(TableRecordField field, IControlMeasurerHost host)
		{
			Field = field;
			Host = host;
		}

		#region IReportItemMeasurer Members
		public IDisplacementManager Displacer { get; set; }
		#endregion

		#region IReportItemMeasurer Members


		public bool MeasureAndRelayout()
		{
			var measurer = Host.GetMeasurerFor( Field.Item);
			if (measurer.MeasureAndRelayout())
			{
				// Copied only on a reported change; otherwise the field keeps its height and false
				// is returned.
				Field.HeightInPx = Field.Item.HeightInPx;
				return true;
			}

			return false;
		}

		#endregion

		/// <summary>
		/// The attribute registers this factory for TableRecordField items.
		/// </summary>
		[ControlMeasurerFactory( typeof( TableRecordField ) )]
		public static IReportItemMeasurer TableRecordFieldMeasurerFactory( ReportItem item, IControlMeasurerHost host )
		{
			return new TableRecordFieldMeasurer( item as TableRecordField, host );
		}

		#region Properties (private)
		private TableRecordField Field { get; set; }

		private IControlMeasurerHost Host { get; set; }

		#endregion
	} //TableRecordFieldMeasurer
} //Infragistics.Reports.Engine
