/*
 * Declares data access for WindowsCluster entities, adding a lookup by FQDN. The type is
 * namespace-qualified because WindowsCluster is also the last part of this namespace's name.
 */
using PrineMex.Domain.WindowsCluster;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.WindowsCluster
{
    public interface IWindowsClusterRepository : IRepositoryBase<Domain.WindowsCluster.WindowsCluster>, ILsGenericRepository<Domain.WindowsCluster.WindowsCluster>
    {
        Domain.WindowsCluster.WindowsCluster GetWindowsClusterByFQDN(string fqdn, EntityFramework.Toolkit.IDbContext context);
    }
}
