namespace PrineMex.Domain.AssetExclusion
{
    /// <summary>
    /// Entity mapped by AssetExclusionReasonMap.
    /// </summary>
    public class AssetExclusionReason
    {
        public int Id { get; set; }

        public string AssetExclusionReasonText { get; set; }
    }
}
