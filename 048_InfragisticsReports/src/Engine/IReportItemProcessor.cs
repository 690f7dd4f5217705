using Infragistics.Models.Data;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
	internal partial interface IReportItemProcessor
	{
		ProcessingStatus ProcessingStatus { get; }

		/// <summary>
		/// Gets the RTE definition that we are processing.
		/// </summary>
		ReportItem ReportItemDefinition { get; }

		/// <summary>
		/// Begins a sequence of processing steps until all the data from the binding to the processor has been processed or a break hint is available.
		/// <para>A boundaries rectangle is passed in as a indicator over what volume will the processing step have.</para>
		/// <para>The result of each processing step is added to an internal <see cref="ReportItem"/> hierarchy as a processed instance item.</para>
		/// </summary>
		/// <param name="boundaries"></param>
		/// <returns></returns>
		Infragistics.Reports.Instance.ReportItem ProcessItem(Rectangle boundaries);

		/// <summary>
		/// Sets the cancellation flag for the processor.
		/// </summary>
		void Cancel();
		
		/// <summary>
		/// Restarts various properties of a processor, in order be in a state that is suitable for another cycle of <see cref="ProcessItem"/> invokations.
		/// </summary>
		void Restart();
	}
}
