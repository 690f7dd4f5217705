// Stand-in for the sign-in SDK's desktop OpenID Connect client (SawtoothOpenId.Desktop.OICDesktopClient).
// It never signs anyone in: it opens no sign-in window (the code flow ends as if the window was
// closed), it accepts no sign-in response and it finds no access token valid.
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Windows;
using SawtoothOpenId.Desktop.Models;
using Thinktecture.IdentityModel.Client;

namespace SawtoothOpenId.Desktop
{
    public class OICDesktopClient
    {
        public const string SignInUnavailableMessage = "Signing in is not available in this build.";

        public Task<SignInValidationResult> ValidateSignIn(string nonce, string state, AuthorizeResponse response)
        {
            return Task.FromResult(new SignInValidationResult(SignInUnavailableMessage, null));
        }

        public void CreateCodeFlow(string nonce, string state, Window parent, Func<AuthorizeResponse, Task> onauthorizationcode, Func<Task> oncancel)
        {
            oncancel();
        }

        public void CreateCodeFlow(string nonce, string state, IntPtr parent, Func<AuthorizeResponse, Task> onauthorizationcode, Func<Task> oncancel)
        {
            oncancel();
        }

        public Task<AccessTokenValidation> ValidateAccessToken(IEnumerable<Claim> claims)
        {
            return Task.FromResult(new AccessTokenValidation(AccessTokenValidationResult.Expired, null));
        }
    }
}
