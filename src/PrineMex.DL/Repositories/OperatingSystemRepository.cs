using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Repository for the operating system rows of assets; only the generic operations of the base repository.
    /// </summary>
    public class OperatingSystemRepository : RepositoryBase<Operatingsystem>, IOperatingSystemRepository
    {
        public OperatingSystemRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
