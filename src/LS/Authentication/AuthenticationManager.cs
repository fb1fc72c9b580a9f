using System;
using System.Configuration;
using System.IO;
using System.Net;
using Newtonsoft.Json;

namespace LS.Authentication
{
    /// <summary>
    /// Talks to the cloud platform's API, whose address is the appSettings value
    /// "CloudPlatformApiUrl".
    /// </summary>
    public class AuthenticationManager
    {
        public const string ApiUrlSetting = "CloudPlatformApiUrl";

        /// <summary>
        /// Asks the platform for the lowest scanning server version it accepts
        /// (GET {api}/version, JSON {"Version": "..."}).
        /// </summary>
        public PlatformVersion GetPlatformRalvorixVersion()
        {
            string api = ConfigurationManager.AppSettings[ApiUrlSetting];
            if (string.IsNullOrEmpty(api))
            {
                throw new InvalidOperationException("The cloud platform's address (appSettings " + ApiUrlSetting + ") is not set.");
            }
            var request = (HttpWebRequest)WebRequest.Create(api.TrimEnd('/') + "/version");
            request.Method = "GET";
            request.Accept = "application/json";
            request.Timeout = 15000;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return JsonConvert.DeserializeObject<PlatformVersion>(reader.ReadToEnd());
            }
        }
    }
}
