/*
 * Adds nothing to the event log base; [NotMapped] keeps it out of entity mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    [NotMapped]
    public class AdPathEventLogScanningTargetDto : BaseEventLogScanningTargetDto
    {
        public AdPathEventLogScanningTargetDto()
        {
        }
    }
}
