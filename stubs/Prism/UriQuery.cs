// Stand-in for Prism 4's UriQuery: the query part of a navigation URI as name/value pairs.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.Practices.Prism
{
    public class UriQuery
    {
        private readonly List<KeyValuePair<string, string>> _entries = new List<KeyValuePair<string, string>>();

        public UriQuery()
        {
        }

        public UriQuery(string query)
        {
            if (string.IsNullOrEmpty(query))
                return;
            foreach (string pair in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i = pair.IndexOf('=');
                if (i < 0)
                    Add(Uri.UnescapeDataString(pair), string.Empty);
                else
                    Add(Uri.UnescapeDataString(pair.Substring(0, i)), Uri.UnescapeDataString(pair.Substring(i + 1)));
            }
        }

        public string this[string key]
        {
            get
            {
                foreach (KeyValuePair<string, string> entry in _entries)
                    if (entry.Key == key)
                        return entry.Value;
                return null;
            }
        }

        public void Add(string name, string value)
        {
            _entries.Add(new KeyValuePair<string, string>(name, value));
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> entry in _entries)
            {
                sb.Append(sb.Length == 0 ? '?' : '&');
                sb.Append(Uri.EscapeDataString(entry.Key)).Append('=').Append(Uri.EscapeDataString(entry.Value ?? string.Empty));
            }
            return sb.ToString();
        }
    }
}
