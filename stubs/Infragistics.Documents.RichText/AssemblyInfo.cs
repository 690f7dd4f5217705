// Assembly attributes of Infragistics.Documents.RichText (no AssemblyInfo is in the first commit). The rich-text
// editor reads the document's paragraph text.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("RichText.Tests")]
[assembly: InternalsVisibleTo("Infragistics.Controls.Editors.RichText")]
