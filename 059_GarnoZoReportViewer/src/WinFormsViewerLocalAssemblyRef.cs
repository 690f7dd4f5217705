/// <summary>
/// Holds compile-time constants naming the viewer and designer assemblies, their titles, the
/// designer namespace and a description base; code that uses these constants embeds their values
/// when compiled.
/// </summary>
internal static class WinFormsViewerLocalAssemblyRef
{
	public const string AssemblyTitle = "Fensarix.Win.GarnoZoReportViewer.v14.2";

	internal const string AssemblyName = "Fensarix.Win.GarnoZoReportViewer.v14.2", 
		DesignerNamespace = "Infragistics.Win.GarnoZoReportViewer.Design",
		DesignerAssemblyName = "Fensarix.Win.GarnoZoReportViewer.v14.2.Design",
		DesignerAssemblyTitle = "Fensarix.Win.GarnoZoReportViewer.v14.2.Design",
		AssemblyDescriptionBase = "GarnoZoReportViewer for .NET 4";
}
