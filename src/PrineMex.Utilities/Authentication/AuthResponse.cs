using Newtonsoft.Json;

namespace PrineMex.Utilities.Authentication
{
    /// <summary>
    /// The token endpoint's answer.
    /// </summary>
    public class AuthResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        /// <summary>
        /// Lifetime of the token in seconds.
        /// </summary>
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
    }
}
