/*
 * Declares a table scope kind with no members of its own. It only reports its own DataType, which
 * names TableScope as the base and supplies a factory but, unlike TableGroupIterator, passes no
 * member loader.
 */
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;
using Infragistics.Reports;

namespace Infragistics.Reports
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class TableIterator : TableScope, IIterator, IDataScope, IHierarchy
	{
			
		

		public override	DataType	GetDataType()
		{
			return DataTypeInstance;
		}
		
		public	TableIterator()
			
		{
			
		}

#region Type

		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "TableIterator", DataTypeKind.Class, typeof(TableIterator), typeof(TableScope), null, t => new TableIterator());

#endregion // Type
	}
}
