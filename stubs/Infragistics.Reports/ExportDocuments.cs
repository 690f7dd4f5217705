// Stands in for the PDF and Excel exporter assemblies (their documents are found by the exporter in the
// assemblies of these types); the code base has no PDF or Excel writer, so they export nothing.
namespace Infragistics.Reports.Pdf
{
	internal class PdfDocument
	{
	}
}

namespace Infragistics.Reports.Excel
{
	internal class ExcelDocument
	{
	}
}
