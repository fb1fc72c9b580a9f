/*
 * Holds the NetBIOS name a device reports and its domain.
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    public class Netbios
    {
        [JsonProperty("domain")]
        public string Domain { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
