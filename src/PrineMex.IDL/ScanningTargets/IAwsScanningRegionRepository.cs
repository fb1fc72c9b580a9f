/*
 * Declares the AwsScanningRegion repository, adding a lookup of one region by its region code
 * string.
 */
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IAwsScanningRegionRepository : IScanningTargetRepository<AwsScanningRegion>
    {
        AwsScanningRegion GetScanningRegionByRegionCode(string regionCode, EntityFramework.Toolkit.IDbContext context);
    }
}
