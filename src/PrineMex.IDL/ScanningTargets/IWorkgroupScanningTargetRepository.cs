/*
 * Declares the WorkgroupScanningTarget repository, adding FindBy for one target given a workgroup
 * name and a server name.
 */
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IWorkgroupScanningTargetRepository : IScanningTargetRepository<WorkgroupScanningTarget>
    {
        WorkgroupScanningTarget FindBy(string workgroup, string servername, EntityFramework.Toolkit.IDbContext context);
    }
}
