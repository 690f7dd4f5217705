// Assembly attributes of the Documents.Excel build (the first commit ships none).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DocumentsExcel.Tests")]
