using PrineMex.Utilities.BaseClasses;
using System.Net.Sockets;
using System.Net;
using System.Linq;
using System;
using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.Sccm
{
    /// <summary>
    /// Entity mapped by SccmAssetMap.
    /// </summary>
    public class SccmAsset
    {
        public int Id { get; set; }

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

        public decimal? IpNumeric { get; set; }

        public AssetTypes AssetType { get; set; }

        public bool HasClient { get; set; }

        public ClientEdition? ClientEdition { get; set; }

        public string ClientVersion { get; set; }

        public DateTime? CreationDate { get; set; }

        public string CpuType { get; set; }

        public virtual SccmSite SccmSite { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual List<SccmNetworkAdapter> SccmNetworkAdapters { get; set; } = new List<SccmNetworkAdapter>();

        public virtual List<SccmSoftware> SccmSoftwares { get; set; } = new List<SccmSoftware>();

        /// <summary>
        /// The first IPv4 address of the system's network adapters (an adapter may list several
        /// addresses separated by commas), or null when none has one.
        /// </summary>
        public string GetIpAddress()
        {
            return SccmNetworkAdapters?
                .SelectMany(a => (a.IpAddress ?? string.Empty).Split(','))
                .Select(a => a.Trim())
                .FirstOrDefault(a => IPAddress.TryParse(a, out var address) && address.AddressFamily == AddressFamily.InterNetwork);
        }

        /// <summary>
        /// The asset type code of the system: Windows when its operating system is Windows, unknown
        /// otherwise.
        /// </summary>
        public AssetTypes DetermineAssetType()
        {
            var operatingSystem = OperatingSystemNameandVersion ?? OsCaption ?? OsName ?? string.Empty;
            return operatingSystem.IndexOf("Windows", StringComparison.OrdinalIgnoreCase) >= 0
                ? AssetTypes.Windows
                : AssetTypes.Unknown;
        }

        /// <summary>
        /// Copies what a scan reads of the system onto the stored record; its ids, site, asset link, scan date and
        /// child lists stay.
        /// </summary>
        public void CopyScanDataTo(SccmAsset target)
        {
            target.Name = Name;
            target.OperatingSystemNameandVersion = OperatingSystemNameandVersion;
            target.ResourceDomainORWorkgroup = ResourceDomainORWorkgroup;
            target.FullDomainName = FullDomainName;
            target.PcManufacturer = PcManufacturer;
            target.PcModel = PcModel;
            target.NumberOfProcessors = NumberOfProcessors;
            target.TotalPhysicalMemory = TotalPhysicalMemory;
            target.BiosSerialNumber = BiosSerialNumber;
            target.OsCaption = OsCaption;
            target.OsName = OsName;
            target.CsdVersion = CsdVersion;
            target.OsManufacturer = OsManufacturer;
            target.OsSerialNumber = OsSerialNumber;
            target.OsVersion = OsVersion;
            target.NormSpeed = NormSpeed;
            target.NumberOfCores = NumberOfCores;
            target.CpuManufacturer = CpuManufacturer;
            target.IpAddress = IpAddress;
            target.IpNumeric = IpNumeric;
            target.AssetType = AssetType;
            target.HasClient = HasClient;
            target.ClientEdition = ClientEdition;
            target.ClientVersion = ClientVersion;
            target.CreationDate = CreationDate;
            target.CpuType = CpuType;
        }

        /// <summary>
        /// The MAC addresses of the system's network adapters, each once, in adapter order.
        /// </summary>
        public List<string> GetMacAddresses()
        {
            return (SccmNetworkAdapters ?? new List<SccmNetworkAdapter>())
                .Select(a => a.MacAddress)
                .Where(m => !string.IsNullOrWhiteSpace(m))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The first MAC address of the system's network adapters; null when none has one.
        /// </summary>
        public string GetMacAddress()
        {
            return GetMacAddresses().FirstOrDefault();
        }

        /// <summary>
        /// Whether the record names a system an asset can be made of (it has a name).
        /// </summary>
        public bool HasValidAssetData()
        {
            return !string.IsNullOrWhiteSpace(Name);
        }
    }
}
