namespace LS.Models
{
    /// <summary>
    /// An asset (tblAssets) as lists of assets name it, with the icon of its type
    /// (tsysAssetTypes.AssetTypeIcon16).
    /// </summary>
    public class Asset
    {
        public int AssetId { get; set; }
        public string AssetName { get; set; }
        public string AssetTypeIcon16 { get; set; }
    }
}
