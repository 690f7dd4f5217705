/*
 * Callback pair passed to asynchronous IReportProcessor calls: Result receives the value,
 * AsyncError receives an exception.
 */
using System;

namespace Infragistics.Reports.Engine
{
	public interface IAsyncReportProcessorAction<T>
	{
		Action<T> Result { get; set; }

		Action<Exception> AsyncError { get; set; }
	}
}
