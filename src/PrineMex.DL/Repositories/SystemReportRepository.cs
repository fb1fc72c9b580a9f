/*
 * Gives access to SystemReport rows through RepositoryBase and ISystemReportRepository, with no
 * extra members.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SystemReportRepository : RepositoryBase<SystemReport>, ISystemReportRepository
    {
        public SystemReportRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
