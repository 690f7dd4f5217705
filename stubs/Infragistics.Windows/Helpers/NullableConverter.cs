// Stands in for the control library's generic NullableConverter<T> (core assembly, Infragistics.Windows.Helpers): the type converter of the DataPresenter's nullable enum properties in XAML and the property grid.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Windows.Helpers
{
	/// <summary>
	/// Converts between text and T? (empty text and "null" stand for null).
	/// </summary>
	public class NullableConverter<T> : System.ComponentModel.NullableConverter where T : struct
	{
		public NullableConverter()
			: base(typeof(T?))
		{
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null && string.Equals(text.Trim(), "null", StringComparison.OrdinalIgnoreCase))
				return null;

			return base.ConvertFrom(context, culture, value);
		}
	}
}
