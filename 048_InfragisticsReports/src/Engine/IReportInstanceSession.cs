using System;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Represents a report instance session info engine service.
    /// </summary>
    internal partial interface IReportInstanceSession : IEngineService, IDisposable
    {
        /// <summary>
        /// Identifier of the session; ProcessingFinished records whether processing has completed.
        /// </summary>
        string SessionId { get; }
        Boolean ProcessingFinished { get; set; }
        void Cancel();

		/// <summary>
		/// Releases the session's resources and returns the outcome as a Boolean.
		/// </summary>
		Boolean Cleanup();
    }
}
