using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by AirWatchScanningTargetMap.
    /// </summary>
    public class AirWatchScanningTarget : ScanningTarget<ScanSchedule>
    {
        public int ScheduleId { get; set; }
    }
}
