using System;
using Infragistics.Reports.Engine;
using System.Runtime.Serialization;

namespace Infragistics.Reports
{
    /// <summary>
    /// This class is used to report the results of an invalid group without any group expressions
    /// </summary>
    [Serializable]
    [DataContract]
    public class InvalidGroupWithoutGroupExpressions : LocalizableEngineError
    {
        internal InvalidGroupWithoutGroupExpressions(string groupName, ReportItem reportItem, ErrorSeverity errorSeverity = ErrorSeverity.Error)
            : base(reportItem, errorSeverity)
        {
            DataContract.NotNull(groupName, "groupName");
            GroupName = groupName;
            // A null report item is accepted here, and an empty name stands in for it so the
            // message can still be built.
            ItemName = null == reportItem ? string.Empty : reportItem.Name;
            // This message uses the item's own Name rather than ItemTypeString. Both values are
            // captured once at construction.
            Message = SR.InvalidGroupWithoutGroupExpressions(ItemName, GroupName);
        }

        internal InvalidGroupWithoutGroupExpressions(string groupName, Exception exception, ReportItem reportItem, ErrorSeverity errorSeverity)
            : base(exception, reportItem, errorSeverity)
        {
            DataContract.NotNull(groupName, "groupName");
            GroupName = groupName;
            ItemName = null == reportItem ? string.Empty : reportItem.Name;
            Message = SR.InvalidGroupWithoutGroupExpressions(ItemName, GroupName);
        }

        /// <summary>
        /// Gets/sets the name in this engine error group.
        /// </summary>
        [DataMember(Name = "GroupName")]
        public string GroupName { get; set; }

        /// <summary>
        /// Gets/sets the name in this engine error item.
        /// </summary>

        [DataMember(Name = "ItemName")]
        public string ItemName { get; set; }
    }
}
