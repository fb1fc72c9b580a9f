using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by SccmScanningTargetMap.
    /// </summary>
    public class SccmScanningTarget : ScanningTarget<ScanSchedule>, IClonable<SccmScanningTarget>
    {
        /// <summary>
        /// A copy for the cache to hand out.
        /// </summary>
        public SccmScanningTarget Clone()
        {
            return (SccmScanningTarget)MemberwiseClone();
        }

        public string Name { get; set; }

        public int ScheduleId { get; set; }
    }
}
