using PrineMex.Domain;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by WorkgroupScanningTargetMap.
    /// </summary>
    public class WorkgroupScanningTarget : ScanningTarget<EmptyScanSchedule>
    {
        public string Workgroup { get; set; }

        public virtual AsServer ScanningScanner { get; set; }
    }
}
