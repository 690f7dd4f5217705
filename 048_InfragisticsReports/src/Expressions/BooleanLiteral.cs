/*
 * Literal node holding a bool; a visitor gets only VisitEnter then VisitLeave, with no children.
 */
namespace Infragistics.Reports.Expressions
{
    internal class BooleanLiteral : Literal<bool>
    {
        internal override void Accept(IExpressionVisitor visitor)
        {
            ((IVisitor<BooleanLiteral>)visitor).VisitEnter(this);
            ((IVisitor<BooleanLiteral>)visitor).VisitLeave(this);
        }
    }
}
