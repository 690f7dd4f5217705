// Stand-in for the sign-in SDK's claim helpers (SawtoothOpenId.Extensions). The claim type names
// are this stand-in's own; a claim that is missing throws, as reading an absent claim does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Claims;

namespace SawtoothOpenId.Extensions
{
    public static class ClaimsExtensions
    {
        public const string ContactIdClaimType = "contact_id";
        public const string AccessTokenClaimType = "access_token";
        public const string RefreshTokenExpiresAtClaimType = "refresh_token_expires_at";

        public static string GetContactId(this ClaimsPrincipal principal)
        {
            return principal.FindFirst(ContactIdClaimType)?.Value;
        }

        public static string GetAccessToken(this ClaimsPrincipal principal)
        {
            return principal.FindFirst(AccessTokenClaimType)?.Value;
        }

        public static DateTime GetRefreshTokenExpiresAt(this ClaimsPrincipal principal)
        {
            var claim = principal.Claims.First(c => c.Type == RefreshTokenExpiresAtClaimType);
            return DateTime.Parse(claim.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        public static IEnumerable<Claim> ToClaims(this IEnumerable<Tuple<string, string>> tuples)
        {
            return tuples.Select(t => new Claim(t.Item1, t.Item2)).ToList();
        }

        public static IEnumerable<Tuple<string, string>> ToTuples(this IEnumerable<Claim> claims)
        {
            return claims.Select(c => Tuple.Create(c.Type, c.Value)).ToList();
        }
    }
}
