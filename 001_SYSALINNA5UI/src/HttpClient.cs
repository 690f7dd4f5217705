/*
 * Sends one HTTP request per call and returns the status, the decoded text body and the byte
 * counts. Rest builds the URL from the stored host, port, scheme flag and the method path. It sets
 * the verb, credentials, an optional cookie and a gzip/deflate accept header, then writes the
 * body. It gets the response even for error statuses through GetResponseNoException, buffers the
 * raw bytes in memory, decompresses them according to Content-Encoding, and reads the result as
 * text. HttpClientResponse is the holder that is filled once and returned.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using SYSALIN.Toolkit;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Holder of methods for returning NetAudit Core REST Response.
    /// </summary>
    public sealed class HttpClientResponse
    {
        /// <summary>
        /// All four values are set only here, since the setters are private, so a response cannot
        /// change after it is built. The byte counts default to 0.
        /// </summary>
        public HttpClientResponse(HttpStatusCode code, string body, int sendBytes = 0, int recBytes = 0)
        {
            Code = code;
            Body = body;
            SendBytes = sendBytes;
            RecBytes = recBytes;
        }

        public string Body
        {
            get;
            private set;
        }

        public HttpStatusCode Code
        {
            get;
            private set;
        }

        public int SendBytes
        {
            get;
            private set;
        }

        public int RecBytes
        {
            get;
            private set;
        }

        
    }

    /// <summary>
    /// Return Http Rest Client, for NetAudit Core and NetAudit UI usage
    /// </summary>
    internal class HttpClient
    {
        /// <summary>
        /// Connection settings are fixed at construction, and every Rest call reads them without
        /// storing anything per call.
        /// </summary>
        private string _host;
        private int _port;
        private bool _useSSL;
        private string _user;
        private string _password;

        public HttpClient(string host, int port, string user, string password, bool useSSL = false)
        {
            _host = host;
            _port = port;
            _useSSL = useSSL;
            _user = user;
            _password = password;
        }

        /// <summary>
        /// References : 
        /// http://stackoverflow.com/questions/16368024/c-sharp-post-method-hangs-on-concurrent-threads
        /// http://stackoverflow.com/questions/681493/does-c-sharp-code-exist-for-requesting-a-web-page-using-http-head
        /// </summary>
        public HttpClientResponse Rest(HttpCommand command, string method, string body = null, Tuple<string, string> cookie = null)
        {
            Uri url = new Uri("http" + (_useSSL ? "s" : "") + "://" + _host + ":" + _port + @"/" + method);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // Because KeepAlive is false and the protocol is HTTP/1.0, every call opens its own
            // connection instead of reusing one.
            request.KeepAlive = false;
            request.ProtocolVersion = HttpVersion.Version10;
            if (command == HttpCommand.GET)
            {
                request.Method = @"GET";
            }
            else if (command == HttpCommand.PUT)
            {

                request.Method = @"PUT";
            }
            else if (command == HttpCommand.POST)
            {
                request.Method = @"POST";
            }
            else if (command == HttpCommand.DELETE)
            {
                request.Method = @"DELETE";
            }
            else
            {
                // Any other HttpCommand value fails here, before any network I/O.
                throw new Exception("Unknown HTTP Method : " + command);
            }
            // The timeout is in milliseconds, so 100000 is 100 seconds.
            request.Timeout = 100000;

            request.Credentials = new NetworkCredential(_user, _password);

            if (cookie != null)
            {
                request.CookieContainer = new CookieContainer();
                // The single cookie is scoped to path "/" on domain 127.0.0.1.
                request.CookieContainer.Add(new Cookie(cookie.Item1, cookie.Item2, "/", "127.0.0.1"));
            }
            request.ContentType = "application";

            // This lets the server compress the reply; the Content-Encoding check below undoes
            // that compression.
            request.Headers.Add("Accept-Encoding: gzip, deflate");
            // Starting with an empty array lets the write below and the SendBytes count work
            // without a body, both giving 0 bytes.
            byte[] bytes = new byte[] { };
            if (body != null)
            {
                // The body is encoded as ASCII, and ContentLength is set only when a body exists.
                bytes = System.Text.Encoding.ASCII.GetBytes(body);
                request.ContentLength = bytes.Length;
            }

            using (Stream stream = request.GetRequestStream())
            {
                if (stream == null)
                    throw new Exception("request stream is null");
                stream.Write(bytes, 0, bytes.Length);
                // The response is requested only after the body is written, and error statuses
                // come back as a response rather than an exception, so Code may be 4xx or 5xx.
                using (HttpWebResponse response = request.GetResponseNoException())
                {
                    using (Stream rs = response.GetResponseStream())
                    {                        
                        if (rs == null)
                            throw new Exception("Response Stream is null");                        
                        Stream zs = rs;
                        int recBytesCount = 0;
                        #region fix tarball file recognized as zip file
                        // The whole reply is copied into memory first, so recBytesCount counts the
                        // bytes actually received, which is the compressed size when the server
                        // compressed the reply.
                        MemoryStream m = new MemoryStream();
                        byte[] buffer = new byte[512];
                        int c = zs.Read(buffer, 0, 512);
                        while (c > 0)
                        {
                            recBytesCount += c;
                            m.Write(buffer, 0, c);
                            c = zs.Read(buffer, 0, 512);
                        }
                        m.Position = 0;
                        zs = m;
                        #endregion
                        // The header is compared in lower case and gzip is checked before deflate.
                        // With neither, the buffered bytes are read as they are.
                        if (response.ContentEncoding.ToLower().Contains("gzip"))
                        {                            
                            zs = new GZipStream(m, CompressionMode.Decompress);
                        }
                        else if (response.ContentEncoding.ToLower().Contains("deflate"))
                        {
                            zs = new DeflateStream(m, CompressionMode.Decompress);
                        }
                        // StreamReader defaults to UTF-8 and detects a byte order mark if one is
                        // present.
                        string s = new StreamReader(zs).ReadToEnd();
                        // SendBytes is the encoded body length and RecBytes is the raw received
                        // length, not the length of the decoded text.
                        return new HttpClientResponse(response.StatusCode, s, bytes.Length, recBytesCount);
                    }
                }
            }
        }
    }

}
