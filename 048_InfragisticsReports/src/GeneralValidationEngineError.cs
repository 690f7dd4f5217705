using System; 
using Infragistics.Reports.Engine;
using System.Runtime.Serialization;

namespace Infragistics.Reports
{

    /// <summary>
    /// This class is used to report the results of a general validation error (catch all error for reporting 
    /// errors at the document model level previously not reported as specific <see cref="EngineError"/> types).
    /// </summary>
    [Serializable]
    [DataContract]
    public class GeneralValidationEngineError : EngineError
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralValidationEngineError"/> class.
        /// </summary>
        /// <param name="errorSeverity">The error severity.</param>
        public GeneralValidationEngineError(ErrorSeverity errorSeverity)
            : base(errorSeverity)
        {
            // Every instance gets the same resource message, so instances cannot be told apart by
            // Message alone.
            Message = SR.GeneralValidationErrorMsg;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralValidationEngineError"/> class.
        /// </summary>
        /// <param name="exception">The inner exception the error is wrapping.</param>
        /// <param name="errorSeverity">The error severity.</param>
        public GeneralValidationEngineError(Exception exception, ErrorSeverity errorSeverity)
            : base(exception, errorSeverity)
        {
            // Same fixed message as the other constructor; any detail travels only in the wrapped
            // exception.
            Message = SR.GeneralValidationErrorMsg;
        }

    }
}
