using PrineMex.Domain;

namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// Entity mapped by PerformanceCounterTargetAssetMap.
    /// </summary>
    public class PerformanceCounterTargetAsset
    {
        public int Id { get; set; }

        public int PerformanceCounterTargetId { get; set; }

        public int AssetId { get; set; }

        public virtual Asset Asset { get; set; }
    }
}
