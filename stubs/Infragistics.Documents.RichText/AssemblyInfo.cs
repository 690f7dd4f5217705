// Assembly attributes of Infragistics.Documents.RichText (no AssemblyInfo is in the first commit).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("RichText.Tests")]
