/*
 * Carries a Telnet server banner, serialized under the JSON key "banner".
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    public class Telnet
    {
        [JsonProperty("banner")]
        public string Banner { get; set; }
    }
}
