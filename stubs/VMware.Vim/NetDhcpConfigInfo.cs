// Stands in for VMware.Vim.NetDhcpConfigInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class NetDhcpConfigInfo
    {
        public NetDhcpConfigInfoDhcpOptions Ipv4 { get; set; }
        public NetDhcpConfigInfoDhcpOptions Ipv6 { get; set; }
    }
}
