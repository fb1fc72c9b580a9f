using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LS.Authentication
{
    /// <summary>
    /// Talks to the cloud platform's API, whose address is the appSettings value
    /// "CloudPlatformApiUrl": its version, an account's sign-in ({api}/oauth/token, password
    /// grant) and its GraphQL operations ({api}/graphql) that list the account's sites and link
    /// an installation to one.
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

        /// <summary>
        /// Signs the account in; the platform's access token, or an exception with its answer.
        /// </summary>
        public string Authenticate(string login, string password)
        {
            JObject answer = Post("oauth/token", new { grant_type = "password", username = login, password }, null);
            return (string)answer["access_token"];
        }

        /// <summary>
        /// The sites the signed-in account may link an installation to.
        /// </summary>
        public List<CloudSite> GetSites(string token)
        {
            JObject data = GraphQl(token, "query { sites { id name } }", null);
            return data["sites"].ToObject<List<CloudSite>>();
        }

        /// <summary>
        /// Makes the installation known to the platform on a site; the platform answers with the
        /// installation's key and the client credentials the scanning service signs in with.
        /// </summary>
        public CloudInstallation CreateInstallation(string token, string siteId, string name, string description, string scanningServer)
        {
            JObject data = GraphQl(token, @"mutation CreateInstallation($siteId: String!, $name: String!, $description: String, $scanningServer: String!) {
    createInstallation(siteId: $siteId, name: $name, description: $description, scanningServer: $scanningServer) { installationId siteId siteName clientId clientSecret }
}", new { siteId, name, description, scanningServer });
            return data["createInstallation"].ToObject<CloudInstallation>();
        }

        private JObject GraphQl(string token, string query, object variables)
        {
            JObject answer = Post("graphql", new { query, variables }, token);
            if (answer["errors"] is JArray errors && errors.Count > 0)
            {
                throw new InvalidOperationException((string)errors[0]["message"]);
            }
            return (JObject)answer["data"];
        }

        private static JObject Post(string path, object body, string token)
        {
            string api = ConfigurationManager.AppSettings[ApiUrlSetting];
            if (string.IsNullOrEmpty(api))
            {
                throw new InvalidOperationException("The cloud platform's address (appSettings " + ApiUrlSetting + ") is not set.");
            }
            var request = (HttpWebRequest)WebRequest.Create(api.TrimEnd('/') + "/" + path);
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Accept = "application/json";
            request.Timeout = 15000;
            if (token != null)
            {
                request.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
            }
            byte[] content = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(content, 0, content.Length);
            }
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    return JObject.Parse(reader.ReadToEnd());
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (var reader = new StreamReader(ex.Response.GetResponseStream()))
                {
                    JObject answer = JObject.Parse(reader.ReadToEnd());
                    throw new InvalidOperationException((string)answer["error_description"] ?? ex.Message, ex);
                }
            }
        }
    }
}
