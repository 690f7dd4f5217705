// Stands in for the control library's licence provider (core assembly, Infragistics.Windows.Licensing), named by the pivot grid, the spreadsheet and the charts in their LicenseProvider attributes. No licence key exists here, so the provider refuses every licence (LicenseManager.Validate then throws LicenseException).
using System;
using System.ComponentModel;

namespace Infragistics.Windows.Licensing
{
	/// <summary>
	/// Names the product a licensed control belongs to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class UltraLicenseAttribute : Attribute
	{
		public UltraLicenseAttribute(string productName)
		{
			this.ProductName = productName;
		}

		public UltraLicenseAttribute(string productName, WpfProductType productType)
			: this(productName)
		{
			this.ProductType = productType;
		}

		public string ProductName { get; private set; }

		public WpfProductType ProductType { get; private set; }

		/// <summary>The licensed products.</summary>
		public enum WpfProductType
		{
			Unspecified,
			XamPivotGrid,
			IG4_XamDoughnutChart
		}
	}

	/// <summary>
	/// Licence provider of the library's controls. It holds no licence key, so it grants no licence.
	/// </summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
				throw new LicenseException(type, instance, "No valid licence was found for " + (type != null ? type.Name : "this control") + ".");

			return null;
		}
	}
}
