using System.Collections.Generic;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by AzureScanningTargetMap.
    /// </summary>
    public class AzureScanningTarget : ScanningTarget<ScanSchedule>
    {
        public string Name { get; set; }

        public int ScheduleId { get; set; }

        public virtual ICollection<AzureScanningFilter> FiltersAsObject { get; set; } = new List<AzureScanningFilter>();
    }
}
