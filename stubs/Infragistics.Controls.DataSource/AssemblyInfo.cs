// Assembly attributes of Infragistics.Controls.DataSource (no AssemblyInfo is in the first commit).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DataSource.Tests")]
