using System;
using System.Collections.Generic;

namespace LS.Models.Sccm
{
    /// <summary>
    /// A device as the SCCM server it was imported from describes it, with its network
    /// adapters and installed software.
    /// </summary>
    public class SccmAsset
    {
        public SccmAsset()
        {
            SccmNetworkAdapters = new List<SccmNetworkAdapter>();
            SccmSoftwares = new List<SccmSoftware>();
        }

        public int SccmAssetId { get; set; }
        public int SccmSiteId { get; set; }
        public int? AssetId { get; set; }
        public long ResourceId { get; set; }
        public string Name { get; set; }
        public string OperatingSystemNameandVersion { get; set; }
        public string ResourceDomainORWorkgroup { get; set; }
        public string FullDomainName { get; set; }
        public string PcManufacturer { get; set; }
        public string PcModel { get; set; }
        public int? NumberOfProcessors { get; set; }
        public long? TotalPhysicalMemory { get; set; }
        public string BiosSerialNumber { get; set; }
        public string OsCaption { get; set; }
        public string OsName { get; set; }
        public string CsdVersion { get; set; }
        public string OsManufacturer { get; set; }
        public string OsSerialNumber { get; set; }
        public string OsVersion { get; set; }
        public int? NormSpeed { get; set; }
        public int? NumberOfCores { get; set; }
        public string CpuManufacturer { get; set; }
        public DateTime LastScanDate { get; set; }
        public string IpAddress { get; set; }
        public List<SccmNetworkAdapter> SccmNetworkAdapters { get; set; }
        public List<SccmSoftware> SccmSoftwares { get; set; }
    }
}
