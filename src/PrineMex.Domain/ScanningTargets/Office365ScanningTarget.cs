using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by Office365ScanningTargetMap.
    /// </summary>
    public class Office365ScanningTarget : ScanningTarget<ScanSchedule>, IClonable<Office365ScanningTarget>
    {
        /// <summary>
        /// A copy for the cache to hand out.
        /// </summary>
        public Office365ScanningTarget Clone()
        {
            return (Office365ScanningTarget)MemberwiseClone();
        }

        public int ScheduleId { get; set; }
    }
}
