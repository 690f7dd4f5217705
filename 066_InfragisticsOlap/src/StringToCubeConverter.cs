/*
 * Converts a string into a StringCube named by that string.
 */
using System;
using System.ComponentModel;

namespace Infragistics.Olap
{
    public class StringToCubeConverter: TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {            
            // No null check here; a null or non-string value gives a cube whose name is null.
            return new StringCube(value as string);
        }
    }
}
