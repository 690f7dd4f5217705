/*
 * Evaluates the inclusive comparisons >= and <= for the expression evaluator and returns a boxed
 * bool. Both operands are passed by ref through FixDecimals, then compared with CompareTo when
 * AreComparables accepts them, or otherwise with the dynamic operator plus a null rule. A
 * RuntimeBinderException is rethrown as InvalidOperationException.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Infragistics.Reports.Expressions
{
    internal partial class EvaluatorHelper
    {
        #region Protected Methods

        protected static object GreaterThanOrEqual(object left, object right)
		{
			try {
				dynamic leftValue = left;
				dynamic rightValue = right;

				FixDecimals(ref leftValue, ref rightValue);


				if (AreComparables(typeof(EvaluatorHelper), leftValue, rightValue))
				{
					return leftValue.CompareTo(rightValue) >= 0;
				}
				else {
					// A null left always yields false, and a null right with a non-null left
					// yields true, so null >= null is false while 5 >= null is true.
					return (leftValue != null) && (rightValue == null || leftValue >= rightValue);
				}

			} catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) {
				// Raised when dynamic binding finds no operator or CompareTo for the runtime
				// operand types.
				throw new System.InvalidOperationException(SR.ExpressionsIncompatibleOperands);
			}
        }

        #endregion//Protected Methods


        #region Protected Methods

        protected static object LessThanOrEqual(object left, object right)
		{
			try {
				dynamic leftValue = left;
				dynamic rightValue = right;

				FixDecimals(ref leftValue, ref rightValue);


				if (AreComparables(typeof(EvaluatorHelper), leftValue, rightValue))
				{
					return leftValue.CompareTo(rightValue) <= 0;
				}
				else {
					// Mirror of the greater-or-equal rule: a null right yields false, and a null
					// left with a non-null right yields true, so null <= 5 is true.
					return (rightValue != null) && (leftValue == null || leftValue <= rightValue);
				}

			} catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) {
				throw new System.InvalidOperationException(SR.ExpressionsIncompatibleOperands);
			}
        }

        #endregion//Protected Methods
    }
}
