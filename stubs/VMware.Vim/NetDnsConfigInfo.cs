// Stands in for VMware.Vim.NetDnsConfigInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class NetDnsConfigInfo
    {
        public bool Dhcp { get; set; }
        public string HostName { get; set; }
        public string DomainName { get; set; }
        public string[] IpAddress { get; set; }
        public string[] SearchDomain { get; set; }
    }
}
