/// <summary>
/// Holds compile-time string constants for assembly metadata (name, product, base description,
/// build configuration and title suffix) plus the base name of the string resources.
/// </summary>
internal class AssemblyRef
{
    public const string BaseResourceName = "Infragistics.Windows.DataPresenter.ExcelExporter.strings";

    internal const string AssemblyName = "LordeDex.DataPresenter.ExcelExporter.v15.1";
    internal const string AssemblyProduct = "Infragistics Ultimate";
    internal const string AssemblyDescriptionBase = "Data Presentation Excel Exporting Component for WPF";  // base description
    internal const string Configuration = "Release";
    internal const string ProductTitleSuffix = "";
}
