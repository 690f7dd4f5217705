using System;
using System.Globalization;

namespace Infragistics.Reports.Expressions
{
    partial class EvaluatorHelper
    {
        /// <summary>
        /// Helper function for lazily evaluating 'And' (&&) expressions.
        /// </summary>
        protected static object LazyAnd(object left, object right, object p)
        {
            // When p is a runtime evaluation context, operands are delegates taking that context;
            // otherwise they take p itself, passed dynamically.
            IRuntimeEvaluationContext context = p as IRuntimeEvaluationContext;
            if(context != null)
            {
                // Operand results go through Convert.ToBoolean, so a null result becomes false and
                // a string must read "True" or "False"; other values may throw.
                var leftValue = Convert.ToBoolean( ((Func<IRuntimeEvaluationContext, object>)left)(context), CultureInfo.InvariantCulture);
                
                // The right delegate runs only when the left is true, so its side effects and
                // failures happen only then.
                if (leftValue)
                { // left && right
                    var rightValue = Convert.ToBoolean(((Func<IRuntimeEvaluationContext, object>)right)(context), CultureInfo.InvariantCulture);
                    leftValue = rightValue;
                }

                return leftValue;
            }

            // The dynamic argument makes the delegate call bind at run time.
            var leftVal = Convert.ToBoolean(((Func<object, object>)left)((dynamic)p), CultureInfo.InvariantCulture);

            if (leftVal)
            { // left && right
                var rightVal = Convert.ToBoolean(((Func<object, object>)right)((dynamic)p), CultureInfo.InvariantCulture);
                leftVal = rightVal;

            }
            return leftVal;

        }
        
        /// <summary>
        /// Helper function for lazily evaluating 'Or' (||) expressions.
        /// </summary>
        protected static object LazyOr(object left, object right, object p)
        {
            IRuntimeEvaluationContext context = p as IRuntimeEvaluationContext;
            if (context != null)
            {
                var leftValue = Convert.ToBoolean(((Func<IRuntimeEvaluationContext, object>)left)(context), CultureInfo.InvariantCulture);

                // The right delegate runs only when the left is false; a true left returns true
                // without touching it.
                if (!leftValue)
                { // left || right
                    var rightValue = Convert.ToBoolean(((Func<IRuntimeEvaluationContext, object>)right)(context), CultureInfo.InvariantCulture);
                
                    leftValue = rightValue;
                }

                return leftValue;
            }


            var leftVal = Convert.ToBoolean(((Func<object, object>)left)((dynamic)p), CultureInfo.InvariantCulture);

            if (!leftVal)
            { // left || right
                var rightVal = Convert.ToBoolean(((Func<object, object>)right)((dynamic)p), CultureInfo.InvariantCulture);
                
                leftVal = rightVal;

            }
            return leftVal;

        }
        
        /// <summary>
        /// Compares two expression operands with "&&" operator behavior. Uses dynamic invocation for unsupported by LINQ types.
        /// </summary>
        /// <param name="left">The left operand in the && comparison.</param>
        /// <param name="right">The right operand in the && comparison.</param>
        /// <exception cref="InvalidOperationException">Thrown in case the two specified operands are of incompatible types.</exception>
        protected static object And(object left, object right)
        {
            dynamic leftValue;
            dynamic rightValue;
            try
            {
                // A null operand counts as false, so And(null, x) behaves as And(false, x).
                leftValue = left ?? false;
                rightValue = right ?? false;
                // On dynamic values && binds at run time: for bools it gives the usual result, and
                // other types use their own false/true and & operators.
                dynamic final = leftValue && rightValue;
                return final;
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
            {
                throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
            }
        }

        /// <summary>
        /// Compares two expression operands with "||" operator behavior. Uses dynamic invocation for unsupported by LINQ types.
        /// </summary>
        /// <param name="left">The left operand in the || comparison.</param>
        /// <param name="right">The right operand in the || comparison.</param>
        /// <exception cref="InvalidOperationException">Thrown in case the two specified operands are of incompatible types.</exception>
        protected static object Or(object left, object right)
        {
            dynamic leftValue;
            dynamic rightValue;
            try
            {
                // A null operand counts as false, so Or(null, true) returns true.
                leftValue = left ?? false;
                rightValue = right ?? false;
                // On dynamic values || binds at run time: for bools it gives the usual result, and
                // other types use their own true/false and | operators.
                dynamic final = leftValue || rightValue;
                return final;
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
            {
                throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
            }
        }
    }
}
