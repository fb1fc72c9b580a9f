using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.IpScanning;

namespace PrineMex.BL.Helper
{
    /// <summary>
    /// Contains the methods for determining if the service is capable of accessing the Internet and has TLS 1.2 activated
    /// </summary>
    public static class InternetAccessHelper
    {
        /// <summary>
        /// Determines whether [Service has internet access], given an array of full urls.
        /// </summary>
        /// <param name="urlsToTest"> Urls to test</param>
        /// <returns>
        ///   <c>true</c> if this device has internet access; otherwise, <c>false</c>.
        /// </returns>
        public static bool ServiceHasInternetAccess(string[] urlsToTest, LogSection logSection, LogLevel logLevel, string messagePrefix)
        {
            // Only when an interface reports the network as available are the urls probed.
            // Otherwise no request is sent and the result is false.
            var networkAvailable = NetworkInterface.GetIsNetworkAvailable();
            var httpResponseOk = true;

            if (networkAvailable)
            {
                httpResponseOk = CanServiceAccessUrls(urlsToTest, logSection, messagePrefix + " tested urls: ", logLevel);
            }

            // Both checks must pass. With an empty url array this reduces to the interface check
            // alone.
            return networkAvailable && httpResponseOk;
        }

        /// <summary>
        /// Determines whether [Service has internet access with unreachable urls], given an array of full urls and output unreachable urls.
        /// </summary>
        /// <param name="urlsToTest"> Urls to test</param>
        /// <returns>
        ///   <c>true</c> if this device has internet access; otherwise, <c>false</c>;List of unreachable urls.
        /// </returns>
        public static KeyValuePair<bool, List<string>> ServiceHasInternetAccessWithUnreachableUrls(this string[] urlsToTest, LogSection logSection, LogLevel logLevel = LogLevel.Debug, string messagePrefix = "")
        {
            var networkAvailable = NetworkInterface.GetIsNetworkAvailable();
            // A default KeyValuePair has Key false and Value null. When the network is
            // unavailable, callers get a null list, not an empty one.
            KeyValuePair<bool, List<string>> httpResponseOk = new KeyValuePair<bool, List<string>>();
            if (networkAvailable)
            {
                httpResponseOk = CanServiceAccessUrlsWithUnreachableUrls(urlsToTest, logSection, messagePrefix + " tested urls: ", logLevel);
            }

            // The list comes straight from the url probe. It is null whenever the probe was
            // skipped.
            return new KeyValuePair<bool, List<string>>(networkAvailable && httpResponseOk.Key, httpResponseOk.Value);
        }

        /// <summary>
        /// Gets whether the service can access the passed urls.
        /// </summary>
        /// <param name="urlsToTest"> Urls to test</param>
        /// <returns>
        ///   <c>true</c> if this device can access all urls; otherwise, <c>false</c>.
        /// </returns>
        private static bool CanServiceAccessUrls(string[] urlsToTest, LogSection logSection, string messagePrefix, LogLevel logLevel)
        {
            bool result = true;

            // This local function captures result, so any failing url clears the shared flag. Each
            // url is probed concurrently, not one after another.
            async Task CanServiceAccessUrl(string urlToTest)
            {
                bool canAccessUrl = await HttpUtils.IsUrlReachable(urlToTest);

                if(!canAccessUrl)
                {
                    var message = messagePrefix + " " + urlToTest + " is not reachable.";
                    Logging.LogSection(logSection, logLevel, message);
                    result = false;
                }
            }

            // Blocks until every probe finishes, so all unreachable urls are logged, not just the
            // first. An empty array completes at once and leaves result true.
            Task.WaitAll(
                urlsToTest.Select(CanServiceAccessUrl).ToArray()
            );

            return result;
        }

        /// <summary>
        /// Gets whether the service can access the passed urls.
        /// </summary>
        /// <param name="urlsToTest"> Urls to test</param>
        /// <returns>
        ///   <c>true</c> if this device can access all urls; otherwise, <c>false</c>.
        ///   List of unreachable urls.
        /// </returns>
        private static KeyValuePair<bool, List<string>> CanServiceAccessUrlsWithUnreachableUrls(string[] urlsToTest, LogSection logSection, string messagePrefix, LogLevel logLevel)
        {
            bool result = true;
            List<string> unreachableUrl = new List<string>();
            async Task CanServiceAccessUrl(string urlToTest)
            {
                bool canAccessUrl = await HttpUtils.IsUrlReachable(urlToTest);

                if (!canAccessUrl)
                {
                    var message = messagePrefix + " " + urlToTest + " is not reachable.";
                    Logging.LogSection(logSection, logLevel, message);
                    result = false;
                    // Probes can finish on different threads, so additions to the list are
                    // serialized. The list order follows completion order, not input order.
                    lock (unreachableUrl)
                    {
                        unreachableUrl.Add(urlToTest);
                    }
                }
            }

            Task.WaitAll(
                urlsToTest.Select(CanServiceAccessUrl).ToArray()
            );

            return new KeyValuePair<bool, List<string>>(result, unreachableUrl);
        }

        /// <summary>
        /// Gets whether TLS 1.2 is available.
        /// </summary>
        /// <param name="registryManager"> Current registry manager</param>
        /// <returns>
        ///   <c>true</c> if TLS 1.2 is available; otherwise, <c>false</c>.
        /// </returns>
        public static bool ServiceHasTls1Dot2Available(this IRegistryManager registryManager,
            LogSection logSection, LogLevel logLevel)
        {
            // Only logs a warning. The returned value is taken from the registry manager again.
            if (!registryManager.GetTlsResult(TlsRegistryKeyDetail.SubKeypath64BitTlsTwoDot0))
            {
                Logging.LogSection(logSection, logLevel,
                    "Warning: can not detect whether TLS 1.2 is active (was not able to get a TLS 1.2 connection with 'https://ralvorix.com').");
            }

            return registryManager.GetTlsResult(TlsRegistryKeyDetail.SubKeypath64BitTlsTwoDot0);
        }


    }
}
