// Stands in for VMware.Vim.UserSession of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class UserSession
    {
        public string Key { get; set; }
        public string UserName { get; set; }
        public string FullName { get; set; }
    }
}
