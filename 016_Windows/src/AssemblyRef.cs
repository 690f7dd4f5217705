internal class AssemblyRef
{
	/// <summary>
	/// The partial name of the embedded base resource files.
	/// </summary>
	public const string BaseResourceName = "Infragistics.Windows.strings";

	/// <summary>
	/// XPath to the locator node in the data setup xml
	/// </summary>
	internal const string SampleDataXPath = "/SampleData/users/user";

	/// <summary>
	/// Full suffix appended to an assembly base name to form a strong-named reference: version
	/// segment then public key, joined by a comma.
	/// </summary>
	internal const string AssemblySuffixFull = ".v16.1, PublicKey=002400000480000094000000060200000024000052534131000400000100010001afa6285b0af5cdd03aa2b6fdaf33fc4759cf9cd9bcf8b778ae60b9fcf71fc8126b78dbf930519614013b7999297907dd9c00bcc487a14f4c6733fe9adb96c053f005d7148f1666fcb882a0f9ba4307c85694b3322889dab357ad5cefd72ccc45e1b6973bdd2f15b2a300077b8d9de30739200887c5407c8a68c90345cbc4f1";
	/// <summary>
	/// Same value as AssemblySuffixFull, so both constants currently produce identical references;
	/// changing one does not change the other.
	/// </summary>
	internal const string AssemblySuffixFull_SL = ".v16.1, PublicKey=002400000480000094000000060200000024000052534131000400000100010001afa6285b0af5cdd03aa2b6fdaf33fc4759cf9cd9bcf8b778ae60b9fcf71fc8126b78dbf930519614013b7999297907dd9c00bcc487a14f4c6733fe9adb96c053f005d7148f1666fcb882a0f9ba4307c85694b3322889dab357ad5cefd72ccc45e1b6973bdd2f15b2a300077b8d9de30739200887c5407c8a68c90345cbc4f1";
 
	/// <summary>
	/// Must carry the same version segment as the suffixes above, or names built from the two will
	/// disagree.
	/// </summary>
	internal const string AssemblyName = "LordeDex.v16.1";

    /// <summary>
    /// Returns the product name
    /// </summary>
    internal const string AssemblyProduct = 
		"Infragistics Ultimate";
 
	/// <summary>
	/// Base text for the assembly description; the product and version are kept in separate
	/// constants.
	/// </summary>
	internal const string AssemblyDescriptionBase =
		"Shared Components for WPF";

    /// <summary>
    /// Empty, so appending it to a product title leaves the title unchanged.
    /// </summary>
    internal const string ProductTitleSuffix = "";
 }
