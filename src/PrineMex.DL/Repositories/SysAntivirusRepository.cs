/*
 * Gives data access to SysAntivirus rows through RepositoryBase and ISysAntivirusRepository,
 * adding nothing beyond the factory-forwarding constructor.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SysAntivirusRepository : RepositoryBase<SysAntivirus>, ISysAntivirusRepository
    {
        public SysAntivirusRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
