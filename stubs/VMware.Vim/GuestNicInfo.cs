// Stands in for VMware.Vim.GuestNicInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class GuestNicInfo
    {
        public string Network { get; set; }
        public string[] IpAddress { get; set; }
        public string MacAddress { get; set; }
        public bool Connected { get; set; }
        public int DeviceConfigId { get; set; }
        public NetDnsConfigInfo DnsConfig { get; set; }
        public NetIpConfigInfo IpConfig { get; set; }
    }
}
