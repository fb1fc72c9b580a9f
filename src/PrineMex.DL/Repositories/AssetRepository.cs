/*
 * Reads, updates and deletes Asset rows on top of RepositoryBase<Asset>. Most methods build a
 * ContextManager from the inherited DbContextFactory and the caller's context, and run their
 * queries on contextManager.Context. Lookups over lists of ids or cloud ids run one query per
 * Slice(500) chunk and append the results. Single-asset lookups lower-case both the argument and
 * the column so text matches ignore case, eagerly load related collections, and swap null
 * collections for empty lists. Removal deletes an asset's child rows before the asset itself, and
 * the list overloads funnel every item through the single-id Remove on one shared context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;
using Ralvorix.PassiveScanning;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Toolkit;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories
{
    public partial class AssetRepository : RepositoryBase<Asset>, IAssetRepository
    {
        #region Constructors

        /// <summary>
        /// Passes the factory to the base class, which exposes it as DbContextFactory for the
        /// ContextManager instances created below.
        /// </summary>
        public AssetRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        #endregion

        /// <summary>
        /// Looks up by primary key through the base FirstOrDefault, with no related collections
        /// included.
        /// </summary>
        public Asset GetAsset(int assetId, IDbContext context)
        {
            return FirstOrDefault(a => a.Id == assetId, context);
        }

        /// <summary>
        /// Results are appended chunk by chunk, so they follow chunk order rather than input order.
        /// Ids with no row are simply absent. A duplicate id that lands in two different chunks can
        /// return the same asset twice.
        /// </summary>
        public IList<Asset> GetAssetByIds(List<int> assetIds, IDbContext context, bool includeAssetCustom = false)
        {
            var result = new List<Asset>();

            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                foreach (var assetIdsSlice in assetIds.Slice(500))
                {
                    IQueryable<Asset> assets = GetDbSet(contextManager.Context).Where(a => assetIdsSlice.Contains(a.Id));
                    // AssetCustom is loaded only when the caller asks for it, through the
                    // Z.EntityFramework.Plus IncludeOptimizedByPath extension rather than a plain
                    // Include.
                    if (includeAssetCustom)
                    {
                        assets = assets.IncludeOptimizedByPath(nameof(Asset.AssetCustom));
                    }

                    // ToList runs each chunk's query here, inside the using block, so no deferred
                    // query is left for after the manager is disposed.
                    result.AddRange(assets.ToList());
                }
            }

            return result;
        }

        /// <summary>
        /// Same chunked pattern as GetAssetByIds, matched on CloudId. Cloud ids are compared
        /// exactly as passed, with no lower-casing.
        /// </summary>
        public IList<Asset> GetAssetByCloudIds(List<string> cloudIds, IDbContext context, bool includeAssetCustom = false)
        {
            var result = new List<Asset>();

            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                foreach (var cloudIdsSlice in cloudIds.Slice(500))
                {
                    IQueryable<Asset> assets = GetDbSet(contextManager.Context).Where(a => cloudIdsSlice.Contains(a.CloudId));
                    if (includeAssetCustom)
                    {
                        assets = assets.IncludeOptimizedByPath(nameof(Asset.AssetCustom));
                    }

                    result.AddRange(assets.ToList());
                }
            }

            return result;
        }

        public IList<Asset> GetAssetByIdsAndScanServer(List<int> assetIds, string scanServer, IDbContext context)
        {
            var result = new List<Asset>();

            // The server name is lower-cased once here and the column is lowered inside the query,
            // so "ScanSrv" and "scansrv" match. A null scanServer throws at this line.
            scanServer = scanServer.ToLowerInvariant();
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                foreach (var assetIdsSlice in assetIds.Slice(500))
                {
                    // FindBy from the base class runs on the manager's context, so every chunk
                    // shares one context.
                    result.AddRange(FindBy(a => assetIdsSlice.Contains(a.Id) && a.Scanserver.ToLower() == scanServer, contextManager.Context));
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null for a null or empty argument without opening a context. Otherwise it finds
        /// the first asset whose AssetUnique matches ignoring case and loads its MAC addresses,
        /// SNMP info, custom data and operating systems in the same query.
        /// </summary>
        public Asset GetAssetByAssetUnique(string computerUnique, IDbContext context)
        {
            Asset asset = null;

            if (!string.IsNullOrEmpty(computerUnique))
            {
                string assetUniqueLower = computerUnique.ToLowerInvariant(); // make sure we compare apples with apples :-)

                using (var contextManager = new ContextManager(DbContextFactory, context, null))
                {
                    asset = GetDbSet(contextManager.Context)
                        .Include(a => a.AssetMacAddresses)
                        .Include(a => a.SnmpInfos)
                        .Include(a => a.AssetCustom)
                        .Include(a => a.Operatingsystems)
                        .FirstOrDefault(a => a.AssetUnique.ToLower() == assetUniqueLower);

                    // Callers get an empty list instead of null for AssetMacAddresses and
                    // SnmpInfos, so they can enumerate or add to them without a null check.
                    if (asset != null && asset.AssetMacAddresses == null)
                    {
                        asset.AssetMacAddresses = new List<AssetMacAddress>();
                    }

                    if (asset != null && asset.SnmpInfos == null)
                    {
                        asset.SnmpInfos = new List<SnmpInfo>();
                    }
                }
            }

            return asset;
        }

        /// <summary>
        /// Loads the group together with its Assets. If no group has that id, it returns a new
        /// empty list rather than null, so callers cannot tell a missing group from an empty one.
        /// </summary>
        public IList<Asset> GetAssetsFromGroup(int groupId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                var assetGroup = contextManager.Context.Set<AssetGroup>()
                    .Include(a => a.Assets)
                    .FirstOrDefault(a => a.AssetGroupId == groupId);
                return assetGroup == null
                    ? new List<Asset>(0)
                    : assetGroup.Assets;
            }
        }

        /// <summary>
        /// Searches in two passes, first the asset's primary Mac column and then the secondary
        /// AssetMacAddresses rows. A primary match therefore wins over an asset that only lists the
        /// MAC as a secondary address.
        /// </summary>
        public Asset GetAssetByMacAddress(string macAddress, IDbContext context)
        {
            Asset asset = null;

            if (!string.IsNullOrEmpty(macAddress))
            {
                using (var contextManager = new ContextManager(DbContextFactory, context, null))
                {
                    string macLower = macAddress.ToLowerInvariant(); // make sure we compare apples with apples :-)
                    // The same unfiltered query is reused as the base of all three lookups below,
                    // each starting from the full set.
                    IQueryable<Asset> assetByMacAddress = GetDbSet(contextManager.Context);

                    asset = assetByMacAddress
                        .FirstOrDefault(a => a.Mac.ToLower() == macLower); // first search on primary mac

                    if (asset == null) // then search on all macs
                    {
                        asset = assetByMacAddress
                            .FirstOrDefault(a => a.AssetMacAddresses.Any(amac => amac.Mac.ToLower() == macLower));
                    }

                    // The first two lookups load no related collections, so the found asset is
                    // fetched again by Id with its collections included.
                    if (asset != null)
                    {
                        asset = assetByMacAddress
                            .Include(a => a.AssetMacAddresses)
                            .Include(a => a.SnmpInfos)
                            .Include(a => a.AssetCustom)
                            .Include(a => a.Operatingsystems)
                            .FirstOrDefault(a => a.Id == asset.Id);
                    }


                    if (asset != null && asset.AssetMacAddresses == null)
                    {
                        asset.AssetMacAddresses = new List<AssetMacAddress>();
                    }

                    if (asset != null && asset.SnmpInfos == null)
                    {
                        asset.SnmpInfos = new List<SnmpInfo>();
                    }
                }
            }

            return asset;
        }

        /// <summary>
        /// Deletes one asset with its AssetCustom, AssetMacAddresses and SnmpInfos rows. When no
        /// asset has the id, nothing is deleted and only SaveChanges runs.
        /// </summary>
        public void Remove(int id, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                Asset asset = GetDbSet(contextManager.Context)
                    .Include(a => a.AssetCustom)
                    .FirstOrDefault(a => a.Id == id);

                if (asset != null)
                {
                    // AssetCustom is included in the query above. AssetMacAddresses and SnmpInfos
                    // are reached through the loaded entity below.
                    foreach (var assetCustom in asset.AssetCustom.ToArray()) // otherwise, error because collection has changed
                    {
                        contextManager.Context.Delete(assetCustom);
                    }

                    foreach (var assetMacAddress in asset.AssetMacAddresses.ToArray()) // otherwise, error because collection has changed
                    {
                        contextManager.Context.Delete(assetMacAddress);
                    }

                    foreach (var snmpInfo in asset.SnmpInfos.ToArray()) // otherwise, error because collection has changed
                    {
                        contextManager.Context.Delete(snmpInfo);
                    }

                    // Child deletes are queued before the asset itself is removed through
                    // RemoveAndSave.
                    RemoveAndSave(asset, contextManager.Context);
                }

                // Saves whatever is still pending in the manager's context after RemoveAndSave has
                // run.
                contextManager.SaveChanges();
            }
        }

        /// <summary>
        /// Uses the given context directly rather than a ContextManager. The cutoff is strict, so
        /// an asset last seen exactly at olderThanDateTime is kept.
        /// </summary>
        public void RemoveOlderThanAndSave(DateTime olderThanDateTime, bool onlyUnknownNetworkDevice, IDbContext context)
        {
            IEnumerable<Asset> assets;
            if (onlyUnknownNetworkDevice == false)
            {
                IQueryable<Asset> query = GetDbSet(context)
                    .Where(q => q.Lastseen < olderThanDateTime);
                assets = query.ToList();
            }
            else
            {
                // With the flag set, only assets whose Assettype is 0 or UnknownNetworkDevice are
                // eligible.
                IQueryable<Asset> query = GetDbSet(context)
                    .Where(q => q.Lastseen < olderThanDateTime && (q.Assettype == 0 || q.Assettype == AssetTypes.UnknownNetworkDevice));
                assets = query.ToList();
            }

            // The matching assets are materialized first and then passed in one call to the base
            // RemoveAndSaveMultiple.
            RemoveAndSaveMultiple(assets, context);
        }

        /// <summary>
        /// Only each asset's Id is used. Every asset is reloaded and deleted through Remove(int),
        /// sharing the manager's context.
        /// </summary>
        public void Remove(List<Asset> assets, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                foreach (var asset in assets)
                {
                    Remove(asset.Id, contextManager.Context);
                }

                contextManager.SaveChanges();
            }
        }

        /// <summary>
        /// Same as the list-of-assets overload, but driven by raw ids. Ids with no asset are
        /// skipped silently by Remove(int).
        /// </summary>
        public void Remove(List<int> ids, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                foreach (int id in ids)
                {
                    Remove(id, contextManager.Context);
                }

                contextManager.SaveChanges();
            }
        }

        /// <summary>
        /// Both the name and the domain must match, ignoring case. A null assetName or domainName
        /// throws before any query runs.
        /// </summary>
        public Asset GetAssetByAssetNameInDomain(string assetName, string domainName, IDbContext context)
        {
            string assetNameLower = assetName.ToLowerInvariant(); // make sure we compare apples with apples :-)
            string domainNameLower = domainName.ToLowerInvariant(); // make sure we compare apples with apples :-)

            return FirstOrDefault(a => a.AssetName.ToLower() == assetNameLower && a.Domain.ToLower() == domainNameLower, context);
        }

        /// <summary>
        /// Matches assets whose AssetUnique is in the list, or Windows assets whose Mac is in the
        /// same list. No ToLower is applied to either side.
        /// </summary>
        public IList<Asset> GetAssetByAssetUniqueForVmWare(List<string> assetUniques, IDbContext context)
        {
            return FindBy(a => assetUniques.Contains(a.AssetUnique) || (a.Assettype == AssetTypes.Windows && assetUniques.Contains(a.Mac)), context);
        }

        /// <summary>
        /// Matches assets whose AssetUnique appears in the list, with no chunking and no ToLower
        /// applied.
        /// </summary>
        public IList<Asset> GetAssetByAssetUnique(List<string> assetUniques, IDbContext context)
        {
            return FindBy(a => assetUniques.Contains(a.AssetUnique), context);
        }

        /// <summary>
        /// Returns the first asset whose primary Mac or any secondary AssetMacAddresses entry is in
        /// the list. The values are compared as passed, with no ToLower.
        /// </summary>
        public Asset GetAssetByMacAddress(List<string> allMacs, IDbContext context)
        {
            return FirstOrDefault(asset => allMacs.Contains(asset.Mac) || asset.AssetMacAddresses.Any(x => allMacs.Contains(x.Mac)), context);
        }

        /// <summary>
        /// Matches the uuid against the AssetUnique column, ignoring case. Unlike
        /// GetAssetByAssetUnique, there is no null or empty check, and SnmpInfos and
        /// Operatingsystems are not loaded.
        /// </summary>
        public Asset GetAssetByUuid(string uuid, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                string uuidLower = uuid.ToLowerInvariant();

                var asset = GetDbSet(contextManager.Context)
                    .Include(a => a.AssetMacAddresses)
                    .Include(a => a.AssetCustom)
                    .FirstOrDefault(a => a.AssetUnique.ToLower() == uuidLower);

                if (asset != null && asset.AssetMacAddresses == null)
                {
                    asset.AssetMacAddresses = new List<AssetMacAddress>();
                }

                return asset;
            }
        }

        public void SetLastPerformanceScanDate(int assetId, DateTime scanDateTime, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                // Update comes from Z.EntityFramework.Plus and runs as a batch UPDATE in the
                // database without loading the entity. Only LastPerformanceScan is set, and an
                // unknown assetId updates no rows.
                GetDbSet(contextManager.Context)
                    .Where(a => a.Id == assetId)
                    .Update(a => new Asset { LastPerformanceScan = scanDateTime });

                contextManager.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the first asset whose AssetName matches ignoring case, with its MAC addresses
        /// and custom data loaded. A null assetName throws.
        /// </summary>
        public Asset GetAssetByName(string assetName, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                string assetNameLower = assetName.ToLowerInvariant(); // make sure we compare apples with apples :-)

                var asset = GetDbSet(contextManager.Context)
                    .Include(a => a.AssetMacAddresses)
                    .Include(a => a.AssetCustom)
                    .FirstOrDefault(a => a.AssetName.ToLower() == assetNameLower);

                if (asset != null && asset.AssetMacAddresses == null)
                {
                    asset.AssetMacAddresses = new List<AssetMacAddress>();
                }

                return asset;
            }
        }

        /// <summary>
        /// Compares the IP text exactly. A differently formatted address for the same host will not
        /// match.
        /// </summary>
        public Asset GetAssetByIpAddress(string ipAddress, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                return GetDbSet(contextManager.Context)
                    .FirstOrDefault(a => a.IPAddress == ipAddress);
            }
        }

        public Asset GetHyperVGuestAssetByMac(string mac, IDbContext context)
        {
            // A null mac throws here. This method has no empty check, unlike
            // GetVmwareGuestAssetByMac.
            string macLower = mac.ToLowerInvariant(); // make sure we compare apples with apples :-)

            const int assetTypeHyperVGuest = 92;

            // Assettype is cast to int so it can be compared with the local constant. The asset
            // must match both the MAC, ignoring case, and that type.
            return FirstOrDefault(a => a.Mac.ToLower() == macLower && (int)a.Assettype == assetTypeHyperVGuest, context);
        }

        public Asset GetVmwareGuestAssetByMac(string mac, IDbContext context)
        {
            Asset asset = null;

            // Returns null for a null or empty mac without querying.
            if (!string.IsNullOrEmpty(mac))
            {
                string macLower = mac.ToLowerInvariant(); // make sure we compare apples with apples :-)

                const int assetTypeVmwareGuest = 70;

                asset = FirstOrDefault(a => a.Mac.ToLower() == macLower && (int)a.Assettype == assetTypeVmwareGuest, context);
            }

            return asset;
        }

        /// <summary>
        /// Selects AssetRadar-scanned assets whose Lastseen and LastAssetRadarScan are both before
        /// the cutoff. An asset is kept unless the PreventCleanup flag on its first AssetCustom is
        /// true.
        /// </summary>
        public List<Asset> GetAssetRadarAssetsNotLastSeen(DateTime olderThanDateTime, List<AssetTypes> assetTypes, IDbContext context)
        {
            IQueryable<Asset> assetsList;
            // A null or empty type list means every asset type qualifies. Otherwise the query adds
            // a Contains filter on Assettype.
            if (assetTypes == null || assetTypes.Count <= 0)
            {
                assetsList = GetDbSet(context).Include(a => a.AssetCustom)
                    .Where(a => (int)a.ScannedBy == (int)ExtenderId.AssetRadar
                                && a.Lastseen < olderThanDateTime
                                && a.LastAssetRadarScan < olderThanDateTime
                                && a.AssetCustom.FirstOrDefault().PreventCleanup != true);
            }
            else
            {
                assetsList = GetDbSet(context).Include(a => a.AssetCustom)
                    .Where(a => (int)a.ScannedBy == (int)ExtenderId.AssetRadar
                                && a.Lastseen < olderThanDateTime
                                && a.LastAssetRadarScan < olderThanDateTime
                                && a.AssetCustom.FirstOrDefault().PreventCleanup != true
                                && assetTypes.Contains(a.Assettype));
            }

            return assetsList.ToList();
        }

        public IList<MacAddressLastSeen> GetLastSeenByMacAddresses(List<string> macAddresses, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {

                // MACs are compared exactly. If several assets share a MAC, each one yields its
                // own entry.
                var assets = GetDbSet(contextManager.Context)
                    .Where(x => macAddresses.Contains(x.Mac) && x.Lastseen != null);

                return assets
                    .Select(x => new MacAddressLastSeen
                    {
                        MacAddress = x.Mac,
                        LastSeen = x.Lastseen ?? DateTime.MinValue,
                    })
                    .ToList();
            }
        }

        public Dictionary<int, string> GetAllAssetIdsWithAssetCustomState1(string serverName, IDbContext context)
        {
            // Maps each matching asset's Id to its Mac. The dictionary is built in memory after
            // the query runs.
            return GetAssetsWithState1AssetCustom(serverName, context).ToDictionary(asset => asset.Id, asset => asset.Mac);
        }

        public Dictionary<int, string> GetAssetIdsWithAssetCustomState1(List<int> assetIds, string serverName, IDbContext context)
        {
            // The id filter is added to the shared query before ToDictionary, so it runs in the
            // database.
            return GetAssetsWithState1AssetCustom(serverName, context).Where(a => assetIds.Contains(a.Id)).ToDictionary(asset => asset.Id, asset => asset.Mac);
        }

        #region Private methods

        /// <summary>
        /// Matches Scanserver exactly, with no ToLower, and requires State == 1 on the asset's
        /// first AssetCustom row. Returns an unexecuted query for the callers to refine.
        /// </summary>
        private IQueryable<Asset> GetAssetsWithState1AssetCustom(string serverName, IDbContext context)
        {
            return GetDbSet(context)
                    .Include(a => a.AssetCustom)
                    .Where(a => a.Scanserver == serverName && a.AssetCustom.FirstOrDefault().State == 1);
        }

        #endregion
    }
}
