// Stands in for VMware.Vim.HostListSummary of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostListSummary
    {
        public ManagedObjectReference Host { get; set; }
        public HostHardwareSummary Hardware { get; set; }
        public HostConfigSummary Config { get; set; }
        public string ManagementServerIp { get; set; }
    }
}
