/*
 * Gives access to vCenter DataCenter rows through RepositoryBase and IDatacenterRepository, adding
 * nothing beyond the constructor.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.vCenter;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.Vmware;

namespace PrineMex.DL.Repositories.Vmware
{
    public class DatacenterRepository : RepositoryBase<DataCenter>, IDatacenterRepository
    {
        public DatacenterRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
