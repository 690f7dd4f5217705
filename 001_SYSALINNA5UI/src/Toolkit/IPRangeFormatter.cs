using System;
using System.Linq;

namespace SYSALIN.Toolkit
{
    /// <summary>
    /// Reads the six ways a target is written: a single address ("10.0.0.1"), from-to
    /// ("10.0.0.1-10.0.0.9", or "10.0.0.1-9" as the scanner writes it), address and mask
    /// ("10.0.0.0/255.255.255.0"), CIDR ("10.0.0.0/24"), wildcard ("10.0.*.*") and a host name
    /// or URL ("www.example.com"). From and To are the first and last address covered.
    /// </summary>
    public static class IPRangeFormatter
    {
        public static bool IsValidIPRange(string ipRange)
        {
            return IsSingleFormat(ipRange) || IsFromToFormat(ipRange) || IsNessusFromToFormat(ipRange)
                || IsMaskFormat(ipRange) || IsCIDRFormat(ipRange) || IsWildcardFormat(ipRange) || IsURLFormat(ipRange);
        }

        public static bool IsSingleFormat(string ipRange)
        {
            return IPFormatter.IsValidIP(ipRange);
        }

        public static bool IsFromToFormat(string ipRange)
        {
            string[] parts = Split(ipRange, '-');
            return parts != null && IPFormatter.IsValidIP(parts[0]) && IPFormatter.IsValidIP(parts[1])
                && IPFormatter.ToNumber(parts[0]) <= IPFormatter.ToNumber(parts[1]);
        }

        /// <summary>"10.0.0.1-9": the end is the last number of the address only.</summary>
        public static bool IsNessusFromToFormat(string ipRange)
        {
            string[] parts = Split(ipRange, '-');
            int last;
            return parts != null && IPFormatter.IsValidIP(parts[0]) && parts[1].All(char.IsDigit)
                && int.TryParse(parts[1], out last) && last <= 255 && last >= int.Parse(parts[0].Split('.')[3]);
        }

        public static bool IsMaskFormat(string ipRange)
        {
            string[] parts = Split(ipRange, '/');
            return parts != null && IPFormatter.IsValidIP(parts[0]) && IPFormatter.IsValidIP(parts[1])
                && PrefixOf(IPFormatter.ToNumber(parts[1])) >= 0;
        }

        public static bool IsCIDRFormat(string ipRange)
        {
            string[] parts = Split(ipRange, '/');
            int prefix;
            return parts != null && IPFormatter.IsValidIP(parts[0]) && parts[1].Length > 0 && parts[1].All(char.IsDigit)
                && int.TryParse(parts[1], out prefix) && prefix <= 32;
        }

        public static bool IsWildcardFormat(string ipRange)
        {
            if (string.IsNullOrWhiteSpace(ipRange) || !ipRange.Contains("*")) return false;
            string[] parts = ipRange.Split('.');
            return parts.Length == 4 && parts.All(p => p == "*" || IPFormatter.IsValidIP(p + ".0.0.0"));
        }

        /// <summary>A host name or an http(s) address that is not written as an IP range.</summary>
        public static bool IsURLFormat(string ipRange)
        {
            if (string.IsNullOrWhiteSpace(ipRange) || ipRange.Contains("*")) return false;
            Uri uri;
            if (Uri.TryCreate(ipRange, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                return true;
            return Uri.CheckHostName(ipRange) == UriHostNameType.Dns && ipRange.Any(char.IsLetter);
        }

        public static string GetFrom(string ipRange)
        {
            uint from, to;
            return Bounds(ipRange, out from, out to) ? IPFormatter.ToText(from) : null;
        }

        public static string GetTo(string ipRange)
        {
            uint from, to;
            return Bounds(ipRange, out from, out to) ? IPFormatter.ToText(to) : null;
        }

        /// <summary>The address before the slash of a mask or CIDR range.</summary>
        public static string GetBase(string ipRange)
        {
            return IsMaskFormat(ipRange) || IsCIDRFormat(ipRange) ? ipRange.Split('/')[0] : null;
        }

        /// <summary>The dotted mask of a mask or CIDR range.</summary>
        public static string GetMask(string ipRange)
        {
            if (IsMaskFormat(ipRange)) return ipRange.Split('/')[1];
            if (IsCIDRFormat(ipRange)) return IPFormatter.ToText(MaskOf(int.Parse(ipRange.Split('/')[1])));
            return null;
        }

        /// <summary>The prefix length of a CIDR or mask range.</summary>
        public static string GetCIDR(string ipRange)
        {
            if (IsCIDRFormat(ipRange)) return ipRange.Split('/')[1];
            if (IsMaskFormat(ipRange)) return PrefixOf(IPFormatter.ToNumber(ipRange.Split('/')[1])).ToString();
            return null;
        }

        /// <summary>How many hosts the range names; a host name counts one.</summary>
        public static int GetCount(string ipRange)
        {
            if (IsURLFormat(ipRange)) return 1;
            if (IsWildcardFormat(ipRange)) return (int)Math.Min(int.MaxValue, Math.Pow(256, ipRange.Split('.').Count(p => p == "*")));
            uint from, to;
            if (!Bounds(ipRange, out from, out to)) return 0;
            return (int)Math.Min(int.MaxValue, (long)to - from + 1);
        }

        /// <summary>True when the two ranges share an address (host names: the same name).</summary>
        public static bool IsOverlay(string left, string right)
        {
            uint lf, lt, rf, rt;
            if (Bounds(left, out lf, out lt) && Bounds(right, out rf, out rt))
                return lf <= rt && rf <= lt;
            return IsURLFormat(left) && IsURLFormat(right) && string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True when every address of the right range is in the left one.</summary>
        public static bool IsLeftIncludeRight(string left, string right)
        {
            uint lf, lt, rf, rt;
            if (Bounds(left, out lf, out lt) && Bounds(right, out rf, out rt))
                return lf <= rf && rt <= lt;
            return IsURLFormat(left) && IsURLFormat(right) && string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
        }

        private static bool Bounds(string ipRange, out uint from, out uint to)
        {
            from = to = 0;
            if (IsSingleFormat(ipRange))
            {
                from = to = IPFormatter.ToNumber(ipRange);
            }
            else if (IsFromToFormat(ipRange))
            {
                string[] parts = ipRange.Split('-');
                from = IPFormatter.ToNumber(parts[0]);
                to = IPFormatter.ToNumber(parts[1]);
            }
            else if (IsNessusFromToFormat(ipRange))
            {
                string[] parts = ipRange.Split('-');
                from = IPFormatter.ToNumber(parts[0]);
                to = (from & 0xFFFFFF00u) | uint.Parse(parts[1]);
            }
            else if (IsMaskFormat(ipRange) || IsCIDRFormat(ipRange))
            {
                uint mask = IPFormatter.ToNumber(GetMask(ipRange));
                from = IPFormatter.ToNumber(GetBase(ipRange)) & mask;
                to = from | ~mask;
            }
            else if (IsWildcardFormat(ipRange))
            {
                from = IPFormatter.ToNumber(ipRange.Replace("*", "0"));
                to = IPFormatter.ToNumber(ipRange.Replace("*", "255"));
            }
            else
            {
                return false;
            }
            return true;
        }

        private static string[] Split(string ipRange, char separator)
        {
            if (string.IsNullOrWhiteSpace(ipRange)) return null;
            string[] parts = ipRange.Split(separator);
            return parts.Length == 2 ? parts : null;
        }

        private static uint MaskOf(int prefix)
        {
            return prefix == 0 ? 0u : uint.MaxValue << (32 - prefix);
        }

        /// <summary>The prefix length of a contiguous mask, or -1.</summary>
        private static int PrefixOf(uint mask)
        {
            for (int prefix = 0; prefix <= 32; prefix++)
                if (MaskOf(prefix) == mask) return prefix;
            return -1;
        }
    }
}
