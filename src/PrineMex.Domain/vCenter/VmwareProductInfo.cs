namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by VmwareProductInfoMap.
    /// </summary>
    public class VmwareProductInfo
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string ApiType { get; set; }

        public string ApiVersion { get; set; }

        public string Build { get; set; }

        public string FullName { get; set; }

        public string InstanceUuid { get; set; }

        public string LicenseProductName { get; set; }

        public string LicenseProductVersion { get; set; }

        public string LocaleBuild { get; set; }

        public string LocaleVersion { get; set; }

        public string OsType { get; set; }

        public string ProductLineId { get; set; }

        public string Vendor { get; set; }

        public string Version { get; set; }

        public virtual VCenter VCenter { get; set; }

        public virtual Esxi Esxi { get; set; }
    }
}
