using System;
using Infragistics.Reports.Engine;
using System.Runtime.Serialization;

namespace Infragistics.Reports
{
    /// <summary>
    /// This class is used to report the results of an invalid data source reference
    /// </summary>
    [Serializable]
    [DataContract]
    public class InvalidDataSourceReferenceEngineError : LocalizableEngineError
    {
        internal InvalidDataSourceReferenceEngineError(ReportItem reportItem, string dataSourceName, ErrorSeverity errorSeverity)
            : base(reportItem, errorSeverity)
        {
            // The name is required because it is both serialized as DataSourceName and placed in
            // the message.
            DataContract.NotNull(dataSourceName, "dataSourceName");
            DataSourceName = dataSourceName;
            // ItemTypeString depends on the report item handed to the base constructor. The
            // message is built once, so later changes to DataSourceName do not update it.
            Message = SR.InvalidDataSourceReferenceErrorMsg( DataSourceName, ItemTypeString );
        }

        internal InvalidDataSourceReferenceEngineError(Exception exception, ReportItem reportItem, string dataSourceName, ErrorSeverity errorSeverity)
            : base(exception, reportItem, errorSeverity)
        {
            DataContract.NotNull(dataSourceName, "dataSourceName");
            DataSourceName = dataSourceName;
            Message = SR.InvalidDataSourceReferenceErrorMsg(DataSourceName, ItemTypeString);
        }

        /// <summary>
        /// Gets/Sets the name of the data source reference in error.
        /// </summary>
        [DataMember]
        public string DataSourceName { get; set;  }
    }
}
