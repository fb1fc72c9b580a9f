using PrineMex.Domain.ScanSchedules;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    /// <summary>
    ///     Implements WindowsComputerBaseScanningTarget from Domain
    /// </summary>
    public class WindowsComputerScanningTargetDto : PrineMex.Domain.ScanningTargets.WindowsComputerBaseScanningTarget
    {
    }
}
