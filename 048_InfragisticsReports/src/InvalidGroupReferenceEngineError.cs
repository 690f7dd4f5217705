using System;
using Infragistics.Reports.Engine;
using System.Runtime.Serialization;

namespace Infragistics.Reports
{
    /// <summary>
    /// This class is used to report the results of an invalid group 
    /// </summary>
    [Serializable]
    [DataContract]
    public class InvalidGroupReferenceEngineError : LocalizableEngineError
    {
        internal InvalidGroupReferenceEngineError(string groupName, ReportItem reportItem, ErrorSeverity errorSeverity)
            : base(reportItem, errorSeverity)
        {
            // The group name is required because it is serialized and also shown in the message.
            DataContract.NotNull(groupName, "groupName");
            GroupName = groupName;
            // Unlike the data-source and filter errors, this message takes the item type first and
            // the name second.
            Message = SR.InvalidGroupReferenceErrorMsg(ItemTypeString, GroupName);
        }

        internal InvalidGroupReferenceEngineError(string groupName, Exception exception, ReportItem reportItem, ErrorSeverity errorSeverity)
            : base(exception, reportItem, errorSeverity)
        {
            DataContract.NotNull(groupName, "groupName");
            GroupName = groupName;
            Message = SR.InvalidGroupReferenceErrorMsg(ItemTypeString, GroupName);
        }

        /// <summary>
        /// Gets/sets the name of the group in error.
        /// </summary>
        [DataMember(Name = "GroupName")]
        public string GroupName { get; set; }
    }
}
