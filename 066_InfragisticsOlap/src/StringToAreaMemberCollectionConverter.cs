/*
 * Lets a string be converted into an AreaItemsCollection by storing the string as the new
 * collection's InitialValue. Only string sources are accepted, and null input throws
 * ArgumentNullException.
 */
using System;
using System.ComponentModel;

namespace Infragistics.Olap
{
    public class StringToAreaMemberCollectionConverter : TypeConverter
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
            // Each conversion creates its own UniqueItemsCollectionsGroup, so the new collection
            // shares its group with no other collection.
            AreaItemsCollection collection = new AreaItemsCollection(new UniqueItemsCollectionsGroup<AreaItemsCollection>())
                {
                    InitialValue = value.ToString()
                };
            return collection;
        }
    }
}
