using System.Collections.Generic;

namespace Infragistics.Reports.Engine
{
	internal partial interface IReportItemValidator
	{
		/// <summary>
		/// Validates the RTE control.
		/// </summary>
		/// <returns>All encountered erorrs during the validation.</returns>
		IEnumerable<EngineError> Validate();
	}
}
