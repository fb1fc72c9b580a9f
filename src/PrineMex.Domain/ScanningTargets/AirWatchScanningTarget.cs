using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by AirWatchScanningTargetMap.
    /// </summary>
    public class AirWatchScanningTarget : ScanningTarget<ScanSchedule>, IClonable<AirWatchScanningTarget>
    {
        /// <summary>
        /// A copy for the cache to hand out.
        /// </summary>
        public AirWatchScanningTarget Clone()
        {
            return (AirWatchScanningTarget)MemberwiseClone();
        }

        public int ScheduleId { get; set; }
    }
}
