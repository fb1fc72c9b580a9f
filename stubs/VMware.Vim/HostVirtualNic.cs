// Stands in for VMware.Vim.HostVirtualNic of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostVirtualNic
    {
        public string Key { get; set; }
        public string Device { get; set; }
        public string Portgroup { get; set; }
        public HostVirtualNicSpec Spec { get; set; }
    }
}
