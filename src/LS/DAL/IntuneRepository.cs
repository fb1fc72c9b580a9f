using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads what the scanning service stores of Intune (its EF maps of Intune): managed devices
    /// (IntuneDevice, scanned as assets), their apps (IntuneApplications, linked to the devices
    /// through EF's join table of the many-to-many) and their action results.
    /// </summary>
    public class IntuneRepository
    {
        public DataTable GetDeviceByAssetId(int assetId)
        {
            return DB.ExecuteDataset("SELECT * FROM dbo.IntuneDevice WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetApplicationsByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT a.Id, a.IntuneId, a.DisplayName, a.Version, a.SizeInByte, a.DeviceCount
FROM dbo.IntuneApplications a
INNER JOIN dbo.IntuneApplicationIntuneDevice l ON l.IntuneApplication_Id = a.Id
INNER JOIN dbo.IntuneDevice d ON d.IntuneDeviceId = l.IntuneDevice_Id
WHERE d.AssetId = @assetId ORDER BY a.DisplayName", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetDeviceActionResultsByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT r.Id, r.IntuneDeviceId, r.ActionName, r.ActionState, r.StartDateTime, r.LastUpdatedDateTime
FROM dbo.IntuneDeviceActionResults r INNER JOIN dbo.IntuneDevice d ON d.IntuneDeviceId = r.IntuneDeviceId
WHERE d.AssetId = @assetId ORDER BY r.StartDateTime DESC", DB.NewDBParameter("@assetId", assetId));
        }
    }
}
