// Stands in for VMware.Vim.HostIpConfigIpV6Address of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostIpConfigIpV6Address
    {
        public string IpAddress { get; set; }
        public int PrefixLength { get; set; }
        public string Origin { get; set; }
    }
}
