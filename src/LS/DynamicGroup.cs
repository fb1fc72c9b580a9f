using System.Data;

namespace LS
{
    /// <summary>
    /// The assets of an asset group, static (tblAssetGroupLink) or dynamic (its stored filter
    /// query, tblAssetGroups.Query).
    /// </summary>
    public static class DynamicGroup
    {
        public static DataTable Querybuilder(string assetGroupId)
        {
            int id;
            if (!int.TryParse(assetGroupId, out id))
            {
                return new DataTable();
            }
            object query = DB.ExecuteScalar("SELECT Query FROM tblAssetGroups WHERE AssetGroupID = @id AND Dynamic = 1", DB.NewDBParameter("@id", id));
            if (query != null && query != System.DBNull.Value && query.ToString().Trim() != "")
            {
                return DB.ExecuteDataset(query.ToString());
            }
            return DB.ExecuteDataset("SELECT AssetID FROM tblAssetGroupLink WHERE AssetGroupID = @id", DB.NewDBParameter("@id", id));
        }
    }
}
