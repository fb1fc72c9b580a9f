using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by ChromeOsScanningTargetMap.
    /// </summary>
    public class ChromeOsScanningTarget : ScanningTarget<ScanSchedule>, IClonable<ChromeOsScanningTarget>
    {
        /// <summary>
        /// A copy for the cache to hand out.
        /// </summary>
        public ChromeOsScanningTarget Clone()
        {
            return (ChromeOsScanningTarget)MemberwiseClone();
        }

        public int ScheduleId { get; set; }
    }
}
