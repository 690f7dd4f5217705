using System;
using System.Dynamic;
namespace Infragistics.Reports.Expressions {
 /// <summary>
 /// Helper class for Evaluator
 /// </summary>
 internal partial class EvaluatorHelper {

  #region Methods

  #region Methods (Static)

  #region Methods (Protected Static)

  /// <summary>
  /// Compares two values for greater than
  /// </summary>
  /// <param name="left">Left value to compare</param>
  /// <param name="right">Right value to compare</param>
  /// <returns>True if left is greater than right</returns>
  protected static object GreaterThan(object left, object right) {
   try {
    dynamic l = left;
    dynamic r = right;

    // FixDecimals runs before the comparable check so both operands are brought into line first;
    // it may replace l and r, which is why they are passed by ref.
    FixDecimals(ref l, ref r);

    // If both values are comparable use CompareTo method
    if (AreComparables(l, r)) {
     return l.CompareTo(r) > 0;
    }

    // A null left is never greater, and a non-null left is always greater than null, so missing
    // values sort smallest.
    return l != null && (r == null || l > r);
   }
   catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) {
    // Operands the dynamic binder cannot compare surface as this error instead of a binder
    // exception.
    throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
   }
  }

  /// <summary>
  /// Compares two values for lesser than
  /// </summary>
  /// <param name="left">Left value to compare</param>
  /// <param name="right">Right value to compare</param>
  /// <returns>True if left is lesser than right</returns>
  protected static object LessThan(object left, object right) {
   try {
    dynamic l = left;
    dynamic r = right;

    FixDecimals(ref l, ref r);

    // If both values are comparable use CompareTo method
    if (AreComparables(l, r)) {
     return l.CompareTo(r) < 0;
    }

    // Mirrors GreaterThan: null is less than any non-null value, and null is never less than null.
    return r != null && (l == null || l < r);

   }
   catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) {
    throw new InvalidOperationException(SR.ExpressionsIncompatibleOperands);
   }
  }
  #endregion Methods (Protected Static)
  #endregion Methods (Static)
  #endregion Methods
 }
}
