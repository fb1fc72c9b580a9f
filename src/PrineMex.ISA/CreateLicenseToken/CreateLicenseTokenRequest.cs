/*
 * Data for a license-token creation request, sent through
 * ICreateLicenseTokenServiceAgent.PostRequest; every property carries JsonProperty for JSON
 * mapping, with Environment and TokenType as integers.
 */
using ThirdParty.Json.LitJson;

namespace PrineMex.ISA.CreateLicenseToken
{
    public class CreateLicenseTokenRequest
    {
        [JsonProperty]
        public string License { get; set; }

        [JsonProperty]
        public string Version { get; set; }

        [JsonProperty]
        public int Environment { get; set; }

        [JsonProperty]
        public string OrderReference { get; set; }

        [JsonProperty]
        public int TokenType { get; set; }

        [JsonProperty]
        public string AssetState { get; set; }
    }
}
