/*
 * Divides two dynamic expression operands, treating null as 0. A zero divisor gives NaN when the
 * dividend is also 0, and positive infinity otherwise. A binder failure on incompatible types
 * becomes InvalidOperationException.
 */
using System;
using Microsoft.CSharp.RuntimeBinder;

namespace Infragistics.Reports.Expressions
{
	internal partial class EvaluatorHelper
	{
		#region Protected Methods
		protected static dynamic Divide(dynamic left, dynamic right)
        {
            try
            {
                dynamic leftVal = left ?? 0;
                dynamic rightVal = right ?? 0;

                FixDecimals(ref leftVal, ref rightVal);

                // Multiplying by 1.0 makes two integers divide as double, so 7 and 2 give 3.5
                // rather than 3; the branch taken when AnyDecimal is true divides directly.
                return (rightVal == 0) ? (leftVal == 0) ? double.NaN : double.PositiveInfinity : AnyDecimal(leftVal, rightVal) ? leftVal / rightVal : leftVal * 1.0 / rightVal;
            }
            catch (RuntimeBinderException)
            {
                throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
            }
        }

		protected static dynamic IntegralDivide(dynamic left, dynamic right)
        {
            try
            {
				dynamic leftVal = left ?? 0;
                dynamic rightVal = right ?? 0;

				FixDecimals(ref leftVal, ref rightVal);
                // Here integer operands keep integer division, so 7 and 2 give 3.
                return (rightVal == 0) ? (leftVal == 0) ? double.NaN : double.PositiveInfinity : AnyDecimal(leftVal, rightVal) ? Truncate(Convert.ToDouble(leftVal / rightVal)) : leftVal / rightVal;
            }
            catch (RuntimeBinderException)
            {
                throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
            }
		}
		#endregion
	}
}
