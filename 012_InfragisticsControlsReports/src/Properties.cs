using System.Runtime.CompilerServices;

// The WinForms viewer wrapper sets the viewer's internal paper and parameter members; the
// parameter panel tests drive the view models' internal loading methods.
[assembly: InternalsVisibleTo("Infragistics.Win.GarnoZoReportViewer")]
[assembly: InternalsVisibleTo("ReportParameters.Tests")]
