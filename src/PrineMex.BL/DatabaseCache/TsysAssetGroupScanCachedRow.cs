/*
 * Produces the assets a scan server should scan as lazy AssetScanInfo sequences, drawn from an
 * asset group, from a numeric scan type, or from a report's asset list matched against the
 * server's assets. Each method is an iterator, so no query runs until the result is enumerated,
 * and the IDbConnection must still be usable at that point. ThisServer, GroupID and TblAssetGroups
 * come from elsewhere in this partial class or its base, and they choose which server and group
 * are queried. Every row maps the same four columns, and only ScanMethodDescription differs
 * between the methods.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
  public partial class TsysAssetGroupScanCachedRow : CachedSchedule, ICachedData<int>
  {
    public IEnumerable<TsysAssetGroupScanCachedRow.AssetScanInfo> GetAssetsForScan(IDbConnection cnn)
    {
      // The group record decides both which query runs and the description text that every yielded
      // item shares.
      ITblAssetGroupsCachedRow tgroup = this.TblAssetGroups.GetData(this.GroupID);
      DataTable sqlDataset;
      // Dynamic group membership is computed by the query builder, while static membership is read
      // through a stored procedure for this server and group.
      if (tgroup.Dynamic)
        sqlDataset = new DynamicGroupRepository().Querybuilder(tgroup.ID, this.ThisServer, cnn, 0, true);
      else
        sqlDataset = DB.Instance.ExecuteDataset(cnn, "scantimes_SELECT_specific_group_for_server", DB.Instance.NewDBParameter("AS_serverID", (object) this.ThisServer), DB.Instance.NewDBParameter("group_id", (object) tgroup.ID));
      foreach (DataRow row in sqlDataset.Rows)
        yield return new TsysAssetGroupScanCachedRow.AssetScanInfo()
        {
          AssetID = Utils.FixDbNullInt(row["asset_id"]),
          IPAddress = Utils.FixDbNull<string>(row["asset_IP"]),
          DNSName = Utils.FixDbNull<string>(row["asset_DNSName"]),
          Assettype = (AssetTypes) Utils.FixDbNullInt(row["asset_assettype_id"]),
          ScanMethodDescription = "Scantime for: " + tgroup.ID.ToString() + " - " + tgroup.Name + (tgroup.Dynamic ? " (Dynamic group)" : " (Static group)")
        };
    }

    public IEnumerable<TsysAssetGroupScanCachedRow.AssetScanInfo> GetAssetsForScan(
      IDbConnection cnn,
      int scanType)
    {
      DataTable sqlDataset;
      // Scan type 71 is sent as group_id 52; any other value is sent unchanged, so a scanType of 5
      // queries group_id 5.
      if (scanType == 71)
        sqlDataset = DB.Instance.ExecuteDataset(cnn, "scantimes_SELECT_TsysASAssets_group_for_server", DB.Instance.NewDBParameter("AS_serverID", (object) this.ThisServer), DB.Instance.NewDBParameter("group_id", (object) 52));
      else
        sqlDataset = DB.Instance.ExecuteDataset(cnn, "scantimes_SELECT_TsysASAssets_group_for_server", DB.Instance.NewDBParameter("AS_serverID", (object) this.ThisServer), DB.Instance.NewDBParameter("group_id", (object) scanType));
      foreach (DataRow row in sqlDataset.Rows)
        yield return new TsysAssetGroupScanCachedRow.AssetScanInfo()
        {
          AssetID = Utils.FixDbNullInt(row["asset_id"]),
          IPAddress = Utils.FixDbNull<string>(row["asset_IP"]),
          DNSName = Utils.FixDbNull<string>(row["asset_DNSName"]),
          Assettype = (AssetTypes) Utils.FixDbNullInt(row["asset_assettype_id"]),
          ScanMethodDescription = "Scantime for: Static assets " + scanType.ToString()
        };
    }

    /// <summary>
    /// Runs the report SQL named by assetTypeNameSP and yields only the report assets that the
    /// server's asset query also returns. A null or empty name, or a report with no rows, yields
    /// nothing and skips the server query entirely.
    /// </summary>
    public IEnumerable<TsysAssetGroupScanCachedRow.AssetScanInfo> GetAssetsForTypeScan(
      IDbConnection cnn,
      string assetTypeNameSP)
    {
      List<int> reportAssetIds = new List<int>();
      List<int> assetDataInStaticAssettype = new List<int>();
      if (!string.IsNullOrEmpty(assetTypeNameSP))
      {
        string reportSql = DB.Instance.GetReportSQL(assetTypeNameSP);
        DataTable sqlDataset = DB.Instance.ExecuteDataset(cnn, reportSql);
        if (sqlDataset.Rows.Count > 0)
        {
          DataTable serverAssets = DB.Instance.ExecuteDataset(cnn, "scantimes_SELECT_TsysASAssets_group_for_server", DB.Instance.NewDBParameter("AS_serverID", (object) this.ThisServer));
          foreach (DataRow row in serverAssets.Rows)
            assetDataInStaticAssettype.Add(Utils.FixDbNullInt(row["asset_id"]));
          foreach (DataRow row in sqlDataset.Rows)
            reportAssetIds.Add(Utils.FixDbNullInt(row["asset_id"]));
          // Output follows report order, and break stops at the first matching server row, but a
          // repeated report id yields again: report ids 3, 7, 3 against server rows 7 and 3 yield
          // 3, 7, 3.
          foreach (int reportAssetId in reportAssetIds)
          {
            foreach (DataRow row in serverAssets.Rows)
            {
              if (Utils.FixDbNullInt(row["asset_id"]) == reportAssetId)
              {
                yield return new TsysAssetGroupScanCachedRow.AssetScanInfo()
                {
                  AssetID = Utils.FixDbNullInt(row["asset_id"]),
                  IPAddress = Utils.FixDbNull<string>(row["asset_IP"]),
                  DNSName = Utils.FixDbNull<string>(row["asset_DNSName"]),
                  Assettype = (AssetTypes) Utils.FixDbNullInt(row["asset_assettype_id"]),
                  ScanMethodDescription = "Scantime for: Asset type " + assetTypeNameSP
                };
                break;
              }
            }
          }
        }
      }
    }
  }
}
