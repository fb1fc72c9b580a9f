/*
 * Adds nothing to its Windows computer base type; [NotMapped] keeps the class out of the Entity
 * Framework model.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.ScanSchedules;


namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    [NotMapped]
    public class AdComputerPathScanningTargetDto : WindowsComputerBaseScanningTargetDto
    {
        public AdComputerPathScanningTargetDto()
        {
        }
    }
}
