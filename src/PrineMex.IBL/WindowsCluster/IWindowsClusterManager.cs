/*
 * Contract for reading Windows clusters by FQDN or all at once, and for removing or
 * adding-or-updating a cluster in a context supplied by the caller.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.WindowsCluster;
using System.Collections.Generic;

namespace PrineMex.IBL.WindowsCluster
{
    public interface IWindowsClusterManager
    {
        Domain.WindowsCluster.WindowsCluster GetWindowsClusterByFqdn(string fqdn, IDbContext context);
        List< Domain.WindowsCluster.WindowsCluster > GetAll(IDbContext context);

        /// <summary>
        /// Remove and RemoveAndSave share a signature and differ only in name.
        /// </summary>
        void Remove(Domain.WindowsCluster.WindowsCluster windowsCluster, IDbContext context);
        void RemoveAndSave(Domain.WindowsCluster.WindowsCluster windowsCluster, IDbContext context);
        void AddOrUpdateAndSave(Domain.WindowsCluster.WindowsCluster windowsCluster, IDbContext context);
    }
}
