/*
 * Loads, deletes and archives vCenter inventory trees through Entity Framework. Each public method
 * opens a ContextManager from the factory and the caller's context, runs one of the private query
 * builders and takes the first row. The query builders filter the VCenter set by id, asset id or
 * either one. Include then attaches eager-load paths for datacenters, datastores, clusters, hosts
 * and virtual machines, and can add Asset entities. Removal walks the loaded tree, gathers
 * dependent entities into one list with children first, deletes the list in order and saves. A
 * separate pair of methods writes a VCenter as XML to a uniquely named file under the user's
 * personal folder and reads one back by file name.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.Vmware;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.Vmware
{
    public class VcenterRepository : RepositoryBase<VCenter>, IVcenterRepository
    {
        public VcenterRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// Filters on AssetId, not on Id, and goes through the default Include, so no Asset
        /// navigation paths are loaded; returns null when no row matches.
        /// </summary>
        public VCenter GetVCenterByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetVCenters(assetId, contextManager.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// Loads the datacenter tree without any Asset paths; returns null for an unknown id.
        /// </summary>
        public VCenter GetVCenterById(int vCenterId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetVCentersWithoutAssets(vCenterId, contextManager.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// Same filter as GetVCenterById, but Include(…, true) also loads Asset, ProductInfo and
        /// InNasNetworkInterface paths.
        /// </summary>
        public VCenter GetVCenterIncludingAssetsById(int vCenterId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetVCenterIncludingAssets(vCenterId, contextManager.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// A row matches when its AssetId equals assetId or its Id equals vCenterId. The query sets
        /// no order, so if two different rows match, the database decides which one comes back.
        /// </summary>
        public VCenter GetVCenterByIdOrAssetId(int assetId, int vCenterId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetVCentersWithoutAssets(assetId, vCenterId, contextManager.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// Uses the same OR filter as GetVCenterByIdOrAssetId, but through GetVCenters, which adds
        /// the Asset chains and the disk network interface paths.
        /// </summary>
        public VCenter GetVCenterWithEsxiAssetsByIdOrAssetId(int assetId, int vCenterId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetVCenters(assetId, vCenterId, contextManager.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// The tree is loaded with assets because RemoveIncludingAssets reads the vCenter, host and
        /// VM Asset references. An unknown id returns without saving anything.
        /// </summary>
        public void RemoveVCenterIncludingAssets(int vCenterId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var vCenter = GetVCenterIncludingAssets(vCenterId, contextManager.Context).FirstOrDefault();
                if (vCenter == null)
                    return;

                RemoveIncludingAssets(vCenter, contextManager.Context);
                contextManager.SaveChanges();
            }
        }

        public void RemoveVCenter(int vCenterId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Loaded without assets, so Asset entities are not in the tree and are not
                // deleted.
                var vCenter = GetVCentersWithoutAssets(vCenterId, contextManager.Context).FirstOrDefault();
                if (vCenter == null)
                    return;

                Remove(vCenter, contextManager.Context);
                contextManager.SaveChanges();
            }
        }

        /// <summary>
        /// Remove deletes only what it can reach through the VCenter's collections, so the instance
        /// passed in should have its tree loaded, for example by GetVCenterById.
        /// </summary>
        public void RemoveVCenter(VCenter vCenter, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                Remove(vCenter, contextManager.Context);
                contextManager.SaveChanges();
            }
        }

        public void WriteDataToTextFile(VCenter vCenter)
        {
            // The folder is created before File.Create, which would otherwise fail on a missing
            // directory. CreateDirectory leaves an existing folder as it is.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "VCenterData"));

            // A new Guid is used as the name, so every call writes a separate file. The name is
            // not returned, so a caller cannot learn it from this method.
            var fileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\VCenterData\\" + Guid.NewGuid() + ".txt";
            
            using (var file = File.Create(fileName))
            {
                // The serializer is built from the runtime type of the instance, while
                // ReadDataFromTextFile always uses typeof(VCenter).
                var serializer = new XmlSerializer(vCenter.GetType());
                try
                {
                    serializer.Serialize(file, vCenter);
                }
                finally
                {
                    file.Close();
                }
            }
        }

        public VCenter ReadDataFromTextFile(string fileName)
        {
            // fileName is a bare name appended to the same VCenterData folder that
            // WriteDataToTextFile writes to. File.OpenRead throws if the file does not exist.
            using (var file = File.OpenRead(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\VCenterData\\" + fileName))
            {
                var serializer = new XmlSerializer(typeof(VCenter));
                try
                {
                    return ((VCenter)serializer.Deserialize(file));
                }
                finally
                {
                    file.Close();
                }
            }
        }

        private IQueryable<VCenter> GetVCentersWithoutAssets(int vCenterId, IDbContext context)
        {
            // Passes includeAssets false, so only the structural paths in Include are loaded.
            return Include(GetDbSet(context).Where(i => i.Id == vCenterId), false);
        }

        private IQueryable<VCenter> GetVCenters(int assetId, IDbContext context)
        {
            // Uses the default includeAssets of false.
            return Include(GetDbSet(context).Where(i => i.AssetId == assetId));
        }

        private IQueryable<VCenter> GetVCentersWithoutAssets(int assetId, int vCenterId, IDbContext context)
        {
            return Include(GetDbSet(context).Where(i => i.AssetId == assetId || i.Id == vCenterId), false);
        }

        private IQueryable<VCenter> GetVCenterIncludingAssets(int vCenterId, IDbContext context)
        {
            return Include(GetDbSet(context).Where(i => i.Id == vCenterId), true);
        }

        /// <summary>
        /// Starts from Include without assets and then adds the Asset chains. Unlike Include(…,
        /// true), it loads InNasNetworkInterface through each datastore's Disks rather than on the
        /// datastore itself, and it adds no path for HostClusters.Hosts.Asset.
        /// </summary>
        private IQueryable<VCenter> GetVCenters(int assetId, int vCenterId, IDbContext context)
        {
            return Include(GetDbSet(context).Where(i => i.AssetId == assetId || i.Id == vCenterId), false)
                .IncludeOptimizedByPath("Asset")
                .IncludeOptimizedByPath("Asset.Parent")
                .IncludeOptimizedByPath("Asset.Parent.Parent")
                .IncludeOptimizedByPath("Datacenters.Asset")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters.Datastores.Disks.InNasNetworkInterface")
                .IncludeOptimizedByPath("Datacenters.Datastores.Host")
                .IncludeOptimizedByPath("Datacenters.Datastores.Disks.InNasNetworkInterface")
                .IncludeOptimizedByPath("Datacenters.Hosts.Asset")
                .IncludeOptimizedByPath("Datacenters.Hosts.Datastores.Disks.InNasNetworkInterface")
                .IncludeOptimizedByPath("Datacenters.Hosts.ProductInfo")
                .IncludeOptimizedByPath("Datacenters.Hosts.VirtualMachines.Asset")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Asset")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.Datastores.Disks.InNasNetworkInterface")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.ProductInfo")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.VirtualMachines.Asset");
        }

        /// <summary>
        /// Each string names a navigation chain from VCenter to be loaded together with the query.
        /// The base set covers everything that Remove walks: datacenters, clusters, hosts, VMs,
        /// snapshots, network devices, datastores and disks.
        /// </summary>
        private static IQueryable<VCenter> Include(IQueryable<VCenter> vCenters, bool includeAssets = false)
        {
            var ret =  vCenters
                .IncludeOptimizedByPath("Datacenters")
                .IncludeOptimizedByPath("Datacenters.Datastores")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters.DatastoreClusterStorageDrs")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters.Datastores")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters.Datastores.Disks")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters.Datastores.Host")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters.DatastoreClusterDrsPodConfigRules")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters.DatastoreClusterDrsVmOverrides")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters.DatastoreClusterDrsVmOverrides.VirtualMachines")
                .IncludeOptimizedByPath("Datacenters.Hosts")
                .IncludeOptimizedByPath("Datacenters.Hosts.NetworkDevices")
                .IncludeOptimizedByPath("Datacenters.Hosts.Datastores.Disks")
                .IncludeOptimizedByPath("Datacenters.Hosts.Datastores.Host")
                .IncludeOptimizedByPath("Datacenters.Hosts.VirtualMachines.Snapshots")
                .IncludeOptimizedByPath("Datacenters.Hosts.VirtualMachines.NetworkDevices")
                .IncludeOptimizedByPath("Datacenters.HostClusters")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.NetworkDevices")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.Datastores.Disks")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.Datastores.Host")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.VirtualMachines.Snapshots")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.VirtualMachines.NetworkDevices")
                .IncludeOptimizedByPath("Datacenters.Datastores.Disks");

            // Asset, ProductInfo and datastore network interface paths are added only on request;
            // GetVCenterIncludingAssets is the only caller shown that passes true.
            if(includeAssets)
            {
                ret = ret
                .IncludeOptimizedByPath("Asset")
                .IncludeOptimizedByPath("Asset.Parent")
                .IncludeOptimizedByPath("Asset.Parent.Parent")
                .IncludeOptimizedByPath("Datacenters.Asset")
                .IncludeOptimizedByPath("Datacenters.Datastores.InNasNetworkInterface")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters.Datastores.InNasNetworkInterface")
                .IncludeOptimizedByPath("Datacenters.Hosts.Asset")
                .IncludeOptimizedByPath("Datacenters.Hosts.Datastores.InNasNetworkInterface")
                .IncludeOptimizedByPath("Datacenters.Hosts.ProductInfo")
                .IncludeOptimizedByPath("Datacenters.Hosts.VirtualMachines.Asset")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Asset")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.Asset")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.ProductInfo")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.Datastores.InNasNetworkInterface")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.VirtualMachines.Asset");
            }

            return ret;
        }

        /// <summary>
        /// Builds the delete list children-first, so each row is deleted before the rows it belongs
        /// to. Example: one datacenter with one host cluster holding one host with one VM and one
        /// snapshot gives snapshot, VM, host network devices, host datastores and disks, host
        /// ProductInfo, host, cluster, then datastore clusters, datacenter datastores, datacenter,
        /// vCenter ProductInfo and vCenter.
        /// </summary>
        private void Remove(VCenter vCenter, IDbContext context)
        {
            var state = new List<object>();
            foreach (var dataCenter in vCenter.Datacenters)
            {
                foreach (var host in dataCenter.HostClusters)
                {
                    // Hosts inside a cluster are collected before the cluster object itself is
                    // added.
                    state = GetVirtualMachines(host.Hosts, state);
                    state.Add(host);
                }

                // Hosts attached directly to the datacenter, outside any cluster.
                state = GetVirtualMachines(dataCenter.Hosts, state);

                foreach (var datastore in dataCenter.DatastoreClusters)
                {
                    foreach (var rule in datastore.DatastoreClusterDrsPodConfigRules)
                    {
                        state.Add(rule);
                    }
                    foreach (var @override in datastore.DatastoreClusterDrsVmOverrides)
                    {
                        foreach (var virtualMachine in @override.VirtualMachines)
                        {
                            // Clears each VM's reference to the override before the override is
                            // queued, so no remaining VM points at a deleted override.
                            virtualMachine.DatastoreClusterDrsVmOverrideId = null;
                        }
                        state.Add(@override);
                    }
                    foreach (var ds in datastore.Datastores)
                    {
                        // Only datastores without a Host are collected here; those with a Host are
                        // left to the host walks above.
                        if (ds.Host == null)
                        {
                            state = GetDisks(ds, state);
                        }
                    }
                    
                    // DatastoreClusterStorageDrs may be null; null entries are skipped when the
                    // list is deleted.
                    state.Add(datastore.DatastoreClusterStorageDrs);
                    state.Add(datastore);
                }
                state = GetDatastores(dataCenter.Datastores, state);
                state.Add(dataCenter);
                
            }
            // ProductInfo and the vCenter go last because everything queued earlier hangs off
            // them.
            state.Add(vCenter.ProductInfo);
            state.Add(vCenter);
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                foreach (var @object in state)
                {
                    // Optional references such as ProductInfo can be null and are skipped.
                    if (@object != null)
                        contextManager.Context.Delete(@object);
                }
                contextManager.Context.SaveChanges();
            }
        }

        /// <summary>
        /// Same walk as Remove, but it uses the IncludingAssets helpers and also queues
        /// vCenter.Asset, so the tree must be loaded with includeAssets true.
        /// </summary>
        private void RemoveIncludingAssets(VCenter vCenter, IDbContext context)
        {
            var state = new List<object>();
            foreach (var dataCenter in vCenter.Datacenters)
            {
                foreach (var host in dataCenter.HostClusters)
                {
                    state = GetVirtualMachinesIncludingAssets(host.Hosts, state);
                    state.Add(host);
                }

                state = GetVirtualMachinesIncludingAssets(dataCenter.Hosts, state);
                
                foreach (var datastore in dataCenter.DatastoreClusters)
                {
                    foreach (var rule in datastore.DatastoreClusterDrsPodConfigRules)
                    {
                        state.Add(rule);
                    }
                    foreach (var @override in datastore.DatastoreClusterDrsVmOverrides)
                    {
                        foreach (var virtualMachine in @override.VirtualMachines)
                        {
                            virtualMachine.DatastoreClusterDrsVmOverrideId = null;
                        }
                        state.Add(@override);
                    }
                    foreach (var ds in datastore.Datastores)
                    {
                        if (ds.Host == null)
                        {
                            state = GetDisks(ds, state);
                        }
                    }
                    
                    state.Add(datastore.DatastoreClusterStorageDrs);
                    state.Add(datastore);
                }
                state = GetDatastores(dataCenter.Datastores, state);
                state.Add(dataCenter);
            }
            state.Add(vCenter.ProductInfo);
            state.Add(vCenter.Asset);
            state.Add(vCenter);
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                foreach (var @object in state)
                {
                    if (@object != null)
                        contextManager.Context.Delete(@object);
                }
                contextManager.Context.SaveChanges();
            }
        }

        /// <summary>
        /// For each host, queues its VMs with their children, its network devices, its datastores
        /// with their disks, its ProductInfo and finally the host. It returns the same list it was
        /// given, now extended.
        /// </summary>
        private static List<object> GetVirtualMachines(List<Esxi> hosts, List<object> state)
        {
            foreach (var host in hosts)
            {
                state = GetVirtualMachines(host.VirtualMachines, state);
                foreach (var vmwareNetwork in host.NetworkDevices)
                {
                    state.Add(vmwareNetwork);
                }
                state = GetDatastores(host.Datastores, state);
                state.Add(host.ProductInfo);
                state.Add(host);
            }

            return state;
        }

        /// <summary>
        /// Same as the host overload of GetVirtualMachines, but also queues each VM's Asset and the
        /// host's Asset, each just before its owner.
        /// </summary>
        private static List<object> GetVirtualMachinesIncludingAssets(List<Esxi> hosts, List<object> state)
        {
            foreach (var host in hosts)
            {
                state = GetVirtualMachinesIncludingAssets(host.VirtualMachines, state);
                foreach (var vmwareNetwork in host.NetworkDevices)
                {
                    state.Add(vmwareNetwork);
                }
                state = GetDatastores(host.Datastores, state);
                state.Add(host.ProductInfo);
                state.Add(host.Asset);
                state.Add(host);
            }

            return state;
        }

        /// <summary>
        /// Each datastore's disks are queued before the datastore itself.
        /// </summary>
        private static List<object> GetDatastores(List<Datastore> datastores, List<object> state)
        {
            foreach (var datastore in datastores)
            {
                foreach (var vmwareDisk in datastore.Disks)
                {
                    state.Add(vmwareDisk);
                }

                state.Add(datastore);
            }

            return state;
        }

        /// <summary>
        /// Single-datastore form of GetDatastores, used for cluster datastores that have no Host.
        /// </summary>
        private static List<object> GetDisks(Datastore ds, List<object> state)
        {
            foreach (var vmwareDisk in ds.Disks)
            {
                state.Add(vmwareDisk);
            }

            state.Add(ds);

            return state;

        }

        /// <summary>
        /// Snapshots and guest network devices are queued before the VM that owns them.
        /// </summary>
        private static List<object> GetVirtualMachines(List<VirtualMachine> virtualMachines, List<object> state)
        {
            foreach (var virtualMachine in virtualMachines)
            {
                foreach (var snapshot in virtualMachine.Snapshots)
                {
                    state.Add(snapshot);
                }
                foreach (var vmwareGuestNetwork in virtualMachine.NetworkDevices)
                {
                    state.Add(vmwareGuestNetwork);
                }

                state.Add(virtualMachine);
            }

            return state;
        }

        private static List<object> GetVirtualMachinesIncludingAssets(List<VirtualMachine> virtualMachines, List<object> state)
        {
            foreach (var virtualMachine in virtualMachines)
            {
                foreach (var snapshot in virtualMachine.Snapshots)
                {
                    state.Add(snapshot);
                }
                foreach (var vmwareGuestNetwork in virtualMachine.NetworkDevices)
                {
                    state.Add(vmwareGuestNetwork);
                }

                // The VM's Asset is queued just before the VM; a null Asset is skipped at delete
                // time.
                state.Add(virtualMachine.Asset);
                state.Add(virtualMachine);
            }
            return state;
        }
    }
}
