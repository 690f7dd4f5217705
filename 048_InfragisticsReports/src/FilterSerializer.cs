/*
 * Converts a Filter to and from its stored string by wrapping or unwrapping its FilterExpression,
 * so non-empty text round-trips unchanged.
 */
using Infragistics.Models.Data.Serialization;
using Infragistics.Models.Data;

namespace Infragistics.Reports
{
    internal class FilterSerializer : DataSerializer
    {
        public override object ObjectFromString(DataType type, string value)
        {
            // A Filter with an empty expression writes as an empty string and therefore reads back
            // as null.
            if (string.IsNullOrEmpty(value))
                return null;
            return new Filter { FilterExpression =  value };
        }

        public override string ObjectToString(DataType type, object obj)
        {
            // Null or any non-Filter object writes as an empty string.
            Filter filter = obj as Filter;
            if (filter != null)
                return filter.FilterExpression;

            return string.Empty;
        }
    }
}
