/*
 * Gives access to SystemPackageLog rows through RepositoryBase and ISystemPackageLogRepository,
 * with no extra members.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SystemPackageLogRepository : RepositoryBase<SystemPackageLog>, ISystemPackageLogRepository
    {
        public SystemPackageLogRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
