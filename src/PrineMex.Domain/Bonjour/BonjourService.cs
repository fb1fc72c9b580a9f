using System.Collections.Generic;
using Newtonsoft.Json;

namespace PrineMex.Domain.Bonjour
{
    /// <summary>
    /// One service a device announces over Bonjour (DNS-SD): its instance name, its service type
    /// (such as "_ipp._tcp"), its port and its TXT records.
    /// </summary>
    public class BonjourService
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("port")]
        public int Port { get; set; }

        [JsonProperty("txt")]
        public List<string> Txt { get; set; }
    }
}
