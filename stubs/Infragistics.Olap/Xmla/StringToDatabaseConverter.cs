// Stands in for the XMLA provider's converter that lets markup name a database by a string.
using System;
using System.ComponentModel;

namespace Infragistics.Olap
{
    public class StringToDatabaseConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return new StringDatabase(value as string);
        }
    }
}
