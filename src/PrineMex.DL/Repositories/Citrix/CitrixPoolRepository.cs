/*
 * Loads and deletes Citrix pool records through a context taken from the base repository or
 * wrapped in a ContextManager. Removing a pool walks its object graph from the bottom up:
 * networks, then each host's storages and guests, then the hosts, the physical and virtual
 * interfaces, and finally the pool. It saves after each group, so children are deleted before
 * their parents. Lookups filter pools by interface MAC or IP, pool id, asset id or master host
 * address, and return the first match or null. Host and guest cleanup by asset id runs set-based
 * deletes without loading the entities.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Citrix;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL.Citrix;
using PrineMex.IDL.Toolkit;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.Citrix
{
    public class CitrixPoolRepository : RepositoryBase<CitrixPool>, ICitrixPoolRepository
    {
        #region Constructor

        public CitrixPoolRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        #endregion

        #region SAVE

        /// <summary>
        /// Remove a given pool.
        /// This action includes all the child items.
        /// </summary>
        public void RemoveAndSave(CitrixPool pool, IDbContext context)
        {
            // A null pool returns before any context is opened, so nothing is deleted or saved.
            if (pool == null)
            {
                return;
            }

            // The pool id is put into the member name given to the manager, and every step below
            // runs on the same managed context.
            using (var contextManager = new ContextManager(base.DbContextFactory, context, memberName: $"RemoveAndSave(pool_id: {pool.PoolId})"))
            {
                #region REMOVE NETWORKS

                // ToArray copies each navigation collection before deleting, so deletions cannot
                // change the sequence while the loop runs over it.
                foreach (var network in pool.Networks.ToArray())
                {
                    contextManager.Context.Delete(network);
                }

                contextManager.Context.SaveChanges();

                #endregion

                #region REMOVE HOSTS (AND CHILDREN)

                // Each host's storages and guests are saved away in their own rounds before the
                // host is marked for deletion; all hosts are then saved together after the loop.
                foreach (var host in pool.Hosts.ToArray())
                {
                    #region REMOVE STORAGES

                    foreach (CitrixStorage storage in host.Storages.ToArray())
                    {
                        contextManager.Context.Delete(storage);
                    }

                    contextManager.Context.SaveChanges();

                    #endregion

                    #region REMOVE GUESTS

                    foreach (var guest in host.Guests.ToArray())
                    {
                        contextManager.Context.Delete(guest);
                    }

                    contextManager.Context.SaveChanges();

                    #endregion

                    contextManager.Context.Delete(host);
                } //end of loop

                contextManager.Context.SaveChanges();

                #endregion

                #region REMOVE PHYSICAL AND VIRTUAL INTERFACES

                // Physical interfaces are saved before virtual interfaces, and both go before the
                // pool itself.
                foreach (var interfacePhysical in pool.PhysicalInterfaces.ToArray())
                    contextManager.Context.Delete(interfacePhysical);

                contextManager.Context.SaveChanges();

                foreach (var interfaceVirtual in pool.VirtualInterfaces.ToArray())
                    contextManager.Context.Delete(interfaceVirtual);

                contextManager.Context.SaveChanges();

                #endregion

                // The pool is deleted last, once every collection it owned has been removed and
                // saved.
                contextManager.Context.Delete(pool);
                contextManager.Context.SaveChanges();
            }
        }

        #endregion

        #region READ

        /// <summary>
        /// Matches a pool whose physical interface Mac equals the argument; the comparison runs in
        /// the database. Returns null when no pool matches.
        /// </summary>
        public CitrixPool GetPoolByMacAddress(string macAddress, IDbContext context)
        {
            var dbSet = base.GetDbSet(context);

            // IncludeOptimized loads the four collections. Guests of the hosts are not loaded
            // here, unlike in GetPoolByMasterHostIpAddress.
            var results = dbSet
                .Where(x => x.PhysicalInterfaces.Any(y => y.Mac == macAddress))
                .IncludeOptimized(x => x.Hosts)
                .IncludeOptimized(x => x.Networks)
                .IncludeOptimized(x => x.PhysicalInterfaces)
                .IncludeOptimized(x => x.VirtualInterfaces);

            return results.FirstOrDefault();
        }

        /// <summary>
        /// Same shape as the MAC lookup, but it matches on the physical interface Ip.
        /// </summary>
        public CitrixPool GetPoolByIpAddress(string ipAddress, IDbContext context)
        {
            var dbSet = base.GetDbSet(context);

            var results = dbSet
                .Where(x => x.PhysicalInterfaces.Any(y => y.Ip == ipAddress))
                .IncludeOptimized(x => x.Hosts)
                .IncludeOptimized(x => x.Networks)
                .IncludeOptimized(x => x.PhysicalInterfaces)
                .IncludeOptimized(x => x.VirtualInterfaces);

            return results.FirstOrDefault();
        }

        public CitrixPool GetPoolById(int poolId, IDbContext context)
        {
            var dbSet = base.GetDbSet(context);

            var results = dbSet
                .Where(x => x.PoolId == poolId)
                .IncludeOptimized(x => x.Hosts)
                .IncludeOptimized(x => x.Networks)
                .IncludeOptimized(x => x.PhysicalInterfaces)
                .IncludeOptimized(x => x.VirtualInterfaces);

            return results.FirstOrDefault();

        }

        public CitrixPool GetPoolByAssetId(int assetId, IDbContext context)
        {
            var dbSet = base.GetDbSet(context);

            var results = dbSet
                .Where(x => x.AssetId == assetId)
                .IncludeOptimized(x => x.Hosts)
                .IncludeOptimized(x => x.Networks)
                .IncludeOptimized(x => x.PhysicalInterfaces)
                .IncludeOptimized(x => x.VirtualInterfaces);

            return results.FirstOrDefault();
        }

        /// <summary>
        /// Only a host whose Address matches and whose IsMaster is true qualifies, so a matching
        /// address on a non-master host returns null. This lookup also loads each host's Guests
        /// through the nested Include.
        /// </summary>
        public CitrixPool GetPoolByMasterHostIpAddress(string hostIpAddress, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, memberName: $"GetPoolByMasterHostIpAddress(hostIpAddress: {hostIpAddress})"))
            {
                return GetDbSet(contextManager.Context)
                    .Include(x => x.Hosts)
                    .Include(x => x.Hosts.Select(y => y.Guests))
                    .Where(x => x.Hosts.Any(y => y.Address == hostIpAddress && y.IsMaster))
                    .FirstOrDefault();

            }
        }

        #endregion

        #region DELETE

        /// <summary>
        /// Guests are deleted before hosts. The result adds up the affected row counts, so three
        /// guests and one host give 4.
        /// </summary>
        public int DeleteHostsAndGuests(List<int> hostIds, List<int> guestIds, IDbContext context)
        {
            int numberOfRowsDeleted = 0;

            using (var contextManager = new ContextManager(DbContextFactory, context, memberName: "DeleteHostsAndGuests"))
            {
                // An empty id list skips its delete query entirely.
                if (guestIds.Count > 0)
                {
                    // The Z.EntityFramework.Plus Delete runs directly against the database without
                    // tracking entities. The SaveChanges that follows commits only the other
                    // changes pending on the context.
                    numberOfRowsDeleted += contextManager.Context.Set<CitrixGuest>().Where(c => guestIds.Contains(c.AssetId)).Delete();
                }

                if (hostIds.Count > 0)
                {
                    numberOfRowsDeleted += contextManager.Context.Set<CitrixHost>().Where(h => hostIds.Contains(h.AssetId)).Delete();
                }

                contextManager.SaveChanges();
            }

            return numberOfRowsDeleted;
        }

        /// <summary>
        /// Deletes any CitrixPool with given AssetId
        /// </summary>
        public int DeletePoolByAssetId(int assetId, IDbContext context)
        {
            // Returns whatever count RemoveBy reports for pools with that AssetId.
            return base.RemoveBy(x => x.AssetId == assetId, context);
        }
        #endregion

    }
}
