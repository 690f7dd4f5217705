/*
 * Represents a reference to one of the evaluation context's root scopes. The scope is either given
 * directly or found by matching an identifier, ignoring case, against
 * EvaluationContext.Tokens.RootTokens. Names that match no token fall back to
 * ContextScope.Variables. Only the Global scope marks the expression as needing post-processing,
 * and it never counts as an aggregate.
 */
using System;
using System.Linq;

namespace Infragistics.Reports.Expressions
{
    internal class ContextExpression : Expression
    {
        public bool Inferred
        {
            get;
            set;
        }

        public override string ToString()
        {
            // An inferred Global context renders as "Ctx<(I)Global>", a non-inferred one as
            // "Ctx<Global>".
            return "Ctx<" + (this.Inferred ? "(I)" : string.Empty) + this.Scope + ">";
        }

        internal static bool IsContextExpression(Expression expression)
        {
            // The argument must be an IdentifierLiteral; any other expression type makes this cast
            // throw InvalidCastException.
            var identifier = ((IdentifierLiteral)expression).Value;
            return EvaluationContext.Tokens.RootTokens.Any(s => s.Equals(identifier, StringComparison.OrdinalIgnoreCase));
        }

        internal override bool ContainsAggregates
        {
            get
            {
                // context can't be aggregate
                return false;
            }
        }

        internal override bool RequiresPostProcessing
        {
            get
            {
                return Scope == ContextScope.Global;
            }
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            ((IVisitor<ContextExpression>)visitor).VisitEnter(this);
            ((IVisitor<ContextExpression>)visitor).VisitLeave(this);
        }

        internal ContextExpression(string identifier)
        {
            this.Scope = ParseScope(identifier);
        }

        internal ContextExpression(ContextScope scope)
        {
            this.Scope = scope;
        }

        internal ContextScope Scope { get; set; }

        private static ContextScope ParseScope(string scope)
        {
            // Enum.Parse runs only for a name found among the root tokens, and it ignores case: if
            // "Global" is a root token, "global" parses to ContextScope.Global. Any other name,
            // including null, returns Variables.
            var parsed = EvaluationContext.Tokens.RootTokens.FirstOrDefault(s => s.Equals(scope, StringComparison.OrdinalIgnoreCase));
            if (parsed != null)
            {
                return (ContextScope)Enum.Parse(typeof(ContextScope), scope, true);
            }

            return ContextScope.Variables;
        }
    }
}
