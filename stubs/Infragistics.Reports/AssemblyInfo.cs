// Assembly attributes of Infragistics.Reports: the report viewer assembly and the tests reach the
// engine's internal types.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Infragistics.Controls.Reports")]
[assembly: InternalsVisibleTo("Reports.Tests")]
