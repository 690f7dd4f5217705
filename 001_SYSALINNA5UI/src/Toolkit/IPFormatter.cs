using System;
using System.Linq;

namespace SYSALIN.Toolkit
{
    /// <summary>Checks and converts dotted IPv4 addresses.</summary>
    public static class IPFormatter
    {
        /// <summary>True for four dot-separated decimal numbers of 0 to 255.</summary>
        public static bool IsValidIP(string ip)
        {
            if (string.IsNullOrWhiteSpace(ip)) return false;
            string[] parts = ip.Split('.');
            if (parts.Length != 4) return false;
            foreach (string part in parts)
            {
                int value;
                if (part.Length == 0 || part.Length > 3 || !part.All(char.IsDigit)) return false;
                if (!int.TryParse(part, out value) || value > 255) return false;
            }
            return true;
        }

        public static uint ToNumber(string ip)
        {
            return ip.Split('.').Aggregate(0u, (n, part) => (n << 8) | uint.Parse(part));
        }

        public static string ToText(uint number)
        {
            return string.Join(".", new[] { number >> 24, (number >> 16) & 255, (number >> 8) & 255, number & 255 });
        }
    }
}
