using System.Runtime.CompilerServices;

// The WinForms viewer wrapper sets the viewer's internal paper settings members.
[assembly: InternalsVisibleTo("Infragistics.Win.GarnoZoReportViewer")]
