// The AreComparables overload of EvaluatorHelper (a partial class of the first commit) that its
// comparison operators call with the helper type first and no file holds.
using System;

namespace Infragistics.Reports.Expressions
{
	internal partial class EvaluatorHelper
	{
		private static bool AreComparables(Type helperType, object leftOp, object rightOp)
		{
			return AreComparables((dynamic)leftOp, (dynamic)rightOp);
		}
	}
}
