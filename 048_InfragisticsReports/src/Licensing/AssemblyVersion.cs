namespace Infragistics.Reports.Licensing
{
    /// <summary>
    /// Class that holds constants for the current application's assembly version and attribute values.
    /// </summary>
    public static class AssemblyVersion
    {
        #region Constants

        /// <summary>
        /// Represents the major. minor version of the current assembly.
        /// </summary>
        public const string MajorMinor = "14.2";

        /// <summary>
        /// Represents the build version of the current assembly.
        /// </summary>
        public const string Build = "20142";

        /// <summary>
        /// Represents the revision version of the current assembly.
        /// </summary>
        public const string Revision = "1025";

        /// <summary>
        /// Represents the full version of the current assembly.
        /// </summary>
        public const string Version = "14.2.20142.1025";

        /// <summary>
        /// Represents the file version of the current assembly.
        /// </summary>
        public const string FileVersion = "14.2.20142.1025";

        /// <summary>
        /// Represents the company name attribute for the current assembly.
        /// </summary>
        public const string CompanyName = "Infragistics Inc.";

        /// <summary>
        /// Represents the last year of the copyright for the current assembly.
        /// </summary>
        public const string EndCopyrightYear = "2014";

        /// <summary>
        /// Represents the copyright attribute for the current assembly.
        /// </summary>
        public const string Copyright = "Copyright © 2014";

        /// <summary>
        /// Represents the version of all satellite assemblies for the current assembly.
        /// </summary>
        public const string SatelliteContractVersion = "14.2.0.0";

        /// <summary>
        /// Represents the configuration attribute for the current assembly.
        /// </summary>
        public const string Configuration = "Release";

        /// <summary>
        /// The common prefix for all public WPF assemblies. 
        /// </summary>
        internal const string AssemblyNamePrefix = "LordeDex";

        /// <summary>
        /// The common prefix for all public Silverlight assemblies. 
        /// </summary>
        internal const string SilverlightAssemblyNamePrefix = "InfragisticsSL5";

        /// <summary>
        /// The common suffix for all public assemblies.
        /// </summary>
        internal const string AssemblyNameSuffix = ".v14.2";

        /// <summary>
        /// This is the encoded key we use to sign all internal assemblies.
        /// </summary>
        public const string SignKey = "0024000004800000A12455BF5ED00CA8D917C9D8F0E43A0E0E77E14AC69381D5DA9E5B6D509C49759A1D101C614A7480AC4BA043E339E25AD4779B0E876214FEB9362651A64CAC9D9BC985B0EA74241B43BCCED3C9EA59FDAD99B0BB3C4DF798D50EC1FC554499789E99A2DEE7484C295808D345EE2CEB63F742CB0629FFB5B8A00AFC84A52C8533ED6BBC71FAF3E9FC81EA5C31525B9EB73D1BA6AF3B689787";
        /// <summary>
        /// The models key value is identical to SignKey.
        /// </summary>
        public const string SignKeyModels = "0024000004800000A12455BF5ED00CA8D917C9D8F0E43A0E0E77E14AC69381D5DA9E5B6D509C49759A1D101C614A7480AC4BA043E339E25AD4779B0E876214FEB9362651A64CAC9D9BC985B0EA74241B43BCCED3C9EA59FDAD99B0BB3C4DF798D50EC1FC554499789E99A2DEE7484C295808D345EE2CEB63F742CB0629FFB5B8A00AFC84A52C8533ED6BBC71FAF3E9FC81EA5C31525B9EB73D1BA6AF3B689787";

        /// <summary>
        /// This is the encoded public key token we use to sign all internal assemblies.
        /// </summary>
        public const string PublicKeyToken = "7dd5c3163f2cd0cb";

        /// <summary>
        /// The common suffix for the product title.
        /// </summary>
        internal const string ProductTitleSuffix = "";

        /// <summary>
        /// The common product name.
        /// </summary>
        internal const string AssemblyProduct = "Infragistics Reporting";

        #endregion // Constants
        #region Methods
		#region Public
		#region Static
		#region GetFullName
		/// <summary>
		/// Gets the full assembly name.
		/// </summary>
		/// <param name="name">The assembly name.</param>
		/// <returns></returns>
		internal static string GetFullName(string name)
		{
			// For name "X" this yields "X, Version=14.2.20142.1025, Culture=neutral,
			// PublicKeyToken=7dd5c3163f2cd0cb".
			return name + ", Version=" + Version + ", Culture=neutral, PublicKeyToken=" + PublicKeyToken;
		}
		#endregion // GetFullName
		#endregion // Static
		#endregion // Public
		#endregion // Methods
    }
}
