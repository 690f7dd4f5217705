/*
 * Pairs an evaluated value with the errors, if any, raised while computing it.
 */
using Infragistics.Reports.Expressions;
using System.Collections.Generic;
namespace Infragistics.Reports.Expressions
{
    internal class EvaluationResult
    {
        internal object                     Value { get; set; }
        internal IEnumerable<ExpressionError> Errors { get; set; }
    }
}
