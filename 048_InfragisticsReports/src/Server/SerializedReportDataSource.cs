/*
 * Pairs a Guid id with a data source in string form; the contains checks compare entries by this
 * id alone.
 */
using System;
using System.Runtime.Serialization;

namespace Infragistics.Reports.Server
{
    [DataContract]
    [Serializable]
    public class SerializedReportDataSource
    {
        [DataMember]
        public Guid ReportDataSourceId { get; set; }

        [DataMember]
        public string ReportDataSource { get; set; }
    }
}
