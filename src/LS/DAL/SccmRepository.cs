using System.Collections.Generic;
using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads what the scanning service imports from SCCM servers (its EF maps of Sccm): servers
    /// (Sccm.SccmServers), their sites (SccmSite), the devices of the sites with their network
    /// adapters (Sccm.SccmNetworkAdapters) and software (SccmSoftware).
    /// </summary>
    public class SccmRepository
    {
        // The devices' table and columns are named by the service's string decoder
        // (SccmAssetMap).
        private const string SccmAssetSelect = @"SELECT a.[_544638199] AS SccmAssetId, a.[_544637961] AS SccmSiteId, a.[_544607417] AS AssetId,
    a.[_544637976] AS ResourceId, a.[_544606302] AS Name, a.[_544637995] AS OperatingSystemNameandVersion,
    a.[_544638031] AS ResourceDomainORWorkgroup, a.[_544638063] AS FullDomainName, a.[_544638850] AS PcManufacturer,
    a.[_544638873] AS PcModel, a.[_544638887] AS NumberOfProcessors, a.[_544610760] AS TotalPhysicalMemory,
    a.[_544638910] AS BiosSerialNumber, a.[_544638935] AS OsCaption, a.[_544612970] AS OsName, a.[_544638951] AS CsdVersion,
    a.[_544638966] AS OsManufacturer, a.[_544638733] AS OsSerialNumber, a.[_544606144] AS OsVersion, a.[_544638752] AS NormSpeed,
    a.[_544613112] AS NumberOfCores, a.[_544638768] AS CpuManufacturer, a.[_544638790] AS LastScanDate, a.[_544607891] AS IpAddress
FROM [_544606364].[_544638178] a";

        public DataTable GetSccmAssetByAssetId(int assetId)
        {
            return DB.ExecuteDataset(SccmAssetSelect + " WHERE a.[_544607417] = @assetId ORDER BY a.[_544638790] DESC", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetNetworkAdaptersBySccmAssetId(int sccmAssetId)
        {
            return DB.ExecuteDataset(@"SELECT SccmNetworkAdapterId, SccmAssetId, [Index], IpAddress, IpSubnet, MacAddress, ServiceName
FROM Sccm.SccmNetworkAdapters WHERE SccmAssetId = @sccmAssetId ORDER BY [Index]", DB.NewDBParameter("@sccmAssetId", sccmAssetId));
        }

        public DataTable GetSoftwareBySccmAssetId(int sccmAssetId)
        {
            return DB.ExecuteDataset(@"SELECT Id, SccmAssetID, DisplayName, CurrentVersion, Publisher, InstallDate, Is64Bit
FROM dbo.SccmSoftware WHERE SccmAssetID = @sccmAssetId ORDER BY DisplayName", DB.NewDBParameter("@sccmAssetId", sccmAssetId));
        }

        public DataTable GetSccmServerByAssetId(int assetId)
        {
            return DB.ExecuteDataset("SELECT SccmServerId, AssetId, ServerName, Domain, LastScanDate FROM Sccm.SccmServers WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetSitesBySccmServerId(int sccmServerId)
        {
            return DB.ExecuteDataset(@"SELECT Id, SccmServerID, SiteCode, SiteName, CurrentVersion, BuildNumber, InstallationStatus
FROM dbo.SccmSite WHERE SccmServerID = @sccmServerId ORDER BY SiteName", DB.NewDBParameter("@sccmServerId", sccmServerId));
        }

        public DataTable GetSiteById(int sccmSiteId)
        {
            return DB.ExecuteDataset(@"SELECT Id, SccmServerID, SiteCode, SiteName, CurrentVersion, BuildNumber, InstallationStatus
FROM dbo.SccmSite WHERE Id = @sccmSiteId", DB.NewDBParameter("@sccmSiteId", sccmSiteId));
        }

        /// <summary>
        /// The devices of a site: AssetId (null for a device not matched to an asset), Name,
        /// OperatingSystemNameandVersion and PcModel.
        /// </summary>
        public DataTable GetAssetsBySccmSiteId(int sccmSiteId)
        {
            return DB.ExecuteDataset(@"SELECT a.[_544607417] AS AssetId, a.[_544606302] AS Name, a.[_544637995] AS OperatingSystemNameandVersion,
    a.[_544638873] AS PcModel
FROM [_544606364].[_544638178] a WHERE a.[_544637961] = @sccmSiteId ORDER BY a.[_544606302]", DB.NewDBParameter("@sccmSiteId", sccmSiteId));
        }

        /// <summary>
        /// LSCount: active assets of the inventory; SCCMCount: devices SCCM reports; BothCount:
        /// those matched to an asset; SCCMOnlyCount: those that are not.
        /// </summary>
        public Dictionary<string, int> GetAssetCounts()
        {
            DataTable counts = DB.ExecuteDataset(@"SELECT
    (SELECT COUNT(*) FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1) AS LSCount,
    (SELECT COUNT(*) FROM [_544606364].[_544638178]) AS SCCMCount,
    (SELECT COUNT(*) FROM [_544606364].[_544638178] WHERE [_544607417] IS NOT NULL) AS BothCount,
    (SELECT COUNT(*) FROM [_544606364].[_544638178] WHERE [_544607417] IS NULL) AS SCCMOnlyCount");
            var result = new Dictionary<string, int>();
            foreach (DataColumn column in counts.Columns)
            {
                result[column.ColumnName] = counts.Rows.Count == 0 ? 0 : counts.Rows[0].Value<int>(column.ColumnName);
            }
            return result;
        }
    }
}
