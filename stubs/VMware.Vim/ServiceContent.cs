// Stands in for VMware.Vim.ServiceContent of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class ServiceContent
    {
        public ManagedObjectReference RootFolder { get; set; }
        public ManagedObjectReference PropertyCollector { get; set; }
        public ManagedObjectReference ViewManager { get; set; }
        public AboutInfo About { get; set; }
        public ManagedObjectReference SessionManager { get; set; }
    }
}
