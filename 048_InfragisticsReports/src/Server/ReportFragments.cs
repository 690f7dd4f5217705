/*
 * A serializable payload of byte-array fragments plus the serialized data sources that go with
 * them, with a check for whether a given data source id is already present.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Infragistics.Reports.Server
{
    [DataContract]
    [Serializable]
    public class ReportFragments
    {
        [DataMember]
        public IList<byte[]> Fragments { get; set; }

        [DataMember]
        public IList<SerializedReportDataSource> SerializedReportDataSources { get; set; }

        /// <summary>
        /// Matches by ReportDataSourceId alone and ignores the ReportDataSource text; an empty list
        /// returns false, and a null list makes the foreach throw.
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
