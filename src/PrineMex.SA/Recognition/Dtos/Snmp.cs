/*
 * Holds the SNMP system values read from a device: system object ID, contact, name, description
 * and location. Each is kept as an unparsed string.
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    public class Snmp
    {
        [JsonProperty("sysoid")]
        public string Sysoid { get; set; }
        [JsonProperty("contact")]
        public string Contact { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("location")]
        public string Location { get; set; }
    }
}
