using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by IntuneScanningTargetMap.
    /// </summary>
    public class IntuneScanningTarget : ScanningTarget<ScanSchedule>
    {
        public int ScheduleId { get; set; }
    }
}
