/*
 * Looks up and deletes ESXi host records through an Entity Framework context. Each public method
 * opens a ContextManager from the injected factory and the caller's context, then passes that
 * context to private query builders. Those builders filter the host set and eager-load its network
 * devices, virtual machines, snapshots and datastore disks. Lookups run the built query with
 * FirstOrDefault, so they return null when no row matches. Deletion loads a host with that graph,
 * gathers its dependent rows before the host, deletes them and saves changes.
 */
namespace PrineMex.DL.Repositories.Vmware
{
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using EntityFramework.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.DL.Toolkit;
    using PrineMex.Domain.vCenter;
    using PrineMex.IDL.Toolkit;
    using PrineMex.IDL.Vmware;
    using PrineMex.Utilities;
    using Z.EntityFramework.Plus;

    /// <inheritdoc cref="IEsxiRepository" />
    public class EsxiRepository : RepositoryBase<Esxi>, IEsxiRepository
    {
        /// <inheritdoc />
        public EsxiRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <inheritdoc />
        public Esxi GetEsxiByMacAddressAndSerial(string macAddress, string serial, IDbContext context)
        {
            // The early null needs both MAC and serial to be missing or whitespace. If either one
            // is present, the query runs and matches on whichever value is non-null.
            if (string.IsNullOrEmpty(macAddress) || string.IsNullOrWhiteSpace(macAddress))
            {
                if (string.IsNullOrEmpty(serial) || string.IsNullOrWhiteSpace(serial))
                {
                    return null;
                }
            }

            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                // Matches a host whose Serial equals the given serial, or that owns a host-type
                // network device with this MAC. Both comparisons are exact here, with no case
                // folding, unlike the uuid variant.
                return this.QueryEsxiByMacAddressAndSerial(macAddress, serial, ctx.Context).FirstOrDefault();
            }
        }

        /// <inheritdoc />
        public Esxi GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerial(string macAddress, string uuid, string serial,
            IDbContext context)
        {
            // The early null needs all three identifiers to be blank. Any single non-blank one
            // lets the query run.
            if (string.IsNullOrWhiteSpace(macAddress) && string.IsNullOrWhiteSpace(serial) &&
                string.IsNullOrWhiteSpace(uuid))
            {
                return null;
            }

            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                return this.GetEsxiByMacAddressAndUuidAndSerial(macAddress, uuid, serial,
                    ctx.Context).FirstOrDefault();
            }
        }

        /// <inheritdoc />
        public Esxi GetEsxiByAssetId(int assetId, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                return this.GetEsxiByIncludingAsset(assetId, ctx.Context).FirstOrDefault();
            }
        }

        /// <inheritdoc />
        public Esxi GetEsxiByEsxiId(int esxiId, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                return this.GetEsxiById(esxiId, ctx.Context).FirstOrDefault();
            }
        }

        /// <inheritdoc />
        public Esxi GetEsxiIncludingAssetsById(int esxiId, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                return this.GetEsxiByIdIncludingAssets(esxiId, ctx.Context).FirstOrDefault();
            }
        }

        /// <inheritdoc />
        public Esxi GetEsxiByAssetIdOrEsxiId(int assetId, int esxiId, IDbContext context)
        {
            // Zero stands for an absent id, and with both ids at zero no context is opened. For
            // example, assetId 5 with esxiId 0 goes to the asset-only lookup, and assetId 0 with
            // esxiId 7 goes to the id-only lookup.
            if (assetId == 0 && esxiId == 0)
            {
                return null;
            }

            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                if (assetId == 0)
                {
                    return this.GetEsxiByEsxiId(esxiId, ctx.Context);
                }

                if (esxiId == 0)
                {
                    return this.GetEsxiByAssetId(assetId, ctx.Context);
                }

                // With both ids given, a host matching either the asset id or the host id
                // qualifies. The query has no ordering, so if two different hosts match, this code
                // does not decide which one comes back.
                return this.GetEsxiByIncludingAsset(assetId, esxiId, ctx.Context).FirstOrDefault();
            }
        }

        /// <inheritdoc />
        public void RemoveEsxi(int esxiId, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                // Loading through GetEsxiById eager-loads the virtual machines, snapshots, network
                // devices and datastore disks that RemoveEsxiSingle walks.
                var esxi = this.GetEsxiById(esxiId, ctx.Context).FirstOrDefault();
                if (esxi == null)
                {
                    // An unknown id does nothing and returns without saving.
                    return;
                }

                this.RemoveEsxiSingle(esxi, ctx.Context);
                ctx.SaveChanges();
            }
        }

        /// <inheritdoc />
        public void RemoveEsxi(Esxi esxi, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                // esxi must not be null, because RemoveEsxiSingle enumerates its VirtualMachines,
                // NetworkDevices and Datastores directly.
                this.RemoveEsxiSingle(esxi, ctx.Context);
                ctx.SaveChanges();
            }
        }

        /// <inheritdoc />
        public void RemoveEsxiIncludingAssets(int esxiId, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                // This loader passes true to IncludeEsxiDetails, which adds the Asset include so
                // the host's asset arrives with the graph.
                var esxi = this.GetEsxiByIdIncludingAssets(esxiId, ctx.Context).FirstOrDefault();
                if (esxi == null)
                {
                    return;
                }

                this.RemoveEsxiSingleIncludingAssets(esxi, ctx.Context);
                ctx.SaveChanges();
            }
        }

        private IQueryable<Esxi> GetEsxiByIncludingAsset(int assetId, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                // Builds and returns a query without running it; the public caller's
                // FirstOrDefault executes it.
                return IncludeEsxiDetails(this.GetDbSet(ctx.Context).Where(esxi => esxi.AssetId == assetId));
            }
        }

        private IQueryable<Esxi> GetEsxiById(int id, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                return IncludeEsxiDetails(this.GetDbSet(ctx.Context).Where(esxi => esxi.Id == id));
            }
        }

        private IQueryable<Esxi> GetEsxiByIncludingAsset(int assetId, int esxiId, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                return IncludeEsxiDetails(this.GetDbSet(ctx.Context)
                    .Where(esxi => esxi.AssetId == assetId || esxi.Id == esxiId));
            }
        }

        private IQueryable<Esxi> QueryEsxiByMacAddressAndSerial(string macAddress, string serial, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                var entities = this.GetDbSet(ctx.Context);
                // The null checks sit inside the expression, so a missing value switches off its
                // side of the OR instead of being compared against the column.
                return IncludeEsxiDetails(
                    entities.Where(esxi => (macAddress != null && esxi.NetworkDevices.Any(a => (int)a.NetworkType == (int)NetworkType.Host && a.Mac == macAddress)) ||
                                           (serial != null && esxi.Serial == serial)));
            }
        }

        private IQueryable<Esxi> GetEsxiByIdIncludingAssets(int id, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                return IncludeEsxiDetails(this.GetDbSet(ctx.Context).Where(esxi => esxi.Id == id), true);
            }
        }

        private IQueryable<Esxi> GetEsxiByMacAddressAndUuidAndSerial(string macAddress, string uuid, string serial,
            IDbContext context)
        {
            // Both the inputs and the columns are lowercased before comparing. For example, a MAC
            // given as AA:BB:CC matches one stored as aa:bb:cc, and uuid and serial are matched
            // the same way.
            macAddress = macAddress?.ToLowerInvariant();
            uuid = uuid?.ToLowerInvariant();
            serial = serial?.ToLowerInvariant();

            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                var entities = this.GetDbSet(ctx.Context);

                return IncludeEsxiDetails(entities.Where(esxi =>
                        (macAddress != null && esxi.NetworkDevices.Any(a => (int)a.NetworkType == (int)NetworkType.Host && a.Mac.ToLower() == macAddress)) ||
                        (uuid != null && esxi.Uuid.ToLower() == uuid) || (serial != null && esxi.Serial.ToLower() == serial)))
                    .IncludeOptimizedByPath("NetworkDevices")
                    .IncludeOptimizedByPath("NetworkDevices.Asset")
                    .IncludeOptimizedByPath("NetworkDevices.Asset.Machine");
            }
        }

        private static IQueryable<Esxi> IncludeEsxiDetails(IQueryable<Esxi> queryable,
            bool includeEverything = false)
        {
            // Eager-loads the paths that RemoveEsxiSingle walks. It also loads each host network
            // device's asset, that asset's machine and the machine's networks.
            var entities = queryable.IncludeOptimizedByPath("NetworkDevices")
                .IncludeOptimizedByPath("NetworkDevices.Asset")
                .IncludeOptimizedByPath("NetworkDevices.Asset.Machine")
                .IncludeOptimizedByPath("NetworkDevices.Asset.Machine.Networks")
                .IncludeOptimizedByPath("VirtualMachines")
                .IncludeOptimizedByPath("VirtualMachines.Snapshots")
                .IncludeOptimizedByPath("VirtualMachines.NetworkDevices")
                .IncludeOptimizedByPath("Datastores.Disks");

            // GetEsxiByIdIncludingAssets is the only caller that sets this flag. It adds the
            // host's own Asset, which RemoveEsxiSingleIncludingAssets then deletes.
            if (includeEverything)
            {
                entities = entities.IncludeOptimizedByPath("NetworkDevices")
                    .IncludeOptimizedByPath("Asset");
            }

            return entities;
        }

        private void RemoveEsxiSingle(Esxi esxi, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                // Entities are gathered into a list before any Delete call, so the deletes are
                // issued outside the loops over the navigation collections. Each child is added
                // before the entity that holds it, and the host itself is added last.
                var deleteEntities = new List<object>();

                foreach (var vm in esxi.VirtualMachines)
                {
                    foreach (var snapshot in vm.Snapshots)
                    {
                        deleteEntities.Add(snapshot);
                    }

                    foreach (var network in vm.NetworkDevices)
                    {
                        deleteEntities.Add(network);
                    }

                    deleteEntities.Add(vm);
                }

                foreach (var vmwareNetwork in esxi.NetworkDevices)
                {
                    deleteEntities.Add(vmwareNetwork);
                }

                foreach (var datastore in esxi.Datastores)
                {
                    foreach (var vmwareDisk in datastore.Disks)
                    {
                        deleteEntities.Add(vmwareDisk);
                    }

                    deleteEntities.Add(datastore);
                }

                // ProductInfo is optional and is deleted only when present.
                if (esxi.ProductInfo != null)
                {
                    deleteEntities.Add(esxi.ProductInfo);
                }

                deleteEntities.Add(esxi);

                foreach (var deleteEntity in deleteEntities)
                {
                    ctx.Context.Delete(deleteEntity);
                }

                // Saves inside this helper, and both public remove methods call SaveChanges again
                // after it returns.
                ctx.Context.SaveChanges();
            }
        }

        private void RemoveEsxiSingleIncludingAssets(Esxi esxi, IDbContext context)
        {
            using (var ctx = new ContextManager(this.DbContextFactory, context))
            {
                var deleteEntities = new List<object>();
                // Asset references of each virtual machine and of the host are read before
                // RemoveEsxiSingle deletes those entities. They are kept aside so they can be
                // deleted afterwards.
                foreach (var vm in esxi.VirtualMachines)
                {
                    deleteEntities.Add(vm.Asset);
                }

                deleteEntities.Add(esxi.Asset);

                this.RemoveEsxiSingle(esxi, context);

                foreach (var deleteEntity in deleteEntities)
                {
                    // A host or virtual machine with no asset adds a null entry, which this check
                    // skips.
                    if (deleteEntity != null)
                    {
                        ctx.Context.Delete(deleteEntity);
                    }
                }

                ctx.Context.SaveChanges();
            }
        }
    }
}
