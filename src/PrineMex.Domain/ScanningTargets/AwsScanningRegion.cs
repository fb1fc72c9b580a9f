using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by AwsScanningRegionMap.
    /// </summary>
    public class AwsScanningRegion : ScanningTarget<ScanSchedule>, IClonable<AwsScanningRegion>
    {
        /// <summary>
        /// A copy for the cache to hand out.
        /// </summary>
        public AwsScanningRegion Clone()
        {
            return (AwsScanningRegion)MemberwiseClone();
        }

        public int ScheduleId { get; set; }

        /// <summary>
        /// Key of Region (found by Entity Framework's naming convention).
        /// </summary>
        public int RegionId { get; set; }

        public virtual AwsRegion Region { get; set; }
    }
}
