/*
 * Represents a call of a named function, optionally made on a primary expression, with an argument
 * list. It counts as containing aggregates when it is itself marked aggregate or when any argument
 * is. It needs post-processing when its primary expression or its arguments do.
 */
namespace Infragistics.Reports.Expressions
{
    internal class FunctionCallExpression : Expression
    {
        internal Expression PrimaryExpression { get; set; }

        internal IdentifierLiteral FunctionName { get; set; }

        internal ArgumentList Arguments { get; set; }

        internal override bool ContainsAggregates
        {
            get
            {
                return this.Arguments.ContainsAggregates || IsAggregate;
            }
        }

        internal override bool RequiresPostProcessing
        {
            get
            {
                return (PrimaryExpression != null && PrimaryExpression.RequiresPostProcessing) ||
                       (Arguments != null && Arguments.RequiresPostProcessing);
            }
        }

        internal bool IsAggregate { get; set; }


        public override string ToString()
        {
           // A null PrimaryExpression renders as empty parentheses: a call of Sum on argument x
           // with no primary gives "().F<Id<Sum>>(Id<x>)".
           return "(" + this.PrimaryExpression + ").F<" + this.FunctionName + ">(" + this.Arguments + ")";
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            // The primary expression is visited before this node's VisitEnter, so a visitor sees
            // the call's target complete before the call begins. The arguments come between
            // VisitEnter and VisitLeave.
            if (this.PrimaryExpression != null)
            {
                this.PrimaryExpression.Accept(visitor);
            }

            ((IVisitor<FunctionCallExpression>)visitor).VisitEnter(this);
            if (Arguments != null)
            {
                Arguments.Accept(visitor);
            }

            ((IVisitor<FunctionCallExpression>)visitor).VisitLeave(this);
        }
    }
}
