// Stands in for the control library's ColorUtilities (core assembly): colour helpers called by 050's AlphaColorConverter.
using System;
using System.Windows.Media;

namespace Infragistics
{
	public static class ColorUtilities
	{
		/// <summary>
		/// Returns the colour that a Color, a SolidColorBrush or a colour string stands for; null for anything else.
		/// </summary>
		public static Color? ColorFromObject(object value)
		{
			if (value is Color)
				return (Color)value;

			SolidColorBrush brush = value as SolidColorBrush;
			if (brush != null)
				return brush.Color;

			string text = value as string;
			if (!string.IsNullOrEmpty(text))
			{
				try
				{
					return (Color)ColorConverter.ConvertFromString(text);
				}
				catch (FormatException)
				{
				}
			}

			return null;
		}
	}
}
