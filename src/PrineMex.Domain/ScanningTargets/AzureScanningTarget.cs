using System.Collections.Generic;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by AzureScanningTargetMap.
    /// </summary>
    public class AzureScanningTarget : ScanningTarget<ScanSchedule>, IClonable<AzureScanningTarget>
    {
        /// <summary>
        /// A copy for the cache to hand out.
        /// </summary>
        public AzureScanningTarget Clone()
        {
            return (AzureScanningTarget)MemberwiseClone();
        }

        public string Name { get; set; }

        public int ScheduleId { get; set; }

        public virtual List<AzureScanningFilter> FiltersAsObject { get; set; } = new List<AzureScanningFilter>();
    }
}
