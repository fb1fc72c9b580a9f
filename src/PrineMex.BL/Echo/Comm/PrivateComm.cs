/*
 * Sends multipart-style form bodies from this process to a remote server, and writes the same kind
 * of body back to HTTP clients. SubmitData, TestServerConnection and PostEventStream each add an
 * Action entry to a parameter dictionary and call GetWebRequest. GetWebRequest serializes the body
 * with CreateFormMultiPartPostData, applies proxy settings from GetProxy, picks a certificate
 * callback by URL, writes the body and optionally collects cookies. The WriteFormResponse
 * overloads and FlushResponse go the other way: they build a body through Comm.GetMultiPartData
 * and write it to an ASP.NET or HttpListener response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Web;
using PrineMex.BL.Echo.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.HttpMultipartParser;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Echo.Comm
{
    public static partial class PrivateComm
    {
        /// <summary>
        /// Returns a parser over the response body only when the server answers 200 with a stream.
        /// Every failure path is logged and ends in the null return, so callers must check for
        /// null. The caller's dictionary gets an Action entry for the duration of the call, and the
        /// finally block removes it again.
        /// </summary>
        internal static MultipartFormDataParser SubmitData(string postUrl, RequestAction uploadAction,
            IScanConfig scanConfig, Dictionary<RequestParam, string> parameters,
            Dictionary<RequestFile, byte[]> files, CookieContainer cookieJar)
        {
            try
            {
                // The replacement dictionary is local, so the caller never sees the Action entry
                // added to it.
                if (parameters == null)
                {
                    parameters = new Dictionary<RequestParam, string>();
                }
                // Dictionary.Add throws ArgumentException when an Action key is already present.
                // That exception lands in the general catch, and the finally block then removes
                // the caller's own Action entry.
                parameters.Add(RequestParam.Action, uploadAction.ToString());

                var webRequest = GetWebRequest(postUrl, scanConfig, parameters, files, cookieJar);

                if (webRequest != null)
                {
                    // GetResponse throws WebException for error statuses, so those go to the catch
                    // below. Any other status that is not OK falls through to the null return.
                    using (var webResponse = (HttpWebResponse) webRequest.GetResponse())
                        if (webResponse.StatusCode == HttpStatusCode.OK && webResponse.GetResponseStream() != null)
                            return new MultipartFormDataParser(webResponse.GetResponseStream());
                }
            }
            catch (WebException re)
            {
                // When the server sent an error body, the body is read in full and logged at debug
                // level with the exception. Without a response, only the exception text is logged.
                if (re.Response != null)
                {
                    using (var stream = re.Response.GetResponseStream())
                    {
                        if (stream != null)
                            using (var reader = new StreamReader(stream))
                                Logging.DBG($"{re} response: {reader.ReadToEnd()}");
                    }
                }
                else
                {
                    Logging.DBG(re.ToString());
                }
            }
            catch (Exception e)
            {
                Logging.Info(e, "Failed to submit data to AssetService");
            }
            finally
            {
                // Runs on every path, including the successful return. The caller's dictionary is
                // left without an Action key whether or not the request worked.
                parameters.Remove(RequestParam.Action);
            }

            return null;
        }

        /// <summary>
        /// Sends a Hello action with no files and no cookie container, and reports true only for a
        /// 200 answer. Any exception, such as an invalid URL, a certificate rejection or a timeout,
        /// gives false.
        /// </summary>
        internal static bool TestServerConnection(string postUrl, IScanConfig scanConfig)
        {
            var parameters = new Dictionary<RequestParam, string>();
            
            try
            {
                parameters.Add(RequestParam.Action, RequestAction.Hello.ToString());

                var webRequest = GetWebRequest(postUrl, scanConfig, parameters, new Dictionary<RequestFile, byte[]>(0), null);

                if (webRequest != null)
                {
                    using (var webResponse = (HttpWebResponse)webRequest.GetResponse())
                        if (webResponse.StatusCode == HttpStatusCode.OK)
                            return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                parameters.Remove(RequestParam.Action);
            }

            return false;
        }

        /// <summary>
        /// Writes all parameters first and then all files, each part opened by a --boundary line
        /// and closed by a --boundary-- footer. Example with Action=Hello and boundary B: "--B",
        /// CRLF, "Content-Disposition: form-data; name="Action"", CRLF, CRLF, "Hello", CRLF,
        /// "--B--", CRLF.
        /// </summary>
        internal static byte[] CreateFormMultiPartPostData(Dictionary<RequestParam, string> parameters,
            Dictionary<RequestFile, byte[]> files,
            string formDataBoundary)
        {
            Stream formDataStream = new MemoryStream();

            var encoding = Encoding.UTF8;
            // Tracks whether a part has been written, so the separating CRLF goes between parts
            // and never before the first boundary.
            var needsClrf = false;

            if (parameters != null)
            {
                foreach (var param in parameters)
                {
                    if (needsClrf)
                        formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

                    needsClrf = true;

                    var postData = string.Format(
                        "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n{2}",
                        formDataBoundary,
                        param.Key,
                        "\r\n"
                    );

                    formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));
                    // Headers are UTF-8 but values are ASCII-encoded, so each non-ASCII character
                    // in a value is written as '?'.
                    var valueBytes = Encoding.ASCII.GetBytes(param.Value);
                    formDataStream.Write(valueBytes, 0, valueBytes.Length);
                }
            }

            if (files != null)
            {
                foreach (var file in files)
                {
                    if (needsClrf)
                        formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

                    needsClrf = true;

                    // The RequestFile key is used as both the field name and the filename. The
                    // header ends with its own blank line, after which the raw bytes follow with
                    // no part Content-Type.
                    var postData = string.Format(
                        "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\n\r\n",
                        formDataBoundary,
                        file.Key,
                        file.Key ,
                        "\r\n"
                    );

                    formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));
                    formDataStream.Write(file.Value, 0, file.Value.Length);
                }
            }

            // Always written, so with no parameters and no files the body is only the closing
            // boundary line.
            var footer = "\r\n--" + formDataBoundary + "--\r\n";
            formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));

            // Throw away stream and return bytes instead
            formDataStream.Position = 0;
            // A MemoryStream holds all its data, so one Read from position zero fills the whole
            // array.
            var formData = new byte[formDataStream.Length];
            formDataStream.Read(formData, 0, formData.Length);
            formDataStream.Close();
            return formData;
        }

        /// <summary>
        /// Builds a POST request, writes its body and returns it. When a cookie container is given,
        /// the response has already been fetched here to copy its cookies.
        /// </summary>
        private static HttpWebRequest GetWebRequest(string postUrl, IScanConfig scanConfig,
            Dictionary<RequestParam, string> parameters, Dictionary<RequestFile, byte[]> files,
            CookieContainer cookieJar)
        {
            // A new boundary per request, built from dashes and the GUID's 32 hex digits (the N
            // format drops hyphens), which makes a clash with body content unlikely.
            var formDataBoundary = $"--------------------------{Guid.NewGuid():N}";
            var contentType = "application/json;" + formDataBoundary;

            var myData = CreateFormMultiPartPostData(parameters, files, formDataBoundary);
            
            // WebRequest.Create gives a request type other than HttpWebRequest for schemes such as
            // ftp or file, and this check turns that case into an exception. A malformed URL
            // throws from Create itself.
            if (!(WebRequest.Create(postUrl) is HttpWebRequest webRequest))
                throw new NullReferenceException("Web request failed: post url is not valid!");

            // scanConfig must be non-null. Proxy and timeout settings come from the cached row for
            // this server.
            var server = scanConfig.TsysAsServersCache.ThisServer;
            
            webRequest.Method = "POST";
            webRequest.ContentType = contentType;
            webRequest.ContentLength = myData.Length;
            // Sends Connection: close, so each call uses its own connection.
            webRequest.KeepAlive = false;
            webRequest.Proxy = GetProxy(server, scanConfig.CredentialEncryption);

            // Timeout is in milliseconds, so ProxyTimeout is treated as seconds: a value of 30
            // gives 30000. Without a proxy, the timeout is fixed at 20 seconds.
            webRequest.Timeout = webRequest.Proxy != null ? server.ProxyTimeout * 1000 : 20000;

            if (cookieJar != null)
                webRequest.CookieContainer = cookieJar;

            // A URL containing Comm.RelayAddress gets the relay callback and every other URL gets
            // the HTTPS one. The two callbacks apply the same rule.
            if (postUrl.Contains(Comm.RelayAddress))
                webRequest.ServerCertificateValidationCallback += RelayRemoteCertificateValidationCallback;
            else
                webRequest.ServerCertificateValidationCallback += HttpsRemoteCertificateValidationCallback;

            using (var requestStream = webRequest.GetRequestStream())
            {
                requestStream.Write(myData, 0, myData.Length);
                requestStream.Close();
            }

            // Retrieve cookies
            cookieJar?.Add(((HttpWebResponse) webRequest.GetResponse()).Cookies);

            return webRequest;
        }
        
        /// <summary>
        /// Returns null, meaning a direct connection, when the proxy is disabled, the name is blank
        /// or the port is not positive. Credentials are attached only when proxy auth is on and
        /// both the login and the decoded password are non-blank. A decoding failure is logged and
        /// leaves the password null, so the proxy is still used, without credentials.
        /// </summary>
        private static IWebProxy GetProxy(ITsysASServersCachedRow server, IPasswordEncoder passwordEncoder)
        {
            if (!server.EnableProxy)
                return null;

            var proxyName = server.ProxyName;
            var proxyPort = server.ProxyPort;
            var proxypass = string.Empty;
            if (server.EnableProxyAuth)
            {
                try
                {
                    proxypass = passwordEncoder.DecodePassword(server.ProxyPassword,
                        server.ProxyPasswordEncryptionKeyHash);
                }
                catch (Exception ex)
                {
                    Logging.DBG(ex, "Could not decode proxy password.");
                    proxypass = null;
                }
            }

            if (string.IsNullOrWhiteSpace(proxyName) || proxyPort <= 0)
                return null;

            var webProxy = new WebProxy(proxyName, proxyPort);

            if (server.EnableProxyAuth && !string.IsNullOrWhiteSpace(server.ProxyLogin) &&
                !string.IsNullOrWhiteSpace(proxypass))
            {
                webProxy.Credentials = new NetworkCredential(
                    server.ProxyLogin,
                    proxypass.StringToSecureString(),
                    server.ProxyDomain);
            }

            // Logged only when a proxy is actually returned.
            Logging.LogSection(LogSection.CommunicationWithScanServers, LogLevel.Debug,
                $"The connection is using a proxy. Proxy server: {proxyName}:{proxyPort}");

            return webProxy;
        }

        /// <summary>
        /// Accepts the certificate only when the platform's chain and name checks reported no
        /// errors.
        /// </summary>
        private static bool HttpsRemoteCertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        private static bool RelayRemoteCertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        

        /// <summary>
        /// Requires HttpContext.Current. The body is written and the output stream closed, then
        /// CompleteRequest skips the rest of the ASP.NET pipeline to EndRequest, so nothing more
        /// can be added to this response.
        /// </summary>
        internal static void WriteFormResponse(HttpStatusCode status,
            Dictionary<RequestParam, string> parameters,
            Dictionary<RequestFile, byte[]> files,
            HttpCookie cookie)
        {
            var response = HttpContext.Current.Response;

            // The boundary is appended straight to the content type, and that same string goes to
            // Comm.GetMultiPartData.
            var formDataBoundary = $"--------------------------{Guid.NewGuid():N}";
            
            var contentType = "application/json" + formDataBoundary;

            var data = Comm.GetMultiPartData(parameters, files, contentType);

            response.ContentType = contentType;
            if (cookie != null)
                response.Cookies.Add(cookie);
            response.StatusCode = (int)status;
            response.OutputStream.Write(data, 0, data.Length);
            response.OutputStream.Close();            

            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Writes the same kind of body and status to an HttpListener response, then closes its
        /// output stream, which ends that response.
        /// </summary>
        internal static void WriteFormResponse(HttpListenerResponse response, HttpStatusCode status,
            Dictionary<RequestParam, string> parameters,
            Dictionary<RequestFile, byte[]> files,
            HttpCookie cookie)
        {
            var formDataBoundary = $"--------------------------{Guid.NewGuid():N}";
            
            var contentType = "application/json" + formDataBoundary;

            var data = Comm.GetMultiPartData(parameters, files, contentType);

            response.ContentType = contentType;
            response.StatusCode = (int)status;
            response.OutputStream.Write(data, 0, data.Length);
            response.OutputStream.Close();
        }

        /// <summary>
        /// Writes a body to the current ASP.NET response and flushes it without closing the stream
        /// or setting status or content type. Further writes stay possible after the flush.
        /// </summary>
        public static void FlushResponse(Dictionary<RequestParam, string> parameters,
            Dictionary<RequestFile, byte[]> files)
        {
            var response = HttpContext.Current.Response;

            var formDataBoundary = $"--------------------------{Guid.NewGuid():N}";

            var contentType = "application/json" + formDataBoundary;

            var data = Comm.GetMultiPartData(parameters, files, contentType);
            
            response.OutputStream.Write(data, 0, data.Length);
            response.Flush();
        }

        /// <summary>
        /// parameters must be non-null and must not already hold an Action key. The added entry
        /// stays in the caller's dictionary afterwards, and request or response failures propagate
        /// to the caller.
        /// </summary>
        public static void PostEventStream(string postUrl, RequestAction action, IScanConfig scanConfig,
            Dictionary<RequestParam, string> parameters,
            Dictionary<RequestFile, byte[]> files,
            CookieContainer cookieJar = null)
        {
            parameters.Add(RequestParam.Action, action.ToString());

            using (var response = GetWebRequest(postUrl, scanConfig, parameters, files, cookieJar).GetResponse() as HttpWebResponse)
            using (var stream = response.GetResponseStream())
                ReadStream(stream);
        }

        /// <summary>
        /// Drains the stream in 2048-byte chunks, stopping when Read returns zero or CanRead turns
        /// false, and keeps none of the decoded text.
        /// </summary>
        public static void ReadStream(Stream stream)
        {
            var enc = new UTF8Encoding();

            var buffer = new byte[2048];
            while (true)
            {
                if (stream.CanRead)
                {
                    var read = stream.Read(buffer, 0, 2048);
                    if (read <= 0)
                        break;
                    enc.GetString(buffer, 0, read);
                }
                else
                {
                    break;
                }
            }
        }
    }
}
