/*
 * Holds a device's DHCP hostname, vendor and parameter strings, bound to lowercase JSON keys by
 * Newtonsoft attributes.
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    public class Dhcp
    {
        [JsonProperty("hostname")]
        public string Hostname { get; set; }
        [JsonProperty("vendor")]
        public string Vendor { get; set; }
        [JsonProperty("params")]
        public string Params { get; set; }
    }
}
