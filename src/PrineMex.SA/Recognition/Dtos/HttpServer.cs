/*
 * Describes one HTTP service found on a device: its port, whether SSL is used, the server header,
 * page title, certificate issuer and subject strings, favicon MD5, authentication challenges and
 * cookies.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos
{
    public class HttpServer
    {
        [JsonProperty("port")]
        public int Port { get; set; }
        [JsonProperty("ssl")]
        public bool Ssl { get; set; }
        [JsonProperty("httpserver")]
        public string Server { get; set; }
        [JsonProperty("htmltitle")]
        public string Title { get; set; }
        /// <summary>
        /// The lists have no initializer, so they stay null when the JSON omits them. Check them
        /// before iterating.
        /// </summary>
        [JsonProperty("httpsx509issuer")]
        public List<string> HttpsX509Issuers { get; set; }
        [JsonProperty("httpsx509subject")]
        public List<string> HttpsX509Subjects { get; set; }
        [JsonProperty("htmlfaviconmd5")]
        public string FaviconMD5 { get; set; }
        [JsonProperty("httpwwwauth")]
        public List<string> wwwAuth { get; set; }
        [JsonProperty("httpcookie")]
        public List<string> Cookies { get; set; }
    }
}
