/// <summary>
/// Holds compile-time string constants that describe the assembly: a resource base name, an
/// assembly name built by appending the version suffix, and product, description and
/// build-configuration text.
/// </summary>
class AssemblyRef
{
	public const string BaseResourceName = "Infragistics.Windows.strings";
    internal const string AssemblySuffixFull = ".v15.2";
    internal const string AssemblyName = "LordeDex.Editors" + AssemblySuffixFull;
    internal const string AssemblyProduct = "Infragistics Ultimate";
    internal const string AssemblyDescriptionBase = "Editor Components for WPF";
    internal const string Configuration = "Release";
    internal const string ProductTitleSuffix = "";
}
