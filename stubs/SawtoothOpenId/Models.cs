// Stand-in for the result types of the sign-in SDK's desktop client (SawtoothOpenId.Desktop.Models).
using System.Collections.Generic;
using System.Security.Claims;

namespace SawtoothOpenId.Desktop.Models
{
    public enum AccessTokenValidationResult
    {
        Valid,
        Refreshed,
        Expired
    }

    public class AccessTokenValidation
    {
        public AccessTokenValidation(AccessTokenValidationResult result, IEnumerable<Claim> refreshedClaims)
        {
            Result = result;
            RefreshedClaims = refreshedClaims;
        }

        public AccessTokenValidationResult Result { get; private set; }
        public IEnumerable<Claim> RefreshedClaims { get; private set; }
    }

    public class SignInValidationResult
    {
        public SignInValidationResult(string error, IEnumerable<Claim> claims)
        {
            Error = error;
            Claims = claims;
        }

        public string Error { get; private set; }
        public IEnumerable<Claim> Claims { get; private set; }
    }
}
