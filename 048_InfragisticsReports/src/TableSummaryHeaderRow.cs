/*
 * Declares the header variant of a summary row. It adds nothing to TableSummaryRow and only
 * reports its own DataType, registered with TableSummaryRow as base and a factory creating a new
 * TableSummaryHeaderRow.
 */
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;
using Infragistics.Reports;

namespace Infragistics.Reports
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class TableSummaryHeaderRow : TableSummaryRow
	{
		#region Properties
		#endregion // Properties
			
		

		public override	DataType	GetDataType()
		{
			return DataTypeInstance;
		}
		#region Type

		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "TableSummaryHeaderRow", DataTypeKind.Class, typeof(TableSummaryHeaderRow), typeof(TableSummaryRow), null, t => new TableSummaryHeaderRow());
		#endregion // Type
	}
}
