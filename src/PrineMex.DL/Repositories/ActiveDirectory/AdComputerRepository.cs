/*
 * Repository for Active Directory computers that adds no queries of its own; all data access comes
 * from the generic repository base built with the context factory.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.IDL.Toolkit;



namespace PrineMex.DL.Repositories.ActiveDirectory
{
    public class AdComputerRepository : RepositoryBase<AdComputer>, IAdComputerRepository
    {
        public AdComputerRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
        
       
    }
}
