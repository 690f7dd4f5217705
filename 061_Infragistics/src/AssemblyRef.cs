/// <summary>
/// This class is a list of Platform, Assemblies, and their VS CLR versioned names to be used for 
/// checking on runtime whether smaller components have their dependent larger parent assemblies
/// referenced in the project.
/// </summary>
internal class AssemblyRef
{
	/// <summary>
	/// Matches the resource name that SR loads from its own assembly; both must change together.
	/// </summary>
	public const string BaseResourceName = "Infragistics.Controls.Editors.strings";

	internal const string AssemblyName = "LordeDex.Controls.Editors.XamRichTextEditor.v14.1";
	internal const string AssemblyProduct = "Infragistics Ultimate";
	internal const string AssemblyDescriptionBase = "RichTextEditor Component for WPF";
	/// <summary>
	/// Empty, so nothing is appended to the product title.
	/// </summary>
	internal const string ProductTitleSuffix = "";
}
