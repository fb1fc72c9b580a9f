using System.Data;

namespace LS.Old
{
    /// <summary>
    /// An asset's row of tblAssets, with its tblAssetCustom fields when asked for.
    /// </summary>
    public static class Asset
    {
        /// <summary>
        /// The asset's row, or null when there is no asset with that id.
        /// </summary>
        public static DataRow Retrieve(string assetId, bool withCustomFields)
        {
            DataTable asset = DB.ExecuteDataset(withCustomFields
                ? "SELECT tblAssets.*, tblAssetCustom.* FROM tblAssets LEFT OUTER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssets.AssetID = @assetId"
                : "SELECT tblAssets.* FROM tblAssets WHERE tblAssets.AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));
            return asset.Rows.Count == 0 ? null : asset.Rows[0];
        }

        /// <summary>
        /// The asset's data as a table of one row (no rows when there is no asset); the custom
        /// fields are read again when asked for and the row has none.
        /// </summary>
        public static DataTable RetrieveData(DataRow assetRow, bool withCustomFields)
        {
            if (assetRow == null)
            {
                return new DataTable();
            }
            if (withCustomFields && !assetRow.Table.Columns.Contains("State"))
            {
                DataRow full = Retrieve(assetRow["AssetID"].ToString(), true);
                return full == null ? new DataTable() : full.Table;
            }
            DataTable data = assetRow.Table.Clone();
            data.ImportRow(assetRow);
            return data;
        }
    }
}
