namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// This service is the abstraction for the cancellation cooperation mechanism.
	/// </summary>
	internal partial interface ICancellationManager : IEngineService
	{
		/// <summary>
		/// Interacts with the cancellation cooperation mechanism.
		/// </summary>
		void Cancel();

		/// <summary>
		/// Flag which represents the cancellation status.
		/// </summary>
		bool IsCanceled { get; }
	}
}
