/*
 * Literal node holding a 64-bit long integer, visited as a leaf with VisitEnter then VisitLeave.
 */
namespace Infragistics.Reports.Expressions
{
    internal class IntegerLiteral : Literal<long>
    {
        internal override void Accept(IExpressionVisitor visitor)
        {
            ((IVisitor<IntegerLiteral>)visitor).VisitEnter(this);
            ((IVisitor<IntegerLiteral>)visitor).VisitLeave(this);
        }
    }
}
