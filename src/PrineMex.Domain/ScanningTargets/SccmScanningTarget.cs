using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by SccmScanningTargetMap.
    /// </summary>
    public class SccmScanningTarget : ScanningTarget<ScanSchedule>
    {
        public string Name { get; set; }

        public int ScheduleId { get; set; }
    }
}
