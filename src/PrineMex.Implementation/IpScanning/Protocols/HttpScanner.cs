using System;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using PrineMex.BL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using Asset = Ralvorix.Scanning.IAsset;

namespace PrineMex.IpScanning.Protocols
{
    /// <summary>
    /// Reads a device's web server: the Server header, page title, cookies, authentication
    /// schemes and, for HTTPS, the certificate's issuer and subject. The answer goes into the
    /// asset's HTTP data; a Microsoft web server marks the device as Windows, a page titled
    /// vCenter makes it a VMware vCenter.
    /// </summary>
    public static class HttpScanner
    {
        private static readonly Regex Title = new Regex("<title[^>]*>(?<title>.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);

        public static void Scan(int port, HTTPProtocol protocol, Asset asset, IScanConfig scanConfig, ref bool isWindows)
        {
            if (!asset.PortScanner.CheckOpenPortTcp(port))
            {
                return;
            }

            var info = new HttpInfo { Port = port, HttpProtocol = protocol };
            string url = (protocol == HTTPProtocol.HTTPS ? "https://" : "http://") + asset.IpAddress + ":" + port + "/";
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 5000;
                request.ReadWriteTimeout = 5000;
                request.AllowAutoRedirect = true;
                request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                {
                    if (certificate != null)
                    {
                        info.HttpsCertificateIssuers.Add(certificate.Issuer);
                        info.HttpsCertificateSubjects.Add(certificate.Subject);
                    }

                    return true;
                };
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
                {
                    response = errorResponse;
                }

                using (response)
                {
                    info.HttpServer = response.Headers["Server"];
                    info.Cookies.AddRange(response.Headers.GetValues("Set-Cookie") ?? new string[0]);
                    info.HttpHeaderWwwAuthenticate.AddRange(response.Headers.GetValues("WWW-Authenticate") ?? new string[0]);
                    using (var reader = new System.IO.StreamReader(response.GetResponseStream()))
                    {
                        var buffer = new char[65536];
                        int read = reader.ReadBlock(buffer, 0, buffer.Length);
                        var match = Title.Match(new string(buffer, 0, read));
                        info.HttpTitle = match.Success ? WebUtility.HtmlDecode(match.Groups["title"].Value).Trim() : null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.http, LogLevel.Debug, asset, ex, "No answer from " + url);
                if (info.HttpsCertificateIssuers.Count == 0)
                {
                    return;
                }
            }

            asset.HttpData.Add(info);
            if (string.IsNullOrWhiteSpace(asset.HttpServer) && !string.IsNullOrWhiteSpace(info.HttpServer))
            {
                asset.HttpServer = info.HttpServer;
            }

            // A vCenter names itself in its page's title: the IP scan then skips HTTPS and runs the
            // vCenter scan.
            if (info.HttpTitle != null && info.HttpTitle.IndexOf("vCenter", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                asset.AssetType = AssetTypes.VmwareCenter;
            }

            if (info.HttpServer != null && (info.HttpServer.StartsWith("Microsoft-IIS", StringComparison.OrdinalIgnoreCase) || info.HttpServer.StartsWith("Microsoft-HTTPAPI", StringComparison.OrdinalIgnoreCase)))
            {
                isWindows = true;
            }
        }
    }
}
