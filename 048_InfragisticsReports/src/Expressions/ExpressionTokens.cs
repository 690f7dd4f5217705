/*
 * Holds the source text of expression operators and punctuation as const strings. Each operator
 * entry has the same text as the DisplayName of the matching Operators member. Word operators are
 * uppercase, such as MOD and ANDALSO.
 */
namespace Infragistics.Reports.Expressions
{
    internal static class ExpressionTokens
    {
        internal const string Equal = "=";
        internal const string Different = "<>";
        /// <summary>
        /// Different, EqualOrLessThan and LeftShift all begin with LessThan's "&lt;". A scanner
        /// that tests the one-character token first would read "&lt;=" as "&lt;" followed by "=".
        /// </summary>
        internal const string EqualOrLessThan = "<=";
        internal const string EqualOrGreaterThan = ">=";
        internal const string LessThan = "<";
        internal const string GreaterThan = ">";
        internal const string Plus = "+";
        internal const string Minus = "-";
        internal const string Multiplication = "*";
        internal const string Division = "/";
        /// <summary>
        /// The escaped literal is a single backslash character.
        /// </summary>
        internal const string IntegerDivision = "\\";
        internal const string LeftShift = "<<";
        internal const string RightShift = ">>";
        internal const string Mod = "MOD";
        internal const string And = "AND";
        internal const string Or = "OR";
        internal const string Not = "NOT";
        internal const string Xor = "XOR";
        internal const string AndAlso = "ANDALSO";
        internal const string OrElse = "ORELSE";
        internal const string Like = "LIKE";
        internal const string Is = "IS";
        internal const string OpenParenthesis = "(";
        internal const string CloseParenthesis = ")";
        internal const string Dot = ".";
        /// <summary>
        /// Comma is two characters: a comma followed by a space.
        /// </summary>
        internal const string Comma = ", ";
        internal const string Whitespace = " ";
        internal const string DoubleQuote = "\"";
        internal const string At = "@";
        internal const string Apostrophe = "'";
    }
}
