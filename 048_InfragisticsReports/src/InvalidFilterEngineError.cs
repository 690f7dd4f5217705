/*
 * Engine error carrying the filter expression text and a message built from it and the report
 * item's type string. Both constructors reject a null expression and differ only in passing an
 * exception to the base class.
 */
using System;
using Infragistics.Reports.Engine;
using System.Runtime.Serialization;

namespace Infragistics.Reports
{
    /// <summary>
    /// This class is used to report the results of an invalid filter 
    /// </summary>
    [Serializable]
    [DataContract]
    public class InvalidFilterEngineError : LocalizableEngineError
    {
        #region  Constructors

        internal InvalidFilterEngineError(string filterExpression, ReportItem reportItem, ErrorSeverity errorSeverity)
            : base(reportItem, errorSeverity)
        {
            DataContract.NotNull(filterExpression, "filterExpression");
            FilterExpression = filterExpression;
            // Message is built after FilterExpression is assigned, so it includes the checked
            // text; ItemTypeString comes from the base class, which received reportItem.
            Message = SR.InvalidFilterErrorMsg( FilterExpression, ItemTypeString );
        }

        internal InvalidFilterEngineError(string filterExpression, Exception exception, ReportItem reportItem, ErrorSeverity errorSeverity)
            : base(exception, reportItem, errorSeverity)
        {
            DataContract.NotNull(filterExpression, "filterExpression");
            FilterExpression = filterExpression;
            Message = SR.InvalidFilterErrorMsg(FilterExpression, ItemTypeString);
        }

        #endregion  // Constructors

        #region  Member

        /// <summary>
        /// Gets/Sets the expression that is in error.
        /// </summary>
        [DataMember(Name = "FilterExpression")]
        public string FilterExpression { get; set; }
        #endregion Member
    }
}
