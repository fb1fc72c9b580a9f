using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the asset groups (tblAssetGroups).
    /// </summary>
    public class AssetGroupRepository
    {
        private const string Select = "SELECT AssetGroupID AS AssetGroupId, AssetGroup AS Name, Builtin, Dynamic FROM tblAssetGroups";

        public DataTable GetAssetGroups()
        {
            return DB.ExecuteDataset(Select + " ORDER BY AssetGroup ASC");
        }

        public DataTable GetAssetGroup(int assetGroupId)
        {
            return DB.ExecuteDataset(Select + " WHERE AssetGroupID = @id", DB.NewDBParameter("@id", assetGroupId));
        }
    }
}
