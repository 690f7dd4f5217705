/*
 * A serializable payload that holds a request id, pages as strings and their serialized data
 * sources; the contains check works the same way as the one in ReportFragments.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Infragistics.Reports.Server
{
    [DataContract]
    [Serializable]
    public class ReportPageRange
    {
        [DataMember]
        public string RequestId { get; set; }

        [DataMember]
        public IList<string> Pages { get; set; }

        [DataMember]
        public IList<SerializedReportDataSource> SerializedReportDataSources { get; set; }

        /// <summary>
        /// A linear scan that compares only Guids, so an entry with the same id but different text
        /// still counts as contained; a null SerializedReportDataSources list makes the loop throw.
        /// </summary>
        internal bool ContainsSerializedReportDataSource(SerializedReportDataSource serializedReportDataSourceToCheck)
        {
            DataContract.NotNull(serializedReportDataSourceToCheck, "serializedReportDataSourceToCheck");

            foreach (SerializedReportDataSource reportDataSource in this.SerializedReportDataSources)
            {
                if (reportDataSource.ReportDataSourceId == serializedReportDataSourceToCheck.ReportDataSourceId)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
