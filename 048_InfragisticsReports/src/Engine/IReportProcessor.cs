using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Reports.Client;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Represents a report processor abstraction.
	/// </summary>
	internal partial interface IReportProcessor
	{
		/// <summary>
		/// Occurs when the report processor is trying to access any of its parameters in a certain context.
		/// </summary>
		event EventHandler<ReportProcessorEventArgs> ProcessReportStarted;

		/// <summary>
		/// Occurs when the report processor has accessed all the report parameters needed in a certain context.
		/// </summary>
		event EventHandler<ReportProcessorEventArgs> ProcessReportCompleted;

		/// <summary>
		/// Occurs when the report processor has successfully completed a certain task that revolved around its cancellation logic.
		/// </summary>
		event EventHandler<ReportProcessorEventArgs> CancelProcessingCompleted;

		/// <summary>
		/// Occurs upon completion of a repaginate operation.
		/// </summary>
		event EventHandler<ReportProcessorEventArgs> RepaginationCompleted;

		/// <summary>
		/// Raised as each page becomes available.
		/// </summary>
		event EventHandler<PageAvailableEventArgs> PageAvailable;

		/// <summary>
		/// The definition of the report
		/// </summary>
		Report ReportDefinition { get; }

		/// <summary>
		/// Resolves parameter values from the supplied strings; the result arrives through the
		/// callback.
		/// </summary>
		void GetParametersValues(IDictionary<String, String> parameters, IAsyncReportProcessorAction<IEnumerable<Parameter>> callback);

		/// <summary>
		/// The asynchronous overload reports the page count through the callback; the other
		/// overload runs without a callback.
		/// </summary>
		void ProcessReport(IDictionary<String, String> parameters, PageSettingsData pageSettingsData, IAsyncReportProcessorAction<Int32> callback);

		void ProcessReport(IDictionary<String, String> parameters, PageSettingsData pageSettingsData);

		void PageCount(IAsyncReportProcessorAction<Int32> callback);

		void GetPage(Int32 pageNumber, IAsyncReportProcessorAction<Page> callback);

		/// <summary>
		/// Range is given as a string and parsed by the implementation.
		/// </summary>
		void GetPageRange(String range, IAsyncReportProcessorAction<IEnumerable<Page>> callback);

		/// <summary>
		/// When cleanReportResources is true, the report's resources are released as well.
		/// </summary>
		void CancelProcessing(Boolean cleanReportResources, IAsyncReportProcessorAction<Boolean> callback);

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Explicit login to execute logic is needed.")]
		Boolean HasEndedProcessing();

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Explicit login to execute logic is needed.")]
		Boolean HasEndedRepaginating();

        void HasEndedCancelProcessing(IAsyncReportProcessorAction<Boolean> callback);

		void HasEndedProcessing(IAsyncReportProcessorAction<Boolean> callback);

		void GetFragments(IAsyncReportProcessorAction<IEnumerable<Fragment>> callback);

		/// <summary>
		/// Repaginates with new page settings; the callback receives the resulting page count.
		/// </summary>
		void Repaginate(PageSettingsData pageSettingsData, IAsyncReportProcessorAction<Int32> callback);
		/// <summary>
		/// Closes the processor.
		/// </summary>
		void CloseProcessor();
	}
}
