using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the Chrome OS devices the scanning service imports (its EF maps of ChromeOs): the
    /// device (ChromeOs), its recent users, volumes, daily active times and TPM.
    /// </summary>
    public class ChromeOsRepository
    {
        private const string ByAsset = " INNER JOIN dbo.ChromeOs c ON c.ChO_ID = x.ChromeOsId WHERE c.ast_AssetRID = @assetId";

        public DataTable GetChromeOsByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT c.ChO_ID AS Id, c.ast_AssetRID AS AssetId, c.ChO_AnnotatedAssetID AS AnnotatedAssetId,
    c.ChO_AnnotatedLocation AS AnnotatedLocation, c.ChO_AnnotatedUser AS AnnotatedUser, c.ChO_BootMode AS BootMode, c.ChO_DeviceID AS DeviceId,
    c.ChO_EthernetMacAddress AS EthernetMacAddress, c.ChO_FirmwareVersion AS FirmwareVersion, c.ChO_LastEnrollmentTime AS LastEnrollmentTime,
    c.ChO_LastSync AS LastSync, c.ChO_MacAddress AS MacAddress, c.ChO_Meid AS Meid, c.ChO_Model AS Model, c.ChO_Notes AS Notes,
    c.ChO_OrderNumber AS OrderNumber, c.ChO_OrgUnitPath AS OrgUnitPath, c.ChO_OsVersion AS OsVersion, c.ChO_PlatformVersion AS PlatformVersion,
    c.ChO_SerialNumber AS SerialNumber, c.ChO_Status AS Status, c.ChO_SupportEndDate AS SupportEndDate, c.ChO_SystemRamTotal AS SystemRamTotal,
    c.ChO_WillAutoRenew AS WillAutoRenew, c.uid_DateChange AS LastChanged, u.Username, u.Userdomain, u.Displayname
FROM dbo.ChromeOs c LEFT OUTER JOIN tblADusers u ON u.Email = c.ChO_AnnotatedUser
WHERE c.ast_AssetRID = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetRecentUsersByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT x.Id, x.ChromeOsId, x.Email, x.Type, x.LastChanged, u.Username, u.Userdomain, u.Displayname
FROM qtpluginLc_d.[[Dk] x LEFT OUTER JOIN tblADusers u ON u.Email = x.Email" + ByAsset + " ORDER BY x.Email", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetVolumesByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT x.id AS Id, x.chromeOsId AS ChromeOsId, x.volumeId AS VolumeId, x.storageFree AS StorageFree,
    x.storageTotal AS StorageTotal, x.lastChange AS LastChanged
FROM dbo.tsysChromeOsVolume x" + ByAsset + " ORDER BY x.volumeId",
                DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetActiveTimeRangesByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT x.ChromeOsActiveTimeRangeId AS Id, x.ChromeOsId, x.[Date], x.ActiveTime, x.LastChanged
FROM ChromeOs.ChromeOsActiveTimeRange x" + ByAsset + " ORDER BY x.[Date] DESC", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetTpmByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT x.Id, x.ChromeOsId, x.Family, x.FirmwareVersion, x.ManufacturerCode, x.SpecLevel, x.ModelNumber, x.VendorSpecific,
    x.LastChanged
FROM qtpluginLc_d.[_k] x" + ByAsset, DB.NewDBParameter("@assetId", assetId));
        }

        /// <summary>
        /// The Chrome OS assets a user (by e-mail address) was recently signed in to.
        /// </summary>
        public DataTable GetChromeOsAssetsByEmail(string email)
        {
            return DB.ExecuteDataset(@"SELECT DISTINCT tblAssets.AssetID, tblAssets.AssetName, c.ChO_OsVersion AS OsVersion
FROM qtpluginLc_d.[[Dk] x
INNER JOIN dbo.ChromeOs c ON c.ChO_ID = x.ChromeOsId
INNER JOIN tblAssets ON tblAssets.AssetID = c.ast_AssetRID
WHERE x.Email = @email ORDER BY tblAssets.AssetName", DB.NewDBParameter("@email", email));
        }
    }
}
