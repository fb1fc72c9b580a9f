using PrineMex.Domain;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by BaseEventLogScanningTargetMap.
    /// </summary>
    public class BaseEventLogScanningTarget : ScanningTarget<EveryXTimeScanSchedule>
    {
        public decimal Scantype { get; set; }

        public string Scantarget { get; set; }

        public string Netbiosdomain { get; set; }

        public virtual AsServer ScanningServer { get; set; }
    }
}
