// Stands in for VMware.Vim.HostIpRouteConfig of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostIpRouteConfig
    {
        public string DefaultGateway { get; set; }
        public string IpV6DefaultGateway { get; set; }
    }
}
