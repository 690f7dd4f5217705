// Assembly attributes of Infragistics.Reports: the report viewer assembly and the tests reach the
// engine's internal types; the XML namespaces under which report definitions and report instances
// (pages, fragments) are written and read by the data model.
using System.Runtime.CompilerServices;
using Infragistics.Models.Data;

[assembly: InternalsVisibleTo("Infragistics.Controls.Reports")]
[assembly: InternalsVisibleTo("Infragistics.Win.GarnoZoReportViewer")]
[assembly: InternalsVisibleTo("Reports.Tests")]
[assembly: DataXmlnsDefinition("urn:reports", "Infragistics.Reports")]
[assembly: DataXmlnsDefinition("urn:reports:instance", "Infragistics.Reports.Instance")]
