// Stands in for VMware.Vim.PhysicalNic of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class PhysicalNic
    {
        public string Key { get; set; }
        public string Device { get; set; }
        public string Pci { get; set; }
        public string Driver { get; set; }
        public string Mac { get; set; }
        public PhysicalNicLinkInfo LinkSpeed { get; set; }
        public PhysicalNicSpec Spec { get; set; }
    }
}
