using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by IntuneScanningTargetMap.
    /// </summary>
    public class IntuneScanningTarget : ScanningTarget<ScanSchedule>, IClonable<IntuneScanningTarget>
    {
        /// <summary>
        /// A copy for the cache to hand out.
        /// </summary>
        public IntuneScanningTarget Clone()
        {
            return (IntuneScanningTarget)MemberwiseClone();
        }

        public int ScheduleId { get; set; }
    }
}
