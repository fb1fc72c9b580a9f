/*
 * Sends HTTP requests with an optional compressed body and returns the reply as a string, a
 * buffered stream or a decompressing stream. The public Comm overloads forward to PrivateComm,
 * where every send path first passes the payload through GZip and then through Post to build the
 * HttpWebRequest. For a non-empty payload, Post writes the body and reads a response at once to
 * gather cookies into the caller's CookieContainer, so one jar carries a session across calls.
 * Failures are logged through Logging and returned as null rather than thrown, and relay calls
 * also register a process-wide certificate validation callback.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Ralvorix.Remote.Core
{
    /// <summary>
    /// Public entry points. The overloads without an isRelay parameter pass false, so they never
    /// register the certificate callback.
    /// </summary>
    public static class Comm
    {
        /// <summary>
        /// Byte payload overload. A null array sends no body, so the request is not turned into a
        /// POST.
        /// </summary>
        public static string Send(String url, CookieContainer cookieJar = null, Byte[] data = null)
        {
            return PrivateComm.PrivateSendAndGetString(url, false, cookieJar, data);
        }

        /// <summary>
        /// String payload overload. Null, empty or whitespace-only data sends no body.
        /// </summary>
        public static string Send(String url, CookieContainer cookieJar = null, string data ="")
        {
            return PrivateComm.PrivateSendAndGetString(url, false, cookieJar, data);
        }

        /// <summary>
        /// The only string overload that lets the caller choose isRelay. Passing true makes Post
        /// install ValidateServerCertificate before it creates the request.
        /// </summary>
        public static string Send(string url, bool isRelay, CookieContainer cookieJar = null, string data = "")
        {
            return PrivateComm.PrivateSendAndGetString(url, isRelay, cookieJar, data);
        }

        /// <summary>
        /// Returns the whole reply body buffered in memory and positioned at 0. It returns null on
        /// failure or on a non-OK status.
        /// </summary>
        public static Stream SendAndGetStream(String url, bool isRelay, CookieContainer cookieJar = null, String postData = "")
        {
            return PrivateComm.PrivateSendAndGetStream(url, isRelay, cookieJar, postData);
        }

        public static MemoryStream SendAndGetMemoryStream(String url, CookieContainer cookieJar = null, String postData = "")
        {
            return PrivateComm.PrivateSendAndGetMemoryStream(url, false, cookieJar, postData);
        }

        public static MemoryStream SendAndGetMemoryStream(String url, bool isRelay, CookieContainer cookieJar = null, String postData = "")
        {
            return PrivateComm.PrivateSendAndGetMemoryStream(url, isRelay, cookieJar, postData);
        }
    }

    /// <summary>
    /// Its send methods share one pattern: compress the payload, call Post, call GetResponse, then
    /// read the body only for 200 OK. Anything else yields null.
    /// </summary>
    public static class PrivateComm
    {
        #region String
        /// <summary>
        /// Unlike Comm.Send, this overload defaults isRelay to true, so it always registers the
        /// certificate callback.
        /// </summary>
        internal static string PrivateSendAndGetString(String url, CookieContainer cookieJar = null, Byte[] data = null)
        {
            return PrivateSendAndGetString(url, true, cookieJar, data);
        }

        /// <summary>
        /// Reads the reply as text with StreamReader's default decoding, which is UTF-8 unless a
        /// byte order mark says otherwise. A WebException that carries a response, such as a 404 or
        /// 500 error page, has that body appended to its log entry. Any other exception is logged
        /// as is.
        /// </summary>
        internal static string PrivateSendAndGetString(String url, bool isRelay, CookieContainer cookieJar = null, Byte[] data = null)
        {
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)Post(url, isRelay, cookieJar, GZip(data)).GetResponse())
                {
                    // GetResponse already throws for protocol error statuses, so this check only
                    // filters successful codes other than 200, such as 204. Those fall through to
                    // the null return.
                    if (response.StatusCode == HttpStatusCode.OK && response.GetResponseStream() != null)
                    {
                        Stream stream = response.GetResponseStream();
                        if (stream != null)
                            using (StreamReader sr = new StreamReader(stream))
                                return sr.ReadToEnd();
                    }
                }
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    using (var responseStream = webEx.Response.GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            var reader = new StreamReader(responseStream);
                            string content = reader.ReadToEnd();
                            Logging.Log(webEx + "Content:" + content);
                        }
                    }
                }
                else
                {
                    Logging.Log(webEx.ToString());
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }

            // Reached after a logged failure or a non-200 status, so callers must treat null as no
            // answer.
            return null;
        }

        /// <summary>
        /// Same flow as the byte overload above; only the payload conversion differs, going through
        /// GZip(String).
        /// </summary>
        internal static string PrivateSendAndGetString(String url, bool isRelay, CookieContainer cookieJar = null, string data = null)
        {
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)Post(url, isRelay, cookieJar, GZip(data)).GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK && response.GetResponseStream() != null)
                    {
                        Stream stream = response.GetResponseStream();
                        if (stream != null)
                            using (StreamReader sr = new StreamReader(stream))
                                return sr.ReadToEnd();
                    }
                }
            }
            catch (WebException webEx)
            {
                if (webEx.Response != null)
                {
                    using (var responseStream = webEx.Response.GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            var reader = new StreamReader(responseStream);
                            string content = reader.ReadToEnd();
                            Logging.Log(webEx + "Content:" + content);
                        }
                    }
                }
                else
                {
                    Logging.Log(webEx.ToString());
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }

            return null;
        }
        #endregion

        #region Stream
        /// <summary>
        /// Copies the entire body into a MemoryStream before the using block disposes the response,
        /// so the returned stream stays readable after the connection closes. Large replies are
        /// held fully in memory.
        /// </summary>
        internal static Stream PrivateSendAndGetStream(String url, bool isRelay, CookieContainer cookieJar = null, String data = null)
        {
            try
            {
                using (var response = (HttpWebResponse)Post(url, isRelay, cookieJar, GZip(data)).GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK && response.GetResponseStream() != null)
                    {
                        Stream stream = new MemoryStream();
                        var responseStream = response.GetResponseStream();
                        if (responseStream != null)
                        {
                            responseStream.CopyTo(stream);
                            // Rewinds the stream so the caller reads from the first byte rather
                            // than from the end where CopyTo left it.
                            stream.Position = 0;
                            response.Close();
                            return stream;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }

            //fallthrough from exception
            return null;
        }

        /// <summary>
        /// Buffers the body as PrivateSendAndGetStream does, then wraps it for decompression.
        /// GZipStream reads lazily, so malformed compressed data fails only when the caller reads,
        /// not inside these try blocks.
        /// </summary>
        internal static GZipStream PrivateSendAndGetGZipStream(String url, bool isRelay, CookieContainer cookieJar = null, String data = null)
        {
            try
            {
                using (var response = (HttpWebResponse)Post(url, isRelay, cookieJar, GZip(data)).GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK && response.GetResponseStream() != null)
                    {
                        try
                        {
                            var stream = response.GetResponseStream();
                            if (stream != null)
                            {
                                var buffer = new MemoryStream();
                                stream.CopyTo(buffer);
                                buffer.Position = 0;
                                // With leaveOpen set to true, disposing the returned GZipStream
                                // leaves the MemoryStream open. The caller owns the returned
                                // stream.
                                var gzipStream = new GZipStream(buffer, CompressionMode.Decompress,true);
                                response.Close();
                                return gzipStream;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Log(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
            return null;
        }

        /// <summary> 
        /// Sends the data and returns the request itself, without reading or disposing the response
        /// </summary>
        internal static HttpWebRequest PrivateSendStream(String url, bool isRelay, CookieContainer cookieJar = null, String data = null)
        {
            // Returns null if Post failed. Otherwise the caller must obtain and dispose any
            // response itself.
            return Post(url, isRelay, cookieJar, GZip(data));
        }
        #endregion
        #region memory stream

        /// <summary>
        /// Same buffering as PrivateSendAndGetStream, but typed as MemoryStream so callers can use
        /// ToArray or Length directly.
        /// </summary>
        internal static MemoryStream PrivateSendAndGetMemoryStream(String url, bool isRelay, CookieContainer cookieJar = null, String data= null)
        {
            try
            {
                using (var response = (HttpWebResponse)Post(url, isRelay, cookieJar, GZip(data)).GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK && response.GetResponseStream() != null)
                    {
                        MemoryStream stream = new MemoryStream();
                        var responseStream = response.GetResponseStream();
                        if (responseStream != null)
                        {
                            responseStream.CopyTo(stream);
                            stream.Position = 0;
                            response.Close();
                            return stream;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
            //fallthrough from exception
            return null;
        }
        #endregion

        #region webrequest
        /// <summary>
        /// Builds the request and, only for a non-empty payload, writes it and reads a first
        /// response. A null or empty payload returns an unsent request whose method stays the
        /// default GET.
        /// </summary>
        private static HttpWebRequest Post(String url, bool isRelay, CookieContainer cookieJar, byte[] data = null)
        {
            try
            {
                if (isRelay)
                {
                    // Removing the handler before adding it keeps a single registration however
                    // many relay calls are made. The callback is process-wide through
                    // ServicePointManager, so afterwards it applies to every later HTTPS request
                    // in the AppDomain, relay or not.
                    ServicePointManager.ServerCertificateValidationCallback -= ValidateServerCertificate;
                    ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
                }
                var request = (HttpWebRequest)WebRequest.Create(url);
                // A null Proxy sends the request directly, bypassing the system proxy settings.
                request.Proxy = null;
                // Closes the connection after each exchange instead of reusing it.
                request.KeepAlive = false;

                // Timeout is in milliseconds, so 20000 allows 20 seconds for GetRequestStream and
                // GetResponse.
                request.Timeout = 20000;

                if(cookieJar != null)
                    request.CookieContainer = cookieJar;

                // Only a payload with at least one byte switches the request to POST.
                if (data != null && data.Length > 0)
                {
                    request.Method = "POST";
                    request.ContentType = "application /octet-stream";
                    // ContentLength is the compressed length, not the original text length.
                    request.ContentLength = data.Length;
                    // Marks the body as gzip-encoded for the receiving server.
                    request.Headers.Add(HttpRequestHeader.ContentEncoding, "gzip");
                    using (System.IO.Stream stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                        stream.Flush();
                    }

                    //fetch the cookies, to be used in next call
                    var postResponse = (HttpWebResponse)request.GetResponse();
                    // Cookies from this first response are merged into the shared jar. The jar is
                    // also attached to the request, so a later call with the same jar sends them
                    // back.
                    if (cookieJar != null)
                        cookieJar.Add(postResponse.Cookies);
                }
                return request;
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
            // When this returns null, the callers' GetResponse call throws NullReferenceException.
            // That exception lands in their general catch and is logged a second time.
            return null;
        }

        /// <summary>
        /// Accepts a certificate only when the platform reported no policy errors. A name mismatch,
        /// an untrusted chain or a missing certificate rejects the connection.
        /// </summary>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                certificate.Subject.IndexOf("CN=*.ralvorix.com", StringComparison.OrdinalIgnoreCase);
                // Good certificate.
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region gzip
        /// <summary>
        /// null-safe gzip method, returns null if data is null or whitespace
        /// </summary>
        private static Byte[] GZip(String data)
        {
            // Null, empty and whitespace-only strings yield null, so Post sends no body. Other
            // strings are compressed by MyStrings.Zip.
            Byte[] output = null;
            if (!String.IsNullOrWhiteSpace(data))
            {
                output = MyStrings.Zip(data);
            }
            return output;
        }

        private static Byte[] GZip(Byte[] data)
        {
            Byte[] output = null;
            // Only null is filtered here; an empty array is still passed to MyStrings.Zip.
            if (data != null)
            {
                output = MyStrings.Zip(data);
            }
            return output;
        }

        #endregion
    }
}
