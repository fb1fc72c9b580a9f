/*
 * Deletes a VMware virtual machine along with its snapshots, network devices and asset, and moves
 * a guest to a new asset id. RemoveVirtualMachine loads the guest through GetGuestById, which
 * eagerly includes the three related navigations so RemoveChildObjects can walk them, then deletes
 * them all and saves. Both public methods take an existing context and wrap it in a
 * ContextManager, and all queries and changes in the block use its Context.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.vCenter;
using Z.EntityFramework.Plus;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.Vmware;
using EntityFramework.Toolkit;

namespace PrineMex.DL.Repositories.Vmware
{
    public class VmwareGuestRepository : RepositoryBase<VirtualMachine>, IVmwareGuestRepository
    {
        public VmwareGuestRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// Deletes a Vmware Virtual Machine from the Ralvorix database
        /// </summary>
        public void RemoveVirtualMachine(int vmId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // For an unknown id, FirstOrDefault returns null, and the next line makes the call
                // a silent no-op.
                var virtualMachine = GetGuestById(vmId, contextManager.Context).FirstOrDefault();

                if (virtualMachine == null) return;

                // This depends on the includes from GetGuestById, which load Snapshots,
                // NetworkDevices and Asset for the walk below.
                RemoveChildObjects(virtualMachine, contextManager.Context);
                contextManager.SaveChanges();
            }
        }

        /// <summary>
        /// Removes the virtual machine and its related objects: Asset, Snapshots and Nics
        /// </summary>        
        private static void RemoveChildObjects(VirtualMachine virtualMachine, IDbContext context)
        {
            // Children are gathered into a separate list before any delete runs, so nothing is
            // deleted while the navigation collections are being enumerated; the order is
            // snapshots, nics, asset, then the machine.
            List<object> objectsToDelete = new List<object>();

            foreach (var snapshot in virtualMachine.Snapshots)
            {
                objectsToDelete.Add(snapshot);
            }

            foreach (var nic in virtualMachine.NetworkDevices)
            {
                objectsToDelete.Add(nic);
            }

            objectsToDelete.Add(virtualMachine.Asset);
            objectsToDelete.Add(virtualMachine);

            foreach (var objectToDelete in objectsToDelete)
            {
                // Asset may be null when the guest has none, and null entries are skipped instead
                // of being passed to Delete.
                if (objectToDelete != null)
                    context.Delete(objectToDelete);
            }
            context.SaveChanges();
        }

        /// <summary>
        ///  Returns the vmware guest with the given id, including its asset, snapshots and nics
        /// </summary>
        private IQueryable<VirtualMachine> GetGuestById(int vmId, IDbContext context)
        {
            return GetDbSet(context)
                .Where(g => g.Id == vmId)
                .IncludeOptimized(a => a.Asset)
                .IncludeOptimized(a => a.Snapshots)
                .IncludeOptimized(a => a.NetworkDevices);
        }

        public void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Only the first guest whose AssetId equals oldGuestAssetId is changed; if none
                // matches, nothing is saved.
                var guestVM = GetDbSet(contextManager.Context).FirstOrDefault(g => g.AssetId == oldGuestAssetId);

                if (guestVM != null)
                {
                    guestVM.AssetId = newGuestAssetId;
                    UpdateAndSave(guestVM, contextManager.Context);
                }
            }
        }
    }
}
