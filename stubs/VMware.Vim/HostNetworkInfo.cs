// Stands in for VMware.Vim.HostNetworkInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostNetworkInfo
    {
        public HostIpRouteConfig IpRouteConfig { get; set; }
        public HostDnsConfig DnsConfig { get; set; }
        public PhysicalNic[] Pnic { get; set; }
        public HostVirtualNic[] Vnic { get; set; }
        public HostVirtualNic[] ConsoleVnic { get; set; }
    }
}
