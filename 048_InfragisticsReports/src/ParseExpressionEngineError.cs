using System;
using Infragistics.Reports.Engine;
using System.Runtime.Serialization;

namespace Infragistics.Reports
{
    /// <summary>
    /// This class is used to report the results of an invalid parse expression 
    /// </summary>
    [Serializable]
    [DataContract]
    public class ParseExpressionEngineError : LocalizableEngineError
    {
        internal ParseExpressionEngineError(string expression, string parseError, ReportItem reportItem, ErrorSeverity errorSeverity)
            : base(reportItem, errorSeverity)
        {
            // Both strings are required because both are serialized and both go into the message.
            DataContract.NotNull(expression, "expression");
            DataContract.NotNull(parseError, "parseError");
            Expression = expression;
            ParseError = parseError;
            // Argument order is the parse error, then the expression, then the item type. The
            // message is fixed at construction, so it does not follow later changes to Expression
            // or ParseError.
            Message = SR.ParseExpressionErrorMsg( ParseError, Expression, ItemTypeString );
        }

        internal ParseExpressionEngineError(string expression, string parseError, Exception exception, ReportItem reportItem, ErrorSeverity errorSeverity)
            : base(exception, reportItem, errorSeverity)
        {
            DataContract.NotNull(expression, "expression");
            DataContract.NotNull(parseError, "parseError");
            Expression = expression;
            ParseError = parseError;
            Message = SR.ParseExpressionErrorMsg(ParseError, Expression, ItemTypeString);
        }

        #region Members
        /// <summary>
        /// Gets/Sets the expression that is in error.
        /// </summary>
        [DataMember(Name = "Expression")]
        public string Expression { get; set; }

        /// <summary>
        /// Gets/Sets the message reported as a parse error.
        /// </summary>
        [DataMember(Name = "ParseError")]
        public string ParseError { get; set; }
        #endregion Members
    }
}
