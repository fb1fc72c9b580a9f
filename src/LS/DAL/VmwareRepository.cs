using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the VMware inventory the scanning service writes through its EF maps of Vmware:
    /// ESXi hosts (Esxi) and the product info of hosts and vCenter servers (VmwareProductInfo).
    /// </summary>
    public class VmwareRepository
    {
        public DataTable GetHostByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT EsxiId AS VmwareId, AssetId, DataceterId AS DatacenterId, EsxiClusterId, Hostname, InternalKey, AdminDisabled,
    DnsAddresses, DefaultGateway, DomainName, Dhcp, ConnectionState, PowerState, BootTime, UpTime, HostMaxVirtualDiskCapacity, IpAddress, Port,
    SslThumbprint, ManagementServerIp, Vendor, Model, Uuid, MemorySize, CpuModel, CpuMhz, CpuPackagesDescriptions, NumNics, NumHbas, Serial,
    BiosVersion, BiosDate, NumCpuThreads, NumCpuPackages, NumCpuCores, Version
FROM dbo.Esxi WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetProductInfoByHostId(int hostId)
        {
            return DB.ExecuteDataset(@"SELECT Id, Name, FullName, Vendor, Version, Build, LocaleVersion, LocaleBuild, OsType, ApiType, ApiVersion, InstanceUuid
FROM dbo.VmwareProductInfo WHERE EsxiId = @hostId", DB.NewDBParameter("@hostId", hostId));
        }
    }
}
