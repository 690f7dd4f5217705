using Infragistics.Models.Data;









namespace Infragistics.Reports {
	using System.CodeDom.Compiler;

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal static class ImageSizingDataType {

		public static readonly DataEnumType Instance = new DataEnumType("Infragistics.Reports", "ImageSizing", typeof(ImageSizing), delegate( DataType t ) {
		return ImageSizing.FitProportional;
	}, false);
		static ImageSizingDataType() {
			Instance.Values.Capacity = 3;
			Instance.Values.Add(new DataEnumValue("FitProportional", (int)0));
			Instance.Values.Add(new DataEnumValue("Fit", (int)1));
			Instance.Values.Add(new DataEnumValue("Clip", (int)2));
		}
	
	}
}
