using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by ChromeOsScanningTargetMap.
    /// </summary>
    public class ChromeOsScanningTarget : ScanningTarget<ScanSchedule>
    {
        public int ScheduleId { get; set; }
    }
}
