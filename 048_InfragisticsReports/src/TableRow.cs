/*
 * Registers a plain table row: height, table tracking and row numbering all come from
 * TableRowBase, and this class only supplies its own DataType with a factory building a new
 * TableRow.
 */
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;
using Infragistics.Reports;

namespace Infragistics.Reports
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class TableRow : TableRowBase
	{
		#region Properties
		#endregion // Properties
			
		

		public override	DataType	GetDataType()
		{
			return DataTypeInstance;
		}
		
		#region Type

		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "TableRow", DataTypeKind.Class, typeof(TableRow), typeof(TableRowBase), null, t => new TableRow());
		#endregion // Type
	}
}
