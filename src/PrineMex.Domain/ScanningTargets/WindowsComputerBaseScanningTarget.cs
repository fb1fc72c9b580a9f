using PrineMex.Domain;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by WindowsComputerBaseScanningTargetMap.
    /// </summary>
    public class WindowsComputerBaseScanningTarget : ScanningTarget<ScanScheduleBase>
    {
        public int Scantype { get; set; }

        public string Scantarget { get; set; }

        public string Netbiosdomain { get; set; }

        public virtual AsServer ScanningServer { get; set; }
    }
}
