// Stands in for the engine errors of the reports assembly that no file of the first commit holds
// (EngineError, LocalizableEngineError, the leaf errors the engine raises and those the service's
// error data lists as known types); written from their callers and from the existing error classes
// that derive from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Engine
{
	/// <summary>An error found while validating or processing a report; errors can hold child errors.</summary>
	[Serializable]
	[DataContract]
	public class EngineError
	{
		private List<EngineError> _childErrors;

		public EngineError()
		{
			this.Severity = ErrorSeverity.Fatal;
		}

		public EngineError(string message)
			: this()
		{
			this.Message = message;
		}

		public EngineError(Exception exception)
			: this()
		{
			this.Message = exception != null ? exception.Message : null;
			this.ExceptionMessage = this.Message;
		}

		public EngineError(ErrorSeverity severity)
		{
			this.Severity = severity;
		}

		public EngineError(Exception exception, ErrorSeverity severity)
			: this(exception)
		{
			this.Severity = severity;
		}

		public EngineError(string message, ErrorSeverity severity)
		{
			this.Message = message;
			this.Severity = severity;
		}

		[DataMember(Name = "Message")]
		public string Message { get; set; }

		[DataMember(Name = "Severity")]
		public ErrorSeverity Severity { get; set; }

		[DataMember(Name = "ExceptionMessage")]
		public string ExceptionMessage { get; set; }

		[DataMember(Name = "ChildErrors")]
		public EngineError[] ChildErrors
		{
			get { return _childErrors == null ? new EngineError[0] : _childErrors.ToArray(); }
			set { _childErrors = value == null ? null : new List<EngineError>(value); }
		}

		public void AddChildErrors(IEnumerable<EngineError> errors)
		{
			if (_childErrors == null)
				_childErrors = new List<EngineError>();
			_childErrors.AddRange(errors);
		}

		public override string ToString()
		{
			return this.Message;
		}
	}

	/// <summary>An error about a report item; its message names the item type.</summary>
	[Serializable]
	[DataContract]
	public class LocalizableEngineError : EngineError
	{
		internal LocalizableEngineError(ReportItem reportItem, ErrorSeverity errorSeverity)
			: base((string)null, errorSeverity)
		{
			this.ItemTypeString = reportItem != null ? reportItem.GetType().Name : string.Empty;
			this.ReportItemName = reportItem != null ? reportItem.Name : string.Empty;
		}

		internal LocalizableEngineError(Exception exception, ReportItem reportItem, ErrorSeverity errorSeverity)
			: this(reportItem, errorSeverity)
		{
			this.ExceptionMessage = exception != null ? exception.Message : null;
		}

		[DataMember(Name = "ItemTypeString")]
		public string ItemTypeString { get; set; }

		[DataMember(Name = "ReportItemName")]
		public string ReportItemName { get; set; }
	}

	[Serializable]
	[DataContract]
	public class RepaginateEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class CreateNewSessionEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class ExporterEngineError : EngineError
	{
		public ExporterEngineError(Exception exception) : base("Exporter: " + (exception != null ? exception.Message : string.Empty)) { this.ExceptionMessage = exception != null ? exception.Message : null; }
	}

	[Serializable]
	[DataContract]
	public class GetFragmentsEngineError : EngineError
	{
		public GetFragmentsEngineError(Exception exception) : base("Get fragments: " + (exception != null ? exception.Message : string.Empty)) { this.ExceptionMessage = exception != null ? exception.Message : null; }
	}

	[Serializable]
	[DataContract]
	public class GetPageCountEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class GetPageEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class GetPageRangeEngineError : EngineError
	{
		public GetPageRangeEngineError(Exception exception) : base("Get page range: " + (exception != null ? exception.Message : string.Empty)) { this.ExceptionMessage = exception != null ? exception.Message : null; }
	}

	[Serializable]
	[DataContract]
	public class GetParametersEngineError : EngineError
	{
		public GetParametersEngineError(Exception exception) : base("Get parameters: " + (exception != null ? exception.Message : string.Empty)) { this.ExceptionMessage = exception != null ? exception.Message : null; }
	}

	[Serializable]
	[DataContract]
	public class InvalidSessionEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class PlannerEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class ProcessingReportEngineError : EngineError
	{
		public ProcessingReportEngineError(Exception exception) : base("Processing report: " + (exception != null ? exception.Message : string.Empty)) { this.ExceptionMessage = exception != null ? exception.Message : null; }
	}

	[Serializable]
	[DataContract]
	public class ReadPageEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class ReportDefinitionEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class ReportStorageEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class RuntimeDataSourceEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class WritePageEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class CannotCreateRecordsEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class CannotReadReportEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class ReportDefinitionDownloadTimeoutEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class ReportDefinitionNotFoundEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class CancelExecutionEngineError : EngineError
	{
	}

	[Serializable]
	[DataContract]
	public class InvalidPageRangeEngineError : EngineError
	{
		public InvalidPageRangeEngineError() : base("Invalid page range.") { }
	}
}

namespace Infragistics.Reports
{
	[Serializable]
	[DataContract]
	public class ChartInvalidLabelMemberPathEngineError : LocalizableEngineError
	{
		internal ChartInvalidLabelMemberPathEngineError(ReportItem reportItem, ErrorSeverity errorSeverity)
			: base(reportItem, errorSeverity)
		{
			this.Message = string.Format(CultureInfo.InvariantCulture, "Chart invalid label member path in {0} '{1}'.", this.ItemTypeString, this.ReportItemName);
		}
	}

	[Serializable]
	[DataContract]
	public class ChartInvalidValueMemberPathEngineError : LocalizableEngineError
	{
		internal ChartInvalidValueMemberPathEngineError(ReportItem reportItem, ErrorSeverity errorSeverity)
			: base(reportItem, errorSeverity)
		{
			this.Message = string.Format(CultureInfo.InvariantCulture, "Chart invalid value member path in {0} '{1}'.", this.ItemTypeString, this.ReportItemName);
		}
	}

	[Serializable]
	[DataContract]
	public class ChartMemberPathEngineError : LocalizableEngineError
	{
		internal ChartMemberPathEngineError(ReportItem reportItem, ErrorSeverity errorSeverity)
			: base(reportItem, errorSeverity)
		{
			this.Message = string.Format(CultureInfo.InvariantCulture, "Chart member path in {0} '{1}'.", this.ItemTypeString, this.ReportItemName);
		}
	}

	[Serializable]
	[DataContract]
	public class EmptyDataSourceEngineError : LocalizableEngineError
	{
		internal EmptyDataSourceEngineError(ReportItem reportItem, ErrorSeverity errorSeverity)
			: base(reportItem, errorSeverity)
		{
			this.Message = string.Format(CultureInfo.InvariantCulture, "Empty data source in {0} '{1}'.", this.ItemTypeString, this.ReportItemName);
		}
	}

	[Serializable]
	[DataContract]
	public class ReportItemProcessorEngineError : EngineError
	{
		internal ReportItemProcessorEngineError(ModelItem item)
			: base(string.Format(CultureInfo.InvariantCulture, "Report item processor failed for {0}.", item != null ? item.GetType().Name : string.Empty))
		{
		}
	}

	[Serializable]
	[DataContract]
	public class DataEngineError : EngineError
	{
		internal DataEngineError(string dataContext, ErrorSeverity errorSeverity)
			: base(string.Format(CultureInfo.InvariantCulture, "Data of '{0}' could not be read.", dataContext), errorSeverity)
		{
			this.DataContext = dataContext;
		}

		internal DataEngineError(string dataContext, Exception exception, ErrorSeverity errorSeverity)
			: this(dataContext, errorSeverity)
		{
			this.ExceptionMessage = exception != null ? exception.Message : null;
		}

		[DataMember(Name = "DataContext")]
		public string DataContext { get; set; }
	}

	[Serializable]
	[DataContract]
	public class BindingEngineError : DataEngineError
	{
		internal BindingEngineError(string dataContext, ModelItem item, ErrorSeverity errorSeverity)
			: base(dataContext, errorSeverity)
		{
			this.Message = string.Format(CultureInfo.InvariantCulture, "Bindings of '{0}' could not be evaluated.", dataContext);
		}

		internal BindingEngineError(string dataContext, ModelItem item, Exception exception, ErrorSeverity errorSeverity)
			: this(dataContext, item, errorSeverity)
		{
			this.ExceptionMessage = exception != null ? exception.Message : null;
		}
	}

	[Serializable]
	[DataContract]
	public class DataSourceNotFoundEngineError : EngineError
	{
		internal DataSourceNotFoundEngineError(string dataSourceName, ErrorSeverity errorSeverity)
			: base(string.Format(CultureInfo.InvariantCulture, "Data source '{0}' not found.", dataSourceName), errorSeverity)
		{
			this.DataSourceName = dataSourceName;
		}

		internal DataSourceNotFoundEngineError(string dataSourceName, string parameterName, ErrorSeverity errorSeverity)
			: base(string.Format(CultureInfo.InvariantCulture, "Data source '{0}' of parameter '{1}' not found.", dataSourceName, parameterName), errorSeverity)
		{
			this.DataSourceName = dataSourceName;
		}

		[DataMember(Name = "DataSourceName")]
		public string DataSourceName { get; set; }
	}

	[Serializable]
	[DataContract]
	public class ParameterValueEngineError : EngineError
	{
		internal ParameterValueEngineError(string parameterName, ErrorSeverity errorSeverity)
			: base(string.Format(CultureInfo.InvariantCulture, "Invalid value for parameter '{0}'.", parameterName), errorSeverity)
		{
			this.ParameterName = parameterName;
		}

		[DataMember(Name = "ParameterName")]
		public string ParameterName { get; set; }
	}
}
