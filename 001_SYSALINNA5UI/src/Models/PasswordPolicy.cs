using System;
using System.Linq;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// The password rules UserVM states: 7 to 20 characters with a digit, an upper-case letter, a
    /// lower-case letter and a special character; a password expires after MaxAgeDays.
    /// </summary>
    public static class PasswordPolicy
    {
        public const int MaxAgeDays = 90;

        public static bool IsValid(string password)
        {
            return password != null && password.Length >= 7 && password.Length <= 20
                && password.Any(char.IsDigit) && password.Any(char.IsUpper) && password.Any(char.IsLower)
                && password.Any(c => !char.IsLetterOrDigit(c));
        }

        public static bool IsExpired(DateTime lastModified)
        {
            return DateTime.Now - lastModified > TimeSpan.FromDays(MaxAgeDays);
        }
    }
}
