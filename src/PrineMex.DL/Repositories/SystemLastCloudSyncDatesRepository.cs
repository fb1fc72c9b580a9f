/*
 * Gives access to SystemLastCloudSyncDates rows through RepositoryBase, adding no members beyond
 * the constructor.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SystemLastCloudSyncDatesRepository : RepositoryBase<SystemLastCloudSyncDates>, ISystemLastCloudSyncDatesRepository
    {
        public SystemLastCloudSyncDatesRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
