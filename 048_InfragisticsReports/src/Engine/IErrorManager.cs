using System.Collections.Generic;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Contract for the Error manager service.
	/// </summary>
	internal interface IErrorManager : IEngineService
	{
		/// <summary>
		/// Adds a new engine error.
		/// </summary>
		/// <param name="engineError">The engine error.</param>
		void AddError(EngineError engineError);

		/// <summary>
		/// Gets the errors found so far in the engine process.
		/// </summary>
		/// <value>The errors.</value>
		IEnumerable<EngineError> Errors { get; }

		/// <summary>
		/// Flag for errors which can result in a disfunction of the engine pipeline.
		/// </summary>
		bool ContainsFatalErrors { get; }
	}
}
