/*
 * Converts a sort expression to and from compact text, where a leading "(-)" marks descending
 * order and the rest is the expression; ObjectToString writes the form that ObjectFromString
 * parses.
 */
using System;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Reports
{
    // Type SortExpressionSerializer
    //--------------------------------------------------------------------------------------
    internal class SortExpressionSerializer : DataSerializer
    {
        //--------------------------------------------------------------------------------------
        public override object ObjectFromString(DataType type, string value)
        {
            // Null or empty text yields no sort expression, so an ascending sort with an empty
            // Expression writes "" and reads back as null.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            if (!value.StartsWith("(-)", StringComparison.OrdinalIgnoreCase))
            {
                return new SortExpression { Expression = value };
            }

            // Substring(3) drops the three-character prefix, e.g. "(-)Total" gives Expression
            // "Total" with IsDescending true.
            return new SortExpression {
                Expression = value.Substring(3),
                IsDescending = true,
            };
        }

        //--------------------------------------------------------------------------------------
        public override string ObjectToString(DataType type, object obj)
        {
            SortExpression sp = obj as SortExpression;
            if (sp != null)
            {
                return string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "{0}{1}",
                    sp.IsDescending ? "(-)" : string.Empty,
                    sp.Expression);
            }

            // Anything that is not a SortExpression, null included, is written as empty text.
            return string.Empty;
        }

        //--------------------------------------------------------------------------------------
    }
}
