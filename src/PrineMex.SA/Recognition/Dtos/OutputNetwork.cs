/*
 * Wraps the network recognition result under the JSON key "recognition".
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    public class OutputNetwork
    {
        [JsonProperty("recognition")]
        public NetworkRecognition Recognition { get; set; }
    }
}
