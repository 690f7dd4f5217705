/*
 * Literal node holding a double, visited as a leaf with VisitEnter then VisitLeave.
 */
namespace Infragistics.Reports.Expressions
{
    internal class DoubleLiteral : Literal<double>
    {
        internal override void Accept(IExpressionVisitor visitor)
        {
            ((IVisitor<DoubleLiteral>)visitor).VisitEnter(this);
            ((IVisitor<DoubleLiteral>)visitor).VisitLeave(this);
        }
    }
}
