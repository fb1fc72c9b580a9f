// Stands in for VMware.Vim.HostIpConfigIpV6AddressConfiguration of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostIpConfigIpV6AddressConfiguration
    {
        public HostIpConfigIpV6Address[] IpV6Address { get; set; }
        public bool? DhcpV6Enabled { get; set; }
    }
}
