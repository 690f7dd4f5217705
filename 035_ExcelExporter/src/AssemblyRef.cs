/// <summary>
/// Holds compile-time string constants describing this assembly: its name, product, description,
/// build configuration and title suffix, plus the base name used to look up string resources.
/// </summary>
internal class AssemblyRef
{
    public const string BaseResourceName = "Infragistics.Windows.DataPresenter.ExcelExporter.strings";
    internal const string AssemblyName = "LordeDex.DataPresenter.ExcelExporter.v16.1";
    internal const string AssemblyProduct = "Infragistics Ultimate";
    internal const string AssemblyDescriptionBase = "Data Presentation Excel Exporting Component for WPF";
    internal const string Configuration = "Release";
    internal const string ProductTitleSuffix = "";
}
