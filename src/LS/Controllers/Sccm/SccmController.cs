using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models.Sccm;

namespace LS.Controllers.Sccm
{
    /// <summary>
    /// SCCM data of an asset: the device SCCM reports for it, or the SCCM server it is with its
    /// sites.
    /// </summary>
    public class SccmController
    {
        private readonly SccmRepository _repository;

        public SccmController(SccmRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The latest SCCM record of the asset with its network adapters and software; an empty
        /// record when SCCM has none.
        /// </summary>
        public SccmAsset GetSccmInfoByAssetId(int assetId)
        {
            DataTable assets = _repository.GetSccmAssetByAssetId(assetId);
            if (assets.Rows.Count == 0)
            {
                return new SccmAsset();
            }
            DataRow row = assets.Rows[0];
            var sccmAsset = new SccmAsset
            {
                SccmAssetId = row.Value<int>("SccmAssetId"),
                SccmSiteId = row.Value<int>("SccmSiteId"),
                AssetId = row.Value<int?>("AssetId"),
                ResourceId = row.Value<long>("ResourceId"),
                Name = row.Value<string>("Name"),
                OperatingSystemNameandVersion = row.Value<string>("OperatingSystemNameandVersion"),
                ResourceDomainORWorkgroup = row.Value<string>("ResourceDomainORWorkgroup"),
                FullDomainName = row.Value<string>("FullDomainName"),
                PcManufacturer = row.Value<string>("PcManufacturer"),
                PcModel = row.Value<string>("PcModel"),
                NumberOfProcessors = row.Value<int?>("NumberOfProcessors"),
                TotalPhysicalMemory = row.Value<long?>("TotalPhysicalMemory"),
                BiosSerialNumber = row.Value<string>("BiosSerialNumber"),
                OsCaption = row.Value<string>("OsCaption"),
                OsName = row.Value<string>("OsName"),
                CsdVersion = row.Value<string>("CsdVersion"),
                OsManufacturer = row.Value<string>("OsManufacturer"),
                OsSerialNumber = row.Value<string>("OsSerialNumber"),
                OsVersion = row.Value<string>("OsVersion"),
                NormSpeed = row.Value<int?>("NormSpeed"),
                NumberOfCores = row.Value<int?>("NumberOfCores"),
                CpuManufacturer = row.Value<string>("CpuManufacturer"),
                LastScanDate = row.Value<System.DateTime>("LastScanDate"),
                IpAddress = row.Value<string>("IpAddress")
            };
            sccmAsset.SccmNetworkAdapters = _repository.GetNetworkAdaptersBySccmAssetId(sccmAsset.SccmAssetId).Rows.Cast<DataRow>().Select(adapter => new SccmNetworkAdapter
            {
                SccmNetworkAdapterId = adapter.Value<int>("SccmNetworkAdapterId"),
                SccmAssetId = adapter.Value<int>("SccmAssetId"),
                Index = adapter.Value<int>("Index"),
                IpAddress = adapter.Value<string>("IpAddress"),
                IpSubnet = adapter.Value<string>("IpSubnet"),
                MacAddress = adapter.Value<string>("MacAddress"),
                ServiceName = adapter.Value<string>("ServiceName")
            }).ToList();
            sccmAsset.SccmSoftwares = _repository.GetSoftwareBySccmAssetId(sccmAsset.SccmAssetId).Rows.Cast<DataRow>().Select(software => new SccmSoftware
            {
                SccmSoftwareId = software.Value<int>("Id"),
                SccmAssetId = software.Value<int>("SccmAssetID"),
                DisplayName = software.Value<string>("DisplayName"),
                Version = software.Value<string>("CurrentVersion"),
                Publisher = software.Value<string>("Publisher"),
                InstallDate = software.Value<System.DateTime?>("InstallDate"),
                Is64Bit = software.Value<bool>("Is64Bit")
            }).ToList();
            return sccmAsset;
        }

        /// <summary>
        /// The SCCM server scanned as the given asset with its sites; an empty server when the
        /// asset is none.
        /// </summary>
        public SccmServer GetSccmServerByAssetId(int assetId)
        {
            DataTable servers = _repository.GetSccmServerByAssetId(assetId);
            if (servers.Rows.Count == 0)
            {
                return new SccmServer();
            }
            DataRow row = servers.Rows[0];
            var server = new SccmServer
            {
                SccmServerId = row.Value<int>("SccmServerId"),
                AssetId = row.Value<int?>("AssetId"),
                ServerName = row.Value<string>("ServerName"),
                Domain = row.Value<string>("Domain"),
                LastScanDate = row.Value<System.DateTime?>("LastScanDate")
            };
            server.SccmSites = _repository.GetSitesBySccmServerId(server.SccmServerId).Rows.Cast<DataRow>().Select(ToSite).ToList();
            return server;
        }

        /// <summary>
        /// The site with the given id; an empty site when there is none.
        /// </summary>
        public SccmSite GetSccmSiteInfoBySccmSiteId(int sccmSiteId)
        {
            return _repository.GetSiteById(sccmSiteId).Rows.Cast<DataRow>().Select(ToSite).FirstOrDefault() ?? new SccmSite();
        }

        public DataTable GetAssetsForSccmSiteId(int sccmSiteId)
        {
            return _repository.GetAssetsBySccmSiteId(sccmSiteId);
        }

        private static SccmSite ToSite(DataRow row)
        {
            return new SccmSite
            {
                SccmSiteId = row.Value<int>("Id"),
                SccmServerId = row.Value<int>("SccmServerID"),
                Code = row.Value<string>("SiteCode"),
                Name = row.Value<string>("SiteName"),
                Version = row.Value<string>("CurrentVersion"),
                BuildNumber = row.Value<int?>("BuildNumber"),
                Status = row.Value<string>("InstallationStatus")
            };
        }
    }
}
