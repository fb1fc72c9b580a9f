using PrineMex.BL.Echo.Enums;
using PrineMex.Utilities.HttpMultipartParser;
using System.Collections.Generic;
using System.Net;
using System.Net.Http.Headers;
using System.IO;
using System;
using System.Web;
using System.Security.Authentication;

namespace PrineMex.BL.Echo.Comm
{
    /// <summary>
    /// Class used to connect to the exchange server
    /// </summary>
    public static class Comm
    {
        /// <summary>
        /// Default exchange server url
        /// </summary>
        public static string RelayAddress = "https://exchange.inventusrengo.com";

        /// <summary>
        /// Send a HTTP connection to the server
        /// </summary>
        /// <param name="url">Server URL</param>
        /// <param name="action">Enum RequestAction</param>
        /// <param name="scanConfig">IScanConfig</param>
        /// <param name="parameters">Dictionary RequestParam string</param>
        /// <param name="files">Dictionary RequestFile byte[]</param>
        /// <param name="cookieJar"></param>
        /// <returns>MultipartFormDataParser object containing the results of the HTTP request</returns>
        public static MultipartFormDataParser Send(string url, RequestAction action, IScanConfig scanConfig,
            Dictionary<RequestParam, string> parameters = null, Dictionary<RequestFile, byte[]> files = null, CookieContainer cookieJar = null)
        {
            // A thin forwarder: all request building, cookie handling and parsing happen in
            // PrivateComm. Parameters, files and the cookie container default to null when
            // omitted.
            return PrivateComm.SubmitData(url, action, scanConfig, parameters, files, cookieJar);
        }

        /// <summary>
        /// Send a HTTP connection to the server using an event-stream
        /// </summary>
        /// <param name="url"></param>
        /// <param name="action"></param>
        /// <param name="scanConfig"></param>
        /// <param name="parameters"></param>
        /// <param name="files"></param>
        /// <param name="cookieJar"></param>
        public static void SendEventStream(string url, RequestAction action, IScanConfig scanConfig,
            Dictionary<RequestParam, string> parameters = null, Dictionary<RequestFile, byte[]> files = null, CookieContainer cookieJar = null)
        {
            // This returns nothing, so any result from the event stream has to surface through
            // PrivateComm itself.
            PrivateComm.PostEventStream(url, action, scanConfig, parameters, files, cookieJar);
        }

        /// <summary>
        /// Send a HTTP response
        /// </summary>
        /// <param name="status">HttpStatusCode defining the response status (default Status200: no errors)</param>
        /// <param name="parameters">Array of string parameters to return to the HTTP connection</param>
        /// <param name="files">Array of byte arrays to return to the HTTP connection</param>
        /// <param name="cookie">HttpCookie</param>
        public static void SendResponse(HttpStatusCode status, Dictionary<RequestParam, string> parameters = null,
            Dictionary<RequestFile, byte[]> files = null, HttpCookie cookie = null)
        {
            // This overload takes no listener response; the response target is decided inside
            // PrivateComm. The overload below sends to a specific HttpListenerResponse instead.
            PrivateComm.WriteFormResponse(status, parameters, files, cookie);
        }

        /// <summary>
        /// Send a HTTP response 
        /// </summary>
        /// <param name="response">HttpListenerResponse</param>
        /// <param name="status">HttpStatusCode defining the response status (default Status200: no errors)</param>
        /// <param name="parameters">Array of string parameters to return to the HTTP connection</param>
        /// <param name="files">Array of byte arrays to return to the HTTP connection</param>
        /// <param name="cookie">HttpCookie</param>
        public static void SendResponse(HttpListenerResponse response, HttpStatusCode status, Dictionary<RequestParam, string> parameters = null, Dictionary<RequestFile, byte[]> files = null, HttpCookie cookie = null)
        {
            // The caller supplies the HttpListenerResponse, so that object's lifetime and closing
            // are governed by the caller and by PrivateComm.
            PrivateComm.WriteFormResponse(response, status, parameters, files, cookie);
        }

        /// <summary>
        /// Flush the HTTP response body
        /// </summary>
        /// <param name="parameters">Dictionary RequestParam string</param>
        /// <param name="files">Dictionary RequestFile byte[]</param>
        public static void FlushResponse(Dictionary<RequestParam, string> parameters = null,
            Dictionary<RequestFile, byte[]> files = null)
        {
            // Null parameters and files are passed through to PrivateComm unchanged.
            PrivateComm.FlushResponse(parameters, files);
        }

        /// <summary>
        /// Serialize the response data for multipart messages
        /// </summary>
        /// <param name="data">Dictionary RequestParam string</param>
        /// <param name="files">Dictionary RequestFile byte[]</param>
        /// <param name="contentType">Multipart content type</param>
        /// <returns>Serialized data</returns>
        public static byte[] GetMultiPartData(Dictionary<RequestParam, string> data, Dictionary<RequestFile, byte[]> files, string contentType)
        {
            // The content type is passed through unchanged, so it has to carry whatever boundary
            // the serialized body is expected to use.
            return PrivateComm.GetMultiPartData(data, files, contentType);
        }

        /// <summary>
        /// Checks a URL to verify if it exists.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="scanConfig"></param>
        /// <returns></returns>
        public static bool UrlCheck(string url, IScanConfig scanConfig)
        {
            // Only the boolean result reaches the caller; no detail of a failed check is returned.
            return PrivateComm.TestServerConnection(url, scanConfig);
        }

        /// <summary>
        /// Gets a file on a specific path
        /// </summary>
        /// <param name="path">file path</param>
        /// <returns>byte array of file</returns>
        public static byte[] GetFile(string path)
        {
            // Null is the result for a missing file, so callers must check for null before they
            // use the bytes.
            byte[] ret = null;

            // File.Exists returns false for a null, empty or malformed path, and for one the
            // process cannot access, so those cases also yield null instead of throwing.
            if (File.Exists(path))
            {
                // The whole file is read into memory at once. If the file is removed or locked
                // between the existence check and this read, it can still throw an IOException or
                // an UnauthorizedAccessException.
                ret = File.ReadAllBytes(path);
            }

            return ret;
        }
    }
}
