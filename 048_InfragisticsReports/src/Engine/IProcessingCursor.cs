using System;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Internal model that represents a cursor for processing data. 
	/// Aggregates <see cref="IReportItemProcessor"/> instances.
	/// </summary>
	internal partial interface IProcessingCursor
	{
		/// <summary>
		/// Current status across the aggregated processors.
		/// </summary>
		ProcessingStatus ProcessingStatus { get; }

		/// <summary>
		/// Gets the number of processors this cursor encapsulates.
		/// </summary>
		Int32 Count { get; }

		/// <summary>
		/// Flag indicating whether the current cursor has any processors left to process data with.
		/// </summary>
		Boolean HasMore { get; }

		/// <summary>
		/// Moves the cursor.
		/// It will request the next available <see cref="IReportItemProcessor"/> and begins processing its <see cref="Instance.ReportItem"/> instance.
		/// </summary>
		/// <param name="boundaries">Boundaries for processing.</param>
		/// <param name="stepAction">Step action to be invoked when the processor begins a processing step.</param>
		void Next(Rectangle boundaries, Action<Instance.ReportItem, ProcessingStatus> stepAction);

		/// <summary>
		/// Restarts the internal enumerator (or any other processing context).
		/// </summary>
		void Restart();

		/// <summary>
		/// Returns the processor that is ment to be used.
		/// </summary>
		IReportItemProcessor CurrentProcessor { get; }
	}
}
