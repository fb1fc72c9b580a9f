namespace LS.Models.vCenter
{
    /// <summary>
    /// The product a vCenter server or ESXi host runs (table VmwareProductInfo).
    /// </summary>
    public class VmwareProductInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Vendor { get; set; }
        public string Version { get; set; }
        public string Build { get; set; }
        public string LocaleVersion { get; set; }
        public string LocaleBuild { get; set; }
        public string OsType { get; set; }
        public string ApiType { get; set; }
        public string ApiVersion { get; set; }
        public string InstanceUuid { get; set; }
    }
}
