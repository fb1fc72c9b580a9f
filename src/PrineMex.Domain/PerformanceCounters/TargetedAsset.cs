namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// Entity mapped by TargetedAssetMap: the asset a performance counter target was made for, as its tblAssets row
    /// holds it, with its asset type.
    /// </summary>
    public class TargetedAsset
    {
        public int Id { get; set; }

        public int? AssetTypeId { get; set; }

        public virtual AssetType AssetType { get; set; }
    }
}
