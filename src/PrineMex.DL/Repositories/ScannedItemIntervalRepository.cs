/*
 * Gives the ScannedItemInterval entity the shared RepositoryBase data access, adding no members of
 * its own.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class ScannedItemIntervalRepository : RepositoryBase<ScannedItemInterval>, IScannedItemIntervalRepository
    {
        public ScannedItemIntervalRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
