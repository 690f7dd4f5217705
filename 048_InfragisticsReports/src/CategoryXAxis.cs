namespace Infragistics.Reports
{
	using System.Windows;
	using System.ComponentModel.DataAnnotations;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;
	using Infragistics.Models.Data;
	using Infragistics.Models.Data.Serialization;
	using DataType = Infragistics.Models.Data.DataType;
	
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class CategoryXAxis: Axis
	{
		public static readonly DataType DataTypeInstance = new DataType(
			"Infragistics.Reports", 
			"CategoryXAxis", 
			DataTypeKind.Class, 
			typeof(Infragistics.Reports.CategoryXAxis),
			typeof(Axis),
			null,
			(_type) => { return new CategoryXAxis(); }, 
			null, 
			null);

		public CategoryXAxis() 
		{ 
		}
		public override DataType GetDataType() 
		{ 
			return DataTypeInstance; 
		}
	}
}
