using System;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// Event arguments for the UltraReportViewer PrintFinished event
	/// </summary>
	public class PrintFinishedEventArgs : EventArgs
	{

		/// <summary>
		/// Each constructor sets only one outcome, so an error result always reports Canceled as
		/// false and a cancellation result leaves Error null.
		/// </summary>
		internal PrintFinishedEventArgs(Exception error)
		{
			this.Error = error;
		}

		internal PrintFinishedEventArgs(bool canceled)
		{
			this.Canceled = canceled;
		}

		/// <summary>
		/// The error that occurred during printing (if any)
		/// </summary>
		public Exception Error { get; private set; }

		/// <summary>
		/// True if the print job was cancelled by the user
		/// </summary>
		public Boolean Canceled { get; private set; }

	}
}
