/*
 * Sends HTTP POST or GET requests with HttpWebRequest and returns the whole response body as a
 * string. Each request first gets its proxy settings from the scan config's current-server entry
 * and credential encryption.
 */
using System.IO;
using System.Net;
using System.Text;
using PrineMex.BL.Proxy;

namespace PrineMex.BL.Helper
{
    /// <summary>
    /// Contains the WebRequestHelper
    /// </summary>
    public static class WebRequestHelper
    {
        /// <summary>
        /// Sends the post request.
        /// </summary>
        /// <param name="scanConfig">The scan configuration.</param>
        /// <param name="url">The URL.</param>
        /// <param name="jsonString">The json string.</param>
        /// <returns>Server response</returns>
        public static string SendPostRequest(IScanConfig scanConfig, string url, string jsonString)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Method = "POST";
            // The proxy is applied before the request stream or response is opened, so it takes
            // effect for the connection.
            ProxyHelper.InitProxyForRequest(httpWebRequest, scanConfig.TsysAsServersCache.ThisServer, scanConfig.CredentialEncryption);

            // ContentLength must be the encoded byte count, not the string length. For example,
            // "é" is one character but two UTF-8 bytes.
            byte[] data = Encoding.UTF8.GetBytes(jsonString);
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.ContentLength = data.Length;
            // Disposing the stream ends the body before GetResponse is called.
            using (Stream stream = httpWebRequest.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            // HttpWebRequest.GetResponse throws a WebException for error status codes, so only
            // successful responses reach the reading code; the exception goes to the caller.
            using (HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                using (Stream responseStream = httpResponse.GetResponseStream())
                {
                    // With no response stream, an empty string is returned instead of null.
                    if(responseStream == null) return string.Empty;
                    using (StreamReader streamReader = new StreamReader(responseStream))
                    {
                        return streamReader.ReadToEnd();
                    }
                }
            }
        }


        /// <summary>
        /// Sends the get request.
        /// </summary>
        /// <param name="scanConfig">The scan configuration.</param>
        /// <param name="url">The URL.</param>
        /// <returns>
        /// Server response
        /// </returns>
        public static string SendGetRequest(IScanConfig scanConfig, string url)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Method = "GET";
            // The GET request sends no body, so it goes straight to reading the response.
            ProxyHelper.InitProxyForRequest(httpWebRequest, scanConfig.TsysAsServersCache.ThisServer, scanConfig.CredentialEncryption);

            using (HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                using (Stream responseStream = httpResponse.GetResponseStream())
                {
                    if (responseStream == null) return string.Empty;
                    using (StreamReader streamReader = new StreamReader(responseStream))
                    {
                        return streamReader.ReadToEnd();
                    }
                }
            }
        }

    }
}
