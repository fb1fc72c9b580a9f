/*
 * Gives Powershell categories the generic data access of RepositoryBase and implements no
 * interface of its own.
 */
using PrineMex.Domain.Powershell;
using PrineMex.IDL.Toolkit;
using PrineMex.DL.Repositories.Base;

namespace PrineMex.DL.Repositories.Powershell
{
    public class PowershellCategoryRepository : RepositoryBase<PowershellCategory>
    {
        public PowershellCategoryRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
