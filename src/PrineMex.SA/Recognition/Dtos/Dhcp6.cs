/*
 * Holds a device's DHCPv6 details in JSON form and builds them from a passive-scanning Dhcpv6Info
 * record.
 */
using Ralvorix.PassiveScanning.Domain;
using Newtonsoft.Json;
using System;

namespace PrineMex.SA.Recognition.Dtos
{
    public class Dhcp6
    {
        [JsonProperty("hostname")]
        public string Hostname { get; set; }
        [JsonProperty("messageType")]
        public int MessageType { get; set; }
        [JsonProperty("optionsRequest")]
        public string OptionsRequest { get; set; }
        [JsonProperty("vendor")]
        public string Vendor { get; set; }
        [JsonProperty("options")]
        public string Options { get; set; }
        [JsonProperty("enterpriseId")]
        public int EnterpriseId { get; set; }

        /// <summary>
        /// Copies vendor, option request list, message type and vendor option data. Hostname is not
        /// set, so it stays null after mapping.
        /// </summary>
        public static Dhcp6 MapFromDhcp6Info(Dhcpv6Info info)
        {
            var res = new Dhcp6
            {
                Vendor = info.Vendor,
                OptionsRequest = info.OptionRequestList,
                MessageType = info.MessageType,
                Options = info.VendorOptionData
            };
            // EnterpriseNumber arrives as a string and is copied only when it parses as an Int32.
            // "9" gives 9, while null, empty or non-numeric text leaves EnterpriseId at 0.
            if(Int32.TryParse(info.EnterpriseNumber, out int r))
                res.EnterpriseId = r;
            return res;
        }
    }
}
