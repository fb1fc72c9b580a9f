/*
 * Declares data access for AdUser records. It adds a single-record lookup by adObjectId and a
 * removal identified by username and userdomain together.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ActiveDirectory
{
    public interface IAdUserRepository : IRepositoryBase<AdUser>, ILsGenericRepository<AdUser>
    {
        AdUser GetByAdObjectId(int adObjectId, IDbContext context);
        void RemoveBy(string username, string userdomain, IDbContext context);
    }
}
