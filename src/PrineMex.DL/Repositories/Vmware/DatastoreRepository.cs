/*
 * Gives access to Datastore rows through RepositoryBase alone, with no interface or extra members.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;


namespace PrineMex.DL.Repositories.Vmware
{
    public class DatastoreRepository : RepositoryBase<Datastore>
    {
        public DatastoreRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
