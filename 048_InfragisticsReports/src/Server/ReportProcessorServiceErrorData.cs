/*
 * Turns a server-side exception into a data-contract object that holds its message, its optional
 * full text and any engine errors it carried, ready to send to a client. The KnownType list lets
 * DataContractSerializer write and read the concrete EngineError subclasses stored in
 * EngineErrorsList. An instance of a subclass that is not on the list cannot be serialized through
 * this contract.
 */
using System.Linq;
using System.Runtime.Serialization;

using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Server
{
    /// <summary>
    /// Represents a report error to be transferred to the client.
    /// </summary>
    [DataContract]
    [KnownType(typeof(RepaginateEngineError))]
    [KnownType(typeof(CreateNewSessionEngineError))]
    [KnownType(typeof(DataEngineError))]
    [KnownType(typeof(ExporterEngineError))]
    [KnownType(typeof(GetFragmentsEngineError))]
    [KnownType(typeof(GetPageCountEngineError))]
    [KnownType(typeof(GetPageEngineError))]
    [KnownType(typeof(GetPageRangeEngineError))]
    [KnownType(typeof(GetParametersEngineError))]
    [KnownType(typeof(InvalidSessionEngineError))]
    [KnownType(typeof(ParameterValueEngineError))]
    [KnownType(typeof(PlannerEngineError))]
    [KnownType(typeof(ProcessingReportEngineError))]
    [KnownType(typeof(ReadPageEngineError))]
    [KnownType(typeof(PostProcessingExpressionLocationEngineError))]
    [KnownType(typeof(ReportDefinitionEngineError))]
    [KnownType(typeof(ReportStorageEngineError))]
    [KnownType(typeof(RuntimeDataSourceEngineError))]
    [KnownType(typeof(WritePageEngineError))]
    [KnownType(typeof(BindingEngineError))]
    [KnownType(typeof(CannotCreateRecordsEngineError))]
    [KnownType(typeof(CannotReadReportEngineError))]
    [KnownType(typeof(ReportDefinitionDownloadTimeoutEngineError))]
    [KnownType(typeof(ReportDefinitionNotFoundEngineError))]
    [KnownType(typeof(ReportItemProcessorEngineError))]
    [KnownType(typeof(CancelExecutionEngineError))]
    [KnownType(typeof(GeneralValidationEngineError))]
    [KnownType(typeof(InvalidPageRangeEngineError))]
    [KnownType(typeof(RecursiveParameterDefinitionEngineError))]
    [KnownType(typeof(ReportStructureEngineError))]
    [KnownType(typeof(ChartInvalidLabelMemberPathEngineError))]
    [KnownType(typeof(ChartInvalidValueMemberPathEngineError))]
    [KnownType(typeof(ChartMemberPathEngineError))]
    [KnownType(typeof(DataSourceNotFoundEngineError))]
    [KnownType(typeof(EmptyDataSourceEngineError))]
    [KnownType(typeof(InvalidDataSourceReferenceEngineError))]
    [KnownType(typeof(InvalidFilterEngineError))]
    [KnownType(typeof(InvalidGroupReferenceEngineError))]
    [KnownType(typeof(InvalidGroupWithoutGroupExpressions))]
    [KnownType(typeof(ParseExpressionEngineError))]
    public class ReportProcessorServiceErrorData
    {
        // Message is always copied from ex; includeDetail decides whether Detail gets
        // ex.ToString(), which adds the exception type and stack trace, or an empty string.
        public ReportProcessorServiceErrorData(System.Exception ex, bool includeDetail)
        {
            DataContract.NotNull(ex, "ex");

            // Only an InternalEngineException carries engine errors; for any other exception type
            // this cast yields null, and the error list ends up empty.
            var internalEngineException = ex as InternalEngineException;

            this.Message = ex.Message;
            this.Detail = includeDetail ? ex.ToString() : string.Empty;
            // The result is never null: any other exception type, or an InternalEngineException
            // whose Errors is null, gives a zero-length array, so clients can loop over it without
            // a null check. ToArray copies the errors as they are at this moment.
            this.EngineErrorsList = internalEngineException != null && internalEngineException.Errors != null 
                                        ? internalEngineException.Errors.ToArray() 
                                        : new EngineError[] { };
        }

        /// <summary>
        /// Gets/Sets the exception message.
        /// </summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Gets/Sets the exception details.
        /// </summary>
        [DataMember]
        public string Detail { get; set; }

        /// <summary>
        /// Gets/Sets the list of all errors retrieved by the engine processing.
        /// </summary>
        [DataMember]
        public EngineError[] EngineErrorsList { get; set; }
    }
}
