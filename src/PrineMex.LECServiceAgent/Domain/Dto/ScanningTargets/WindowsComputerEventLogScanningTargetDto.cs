using PrineMex.Domain.ScanningTargets;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    /// <summary>
    ///     Implements BaseEventLogScanningTargetDto
    /// </summary>
    [NotMapped]
    public class WindowsComputerEventLogScanningTargetDto : BaseEventLogScanningTargetDto
    {
    }
}
