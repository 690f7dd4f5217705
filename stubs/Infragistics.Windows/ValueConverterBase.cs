// Stands in for the control library's ValueConverterBase (core assembly): the abstract base of its value converters (050's AlphaColorConverter).
using System;
using System.Globalization;
using System.Windows.Data;

namespace Infragistics
{
	/// <summary>
	/// Abstract base for the library's value converters.
	/// </summary>
	public abstract class ValueConverterBase : IValueConverter
	{
		protected ValueConverterBase()
		{
		}

		public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

		public abstract object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
	}
}
