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
	internal static class CalendarTypeDataType
	{
		public static readonly DataEnumType Instance = new DataEnumType(
			"Infragistics.Reports", 
			"CalendarType", 
			typeof(CalendarType), 
			(_type) => CalendarType.Default, 
			false);

		static CalendarTypeDataType()
		{
			Instance.Values.Capacity = 12;
			Instance.Values.Add(new DataEnumValue("Default", 0));
			Instance.Values.Add(new DataEnumValue("Gregorian", 1));
			Instance.Values.Add(new DataEnumValue("GregorianArabic", 2));
			Instance.Values.Add(new DataEnumValue("GregorianMiddleEastFrench", 3));
			Instance.Values.Add(new DataEnumValue("GregorianTransliteratedEnglish", 4));
			Instance.Values.Add(new DataEnumValue("GregorianTransliteratedFrench", 5));
			Instance.Values.Add(new DataEnumValue("GregorianUsEnglish", 6));
			Instance.Values.Add(new DataEnumValue("Hebrew", 7));
			Instance.Values.Add(new DataEnumValue("Hijri", 8));
			Instance.Values.Add(new DataEnumValue("Japanese", 9));
			Instance.Values.Add(new DataEnumValue("Korean", 10));
			Instance.Values.Add(new DataEnumValue("ThaiBuddist", 11));
		}
	}
}
