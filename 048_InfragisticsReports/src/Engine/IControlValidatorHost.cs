using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Defines the mechanism used to resolve the control triads (model/processor/validator).
	/// </summary>
	internal partial interface IControlValidatorHost
	{
		/// <summary>
		/// Returns a <see cref="IReportItemValidator"/> instance for the corresponding <see cref="ReportItem"/>.
		/// </summary>
		/// <param name="reportItem">Reference to a target control (project model <see cref="ReportItem"/> instance).</param>
		/// <returns>A validator instance for the given report item.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
		IReportItemValidator GetValidatorFor(ReportItem reportItem);

		/// <summary>
		/// Returns the binding errors found for the item; an empty sequence means none.
		/// </summary>
		IEnumerable<EngineError> ValidateBindings(ReportItem item);

		/// <summary>
		/// forDataContext selects validation of the expression as a data context rather than a
		/// value.
		/// </summary>
		IEnumerable<EngineError> ValidateExpression(ReportItem item, string expression, bool forDataContext);
	}
}
