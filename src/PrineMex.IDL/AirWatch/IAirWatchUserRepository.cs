/*
 * Declares data access for AirWatchUser records, adding a lookup by uuid string against the
 * context the caller passes in.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.AirWatch;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.AirWatch
{
    public interface IAirWatchUserRepository : IRepositoryBase<AirWatchUser>, ILsGenericRepository<AirWatchUser>
    {
        AirWatchUser GetUserByUuid(string uuid, IDbContext contextManagerContext);
    }
}
