/*
 * Collects what was observed about one device into a single JSON shape: its IP, MAC, hostname,
 * NUID and state, plus one optional record per protocol. Nested records and lists without an
 * initializer stay null when their key is missing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineMex.SA.Recognition.Dtos
{
    public class InputDevice
    {
        [JsonProperty("ip")]
        public string Ip { get; set; }
        [JsonProperty("snmp")]
        public Snmp Snmp { get; set; }
        /// <summary>
        /// A device can carry several UPnP descriptions, unlike the single SNMP and Bonjour
        /// records.
        /// </summary>
        [JsonProperty("upnp")]
        public List<Upnp> Upnp { get; set; }
        [JsonProperty("mac")]
        public string Mac { get; set; }
        [JsonProperty("bonjour")]
        public Bonjour Bonjour { get; set; }
        [JsonProperty("nuid")]
        public string NUID { get; set; }
        [JsonProperty("hostname")]
        public string Hostname { get; set; }
        [JsonProperty("dhcp6")]
        public Dhcp6 Dhcp6 { get; set; }
        [JsonProperty("hua")]
        public List<HttpUserAgent> HttpUserAgents { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("dhcp")]
        public Dhcp Dhcp { get; set; }
        [JsonProperty("usercustom")]
        public UserCustom Usercustom { get; set; }
        [JsonProperty("netbios")]
        public Netbios Netbios { get; set; }
        /// <summary>
        /// Only this list starts non-null, so servers can be added without creating it first. With
        /// Newtonsoft's default settings, a JSON array is added into this existing list.
        /// </summary>
        [JsonProperty("httpserver")]
        public List<HttpServer> HttpServers { get; set; } = new List<HttpServer>();
        [JsonProperty("ssh")]
        public Ssh Ssh { get; set; }
        [JsonProperty("ftp")]
        public Ftp Ftp { get; set; }
        [JsonProperty("telnet")]
        public Telnet Telnet { get; set; }
        [JsonProperty("smb")]
        public Smb Smb { get; set; }
        /// <summary>
        /// Open TCP port numbers as integers. The list is null when the key is absent.
        /// </summary>
        [JsonProperty("tcpports")]
        public List<int> OpenTcpPorts { get; set; }
    }
}
