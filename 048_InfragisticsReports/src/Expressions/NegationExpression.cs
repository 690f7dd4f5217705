/*
 * Represents arithmetic negation of one inner expression, passing its aggregate and
 * post-processing flags through unchanged.
 */
namespace Infragistics.Reports.Expressions
{
    internal class NegationExpression : Expression
    {
        /// <summary>
        /// Must be set before the flags or Accept are used, since they dereference it and throw
        /// NullReferenceException while it is null.
        /// </summary>
        internal Expression InternalExpression { get; set; }

        public override string ToString()
        {
            // An inner identifier x renders as "-(Id<x>)".
            return "-(" + this.InternalExpression + ")";
        }

        internal override bool ContainsAggregates
        {
            get
            {
                return this.InternalExpression.ContainsAggregates;
            }
        }

        internal override bool RequiresPostProcessing
        {
            get
            {
                return this.InternalExpression.RequiresPostProcessing;
            }
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            ((IVisitor<NegationExpression>)visitor).VisitEnter(this);
            this.InternalExpression.Accept(visitor);
            ((IVisitor<NegationExpression>)visitor).VisitLeave(this);
        }
    }
}
