/*
 * Copies the font settings of a WPF TextBlock into a FontInfo, turning style, stretch and weight
 * into their string forms and the family into its source name.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Infragistics
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class FontUtil
	{
		#region GetFontInfo

		public static FontInfo GetFontInfo(FrameworkElement fe, object fontDescriptor)
		{

			FontInfo fontInfo = new FontInfo();

			TextBlock fetext = fe as TextBlock;
			// An element that is not a TextBlock, or is null, leaves every property at its
			// constructor default: null strings and NaN sizes.
			if (fetext != null)
			{
				fontInfo.FontFamily = fetext.FontFamily.Source;
				fontInfo.FontSize = fetext.FontSize;
				fontInfo.FontStyle = fetext.FontStyle.ToString();
				fontInfo.FontStretch = fetext.FontStretch.ToString();
				fontInfo.LineHeight = fetext.LineHeight;
				fontInfo.FontWeight = fetext.FontWeight.ToString();
			}
			return fontInfo;
		}

		#endregion //GetFontInfo
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public class FontInfo
	{
		public FontInfo()
		{
			// NaN marks the size and line height as not read, since a double cannot be null.
			FontSize = Double.NaN;
			LineHeight = Double.NaN;
		}

		public string FontStyle { get; set; }

		public string FontVariant { get; set; }

		public string FontWeight { get; set; }

		public double FontSize { get; set; }

		public double LineHeight { get; set; }

		public string FontFamily { get; set; }

		public string FontStretch { get; set; }
	}
}
