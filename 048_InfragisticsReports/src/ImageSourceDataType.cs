using Infragistics.Models.Data;








namespace Infragistics.Reports {
	using System.CodeDom.Compiler;

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal static class ImageSourceDataType {

		public static readonly DataEnumType Instance = new DataEnumType("Infragistics.Reports", "ImageSource", typeof(ImageSource), delegate( DataType t ) {
		return ImageSource.External;
	}, false);
		static ImageSourceDataType() {
			Instance.Values.Capacity = 3;
			Instance.Values.Add(new DataEnumValue("External", (int)0));
			Instance.Values.Add(new DataEnumValue("Embedded", (int)1));
			Instance.Values.Add(new DataEnumValue("Database", (int)2));
		}
	
	}
}
