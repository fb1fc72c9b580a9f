using System;

namespace LS.Models.vCenter
{
    /// <summary>
    /// A VMware ESXi host (table Esxi); VmwareId is the host's row id, which its product info
    /// refers to.
    /// </summary>
    public class Esxi
    {
        public int VmwareId { get; set; }
        public int? AssetId { get; set; }
        public int? DatacenterId { get; set; }
        public int? EsxiClusterId { get; set; }
        public string Hostname { get; set; }
        public string InternalKey { get; set; }
        public bool? AdminDisabled { get; set; }
        public string DnsAddresses { get; set; }
        public string DefaultGateway { get; set; }
        public string DomainName { get; set; }
        public bool? Dhcp { get; set; }
        public string ConnectionState { get; set; }
        public string PowerState { get; set; }
        public DateTime? BootTime { get; set; }
        public long? UpTime { get; set; }
        public long? HostMaxVirtualDiskCapacity { get; set; }
        public string IpAddress { get; set; }
        public int? Port { get; set; }
        public string SslThumbprint { get; set; }
        public string ManagementServerIp { get; set; }
        public string Vendor { get; set; }
        public string Model { get; set; }
        public string Uuid { get; set; }
        public long? MemorySize { get; set; }
        public string CpuModel { get; set; }
        public int? CpuMhz { get; set; }
        public string CpuPackagesDescriptions { get; set; }
        public int? NumNics { get; set; }
        public int? NumHbas { get; set; }
        public string Serial { get; set; }
        public string BiosVersion { get; set; }
        public DateTime? BiosDate { get; set; }
        public int? NumCpuThreads { get; set; }
        public int? NumCpuPackages { get; set; }
        public int? NumCpuCores { get; set; }
        public string Version { get; set; }
    }
}
