/*
 * Describes the network a device sits on: its NUID, public IP, gateway IP and MAC, DNS server,
 * network type and address, and the BSSIDs seen. The JSON keys are lowercase words run together,
 * such as "gatewaymac".
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos
{
    public class InputNetwork
    {
        [JsonProperty("nuid")]
        public string NUID { get; set; }
        [JsonProperty("internetip")]
        public string InternetIp { get; set; }
        [JsonProperty("gatewaymac")]
        public string GatewayMac { get; set; }
        [JsonProperty("bssids")]
        public List<string> BssIds { get; set; }
        [JsonProperty("dnsip")]
        public string DnsIp { get; set; }
        [JsonProperty("nettype")]
        public string NetType { get; set; }
        [JsonProperty("netaddress")]
        public string NetAddress { get; set; }
        [JsonProperty("gatewayip")]
        public string GatewayIp { get; set; }
    }
}
