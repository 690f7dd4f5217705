using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Infragistics
{

	/// <summary>
	/// Applies an opacity factor to the alpha channel of a color.
	/// </summary>
	public class AlphaColorConverter : ValueConverterBase
	{
		
		#region Constructor
		/// <summary>
		/// creates a new instance of the AlphaColorConverter class
		/// </summary>
		public AlphaColorConverter()
			: base()
		{

		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets/sets the opacity to be applied
		/// </summary>
		public double Opacity { get; set; }
		#endregion

		#region Overrides

		#region Convert
		/// <summary>
		/// Modifies the specified value
		/// </summary>
		/// <param name="value">The value to be modified.</param>
		/// <param name="targetType">The type to convert to. A brush is returned when this is Brush.</param>
		/// <param name="parameter">This parameter is ignored.</param>
		/// <param name="culture">This parameter is ignored.</param>
		/// <returns>A converted value.</returns>
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			Color? color = ColorUtilities.ColorFromObject(value);

			// Anything ColorFromObject cannot turn into a colour yields UnsetValue, so the binding
			// falls back rather than receiving null.
			if ( color == null )
			{
				return DependencyProperty.UnsetValue;
			}
			
			
			// Opacity multiplies the existing alpha rather than replacing it, so 1 keeps the
			// colour as is and 0 makes it fully transparent. For example, alpha 200 with Opacity
			// 0.5 gives 100. The result is clamped to 0..255 before the byte cast, so an Opacity
			// above 1 saturates at 255 instead of wrapping, and the cast truncates any fraction.
			Color returnColor = Color.FromArgb( (Byte)CoreUtilities.Clamp(color.Value.A * Opacity, 0d, 255d ), color.Value.R, color.Value.G, color.Value.B);

			// Only an exact Brush target gets a brush; any other target type receives the bare
			// Color.
			if ( targetType == typeof(Brush) )
				return new SolidColorBrush() { Color = returnColor };

			return returnColor;
		}
		#endregion //Convert

		#region ConvertBack
		/// <summary>
		/// Returns DependencyProperty.UnsetValue
		/// </summary>
		/// <param name="value">This parameter is ignored.</param>
		/// <param name="targetType">This parameter is ignored.</param>
		/// <param name="parameter">This parameter is ignored</param>
		/// <param name="culture">This parameter is ignored.</param>
		/// <returns>DependencyProperty.UnsetValue</returns>
		public override object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return DependencyProperty.UnsetValue;
		}
		#endregion //ConvertBack

		#endregion //Overrides
	}
}
