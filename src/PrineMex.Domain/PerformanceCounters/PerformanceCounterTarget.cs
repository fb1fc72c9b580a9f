using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;

namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// Entity mapped by PerformanceCounterTargetMap.
    /// </summary>
    public class PerformanceCounterTarget : IClonable<PerformanceCounterTarget>
    {
        /// <summary>
        /// A copy for the cache to hand out.
        /// </summary>
        public PerformanceCounterTarget Clone()
        {
            return (PerformanceCounterTarget)MemberwiseClone();
        }

        /// <summary>
        /// The table that links targets to assets and its asset id column, for SQL written by hand.
        /// </summary>
        public const string CLASS_NAME = "PerformanceCounterTargetAsset";

        public const string P_ASSET_ID = "AssetId";

        public int Id { get; set; }

        public string Name { get; set; }

        public int IntervalInMinutes { get; set; }

        public TargetGroupType TargetGroupType { get; set; }

        public string ReportQuery { get; set; }

        public int? AssetGroupId { get; set; }

        public bool Enabled { get; set; }

        public long? Metrics { get; set; }

        public DateTime? LastUpdate { get; set; }

        public virtual ICollection<PerformanceCounterTargetAsset> PerformanceCounterTargetAssets { get; set; } = new List<PerformanceCounterTargetAsset>();

        public virtual AssetGroup AssetGroup { get; set; }

        /// <summary>
        /// The asset the target was made for (the repository loads the target with it); none for a group or report target.
        /// </summary>
        public int? AssetId { get; set; }

        public virtual TargetedAsset Asset { get; set; }

        public virtual SystemReport Report { get; set; }

        public virtual ICollection<PerformanceCounterTargetScan> PerformanceCounterTargetScans { get; set; } = new List<PerformanceCounterTargetScan>();

        /// <summary>
        /// Due on the scan server when the target is enabled and its interval has passed since
        /// that server last scanned it (or it never did).
        /// </summary>
        public bool IsScanNow(string scanServer, DateTime now)
        {
            if (!Enabled)
            {
                return false;
            }

            PerformanceCounterTargetScan scan = PerformanceCounterTargetScans?.FirstOrDefault(s => string.Equals(s.ScanServer, scanServer, StringComparison.InvariantCultureIgnoreCase));
            return scan?.Lastscanned == null || scan.Lastscanned.Value.AddMinutes(IntervalInMinutes) <= now;
        }
    }
}
