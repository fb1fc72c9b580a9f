// Stands in for VMware.Vim.HostIpConfig of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostIpConfig
    {
        public bool Dhcp { get; set; }
        public string IpAddress { get; set; }
        public string SubnetMask { get; set; }
        public HostIpConfigIpV6AddressConfiguration IpV6Config { get; set; }
    }
}
