/*
 * Wraps Uri construction so each caller fixes the kind; a string that doesn't match that kind
 * throws UriFormatException.
 */
using System;

namespace Infragistics.Controls.Reports
{
    internal static class UriFactory
    {
        internal static Uri GetNewRelativeUri(string uriString)
        {
            return new Uri(uriString, UriKind.Relative);
        }

        internal static Uri GetNewAbsoluteUri(string uriString)
        {
            return new Uri(uriString, UriKind.Absolute);
        }
    }
}
