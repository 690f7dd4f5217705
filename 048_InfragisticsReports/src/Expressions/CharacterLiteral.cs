/*
 * Literal node holding a char, visited as a leaf with VisitEnter then VisitLeave and no children.
 */
namespace Infragistics.Reports.Expressions
{
    internal class CharacterLiteral : Literal<char>
    {
        public override string ToString()
        {
            // The value is wrapped in single quotes, so x renders as 'x'.
            return "'" + this.Value + "'";
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            ((IVisitor<CharacterLiteral>)visitor).VisitEnter(this);
            ((IVisitor<CharacterLiteral>)visitor).VisitLeave(this);
        }
    }
}
