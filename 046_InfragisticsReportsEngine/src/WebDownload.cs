/*
 * Subclasses WebClient so that every request it creates gets the timeout, in milliseconds, given
 * at construction.
 */
using System;
using System.Net;

namespace Infragistics.Reports.Engine
{
    internal class WebDownload : WebClient
    {
        private readonly int _timeout;

        public WebDownload(int timeout)
        {
            _timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var res = base.GetWebRequest(address);
            res.Timeout = _timeout;
            return res;
        }
    }
}
