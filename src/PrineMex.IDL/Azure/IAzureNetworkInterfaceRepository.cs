/*
 * Declares data access for NetworkInterface records. It adds two batch operations, one taking an
 * array of VM ids and one taking an array of resource group ids.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.AzureScanning;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Azure
{
    public interface IAzureNetworkInterfaceRepository : IRepositoryBase<NetworkInterface>, ILsGenericRepository<NetworkInterface>
    {
        void SetVmIdInAllNetworkInterfacesToNull(int[] vmIds, IDbContext context);
        void UnlinkNetworkInterfacesBeforeResourceGroupDelete(int[] rgIds, IDbContext context);
    }
}
