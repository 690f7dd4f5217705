/*
 * Engine error recording an expression text and the name of the item it is located in, with a
 * message built from both plus the report item's type string. Both constructors make the same null
 * checks and assignments; the second also passes an exception to the base class.
 */
using System;
using Infragistics.Reports.Engine;
using System.Runtime.Serialization;

namespace Infragistics.Reports
{
    /// <summary>
    /// This class is used to report the results of a post processing expression location error 
    /// </summary>
    [Serializable]
    [DataContract]
    public class PostProcessingExpressionLocationEngineError : LocalizableEngineError
    {
        internal PostProcessingExpressionLocationEngineError(string expression, string expressionLocationItem, ReportItem reportItem, ErrorSeverity errorSeverity)
            : base(reportItem, errorSeverity)
        {
            DataContract.NotNull(expression, "expression");
            DataContract.NotNull(expressionLocationItem, "expressionLocationItem");
            // Both properties are assigned before Message is built, because the formatting call
            // reads them; building the message first would pass nulls.
            Expression = expression;
            ExpressionLocationItem = expressionLocationItem;
            // The message arguments go in the order expression, item type, location item, which
            // must match the order the resource text expects.
            Message = SR.PostProcessingExpressionLocationErrorMsg(Expression, ItemTypeString, ExpressionLocationItem);
        }

        internal PostProcessingExpressionLocationEngineError(string expression, string expressionLocationItem, Exception exception, ReportItem reportItem, ErrorSeverity errorSeverity)
            : base(exception, reportItem, errorSeverity)
        {
            DataContract.NotNull(expression, "expression");
            DataContract.NotNull(expressionLocationItem, "expressionLocationItem");
            Expression = expression;
            ExpressionLocationItem = expressionLocationItem;
            Message = SR.PostProcessingExpressionLocationErrorMsg(Expression, ItemTypeString, ExpressionLocationItem);
        }

        #region Members
        /// <summary>
        /// Gets/sets the item associated with the expression being evaluated.
        /// </summary>
        [DataMember(Name = "ExpressionLocationItem")]
        public string ExpressionLocationItem { get; set; }

        /// <summary>
        /// Gets/sets the expression in error.
        /// </summary>
        [DataMember(Name = "Expression")]
        public string Expression { get; set; }
        #endregion Members
    }
}
