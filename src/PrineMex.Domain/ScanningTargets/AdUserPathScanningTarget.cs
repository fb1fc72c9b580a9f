using PrineMex.Domain;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by AdUserPathScanningTargetMap.
    /// </summary>
    public class AdUserPathScanningTarget : ScanningTarget<ScanScheduleBase>
    {
        public string Scantarget { get; set; }

        public string Netbiosdomain { get; set; }

        public virtual AsServer ScanningServer { get; set; }
    }
}
