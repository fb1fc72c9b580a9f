// Stands in for VMware.Vim.GuestInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class GuestInfo
    {
        public VirtualMachineToolsStatus? ToolsStatus { get; set; }
        public string ToolsVersionStatus { get; set; }
        public string ToolsRunningStatus { get; set; }
        public string ToolsVersion { get; set; }
        public string GuestId { get; set; }
        public string GuestFullName { get; set; }
        public string HostName { get; set; }
        public string IpAddress { get; set; }
        public GuestNicInfo[] Net { get; set; }
        public GuestStackInfo[] IpStack { get; set; }
    }
}
