/*
 * Checks function calls in an expression tree against the functions registered in an evaluation
 * context and reports problems to a shared ErrorManager. A call passes when the context has its
 * name and some overload takes the same number of arguments; the call is then marked aggregate or
 * not. Validate runs the walk and returns the manager's error list, which also holds any errors
 * recorded there earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Expressions
{
    internal class ValidatorVisitor : ExpressionVisitorBase
    {
        public ValidatorVisitor(IEvaluationContext context, ErrorManager errorManager)
        {
            DataContract.NotNull(context, "context");
            DataContract.NotNull(errorManager, "errorManager");

            this.Context = context;
            this.ErrorManager = errorManager;
        }

        public override void VisitEnter(FunctionCallExpression expression)
        {
            DataContract.NotNull(expression, "expression");

            // Calls on another expression, such as obj.Foo(), are skipped; only unqualified or
            // context-qualified calls are checked against the registered functions.
            if (expression.PrimaryExpression == null ||
                expression.PrimaryExpression is ContextExpression)
            {
                ICollection<FunctionCall> overloads;
                // The name is upper-cased with the invariant culture before lookup, so keys must
                // be stored in that form. On a miss an error is recorded and the arity check is
                // skipped.
                if (!this.Context.Functions.TryGetValue(
                    expression.FunctionName.Value.ToUpperInvariant(), out overloads))
                {
                    this.ErrorManager.SemErr(SR.InvalidFunctionErrorMsg(expression.FunctionName.Value));
                    return;
                }

                // A call without an argument list counts as zero arguments.
                int argumentCount = expression.Arguments != null
                    ? expression.Arguments.Arguments.Count
                    : 0;

                // An overload with null Parameters counts as taking no parameters. Foo(1, 2)
                // passes only if some overload has exactly two.
                if (!overloads.Any(f => argumentCount == (f.Parameters != null ? f.Parameters.Count : 0)))
                {
                    this.ErrorManager.SemErr(SR.ParameterCountMismatchAtErrorMsg(expression));
                    return;
                }

                // The flag is taken from the first overload, not from the overload that matched
                // the argument count.
                expression.IsAggregate = overloads.First().IsAggregate;
            }
        }

        internal IList<ExpressionError> Validate(Expression expression)
        {
            expression.Accept(this);
            return this.ErrorManager.Errors;
        }

        private IEvaluationContext Context { get; set; }
        private ErrorManager ErrorManager { get; set; }
    }

}
