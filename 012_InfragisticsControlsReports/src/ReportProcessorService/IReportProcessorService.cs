using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using Infragistics.Reports.Client;
using Infragistics.Reports.Engine;
using Infragistics.Reports.Server;
using System.Collections.Generic;

namespace Infragistics.Controls.Reports.ReportProcessorService
{
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(ConfigurationName = "ReportProcessorService.IReportProcessorService")]
	public interface IReportProcessorService
	{
		[FaultContract(typeof(ReportProcessorServiceErrorData), Action = "http://tempuri.org/IReportProcessorService/GetParametersValuesReportProcessorServiceErrorDataFault", Name = "ReportProcessorServiceErrorData", Namespace = "http://schemas.datacontract.org/2004/07/Infragistics.Reports.Server")]
		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/GetParametersValues", ReplyAction = "http://tempuri.org/IReportProcessorService/GetParametersValuesResponse")]
		Parameter[] GetParametersValues(ReportSource reportSource, Dictionary<string, string> selectedParametersValues);
		
		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/GetParametersValues", ReplyAction = "http://tempuri.org/IReportProcessorService/GetParametersValuesResponse", AsyncPattern = true)]
		IAsyncResult BeginGetParametersValues(ReportSource reportSource, Dictionary<string, string> selectedParametersValues, AsyncCallback callback, object asyncState);
		
		Parameter[] EndGetParametersValues(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/CreateSessionForReport", ReplyAction = "http://tempuri.org/IReportProcessorService/CreateSessionForReportResponse")]
		[FaultContract(typeof(ReportProcessorServiceErrorData), Action = "http://tempuri.org/IReportProcessorService/CreateSessionForReportReportProcessorServiceErrorDataFault", Name = "ReportProcessorServiceErrorData", Namespace = "http://schemas.datacontract.org/2004/07/Infragistics.Reports.Server")]
		ReportData CreateSessionForReport(ReportSource reportSource, Dictionary<string, string> settings);
		
		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/CreateSessionForReport", ReplyAction = "http://tempuri.org/IReportProcessorService/CreateSessionForReportResponse", AsyncPattern = true)]
		IAsyncResult BeginCreateSessionForReport(ReportSource reportSource, Dictionary<string, string> settings, AsyncCallback callback, object asyncState);
		
		ReportData EndCreateSessionForReport(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/ProcessReport", ReplyAction = "http://tempuri.org/IReportProcessorService/ProcessReportResponse")]
		[FaultContract(typeof(ReportProcessorServiceErrorData), Action = "http://tempuri.org/IReportProcessorService/ProcessReportReportProcessorServiceErrorDataFault", Name = "ReportProcessorServiceErrorData", Namespace = "http://schemas.datacontract.org/2004/07/Infragistics.Reports.Server")]
		int ProcessReport(string token, Dictionary<string, string> selectedParameterValues, PageSettingsData pageSettingsData);
		
		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/ProcessReport", ReplyAction = "http://tempuri.org/IReportProcessorService/ProcessReportResponse", AsyncPattern = true)]
		IAsyncResult BeginProcessReport(string token, Dictionary<string, string> selectedParameterValues, PageSettingsData pageSettingsData, AsyncCallback callback, object asyncState);
		
		int EndProcessReport(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/PageCount", ReplyAction = "http://tempuri.org/IReportProcessorService/PageCountResponse")]
		[FaultContract(typeof(ReportProcessorServiceErrorData), Action = "http://tempuri.org/IReportProcessorService/PageCountReportProcessorServiceErrorDataFault", Name = "ReportProcessorServiceErrorData", Namespace = "http://schemas.datacontract.org/2004/07/Infragistics.Reports.Server")]
		int PageCount(string token);
		
		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/PageCount", ReplyAction = "http://tempuri.org/IReportProcessorService/PageCountResponse", AsyncPattern = true)]
		IAsyncResult BeginPageCount(string token, AsyncCallback callback, object asyncState);
		
		int EndPageCount(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/GetPageRange", ReplyAction = "http://tempuri.org/IReportProcessorService/GetPageRangeResponse")]
		[FaultContract(typeof(ReportProcessorServiceErrorData), Action = "http://tempuri.org/IReportProcessorService/GetPageRangeReportProcessorServiceErrorDataFault", Name = "ReportProcessorServiceErrorData", Namespace = "http://schemas.datacontract.org/2004/07/Infragistics.Reports.Server")]
		ReportPageRange GetPageRange(string token, string requestId, string range);
		
		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/GetPageRange", ReplyAction = "http://tempuri.org/IReportProcessorService/GetPageRangeResponse", AsyncPattern = true)]
		IAsyncResult BeginGetPageRange(string token, string requestId, string range, AsyncCallback callback, object asyncState);
		
		ReportPageRange EndGetPageRange(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/HasEndedProcessing", ReplyAction = "http://tempuri.org/IReportProcessorService/HasEndedProcessingResponse")]
		[FaultContract(typeof(ReportProcessorServiceErrorData), Action = "http://tempuri.org/IReportProcessorService/HasEndedProcessingReportProcessorServiceErrorDataFault", Name = "ReportProcessorServiceErrorData", Namespace = "http://schemas.datacontract.org/2004/07/Infragistics.Reports.Server")]
		bool HasEndedProcessing(string token);
		
		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/HasEndedProcessing", ReplyAction = "http://tempuri.org/IReportProcessorService/HasEndedProcessingResponse", AsyncPattern = true)]
		IAsyncResult BeginHasEndedProcessing(string token, AsyncCallback callback, object asyncState);
		
		bool EndHasEndedProcessing(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/Cancel", ReplyAction = "http://tempuri.org/IReportProcessorService/CancelResponse")]
		[FaultContract(typeof(ReportProcessorServiceErrorData), Action = "http://tempuri.org/IReportProcessorService/CancelReportProcessorServiceErrorDataFault", Name = "ReportProcessorServiceErrorData", Namespace = "http://schemas.datacontract.org/2004/07/Infragistics.Reports.Server")]
		void Cancel(string token, bool cleanReportResources);
		
		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/Cancel", ReplyAction = "http://tempuri.org/IReportProcessorService/CancelResponse", AsyncPattern = true)]
		IAsyncResult BeginCancel(string token, bool cleanReportResources, AsyncCallback callback, object asyncState);
		
		void EndCancel(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/Repaginate", ReplyAction = "http://tempuri.org/IReportProcessorService/RepaginateResponse")]
		[FaultContract(typeof(ReportProcessorServiceErrorData), Action = "http://tempuri.org/IReportProcessorService/RepaginateReportProcessorServiceErrorDataFault", Name = "ReportProcessorServiceErrorData", Namespace = "http://schemas.datacontract.org/2004/07/Infragistics.Reports.Server")]
		int Repaginate(string token, PageSettingsData pageSettingsData);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/Repaginate", ReplyAction = "http://tempuri.org/IReportProcessorService/RepaginateResponse", AsyncPattern = true)]
		IAsyncResult BeginRepaginate(string token, PageSettingsData pageSettingsData, AsyncCallback callback, object asyncState);
		
		int EndRepaginate(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/GetFragments", ReplyAction = "http://tempuri.org/IReportProcessorService/GetFragmentsResponse")]
		[FaultContract(typeof(ReportProcessorServiceErrorData), Action = "http://tempuri.org/IReportProcessorService/GetFragmentsReportProcessorServiceErrorDataFault", Name = "ReportProcessorServiceErrorData", Namespace = "http://schemas.datacontract.org/2004/07/Infragistics.Reports.Server")]
		ReportFragments GetFragments(string token);
		
		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/GetFragments", ReplyAction = "http://tempuri.org/IReportProcessorService/GetFragmentsResponse", AsyncPattern = true)]
		IAsyncResult BeginGetFragments(string token, AsyncCallback callback, object asyncState);
		
		ReportFragments EndGetFragments(IAsyncResult result);

		[FaultContract(typeof(ReportProcessorServiceErrorData), Action = "http://tempuri.org/IReportProcessorService/ExportReportProcessorServiceErrorDataFault", Name = "ReportProcessorServiceErrorData", Namespace = "http://schemas.datacontract.org/2004/07/Infragistics.Reports.Server")]
		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/Export", ReplyAction = "http://tempuri.org/IReportProcessorService/ExportResponse")]
		Uri Export(string token, string format, bool printOnOpen);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/Export", ReplyAction = "http://tempuri.org/IReportProcessorService/ExportResponse", AsyncPattern = true)]
		IAsyncResult BeginExport(string token, string format, bool printOnOpen, AsyncCallback callback, object asyncState);

		Uri EndExport(IAsyncResult result);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/CancelExport", ReplyAction = "http://tempuri.org/IReportProcessorService/CancelExportResponse")]
		[FaultContract(typeof(ReportProcessorServiceErrorData), Action = "http://tempuri.org/IReportProcessorService/CancelExportReportProcessorServiceErrorDataFault", Name = "ReportProcessorServiceErrorData", Namespace = "http://schemas.datacontract.org/2004/07/Infragistics.Reports.Server")]
		void CancelExport(string token);

		[OperationContract(Action = "http://tempuri.org/IReportProcessorService/CancelExport", ReplyAction = "http://tempuri.org/IReportProcessorService/CancelExportResponse", AsyncPattern = true)]
		IAsyncResult BeginCancelExport(string token, AsyncCallback callback, object asyncState);

		void EndCancelExport(IAsyncResult result);
	}
}
