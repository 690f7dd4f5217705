/*
 * Literal node holding an identifier name as a string, visited as a leaf.
 */
namespace Infragistics.Reports.Expressions
{
    internal class IdentifierLiteral : Literal<string>
    {
        public override string ToString()
        {
            // Marks the value as an identifier, so Total renders as "Id<Total>".
            return "Id<" + this.Value + ">";
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            ((IVisitor<IdentifierLiteral>)visitor).VisitEnter(this);
            ((IVisitor<IdentifierLiteral>)visitor).VisitLeave(this);
        }
    }
}
