using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Infragistics.Reports.Expressions
{
    internal partial class EvaluatorHelper
    {
        #region Mandatory operations

        /// <summary>
        /// Computes left % right through dynamic dispatch, so the operands' runtime types pick the
        /// operator; a null operand counts as 0.
        /// </summary>
        protected static object Modulo(object left, object right)
        {
            try
            {
                var varLeft = left ?? 0;
                var varRight = right ?? 0;
                // Both operands go through FixDecimals by reference before the zero test, so the
                // test and % both see the adjusted values.
                FixDecimals(ref varLeft, ref varRight);

                // A zero divisor never reaches %: 0 % 0 returns NaN and, for example, 5 % 0
                // returns negative infinity, so integer operands don't throw
                // DivideByZeroException.
                if ((dynamic)varRight == 0)
                    return (dynamic)varLeft == 0 ? double.NaN : double.NegativeInfinity;
                else
                    return (dynamic)varLeft % (dynamic)varRight;
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException ee)
            {
                // Binder failures, such as % between a string and a number, are rethrown as
                // InvalidOperationException with the incompatible-operands resource message.
                throw new InvalidOperationException(Infragistics.Reports.SR.ExpressionsIncompatibleOperands);
            }
        }

        protected static object Power(object left, object right)
        {
            try
            {
                var varLeft = left ?? 0;
                var varRight = right ?? 0;

                // Both operands are converted to double, so Power(2, 3) returns the double 8 even
                // for integers; with null as 0, Power(null, 0) is Math.Pow(0, 0), which is 1.
                return Math.Pow((double)(dynamic)varLeft, (double)(dynamic)varRight);
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException ee)
            {
                throw new InvalidOperationException(Infragistics.Reports.SR.ExpressionsIncompatibleOperands);
            }
        }

        protected static object LeftShift(object left, object right)
        {
            try
            {
                var varLeft = left ?? 0;
                var varRight = right ?? 0;

                // Only the shift count is cast to int; the left value keeps its runtime type, so
                // the result type follows it, e.g. 1 << 3 gives 8.
                return (dynamic)varLeft << (int)(dynamic)varRight;
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException ee)
            {
                throw new InvalidOperationException(Infragistics.Reports.SR.ExpressionsIncompatibleOperands);
            }
        }

        protected static object RightShift(object left, object right)
        {
            try
            {
                var varLeft = left ?? 0;
                var varRight = right ?? 0;

                // For a signed int, -8 >> 1 gives -4, because C# >> is arithmetic on signed types.
                return (dynamic)varLeft >> (int)(dynamic)varRight;
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException ee)
            {
                throw new InvalidOperationException(Infragistics.Reports.SR.ExpressionsIncompatibleOperands);
            }
        }

        /// <summary>
        /// Turns a LIKE pattern into a regex: % becomes .* and _ becomes ., anchored by ^ and $ and
        /// matched case-insensitively, so "ab%" matches "ABC". Both values are converted with the
        /// invariant culture.
        /// </summary>
        protected static object Like(object left, object right)
        {
            Regex re = new Regex("^" + Convert.ToString(right, System.Globalization.CultureInfo.InvariantCulture).Replace("%", ".*").Replace("_", ".") + "$",
                                 RegexOptions.IgnoreCase);
            return re.IsMatch(Convert.ToString(left, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Nulls are not replaced by 0 here. When AreComparables accepts the pair, CompareTo
        /// returning 0 decides equality; otherwise the dynamic == operator does.
        /// </summary>
        protected static object Equal(object left, object right)
        {
            try
            {
                object varLeft = left;
                object varRight = right;
                FixDecimals(ref varLeft, ref varRight);

                if (AreComparables((dynamic)varLeft, (dynamic)varRight))
                    return ((dynamic)varLeft).CompareTo((dynamic)varRight) == 0;
                else
                    return (dynamic)varLeft == (dynamic)varRight;
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException ee)
            {
                throw new InvalidOperationException(Infragistics.Reports.SR.ExpressionsIncompatibleOperands);
            }
        }

        /// <summary>
        /// Gives the opposite of Equal: CompareTo != 0 for comparable pairs, dynamic != otherwise.
        /// </summary>
        protected static object NotEqual(object left, object right)
        {
            try
            {
                object varLeft = left;
                object varRight = right;
                FixDecimals(ref varLeft, ref varRight);

                if (AreComparables((dynamic)varLeft, (dynamic)varRight))
                    return ((dynamic)varLeft).CompareTo((dynamic)varRight) != 0;
                else
                    return (dynamic)varLeft != (dynamic)varRight;
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException ee)
            {
                throw new InvalidOperationException(Infragistics.Reports.SR.ExpressionsIncompatibleOperands);
            }
        }
        #endregion
    }
}
