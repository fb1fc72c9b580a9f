/*
 * Caches the asset type numbers listed in tsysAssetTypesExclude for this scanning server. Each row
 * holds only that number, and the number is also the row ID, so the cache acts as a set of type
 * codes looked up by value.
 */
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysAssetTypeExcludeCache : SimpleDataCache<int, TsysAssetTypeExcludeCachedRow>
    {
        private readonly IScanConfig scanConfig;

        public TsysAssetTypeExcludeCache(IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig;
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysAssetTypesExclude WHERE server = @server", DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));
        }

        protected override TsysAssetTypeExcludeCachedRow CreateData(DataRow data)
        {
            return new TsysAssetTypeExcludeCachedRow(Utils.FixDbNullInt(data["assettype"]));
        }
    }

    public class TsysAssetTypeExcludeCachedRow : ICachedData<int>
    {
        private int assetType;

        public TsysAssetTypeExcludeCachedRow(int assetType)
        {
            // AssetType is the private setter for the single field; the value read from the
            // assettype column becomes ID.
            AssetType(assetType);
        }

        #region ICachedData<int> Members

        public int ID
        {
            get
            {
                return assetType;
            }
        }

        private void AssetType(int value)
        {
            assetType = value;
        }

        #endregion
    }
}
