// Stand-in for the sign-in SDK's reachability checks of the vendor's account website and licence
// API. Neither service exists for this build, so both report unreachable and nothing is contacted.
namespace SawtoothOpenId.Desktop
{
    public static class InternetServices
    {
        public static bool IsAccountWebsiteAvailable
        {
            get { return false; }
        }

        public static bool IsLicenseApiAvailable
        {
            get { return false; }
        }
    }
}
