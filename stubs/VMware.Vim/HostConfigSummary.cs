// Stands in for VMware.Vim.HostConfigSummary of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostConfigSummary
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public string SslThumbprint { get; set; }
        public AboutInfo Product { get; set; }
    }
}
