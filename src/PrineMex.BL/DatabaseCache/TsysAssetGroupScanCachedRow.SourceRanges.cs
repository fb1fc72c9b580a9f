using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL.DatabaseCache
{
    public partial class TsysAssetGroupScanCachedRow
    {
        private sealed partial class RangeSource
        {
            /// <summary>
            /// Every address of the IP scan range; nothing when the range is not (or no longer) cached.
            /// </summary>
            public IEnumerable<AssetScanInfo> getRange(IDbConnection conn)
            {
                var range = scanConfig.TsysIpScanRanges.GetData(rangeId);
                if (range == null)
                    return Enumerable.Empty<AssetScanInfo>();
                return range.getRange().Select(ip => new AssetScanInfo
                {
                    IPAddress = ip,
                    ScanMethodDescription = "Scantime for: IP range " + range,
                });
            }
        }

        private sealed partial class AssetGroupSource
        {
            /// <summary>
            /// The assets of the group that this server scans.
            /// </summary>
            public IEnumerable<AssetScanInfo> getRange(IDbConnection conn)
            {
                var assets = DB.Instance.ExecuteDataset(conn, "scantimes_SELECT_specific_group_for_server",
                    DB.Instance.NewDBParameter("AS_serverID", scanConfig.ThisServer), DB.Instance.NewDBParameter("group_id", groupId));
                return assets.Rows.Cast<DataRow>().Select(row => new AssetScanInfo
                {
                    AssetID = Utils.FixDbNullInt(row["asset_id"]),
                    IPAddress = Utils.FixDbNull<string>(row["asset_IP"]),
                    DNSName = Utils.FixDbNull<string>(row["asset_DNSName"]),
                    Assettype = (AssetTypes)Utils.FixDbNullInt(row["asset_assettype_id"]),
                    ScanMethodDescription = "Scantime for: " + groupId,
                }).ToList();
            }
        }

        private sealed partial class OUSource
        {
            /// <summary>
            /// The assets whose computer account is in the OU.
            /// </summary>
            public IEnumerable<AssetScanInfo> getRange(IDbConnection conn)
            {
                var assets = DB.Instance.ExecuteDataset(conn,
                    "SELECT tblAssets.AssetID, tblAssets.IPAddress, tblAssets.FQDN, tblAssets.Assettype FROM tblAssets INNER JOIN tblADComputers ON tblADComputers.AssetID = tblAssets.AssetID WHERE tblADComputers.OU = @ou",
                    DB.Instance.NewDBParameter("@ou", ou));
                return assets.Rows.Cast<DataRow>().Select(row => new AssetScanInfo
                {
                    AssetID = Utils.FixDbNullInt(row["AssetID"]),
                    IPAddress = Utils.FixDbNull<string>(row["IPAddress"]),
                    DNSName = Utils.FixDbNull<string>(row["FQDN"]),
                    Assettype = (AssetTypes)Utils.FixDbNullInt(row["Assettype"]),
                    ScanMethodDescription = "Scantime for: " + ou,
                }).ToList();
            }
        }
    }
}
