/*
 * Holds location and provider details for a network's public address: city, region, country and
 * continent codes, timezone, hostname, organization and ISP. Every field is a plain string, so
 * values pass through exactly as received.
 */
using Newtonsoft.Json;

namespace PrineMex.SA.Recognition.Dtos
{
    public class InternetInfo
    {
        [JsonProperty("city")]
        public string City { get; set; }
        [JsonProperty("regioncode")]
        public string RegionCode { get; set; }
        [JsonProperty("hostname")]
        public string HostName { get; set; }
        [JsonProperty("timezone")]
        public string Timezone { get; set; }
        [JsonProperty("organization")]
        public string Organization { get; set; }
        [JsonProperty("isp")]
        public string Isp { get; set; }
        [JsonProperty("countrycode")]
        public string CountryCode { get; set; }
        [JsonProperty("continentcode")]
        public string ContinentCode { get; set; }
    }
}
