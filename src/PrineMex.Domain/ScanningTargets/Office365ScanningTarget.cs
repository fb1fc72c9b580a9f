using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by Office365ScanningTargetMap.
    /// </summary>
    public class Office365ScanningTarget : ScanningTarget<ScanSchedule>
    {
        public int ScheduleId { get; set; }
    }
}
