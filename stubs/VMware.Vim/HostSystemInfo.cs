// Stands in for VMware.Vim.HostSystemInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostSystemInfo
    {
        public string Vendor { get; set; }
        public string Model { get; set; }
        public string Uuid { get; set; }
        public HostSystemIdentificationInfo[] OtherIdentifyingInfo { get; set; }
    }
}
