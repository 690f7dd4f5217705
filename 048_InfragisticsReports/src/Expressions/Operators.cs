/*
 * The operators of the expression language, each tagged with its source text through DisplayName.
 */
namespace Infragistics.Reports.Expressions
{
    internal enum Operators
    {
        /// <summary>
        /// Values run from 0 for Equal to 21 for Is in declaration order, so inserting a member
        /// shifts every later value. The DisplayName texts are separate literals from
        /// ExpressionTokens, so a change in one does not carry to the other.
        /// </summary>
        [DisplayName("=")]
        Equal,
        [DisplayName("<>")]
        Different,
        [DisplayName("<=")]
        EqualOrLessThan,
        [DisplayName(">=")]
        EqualOrGreaterThan,
        [DisplayName("<")]
        LessThan,
        [DisplayName(">")]
        GreaterThan,
        [DisplayName("+")]
        Plus,
        [DisplayName("-")]
        Minus,
        [DisplayName("*")]
        Multiplication,
        [DisplayName("/")]
        Division,
        [DisplayName("\\")]
        IntegerDivision,
        [DisplayName("<<")]
        LeftShift,
        [DisplayName(">>")]
        RightShift,
        [DisplayName("MOD")]
        Mod,
        [DisplayName("AND")]
        And,
        [DisplayName("OR")]
        Or,
        [DisplayName("NOT")]
        Not,
        [DisplayName("XOR")]
        Xor,
        [DisplayName("ANDALSO")]
        AndAlso,
        [DisplayName("ORELSE")]
        OrElse,
        [DisplayName("LIKE")]
        Like,
        [DisplayName("IS")]
        Is
    }
}
