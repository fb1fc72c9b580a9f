/*
 * Gives access to SystemPackage rows through RepositoryBase and ISystemPackageRepository, with no
 * extra members.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SystemPackageRepository : RepositoryBase<SystemPackage>, ISystemPackageRepository
    {
        public SystemPackageRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
