/*
 * Reuses all asset type target members unchanged; unlike the asset group variant, it carries no
 * [NotMapped].
 */
using System.ComponentModel.DataAnnotations.Schema;


namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class ReportScanningTargetDto : AssetTypeScanningTargetDto
    {
        public ReportScanningTargetDto()
        {
        }
    }
}
