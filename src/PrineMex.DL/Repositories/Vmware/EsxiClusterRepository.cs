/*
 * Gives access to EsxiCluster rows through RepositoryBase alone, with no interface or extra
 * members.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Vmware
{
    public class EsxiClusterRepository : RepositoryBase<EsxiCluster>
    {
        public EsxiClusterRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
