using System.Net;

namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// A proxy host, its port and the credential to authenticate with (null for none).
    /// </summary>
    public class ClientProxySettings
    {
        public ClientProxySettings(string url, int port, ICredentials credential)
        {
            Url = url;
            Port = port;
            Credential = credential;
        }

        public string Url { get; set; }

        public int Port { get; set; }

        public ICredentials Credential { get; set; }
    }
}
