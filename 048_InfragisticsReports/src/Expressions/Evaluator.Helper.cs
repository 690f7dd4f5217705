using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Reports.Expressions
{
    /// <summary>
    /// Contains helper methods that are needed by the Evaluator.
    /// </summary>
    internal partial class EvaluatorHelper
    {
    }

    /// <summary>
    /// Carries the name of a property that could not be resolved, so it can be reported by name.
    /// </summary>
    internal struct InvalidProperty
    {
        public string FieldName;

        /// <summary>
        /// Returns the name of the invalid property.
        /// </summary>
        /// <returns>Name of the invalid property.</returns>
        public override string ToString()
        {
            return this.FieldName;
        }
    }

    /// <summary>
    /// Carries the name of a method that could not be resolved; ToString yields that name for error
    /// text.
    /// </summary>
    internal struct InvalidMethod
    {
        public string MethodName;

        /// <summary>
        /// Returns the name of the invalid method.
        /// </summary>
        /// <returns>Name of the invalid method.</returns>
        public override string ToString()
        {
            return this.MethodName;
        }
    }
}
