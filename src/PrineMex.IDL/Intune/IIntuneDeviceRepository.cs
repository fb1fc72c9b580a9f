/*
 * Declares data access for IntuneDevice records, adding a lookup by integer asset id.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Intune;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Intune
{
    public interface IIntuneDeviceRepository : IRepositoryBase<IntuneDevice>, ILsGenericRepository<IntuneDevice>
    {
        IntuneDevice FindByAssetId(int id, IDbContext context);
    }
}
