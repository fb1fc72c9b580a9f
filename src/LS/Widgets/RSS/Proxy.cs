using System;
using System.Configuration;
using System.Net;
using System.Text;

namespace LS.Widgets.RSS
{
    /// <summary>
    /// Fetches a news feed for the news widget, through the web proxy of web.config's appSettings
    /// "ProxyServer" (host:port) when one is set.
    /// </summary>
    public static class Proxy
    {
        /// <summary>
        /// The feed's text; empty when it could not be fetched.
        /// </summary>
        public static string GetFeedThroughProxy(string url)
        {
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    string proxy = ConfigurationManager.AppSettings["ProxyServer"];
                    if (!string.IsNullOrEmpty(proxy))
                    {
                        client.Proxy = new WebProxy(proxy) { UseDefaultCredentials = true };
                    }
                    return client.DownloadString(url);
                }
            }
            catch (WebException ex)
            {
                ErrorLogging.LogToFile(ex, "News feed " + url);
                return "";
            }
        }
    }
}
