/*
 * Declares the Office365ScanningTarget repository, adding a lookup of one target by its integer
 * target id.
 */
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IOffice365ScanningTargetRepository : IScanningTargetRepository<Office365ScanningTarget>
    {
        Office365ScanningTarget GetByTargetId(int targetId, EntityFramework.Toolkit.IDbContext context);
    }
}
