namespace Infragistics.Reports
{
	using System.Windows;
	using System.ComponentModel.DataAnnotations;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;
	using Infragistics.Models.Data;
	using Infragistics.Models.Data.Serialization;
	
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal static class BindingModeDataType
	{
		public static readonly DataEnumType Instance = new DataEnumType(
			"Infragistics.Reports", 
			"BindingMode", 
			typeof(BindingMode), 
			(_type) => BindingMode.OnlyOnce, 
			false);

		static BindingModeDataType()
		{
			Instance.Values.Capacity = 2;
			Instance.Values.Add(new DataEnumValue("OnlyOnce", 0));
			Instance.Values.Add(new DataEnumValue("OneWay", 1));
		}
	}
}
