using System;
using Infragistics.Reports.Engine;
using System.Runtime.Serialization;

namespace Infragistics.Reports
{
    /// <summary>
    /// This class is used to report errors in the report structure. 
    /// </summary>
    [Serializable]
    [DataContract]
    public class ReportStructureEngineError : EngineError
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportStructureEngineError"/> class.
        /// </summary>
        /// <param name="structuralErrorMessage">The structural error message.</param>
        /// <param name="errorSeverity">The error severity.</param>
        public ReportStructureEngineError(string structuralErrorMessage, ErrorSeverity errorSeverity)
            : base( errorSeverity )
        {
            DataContract.NotNull(structuralErrorMessage, "structuralErrorMessage");
            // This overload does not assign Message, so it keeps the base value. The structural
            // text is reachable through StructuralErrorMessage.
            StructuralErrorMessage = structuralErrorMessage;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportStructureEngineError"/> class.
        /// </summary>
        /// <param name="structuralErrorMessage">The structural error message.</param>
        /// <param name="exception">The inner exception wrapped by this engine error.</param>
        /// <param name="errorSeverity">The error severity.</param>
        public ReportStructureEngineError(string structuralErrorMessage, Exception exception, ErrorSeverity errorSeverity = ErrorSeverity.Error)
            : base(exception, errorSeverity)
        {
            DataContract.NotNull(structuralErrorMessage, "structuralErrorMessage");
            StructuralErrorMessage = structuralErrorMessage;
            // In this overload the structural text also becomes Message. Assigning
            // StructuralErrorMessage later does not change Message.
            Message = structuralErrorMessage;
        }

        /// <summary>
        /// Gets/Sets the message appended to the base error message providing additional information. 
        /// </summary>
        [DataMember(Name = "StructuralErrorMessage")]
        public string StructuralErrorMessage { get; set; }

    }
}
