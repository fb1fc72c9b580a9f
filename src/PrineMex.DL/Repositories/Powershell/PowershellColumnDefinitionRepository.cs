/*
 * Gives Powershell column definitions only the generic data access of RepositoryBase, exposed
 * through IPowershellColumnDefinitionRepository, with no added members.
 */
using PrineMex.Domain.Powershell;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Powershell;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Powershell
{
    public class PowershellColumnDefinitionRepository : RepositoryBase<PowershellColumnDefinition>, IPowershellColumnDefinitionRepository
    {
        public PowershellColumnDefinitionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
