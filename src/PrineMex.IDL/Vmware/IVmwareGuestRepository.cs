/*
 * Declares data access for VirtualMachine entities, adding removal by VM id and an update from an
 * old guest asset id to a new one.
 */
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Vmware
{
    public interface IVmwareGuestRepository : IRepositoryBase<VirtualMachine>, ILsGenericRepository<VirtualMachine>
    {
        void RemoveVirtualMachine(int vmId, EntityFramework.Toolkit.IDbContext context);
        void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, EntityFramework.Toolkit.IDbContext context);
    }
}
