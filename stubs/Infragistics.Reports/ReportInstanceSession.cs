// Stands in for the engine's report instance session service, which no file of the first commit
// holds; written for real from its callers (the processor, the parameters helper, the instance
// builder and the post-processor), in the form of the other engine services.
using System;
using System.ComponentModel.Composition;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// The session of one report instance: whether its processing has finished, and the release
	/// of its stored resources. As with the cancel flag, a server session shares the finished flag
	/// with its other processes through the storage.
	/// </summary>
	[EngineService(typeof(IReportInstanceSession))]
	internal class ReportInstanceSession : ServiceModelFacade<IReportInstanceSession>, IReportInstanceSession
	{
		private const string ProcessingFinishedFlag = "PROCESSING_FINISHED";

		private bool processingFinished;

		[ImportingConstructor]
		public ReportInstanceSession(IServiceModelManager serviceModel)
			: base(serviceModel)
		{
		}

		public string SessionId
		{
			get { return this.Configuration.SessionId; }
		}

		public bool ProcessingFinished
		{
			get { return this.Configuration.IsServerProcessing ? this.ReportStorage.IsTurnedOn(ProcessingFinishedFlag) : this.processingFinished; }
			set
			{
				this.processingFinished = value;
				if (!this.Configuration.IsServerProcessing)
					return;
				if (value)
					this.ReportStorage.TurnOn(ProcessingFinishedFlag);
				else
					this.ReportStorage.Turnoff(ProcessingFinishedFlag);
			}
		}

		public void Cancel()
		{
			this.CancelationStatus.Cancel();
		}

		/// <summary>
		/// A run still in progress keeps its resources, unless it was canceled; the caller then
		/// cancels it instead.
		/// </summary>
		public bool Cleanup()
		{
			if (!this.ProcessingFinished && !this.CancelationStatus.IsCanceled)
				return false;

			this.ReportStorage.CleanupCurrentSession();
			return true;
		}

		public void Dispose()
		{
		}
	}
}
