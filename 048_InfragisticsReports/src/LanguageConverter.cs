/*
 * Turns a Language into its display text for consumers that convert through a TypeConverter; any
 * value that is not a Language is handed to the base converter.
 */
namespace Infragistics.Reports
{
	using System;
	using System.ComponentModel;
	using System.Globalization;

	internal sealed class LanguageConverter : TypeConverter
	{
        public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
        {
            if( destinationType == typeof( string ) )
                return true;
            return base.CanConvertTo( context, destinationType );
        }

		public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
		{
			// A Language value yields its DisplayValue whatever destinationType was asked for.
			if (value is Language)
			{
				Language l = (Language)value;
				return l.DisplayValue;
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
