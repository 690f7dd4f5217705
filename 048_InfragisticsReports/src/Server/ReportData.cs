/*
 * A serializable message that pairs a Token string with a ReportDefinition string.
 */
using System.Runtime.Serialization;

namespace Infragistics.Reports.Server
{
    [DataContract]
    public class ReportData
    {
        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string ReportDefinition { get; set; }
    }
}
