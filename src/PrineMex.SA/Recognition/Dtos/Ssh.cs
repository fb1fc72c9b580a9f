/*
 * Carries an SSH server banner, serialized under the JSON key "banner".
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    public class Ssh
    {
        [JsonProperty("banner")]
        public string Banner { get; set; }
    }
}
