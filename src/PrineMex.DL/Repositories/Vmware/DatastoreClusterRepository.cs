/*
 * Gives access to DatastoreCluster rows through RepositoryBase alone and implements no repository
 * interface.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Vmware
{
    public class DatastoreClusterRepository : RepositoryBase<DatastoreCluster>
    {
        public DatastoreClusterRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
