using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads assets (tblAssets).
    /// </summary>
    public class AssetRepository
    {
        public int GetAssetCount()
        {
            object count = DB.ExecuteScalar("SELECT COUNT(1) FROM tblAssets");
            return count == null ? 0 : (int)count;
        }

        /// <summary>
        /// The asset's type (tblAssets.Assettype), or null when there is no such asset.
        /// </summary>
        public object GetAssetType(int assetId)
        {
            return DB.ExecuteScalar("SELECT Assettype FROM tblAssets WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        public object GetAssetName(int assetId)
        {
            return DB.ExecuteScalar("SELECT AssetName FROM tblAssets WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        /// <summary>
        /// The asset's addresses (its own MAC and those of tblAssetMacAddress) with the switch
        /// ports they were seen on (tblSNMPAssetMac, described by the switch's tblSNMPInfo), the
        /// latest sighting of a port first.
        /// </summary>
        public DataTable GetLimitedNetworkInfo(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT tblAssets.IPAddress AS ipaddress, m.Mac, sw.AssetID AS switchassetid, sw.AssetName AS switchassetname,
    i.IfDescription, CAST(am.IfIndex AS nvarchar(20)) AS Portname, am.IfIndex AS ifIndex, i.IfName AS ifName, i.IfAlias AS ifAlias, am.LastSeen
FROM (SELECT AssetID, Mac FROM tblAssets WHERE AssetID = @assetId AND Mac IS NOT NULL AND Mac <> ''
      UNION SELECT AssetID, Mac FROM tblAssetMacAddress WHERE AssetID = @assetId) m
INNER JOIN tblAssets ON tblAssets.AssetID = m.AssetID
LEFT OUTER JOIN tblSNMPAssetMac am ON am.AssetMacaddress = m.Mac
LEFT OUTER JOIN tblAssets sw ON sw.AssetID = am.Assetid
LEFT OUTER JOIN tblSNMPInfo i ON i.Assetid = am.Assetid AND i.IfIndex = am.IfIndex
ORDER BY m.Mac, am.LastSeen DESC", DB.NewDBParameter("@assetId", assetId));
        }
    }
}
