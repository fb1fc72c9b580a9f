/*
 * Data access for Citrix host records, built on the shared generic repository. Removing a host
 * loads its guests and storages, deletes each of them, then deletes the host. Lookups find hosts
 * through a physical interface's MAC address or a single host by asset id.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Citrix;
using PrineMex.IDL.Citrix;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace PrineMex.DL.Repositories.Citrix
{
    public class CitrixHostRepository : RepositoryBase<CitrixHost>, ICitrixHostRepository
    {
        public CitrixHostRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public void Remove(int hostId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Guests and storages are loaded in the same query so the loops below can delete
                // them.
                var host = GetDbSet(contextManager.Context)
                    .Include(i => i.Guests)
                    .Include(i => i.Storages)
                    .FirstOrDefault(x => x.HostId == hostId);

                // An unknown host id does nothing and throws nothing.
                if (host == null)
                {
                    return;
                }

                // ToArray takes a snapshot so deletions cannot change the collection while it is
                // being enumerated.
                foreach (var guest in host.Guests.ToArray())
                {
                    contextManager.Context.Delete(guest);
                }

                foreach (var storage in host.Storages.ToArray())
                {
                    contextManager.Context.Delete(storage);
                }

                RemoveAndSave(host, contextManager.Context);
                contextManager.SaveChanges();
            }
        }

        public IList<CitrixHost> GetHostsByMacAddress(string macAddress, IDbContext context)
        {
            return FindBy(h => h.PhysicalInterfaces.Any(pi => pi.Mac == macAddress), context);
        }

        public CitrixHost GetByAssetId(int assetId, IDbContext context)
        {
            // Returns null when no host has this asset id; the given context is used directly,
            // without a ContextManager.
            return GetDbSet(context).FirstOrDefault(h => h.AssetId == assetId);
        }
    }
}
