/*
 * Holds per-asset-server figures read from the database. StatusInfoRepository copies them into
 * each scan server entry.
 */
namespace PrineMex.Status.Data.Domain
{
    public class AssetServerDatabaseInfo
    {
        public int NewAssetsLast30Days { get; set; }

        public int TotalScannedAssets { get; set; }

        public string AssetServerName { get; set; }

        public string Version { get; set; }
    }
}
