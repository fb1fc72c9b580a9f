/*
 * JSON-mapped reply returned by PostRequest, with an integer Status, a Message text and the
 * created Token string.
 */
using ThirdParty.Json.LitJson;

namespace PrineMex.ISA.CreateLicenseToken
{
    public class CreateLicenseTokenResponse
    {
        [JsonProperty]
        public int Status { get; set; }

        [JsonProperty]
        public string Message { get; set; }

        [JsonProperty]
        public string Token { get; set; }
    }
}
