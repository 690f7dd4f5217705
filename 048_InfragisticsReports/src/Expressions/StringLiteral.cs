/*
 * Literal node holding a string value, visited as a leaf.
 */
namespace Infragistics.Reports.Expressions
{
    internal class StringLiteral : Literal<string>
    {
        public override string ToString()
        {
            // The value is wrapped in double quotes with nothing inside escaped, so abc renders as
            // "abc".
            return "\"" + this.Value + "\"";
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            ((IVisitor<StringLiteral>)visitor).VisitEnter(this);
            ((IVisitor<StringLiteral>)visitor).VisitLeave(this);
        }
    }
}
