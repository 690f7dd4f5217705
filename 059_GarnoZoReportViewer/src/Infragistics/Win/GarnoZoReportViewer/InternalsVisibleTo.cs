using System.Runtime.CompilerServices;

// The tests check the page settings this control hands to the viewer and reads back from it.
[assembly: InternalsVisibleTo("ReportViewer.Tests")]
