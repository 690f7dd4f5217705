// Stand-in for the licence API client of the sign-in SDK (SawtoothOpenId.Desktop.ClientApi). The
// licence server it stands for always refuses: every request fails as unauthorized.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRASATEC.Application.Licensing;

namespace SawtoothOpenId.Desktop.ClientApi
{
    public interface ILicenseApiClient
    {
        Task<GetLicensesResult> GetLicensesAsync(string contactId);
    }

    public class GetLicensesResult
    {
        public IEnumerable<License> Licenses { get; set; }
    }

    public class LicenseApiClient : ILicenseApiClient
    {
        public const string RefusedMessage = "The licence server refused the request.";

        public LicenseApiClient(string accessToken, bool useHttps)
        {
        }

        public Task<GetLicensesResult> GetLicensesAsync(string contactId)
        {
            return Task.FromException<GetLicensesResult>(new UnauthorizedAccessException(RefusedMessage));
        }
    }
}
