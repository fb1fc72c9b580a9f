// Stands in for VMware.Vim.HostConfigInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostConfigInfo
    {
        public AboutInfo Product { get; set; }
        public bool? AdminDisabled { get; set; }
        public HostNetworkInfo Network { get; set; }
    }
}
