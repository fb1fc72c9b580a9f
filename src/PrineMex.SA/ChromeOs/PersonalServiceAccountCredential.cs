using Newtonsoft.Json;

namespace PrineMex.SA.ChromeOs
{
    /// <summary>
    /// The parts of a Google service account's JSON key file that sign the account in: the
    /// account's e-mail address and its private key (PEM).
    /// </summary>
    public class PersonalServiceAccountCredential
    {
        [JsonProperty("client_email")]
        public string ClientEmail { get; set; }

        [JsonProperty("private_key")]
        public string PrivateKey { get; set; }
    }
}
