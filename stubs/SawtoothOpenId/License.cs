// Stand-in for the licence record that the vendor's licence API client hands out, with its
// signature check. The vendor's signature rule and key are not known here, so Verify never
// finds a licence valid. It is declared in BRASATEC.Application.Licensing because Licensing.cs
// imports System.ComponentModel, whose License would otherwise be the one its lookup finds.
using System;

namespace BRASATEC.Application.Licensing
{
    public class License
    {
        public string ProductID { get; set; }
        public string Product { get; set; }
        public string Size { get; set; }
        public string Serial { get; set; }
        public string User { get; set; }
        public DateTime Expiration { get; set; }

        public LicenseVerification Verify()
        {
            return new LicenseVerification(false);
        }
    }

    public class LicenseVerification
    {
        public LicenseVerification(bool isValid)
        {
            IsValid = isValid;
        }

        public bool IsValid { get; private set; }
    }
}
