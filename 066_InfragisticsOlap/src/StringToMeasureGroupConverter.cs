/*
 * Converts a string into a StringMeasureGroup; null input throws ArgumentNullException.
 */
using System;
using System.ComponentModel;

namespace Infragistics.Olap
{
    public class StringToMeasureGroupConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // The value's ToString text serves as the name, caption and description.
            string name = value.ToString();
            return new StringMeasureGroup(name, name, name);
        }
    }
}
