/*
 * Converts a GroupExpression to and from a string by keeping only its Expression text, so
 * non-empty text round-trips unchanged.
 */
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Reports
{
    internal class GroupExpressionSerializer : DataSerializer
    {
        public override object ObjectFromString(DataType type, string value)
        {
            // An empty Expression writes as an empty string and therefore reads back as null, not
            // as an empty GroupExpression.
            if (string.IsNullOrEmpty(value))
                return null;

            return new GroupExpression { Expression = value };
        }

        public override string ObjectToString(DataType type, object obj)
        {
            // Null or any non-GroupExpression object writes as an empty string.
            var groupExpression = obj as GroupExpression;
            if (groupExpression != null)
                return groupExpression.Expression;

            return string.Empty;
        }
    }
}
