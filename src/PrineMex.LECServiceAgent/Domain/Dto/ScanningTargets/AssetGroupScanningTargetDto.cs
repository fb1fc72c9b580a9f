/*
 * Reuses every asset type target member unchanged; [NotMapped] keeps the class out of entity
 * mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;


namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    [NotMapped]
    public class AssetGroupScanningTargetDto : AssetTypeScanningTargetDto
    {
        public AssetGroupScanningTargetDto()
        {
        }
    }
}
