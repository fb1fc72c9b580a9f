// Stands in for VMware.Vim.AboutInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class AboutInfo
    {
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Vendor { get; set; }
        public string Version { get; set; }
        public string Build { get; set; }
        public string LocaleVersion { get; set; }
        public string LocaleBuild { get; set; }
        public string OsType { get; set; }
        public string ProductLineId { get; set; }
        public string ApiType { get; set; }
        public string ApiVersion { get; set; }
        public string InstanceUuid { get; set; }
        public string LicenseProductName { get; set; }
        public string LicenseProductVersion { get; set; }
    }
}
