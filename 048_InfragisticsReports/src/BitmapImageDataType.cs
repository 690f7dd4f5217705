/*
 * Serializes BitmapImage values for the data model as text: a bitmap becomes its source URI
 * string, and loading builds a new BitmapImage from that URI.
 */
namespace Infragistics.Reports
{
	using System;
	using System.Windows;
	using System.ComponentModel.Composition;
	using System.Windows.Controls;
	using System.Windows.Media.Imaging;
	using Infragistics.Models.Data;
    using System.Diagnostics.CodeAnalysis;

	internal class BitmapImageDataType : DataPrimitiveType<BitmapImage>
	{
		[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Is immutable")]
		public static readonly BitmapImageDataType Instance = new BitmapImageDataType();

		public BitmapImageDataType() : base() { }
		public BitmapImageDataType(BitmapImage defaultValue) : base(defaultValue) { }

		protected override BitmapImage ValueFromString(string str)
		{
			// The string must parse as an absolute URI; for any other text, including an empty
			// string, the Uri constructor throws UriFormatException.
			return new BitmapImage(new System.Uri(str));
		}
		
		protected override string ValueToString(BitmapImage value)
		{
			// The full source URI is written out so it can be parsed back on load.
			if(null != value && null != value.UriSource)
				return value.UriSource.OriginalString;
			else
				return string.Empty;
		}
	}

}
