/*
 * Declares the AdDomainScanningTarget repository, adding an existence check by server name, domain
 * name and NetBIOS name.
 */
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IAdDomainScanningTargetRepository : IScanningTargetRepository<AdDomainScanningTarget>
    {
        bool GetTargetExists(string serverName, string DomainName, string netbiosName, EntityFramework.Toolkit.IDbContext context);
    }
}
