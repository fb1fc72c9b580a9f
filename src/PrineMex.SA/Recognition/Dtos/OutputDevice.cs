/*
 * Pairs a device's recognition result with its MAC and a flag for whether that MAC is locally
 * administered.
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    public class OutputDevice
    {
        [JsonProperty("recognition")]
        public DeviceRecognition Recognition { get; set; }
        [JsonProperty("mac")]
        public string Mac { get; set; }
        [JsonProperty("mac-laa")]
        public bool IsMacLocallyAdministered { get; set; }
    }
}
