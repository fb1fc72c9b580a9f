/*
 * Clears links on Azure network interface rows in bulk, on top of the generic NetworkInterface
 * repository. Both methods open a ContextManager from the factory and the caller's context, load
 * every matching row into memory, null the chosen link columns, then call SaveChanges once.
 */
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Azure;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Azure
{
    public class AzureNetworkInterfaceRepository : RepositoryBase<NetworkInterface>, IAzureNetworkInterfaceRepository
    {
        public AzureNetworkInterfaceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Matches rows whose nullable AzureVirtualMachineId equals an entry of vmIds, so rows that
        /// are already null never match. With vmIds {3, 7}, interfaces linked to VM 3 or 7 lose
        /// that link and keep everything else.
        /// </summary>
        public void SetVmIdInAllNetworkInterfacesToNull(int[] vmIds, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                var networkInterfaces = GetDbSet(contextManager.Context)
                    .Where(x => vmIds.Any(y => y == x.AzureVirtualMachineId))
                    .ToList();

                foreach (NetworkInterface db in networkInterfaces)
                {
                    db.AzureVirtualMachineId = null;
                }

                contextManager.Context.SaveChanges();
            }
        }

        /// <summary>
        /// Selects by ResourceGroupId instead, and clears both the VM link and the network security
        /// group link.
        /// </summary>
        public void UnlinkNetworkInterfacesBeforeResourceGroupDelete(int[] rgIds, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                var networkInterfaces = GetDbSet(contextManager.Context)
                    .Where(x => rgIds.Any(y => y == x.ResourceGroupId))
                    .ToList();

                foreach (NetworkInterface db in networkInterfaces)
                {
                    db.AzureVirtualMachineId = null;
                    db.NetworkSecurityGroupId = null;
                }

                contextManager.Context.SaveChanges();
            }
        }
    }
}
