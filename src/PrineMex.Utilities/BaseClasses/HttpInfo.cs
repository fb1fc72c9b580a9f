using System.Collections.Generic;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// What one web server of a device answered; a list of these is kept as recognition data.
    /// </summary>
    public class HttpInfo
    {
        public int Port { get; set; }

        public HTTPProtocol HttpProtocol { get; set; }

        public string HttpServer { get; set; }

        public string HttpTitle { get; set; }

        public List<string> Cookies { get; set; } = new List<string>();

        public List<string> HttpsCertificateIssuers { get; set; } = new List<string>();

        public List<string> HttpsCertificateSubjects { get; set; } = new List<string>();

        public List<string> HttpHeaderWwwAuthenticate { get; set; } = new List<string>();

        public string FaviconMd5 { get; set; }
    }
}
