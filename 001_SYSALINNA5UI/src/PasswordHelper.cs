/*
 * Hashes a password with SHA-256 into a lowercase hex string, or returns null for empty or
 * whitespace input.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SYSALIN.NA5.UI
{
    public static class PasswordHelper
    {
        private static HashAlgorithm algorithm = SHA256.Create();

        public static string Hash(string password)
        {
            if (string.IsNullOrWhiteSpace(password))
            {
                return null;

            }
            var pBytes = algorithm.ComputeHash(ASCIIEncoding.ASCII.GetBytes(password));
            StringBuilder hex = new StringBuilder();
            foreach (byte b in pBytes)
            {
                // Bytes are not zero-padded, so 0x0A gives "a" and 0x1F gives "1f", and the output
                // is 32 to 64 characters long.
                hex.Append(Convert.ToString(b, 16));
            }

            return hex.ToString();
        }
    }
}
