/*
 * Represents a chain of member accesses on an inner expression. Members are kept in the order
 * AddMember appends them, and they are rendered and visited in that order after the inner
 * expression.
 */
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Reports.Expressions
{
    internal class MemberAccessExpression : Expression
    {
        internal Expression InnerExpression { get; set; }

        internal IList<Expression> Members { get; set; }

        public MemberAccessExpression()
        {
            this.Members = new List<Expression>();
        }

        public void AddMember(Expression expression)
        {
            this.Members.Add(expression);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // With inner Id<a> and members Id<b> and Id<c>, the result is "Id<a>.Id<b>.Id<c>". A
            // null inner appends nothing, so the text then starts with a dot.
            sb.Append(InnerExpression);
            foreach (var member in this.Members)
            {
                sb.Append(".");
                sb.Append(member);
            }

            return sb.ToString();
        }

        internal override bool ContainsAggregates
        {
            get
            {
                // Always false, whatever the inner expression or the members contain.
                return false;
            }
        }

        internal override bool RequiresPostProcessing
        {
            get
            {
                // Only the inner expression is checked; members never make the chain need
                // post-processing.
                return InnerExpression != null && InnerExpression.RequiresPostProcessing;
            }
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            ((IVisitor<MemberAccessExpression>)visitor).VisitEnter(this);
            // VisitEnter fires before the inner expression and members are visited.
            // FunctionCallExpression instead visits its primary expression before entering itself.
            if (InnerExpression != null)
            {
                InnerExpression.Accept(visitor);
            }

            foreach (var member in Members)
            {
                member.Accept(visitor);
            }

            ((IVisitor<MemberAccessExpression>)visitor).VisitLeave(this);
        }
    }
}
