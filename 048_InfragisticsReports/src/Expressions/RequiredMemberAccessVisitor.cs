/*
 * Collects member-access expressions rooted directly in the Fields or Parameters context scope.
 * Visit starts the walk on a tree, VisitLeave records each match in visit order, and the list is
 * returned. The list is never cleared, so a second Visit call on the same instance returns the
 * earlier matches as well.
 */
using System.Collections.Generic;

namespace Infragistics.Reports.Expressions
{
    internal class RequiredMemberAccessVisitor : ExpressionVisitorBase
    {
        private readonly IList<MemberAccessExpression> _requiredMembers;

        public override void VisitLeave(MemberAccessExpression expression)
        {
            DataContract.NotNull(expression, "expression");

            ContextExpression context = expression.InnerExpression as ContextExpression;
            // Only a ContextExpression as the inner expression counts; chains built on other
            // expressions are not recorded.
            if (context != null)
            {
                if (context.Scope == ContextScope.Fields || 
                    context.Scope == ContextScope.Parameters)
                {
                    _requiredMembers.Add(expression);
                }
            }
        }

        internal RequiredMemberAccessVisitor()
        {
            this._requiredMembers = new List<MemberAccessExpression>();
        }

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        internal IEnumerable<MemberAccessExpression> Visit(Expression expression)
        {
            DataContract.NotNull(expression, "expression");
            expression.Accept(this);
            return this._requiredMembers;
        }
    }
}
