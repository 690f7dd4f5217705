// Licence check of the control library (core assembly types Infragistics.Windows.Licensing and
// Infragistics.Windows.Utilities.ValidateLicense, kept here until the core holds them). The
// licence provider never grants a licence, so a licensed control refuses to be created.
using System;
using System.ComponentModel;

namespace Infragistics.Windows.Licensing
{
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class UltraLicenseAttribute : Attribute
    {
        public UltraLicenseAttribute(string productName)
        {
            ProductName = productName;
        }

        public UltraLicenseAttribute(string productName, WpfProductType productType)
            : this(productName)
        {
            ProductType = productType;
        }

        public string ProductName { get; private set; }

        public WpfProductType ProductType { get; private set; }

        public enum WpfProductType
        {
            Unknown,
            IG4_XamDoughnutChart,
        }
    }

    /// <summary>
    /// Stand-in for the licence provider: there is no licence key or server here, so it grants
    /// no licence.
    /// </summary>
    internal sealed class UltraLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
                throw new LicenseException(type, instance, "No valid licence was found for " + type.Name + ".");

            return null;
        }
    }
}

namespace Infragistics.Windows
{
    internal static partial class Utilities
    {
        /// <summary>
        /// Validates the licence of <paramref name="instance"/> through the licence provider its
        /// class names; throws LicenseException when none is granted.
        /// </summary>
        public static void ValidateLicense(Type type, object instance)
        {
            LicenseManager.Validate(instance.GetType(), instance);
        }

        /// <summary>
        /// Work can be posted to the element's dispatcher while that dispatcher is running.
        /// </summary>
        public static bool AllowsAsyncOperations(object element)
        {
            System.Windows.Threading.DispatcherObject dispatcherObject = element as System.Windows.Threading.DispatcherObject;
            return dispatcherObject != null && dispatcherObject.Dispatcher != null && !dispatcherObject.Dispatcher.HasShutdownStarted;
        }
    }
}
