using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by AwsScanningRegionMap.
    /// </summary>
    public class AwsScanningRegion : ScanningTarget<ScanSchedule>
    {
        public int ScheduleId { get; set; }

        public virtual AwsRegion Region { get; set; }
    }
}
