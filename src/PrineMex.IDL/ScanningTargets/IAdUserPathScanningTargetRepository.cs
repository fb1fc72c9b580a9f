/*
 * Declares the AdUserPathScanningTarget repository, adding an existence check by server name, scan
 * target and NetBIOS domain.
 */
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IAdUserPathScanningTargetRepository : IScanningTargetRepository<AdUserPathScanningTarget>
    {
        bool GetTargetExists(string serverName, string scanTarget, string netbiosDomain, EntityFramework.Toolkit.IDbContext context);
    }
}
