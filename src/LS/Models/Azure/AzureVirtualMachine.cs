namespace LS.Models.Azure
{
    /// <summary>
    /// An Azure virtual machine, scanned as an asset (table AzureVirtualMachine).
    /// </summary>
    public class AzureVirtualMachine : AzureResource
    {
        public int AssetId { get; set; }
        public int ResourceGroupId { get; set; }
        public string PowerState { get; set; }
        public string Size { get; set; }
        public string LicenseType { get; set; }
        public int MemoryInMb { get; set; }
        public int NumberOfCores { get; set; }
        public int OsDiskSizeInMb { get; set; }
        public string OsType { get; set; }
        public string OsName { get; set; }
        public string OsVersion { get; set; }
    }
}
