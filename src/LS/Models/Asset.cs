namespace LS.Models
{
    /// <summary>
    /// An asset (tblAssets) as lists of assets name it.
    /// </summary>
    public class Asset
    {
        public int AssetId { get; set; }
        public string AssetName { get; set; }
    }
}
