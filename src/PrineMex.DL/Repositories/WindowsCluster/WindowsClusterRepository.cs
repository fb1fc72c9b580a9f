/*
 * Finds a Windows cluster by its FQDN through the RepositoryBase set. It eager-loads the cluster's
 * nodes so callers can walk ClusterNodes without another query, and returns null when no cluster
 * has that FQDN.
 */
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.WindowsCluster;
using System.Linq;

namespace PrineMex.DL.Repositories.WindowsCluster
{
    public class WindowsClusterRepository : RepositoryBase<Domain.WindowsCluster.WindowsCluster>, IWindowsClusterRepository
    {
        public WindowsClusterRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public Domain.WindowsCluster.WindowsCluster GetWindowsClusterByFQDN(string fqdn, IDbContext context)
        {
            return GetDbSet(context)
                .Include(x => x.ClusterNodes)
                .FirstOrDefault(x => x.Fqdn == fqdn);
        }
    }
}
