/*
 * Records a scanned Citrix or Xen pool in the asset database and keeps the stored pool, host and
 * guest records in step with each scan. GetOldPool finds the stored pool for a scan target.
 * SavePool first creates or refreshes one asset each for the pool, its hosts and its guests, and
 * copies their ids into the pool graph. It then strips interfaces that have neither IP nor MAC and
 * either inserts the pool or replaces the old one, carrying over hosts and guests the new scan no
 * longer reports. After saving, storage and disk-image references are resolved to ids and saved
 * again. SetPoolLastTried and CannotCreatePool handle failed scans by stamping Lasttried and
 * replacing the asset's Citrix error record.
 */
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Citrix;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Citrix;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.Citrix
{
    /// <summary>
    /// Holds no state of its own beyond the injected repositories and clock. Every operation works
    /// inside the dbContext the caller passes in. UpdateCitrixPool and SetPoolLastTried(string)
    /// also fetch repositories from RepositoryBuilder instead of using only the injected ones.
    /// </summary>
    public class CitrixManager : ICitrixManager
    {
        private readonly ICitrixPoolRepository citrixPoolRepository;
        private readonly ICitrixHostRepository citrixHostRepository;
        private readonly IAssetRepository assetRepository;
        private readonly IAssetErrorRepository assetErrorRepository;
        private readonly IAssetMacAddressRepository assetMacAddressRepository;
        private readonly IAssetGroupRepository assetGroupRepository;
        /// <summary>
        /// Supplies the database time. SavePool and SetPoolLastTried read it once per call, so
        /// every asset touched in that call gets the same Firstseen/Lastseen/Lasttried value.
        /// </summary>
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// Every dependency is required. A null argument throws ArgumentNullException carrying that
        /// parameter's name.
        /// </summary>
        public CitrixManager(ICitrixPoolRepository citrixPoolRepository, ICitrixHostRepository citrixHostRepository, IAssetRepository assetRepository, IAssetErrorRepository assetErrorRepository, IAssetMacAddressRepository assetMacAddressRepository, IAssetGroupRepository assetGroupRepository, IDateTimeService dateTimeService)
        {
            this.citrixPoolRepository = citrixPoolRepository ?? throw new ArgumentNullException(nameof(citrixPoolRepository));
            this.citrixHostRepository = citrixHostRepository ?? throw new ArgumentNullException(nameof(citrixHostRepository));
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            this.assetErrorRepository = assetErrorRepository ?? throw new ArgumentNullException(nameof(assetErrorRepository));
            this.assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException(nameof(assetMacAddressRepository));
            this.assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Tries four lookups in a fixed order and stops at the first hit. First it takes the host
        /// asset id, finds that host's PoolId and loads the pool. Then it tries the pool by MAC,
        /// then the pool by IP. Last, it looks for an asset whose AssetUnique is LSClientXData.Mac_
        /// followed by the MAC, or failing that by the IP, and loads the pool owning that asset. It
        /// returns null when all four fail.
        /// </summary>
        public CitrixPool GetOldPool(string hostAssetId, string mac, string ip, EntityFramework.Toolkit.IDbContext dbContext)
        {
            CitrixPool oldPool = null;
            // A null or non-numeric hostAssetId, such as "abc", fails TryParse, so the search
            // starts at the MAC lookup.
            if (int.TryParse(hostAssetId, out int id))
            {
                CitrixHost citrixHost = citrixHostRepository.GetByAssetId(id, dbContext);
                // A stored host that has no PoolId cannot name its pool, so the search falls
                // through to the MAC lookup.
                if (citrixHost != null && citrixHost.PoolId.HasValue)
                {
                    oldPool = citrixPoolRepository.GetPoolById(citrixHost.PoolId.Value, dbContext);
                }
            }

            if (oldPool == null)
            {
                oldPool = citrixPoolRepository.GetPoolByMacAddress(mac, dbContext);
                if (oldPool == null)
                {
                    oldPool = citrixPoolRepository.GetPoolByIpAddress(ip, dbContext);
                    if (oldPool == null)
                    {
                        // Try to get the pool by matching the Asset instead of the CitrixPool
                        Asset assetHost = assetRepository.GetAssetByAssetUnique(LSClientXData.Mac_ + mac, dbContext) ?? assetRepository.GetAssetByAssetUnique(LSClientXData.Mac_ + ip, dbContext);

                        if (assetHost != null)
                        {
                            oldPool = citrixPoolRepository.GetPoolByAssetId(assetHost.Id, dbContext);
                            if (oldPool != null)
                            {
                                LogDebug("Successfully found the hostAsset for this pool: " + assetHost.AssetUnique + ".");
                            }
                        }
                    }
                    else
                    {
                        LogDebug("Successfully found pool by IP: " + ip + ".");
                    }
                }
                else
                {
                    LogDebug("Successfully found pool by MAC: " + mac + ".");
                }
            }
            else
            {
                LogDebug("Successfully found pool based on previous assetId: " + hostAssetId + ".");
            }

            // This is logged once, only after every lookup above has returned nothing.
            if (oldPool == null)
            {
                LogDebug("No CitrixPool found in the database on assetID: " + hostAssetId + " or IP: " + ip + " or MAC: " + mac + ".");
            }

            return oldPool;
        }

        /// <summary>
        /// The order matters. Assets are created and saved first, so that their ids can be copied
        /// into AssetId fields before the pool graph is stored. Placeholder interfaces are stripped
        /// next, and then oldPool decides between insert and replace. With guestsExcluded, guest
        /// lists are emptied so that no guest assets are created. When an old pool exists,
        /// UpdateCitrixPool later restores its guest lists.
        /// </summary>
        public void SavePool(CitrixPool oldPool, CitrixPool newPool, string successIp, string servername, string serviceVersion, ITsysIpLocations locationProvider, bool guestsExcluded, EntityFramework.Toolkit.IDbContext dbContext)
        {
            DateTime dt = dateTimeService.GetDatabaseDateTime();
            // New assets created during this save are added to the group with id 0, and that group
            // is saved after each asset.
            AssetGroup assetGroup = assetGroupRepository.GetAssetGroupById(0, dbContext);

            // Emptying appliance and virtual-interface guest lists here, before any asset work,
            // means no guest reaches CreateCitrixGuestAsset.
            if (guestsExcluded)
            {
                foreach (var appliance in newPool.Appliances)
                {
                    appliance.Guests = new List<CitrixGuest>();
                }
                foreach (var vif in newPool.VirtualInterfaces)
                {
                    vif.Guests = new List<CitrixGuest>();
                }
            }

            // The pool asset is created before the hosts. Its own save runs before any host asset
            // is handled.
            newPool.Asset = CreateCitrixPoolAsset(newPool, successIp, dt, assetGroup, servername, serviceVersion, dbContext);

            foreach (CitrixHost host in newPool.Hosts)
            {
                host.Asset = CreateCitrixHostAsset(host, dt, assetGroup, servername, serviceVersion, locationProvider, dbContext);

                // The else applies to the whole foreach, so guest assets are created only when
                // guests are not excluded.
                if (guestsExcluded)
                {
                    host.Guests = new List<CitrixGuest>();
                }
                else foreach (CitrixGuest guest in host.Guests)
                {
                    guest.Asset = CreateCitrixGuestAsset(guest, dt, assetGroup, servername, serviceVersion, locationProvider, dbContext);
                }
                // CreateCitrixGuestAsset returns null for a guest without virtual interfaces. Such
                // guests are dropped here so that the later guest.Asset.Id read does not meet a
                // null.
                host.Guests.RemoveAll(guest => guest.Asset == null);
            }
            foreach (var appliance in newPool.Appliances)
            {
                // Appliance guest lists are filtered with the same rule. Any appliance guest whose
                // Asset was never set is removed.
                appliance.Guests.RemoveAll(guest => guest.Asset == null);
            }

            // The Id values copied here are whatever the creators' AddOrUpdate and group saves
            // left on each asset. Every surviving host and guest has a non-null Asset at this
            // point.
            newPool.AssetId = newPool.Asset.Id;
            foreach (CitrixHost host in newPool.Hosts)
            {
                host.AssetId = host.Asset.Id;
                foreach (CitrixGuest guest in host.Guests)
                {
                    guest.AssetId = guest.Asset.Id;
                }
            }

            // Runs after asset creation, so placeholder interfaces may still take part in MAC/IP
            // lookups but are never stored with the pool.
            RemoveCitrixPoolPlaceholderNetworks(newPool);
            // A null oldPool means nothing was found for this target, so the pool is inserted.
            // Otherwise the stored pool is replaced.
            if (oldPool == null)
            {
                NewCitrixPool(newPool, dbContext);
            }
            else
            {
                UpdateCitrixPool(oldPool, newPool, dt, guestsExcluded, dbContext);
            }
        }

        private void RemoveCitrixPoolPlaceholderNetworks(CitrixPool pool)
        {
            if (pool != null)
            {
                pool.PhysicalInterfaces?.RemoveAll(em => string.IsNullOrEmpty(em.Ip) && string.IsNullOrEmpty(em.Mac));
                pool.VirtualInterfaces?.RemoveAll(vif => string.IsNullOrEmpty(vif.Ip) && string.IsNullOrEmpty(vif.Mac));

                if (pool.Hosts != null)
                    foreach (var host in pool.Hosts)
                    {
                        // The conditional access skips a null host entirely.
                        host?.PhysicalInterfaces.RemoveAll(em => string.IsNullOrEmpty(em.Ip) && string.IsNullOrEmpty(em.Mac));

                        if (host?.Guests != null)
                        {
                            foreach (CitrixGuest guest in host.Guests)
                            {
                                guest.VirtualInterfaces.RemoveAll(vif => string.IsNullOrEmpty(vif.Ip) && string.IsNullOrEmpty(vif.Mac));
                            }
                        }
                    }

                if (pool.Networks != null)
                    foreach (var network in pool.Networks)
                    {
                        // For a null network this line evaluates to nothing. The check below then
                        // skips the virtual-interface cleanup.
                        network?.PhysicalInterfaces.RemoveAll(em => string.IsNullOrEmpty(em.Ip) && string.IsNullOrEmpty(em.Mac));
                        if (network == null)
                        {
                            continue;
                        }

                        network.VirtualInterfaces.RemoveAll(vif => string.IsNullOrEmpty(vif.Ip) && string.IsNullOrEmpty(vif.Mac));
                    }
            }
        }

        /// <summary>
        /// Deletes any stored host and guest records that carry the new pool's asset ids, then
        /// stores the pool and saves. The two reference passes run after SaveChanges, so the
        /// StorageId and DiskImageId values they copy are the ones present after the save.
        /// </summary>
        private void NewCitrixPool(CitrixPool pool, EntityFramework.Toolkit.IDbContext dbContext)
        {
            LogDebug("Performing an Insert on Pool: " + pool.Name + ".");

            List<int> hostIds = pool.Hosts.Select(host => host.AssetId).Distinct().ToList();
            // Distinct keeps each asset id once, even if several hosts list the same guest asset.
            List<int> guestIds = pool.Hosts.SelectMany(host => host.Guests).Select(guest => guest.AssetId).Distinct().ToList();
            citrixPoolRepository.DeleteHostsAndGuests(hostIds, guestIds, dbContext);

            citrixPoolRepository.AddOrUpdate(pool, dbContext);
            dbContext.SaveChanges();

            LogDebug("Updated pool.");

            UpdateCitrixPoolReferences(citrixPoolRepository, pool, dbContext);
            UpdateVirtualDiskImages(citrixPoolRepository, pool, dbContext);
        }

        /// <summary>
        /// Merges the stored pool into the new scan before replacing it. A host missing from the
        /// scan is kept only if its asset was never IP-scanned, and it keeps just those of its
        /// guests that are VirtualMachine assets found on no new host. For a host still present,
        /// each old guest missing from every new host is appended to that host. Missing
        /// VirtualMachine guests get a fresh Lasttried and the XDB flag. Finally old host/guest
        /// records and the old pool are deleted, and the new pool is stored.
        /// </summary>
        private void UpdateCitrixPool(CitrixPool oldPool, CitrixPool newPool, DateTime dt, bool guestsExcluded, EntityFramework.Toolkit.IDbContext dbContext)
        {
            LogDebug("Performing an Update on Pool: " + newPool.Name + ".");

            // This local shadows the field. The Update calls below go through this
            // RepositoryBuilder repository, while the GetAsset reads use the injected one via
            // this.
            var assetRepository = RepositoryBuilder.GetRepository<IAssetRepository>();

            // Iterates over a copy of the old pool's hosts.
            var oldHosts = oldPool.Hosts.ToArray();
            for (int i = 0; i < oldHosts.Length; i++)
            {
                var oldHost = oldHosts[i];
                var oldHostAsset = this.assetRepository.GetAsset(oldHost.AssetId, dbContext);

                // The old host's asset exists but no host in the new scan carries it.
                if (oldHostAsset != null && newPool.Hosts.All(_ => _.AssetId != oldHostAsset.Id))
                {
                    // A host never reached by an IP scan is kept in the new pool, and its
                    // Lasttried is stamped. A missing host that has been IP-scanned is not carried
                    // over, so it disappears with the old pool.
                    if (oldHostAsset.LastIPScan == null)
                    {
                        oldHostAsset.Lasttried = dt;
                        oldHostAsset.ScannedBy |= ScannedBy.XDB;
                        assetRepository.Update(oldHostAsset, dbContext);
                        // The carried host still holds all its old guests at this point. The loop
                        // below trims them.
                        newPool.Hosts.Add(oldHost);
                    }
                    var toBeRemoved = new List<int>();
                    foreach (var oldGuest in oldHost.Guests)
                    {
                        var oldGuestAsset = this.assetRepository.GetAsset(oldGuest.AssetId, dbContext);
                        // A VirtualMachine guest that no new host reports stays on the carried
                        // host and is stamped. Any other guest with an asset is removed. For
                        // example, guest asset 42 now listed under another host goes into
                        // toBeRemoved, so it is not stored twice.
                        if (oldGuestAsset != null && oldGuestAsset.Assettype == AssetTypes.VirtualMachine && !newPool.Hosts.Any(_ => _.Guests.Any(g => g.AssetId == oldGuestAsset.Id)))
                        {
                            oldGuestAsset.Lasttried = dt;
                            oldGuestAsset.ScannedBy |= ScannedBy.XDB;
                            assetRepository.Update(oldGuestAsset, dbContext);
                        }
                        else if (oldGuestAsset != null)
                        {
                            toBeRemoved.Add(oldGuestAsset.Id);
                        }
                    }
                    // Removal happens after the loop because changing a List while a foreach walks
                    // it throws InvalidOperationException.
                    oldHost.Guests.RemoveAll(g => toBeRemoved.Contains(g.AssetId));
                }
                else
                {
                    // The old host also appears in the new scan.
                    var newHost = newPool.Hosts.FirstOrDefault(nh => nh.AssetId == oldHost.AssetId);
                    if (newHost != null)
                    {
                        foreach (var oldGuest in oldHost.Guests)
                        {
                            var oldGuestAsset = this.assetRepository.GetAsset(oldGuest.AssetId, dbContext);
                            // An old guest that is now missing from every new host is appended to
                            // the matching new host, whatever its asset type. Only VirtualMachine
                            // guests are stamped. Guests whose asset no longer exists are not
                            // appended.
                            if (oldGuestAsset != null && newPool.Hosts.All(h => h.Guests.All(g => g.AssetId != oldGuestAsset.Id)))
                            {
                                if (oldGuestAsset.Assettype == AssetTypes.VirtualMachine)
                                {
                                    oldGuestAsset.Lasttried = dt;
                                    oldGuestAsset.ScannedBy |= ScannedBy.XDB;
                                    assetRepository.Update(oldGuestAsset, dbContext);
                                }

                                newHost.Guests.Add(oldGuest);
                            }
                        }
                    }
                }
            }

            // The ids are collected after the carry-overs, so the delete also covers the hosts and
            // guests copied from the old pool.
            var hostIds = newPool.Hosts.Select(em => em.AssetId).Distinct().ToList();
            var guestIds = newPool.Hosts.SelectMany(host => host.Guests).Select(guest => guest.AssetId).Distinct().ToList();
            citrixPoolRepository.DeleteHostsAndGuests(hostIds, guestIds, dbContext);

            // SavePool emptied the guest lists, so they are restored from the old pool. Hosts are
            // matched by AssetId, appliances by Name and Description ignoring case, and virtual
            // interfaces by Mac ignoring case. Entries with no match keep their empty list. This
            // runs after guestIds was built, so restored guests were not part of the delete above.
            if (guestsExcluded)
            {
                foreach (var host in newPool.Hosts)
                {
                    var oldHost = oldPool.Hosts.FirstOrDefault(_ => _.AssetId == host.AssetId);
                    if (oldHost != null)
                    {
                        host.Guests = oldHost.Guests;
                    }
                }

                foreach (var appliance in newPool.Appliances)
                {
                    var oldAppliance = oldPool.Appliances.FirstOrDefault(_ => string.Equals(_.Name, appliance.Name, StringComparison.InvariantCultureIgnoreCase)
                                                                              && string.Equals(_.Description, appliance.Description, StringComparison.InvariantCultureIgnoreCase)
                                                                              );
                    if (oldAppliance != null)
                    {
                        appliance.Guests = oldAppliance.Guests;
                    }
                }

                foreach (var vif in newPool.VirtualInterfaces)
                {
                    var oldVif = oldPool.VirtualInterfaces.FirstOrDefault(_ => string.Equals(_.Mac, vif.Mac, StringComparison.InvariantCultureIgnoreCase));
                    if (oldVif != null)
                    {
                        vif.Guests = oldVif.Guests;
                    }
                }
            }

            // The old pool is deleted by its pool asset id before the new one is added. The add,
            // the save and both reference passes then use a second repository instance from
            // RepositoryBuilder.
            citrixPoolRepository.DeletePoolByAssetId(oldPool.AssetId, dbContext);
            var poolRepository = RepositoryBuilder.GetRepository<ICitrixPoolRepository>();

            poolRepository.AddOrUpdate(newPool, dbContext);
            dbContext.SaveChanges();

            LogDebug("Updated pool.");

            UpdateCitrixPoolReferences(poolRepository, newPool, dbContext);
            UpdateVirtualDiskImages(poolRepository, newPool, dbContext);
        }

        /// <summary>
        /// Picks the pool's identifying interface. With one interface that one is used. With
        /// several, the first whose Ip equals successIp ignoring case is used. With none, Mac and
        /// Ip are null. Asset.CreateAssetUnique builds the key from that Mac and Ip, and the asset
        /// found under it, or a new one, is refreshed with the pool's data and saved.
        /// </summary>
        private Asset CreateCitrixPoolAsset(CitrixPool pool, string successIp, DateTime time, AssetGroup assetGroup, string serverName, string serviceVersion, EntityFramework.Toolkit.IDbContext dbContext)
        {
            LogDebug("Handling Pool Asset: " + pool.Name + ".");

            CitrixPhysicalInterface network = null;
            if (pool.PhysicalInterfaces.Count >= 1)
            {
                network = pool.PhysicalInterfaces.Count == 1 ? pool.PhysicalInterfaces[0] : pool.PhysicalInterfaces.First(_ => string.Equals(_.Ip, successIp, StringComparison.InvariantCultureIgnoreCase));
            }
            string assetUnique = Asset.CreateAssetUnique(AssetTypes.Citrix, string.Empty, string.Empty, network?.Mac, network?.Ip, string.Empty, string.Empty, string.Empty, string.Empty, HostType.Unknown);

            Asset asset = assetRepository.GetAssetByAssetUnique(assetUnique, dbContext);

            if (asset == null)
            {
                LogDebug("No asset found with key: " + assetUnique + ".");
                asset = new Asset
                {
                    AssetUnique = assetUnique,
                    Firstseen = time,
                    Assettype = AssetTypes.Citrix,
                    AssetTypeLock = false,
                    AssetCustom = new List<AssetCustom> { new AssetCustom() }
                };
                assetGroup.Assets.Add(asset);
            }
            else
            {
                LogDebug("Asset found with key: " + assetUnique + ".");
                // A pool that now yields data clears both Citrix error types previously recorded
                // on its asset.
                assetErrorRepository.RemoveBy(entity => entity.AssetId == asset.Id && (entity.Errortype == AssetErrorType.CannotCreateCitrixPoolInfo || entity.Errortype == AssetErrorType.CitrixSystemNotSupported), dbContext);
            }

            // Only an explicit true lock keeps the stored description. The same rule applies to
            // AssetNameLock below.
            if (asset.Descriptionlock != true)
            {
                asset.Description = pool.Description;
            }
            asset.Scanserver = serverName;
            if (asset.AssetNameLock != true)
            {
                asset.AssetName = pool.Name;
            }
            asset.Lastseen = time;
            asset.Lasttried = time;
            asset.ServiceVersion = serviceVersion;
            // Pool assets always get LocationID -1, the same value hosts and guests fall back to
            // when no location is found.
            asset.LocationID = -1;
            asset.ScannedBy |= ScannedBy.XDB;
            assetRepository.AddOrUpdate(asset, dbContext);
            // Saving the group also persists an asset that was just added to it above.
            SaveAssetGroup(assetGroup, dbContext);

            return asset;
        }

        /// <summary>
        /// Only enabled physical interfaces feed the lookup. A new asset's AssetUnique is the first
        /// MAC, otherwise the first IP plus XenGuest.ASSET_UNIQUE_XDB, otherwise a new GUID. With
        /// no enabled interfaces, the lookup gets empty lists and finds nothing, so every scan
        /// creates another asset with a fresh GUID key.
        /// </summary>
        private Asset CreateCitrixHostAsset(CitrixHost host, DateTime time, AssetGroup assetGroup, string serverName, string serviceVersion, ITsysIpLocations locationProvider, EntityFramework.Toolkit.IDbContext dbContext)
        {
            LogDebug("Handling Host Asset: " + host.Name + ".");

            Asset asset = null;
            var physicalMacs = host.PhysicalInterfaces.Where(em => em.Enabled).Select(em => em.Mac).ToList();
            var physicalIps = host.PhysicalInterfaces.Where(em => em.Enabled).Select(em => em.Ip).ToList();
            asset = GetFirstValidAsset(physicalMacs, physicalIps, dbContext);

            if (asset == null)
            {
                string uniqueId = physicalMacs.Count > 0 ? physicalMacs[0] : (physicalIps.Count > 0 ? physicalIps[0] + XenGuest.ASSET_UNIQUE_XDB : Guid.NewGuid().ToString());
                LogDebug("No asset found with key: " + uniqueId + ".");
                asset = new Asset
                {
                    AssetUnique = uniqueId,
                    Mac = physicalMacs.Count > 0 ? physicalMacs[0] : null,
                    IPAddress = host.Address,
                    Firstseen = time,
                    Assettype = AssetTypes.XenServer,
                    AssetTypeLock = false,
                    Description = host.Description,
                    AssetCustom = new List<AssetCustom> { new AssetCustom() }
                };
                assetGroup.Assets.Add(asset);
            }
            else
            {
                LogDebug("Asset found with key: " + asset.AssetUnique + ".");
            }

            // Scan data overwrites the asset only while it has never been IP-scanned. That covers
            // IP, description, name, version, timestamps, location, memory, type, MAC list and
            // errors. An IP-scanned asset only has an empty, unlocked description filled in, and
            // it gets the XDB flag.
            if (!asset.LastIPScan.HasValue)
            {
                asset.IPAddress = host.Address;
                asset.IPNumeric = IpTools.IPtoIPnumeric(host.Address);
                if (asset.Descriptionlock != true)
                {
                    asset.Description = host.Description;
                }

                if (asset.AssetNameLock != true)
                {
                    asset.AssetName = host.Hostname;
                }

                asset.ServiceVersion = serviceVersion;

                asset.Lastseen = time;
                asset.Lasttried = time;
                // Falls back to -1 when no location provider is given or it returns null for this
                // address.
                asset.LocationID = locationProvider?.GetLocationIdForIp(host.Address) ?? -1;
                asset.Scanserver = serverName;

                if (host.MemoryTotal.HasValue)
                {
                    // The total is divided by 1024 twice and cast to int. For example, 8589934592
                    // gives 8192.
                    asset.Memory = (int)(host.MemoryTotal / 1024 / 1024);
                }
                if (asset.AssetTypeLock != true)
                {
                    asset.Assettype = AssetTypes.XenServer;
                }

                // Syncs the asset's MAC list against all of the host's physical interfaces,
                // including disabled ones.
                SetAssetAdditionalInfo(asset, host, time, dbContext);
                assetErrorRepository.RemoveBy(entity => entity.AssetId == asset.Id && (entity.Errortype == AssetErrorType.CannotCreateCitrixPoolInfo || entity.Errortype == AssetErrorType.CitrixSystemNotSupported), dbContext);
            }
            else if (string.IsNullOrEmpty(asset.Description))
            {
                if (asset.Descriptionlock != true)
                {
                    asset.Description = host.Description;
                }
            }

            asset.ScannedBy |= ScannedBy.XDB;
            assetRepository.AddOrUpdate(asset, dbContext);
            SaveAssetGroup(assetGroup, dbContext);

            return asset;
        }

        private Asset CreateCitrixGuestAsset(CitrixGuest guest, DateTime time, AssetGroup assetGroup, string serverName, string serviceVersion, ITsysIpLocations locationProvider, EntityFramework.Toolkit.IDbContext dbContext)
        {
            LogDebug("Handling Guest Asset: " + guest.Name + ".");

            Asset asset = null;
            // A guest with no virtual interfaces gets no asset and null is returned, so the
            // caller drops that guest from its host and appliance.
            if (guest?.VirtualInterfaces != null && guest.VirtualInterfaces.Count > 0)
            {
                // Only enabled virtual interfaces supply MACs. IPs come from their IPv4 address
                // entries, with null entries skipped.
                List<string> macs = guest.VirtualInterfaces == null ? new List<string>() : guest.VirtualInterfaces.Where(em => em.Enabled).Select(em => em.Mac).ToList();
                List<string> ips = guest.VirtualInterfaces.Where(em => em.Enabled).SelectMany(em => em.Ipv4Addresses).Where(_ => _ != null).Select(em => em.Ip).ToList();

                asset = GetFirstValidAsset(macs, ips, dbContext);
                if (asset == null)
                {
                    // Uses the same key rule as hosts: first MAC, else first IP plus the XDB
                    // suffix, else a new GUID.
                    string uniqueId = macs.Count > 0 ? macs[0] : (ips.Count > 0 ? ips[0] + XenGuest.ASSET_UNIQUE_XDB : Guid.NewGuid().ToString());
                    LogDebug("No asset found with key: " + uniqueId + ".");

                    asset = new Asset
                    {
                        AssetUnique = uniqueId,
                        Mac = macs.Count > 0 ? macs[0] : null,
                        Firstseen = time,
                        Assettype = AssetTypes.XenGuest,
                        Description = guest.Description,
                        AssetCustom = new List<AssetCustom> { new AssetCustom() }
                    };
                    assetGroup.Assets.Add(asset);
                }
                else
                {
                    LogDebug("Asset found with key: " + asset.AssetUnique + ".");
                }


                // Only assets typed XenGuest are refreshed. A matched asset of another type, such
                // as one already classified by other scans, only gets the XDB flag and is saved.
                if (asset.Assettype == AssetTypes.XenGuest)
                {
                    if (ips.Count > 0)
                    {
                        asset.IPAddress = ips[0];
                        asset.IPNumeric = IpTools.IPtoIPnumeric(ips[0]);
                    }

                    asset.Scanserver = serverName;
                    if (asset.Descriptionlock != true)
                    {
                        asset.Description = guest.Description;
                    }
                    if (asset.AssetNameLock != true)
                    {
                        asset.AssetName = guest.Name;
                    }

                    asset.ServiceVersion = serviceVersion;
                    asset.Lastseen = time;
                    asset.Lasttried = time;
                    // With no IP, or no location for it, LocationID is -1.
                    asset.LocationID = ips.Count == 0 ? -1 : (locationProvider?.GetLocationIdForIp(ips[0]) ?? -1);
                    // Memory is divided by 1024 twice and cast to int, the same scaling as for
                    // hosts.
                    asset.Memory = (int)((guest.Memory / 1024) / 1024);
                    assetErrorRepository.RemoveBy(entity => entity.AssetId == asset.Id && (entity.Errortype == AssetErrorType.CannotCreateCitrixPoolInfo || entity.Errortype == AssetErrorType.CitrixSystemNotSupported), dbContext);

                    SetAssetAdditionalInfo(asset, guest, dbContext);

                }
                asset.ScannedBy |= ScannedBy.XDB;
                assetRepository.AddOrUpdate(asset, dbContext);
                SaveAssetGroup(assetGroup, dbContext);
            }
            return asset;
        }

        /// <summary>
        /// Removes each stored MAC that matches no physical interface, ignoring case. Each one goes
        /// through the repository, and the same predicate then removes it from the in-memory
        /// collection. Interface MACs are added only if the asset does not already list them under
        /// an exact, case-sensitive compare and IsMacInUse returns false. LastChanged takes the
        /// interface's LastUpdated, or the scan time when that is null.
        /// </summary>
        private void SetAssetAdditionalInfo(Asset asset, CitrixHost host, DateTime time, EntityFramework.Toolkit.IDbContext dbContext)
        {
            // Delete mac addresses that do not exist anymore on the host.
            foreach (var assetMacAddress in asset.AssetMacAddresses.Where(_ => host.PhysicalInterfaces.All(m => !string.Equals(_.Mac, m.Mac, StringComparison.InvariantCultureIgnoreCase))).ToArray())
            {
                assetMacAddressRepository.RemoveAndSave(assetMacAddress, dbContext);
            }

            asset.AssetMacAddresses.RemoveAll(_ => host.PhysicalInterfaces.All(m => !string.Equals(_.Mac, m.Mac, StringComparison.InvariantCultureIgnoreCase)));

            foreach (var nic in host.PhysicalInterfaces)
            {
                if (!asset.AssetMacAddresses.Any(m => m.Mac == nic.Mac) && assetMacAddressRepository.IsMacInUse(nic.Mac, dbContext) == false)
                {
                    var assetMacAddress = new AssetMacAddress { Mac = nic.Mac, LastChanged = nic.LastUpdated ?? time };
                    asset.AssetMacAddresses.Add(assetMacAddress);
                }
            }
        }

        /// <summary>
        /// Does the same MAC sync as the host overload, but against the guest's virtual interfaces.
        /// Added entries carry only the Mac.
        /// </summary>
        private void SetAssetAdditionalInfo(Asset asset, CitrixGuest guest, EntityFramework.Toolkit.IDbContext dbContext)
        {
            // Delete mac addresses that do not exist anymore on the guest.
            foreach (var assetMacAddress in asset.AssetMacAddresses.Where(
                _ => guest.VirtualInterfaces.All(m => !string.Equals(m.Mac, _.Mac, StringComparison.InvariantCultureIgnoreCase))).ToArray())
            {
                assetMacAddressRepository.RemoveAndSave(assetMacAddress, dbContext);
            }
            asset.AssetMacAddresses.RemoveAll(_ => guest.VirtualInterfaces.All(m => !string.Equals(m.Mac, _.Mac, StringComparison.InvariantCultureIgnoreCase)));

            foreach (var nic in guest.VirtualInterfaces)
            {
                if (!asset.AssetMacAddresses.Any(m => m.Mac == nic.Mac) && assetMacAddressRepository.IsMacInUse(nic.Mac, dbContext) == false)
                {
                    var assetMacAddress = new AssetMacAddress
                    {
                        Mac = nic.Mac
                    };
                    asset.AssetMacAddresses.Add(assetMacAddress);
                }
            }
        }

        /// <summary>
        /// Acts only when the pool found for this master IP really has a host whose Address equals
        /// the IP, ignoring case, and which is flagged IsMaster. Otherwise it does nothing.
        /// </summary>
        public void SetPoolLastTried(string ipAddress, EntityFramework.Toolkit.IDbContext dbContext)
        {
            CitrixPool citrixPool = RepositoryBuilder.GetRepository<ICitrixPoolRepository>().GetPoolByMasterHostIpAddress(ipAddress, dbContext);

            if (citrixPool != null && citrixPool.Hosts.Any(_ => string.Equals(_.Address, ipAddress, StringComparison.InvariantCultureIgnoreCase) && _.IsMaster))
            {
                SetPoolLastTried(citrixPool, dbContext);
            }
        }

        /// <summary>
        /// Handles a failed scan. It stamps Lasttried and the XDB flag on the pool asset, on host
        /// assets that were never IP-scanned or are the master, and on guest assets typed
        /// VirtualMachine. Each stamped asset's Citrix error is replaced. Host and guest assets are
        /// loaded in one batch, and everything is saved once at the end. A null pool does nothing.
        /// </summary>
        public void SetPoolLastTried(CitrixPool pool, EntityFramework.Toolkit.IDbContext dbContext, List<string> credentialFailures = null)
        {
            if (pool == null)
            {
                return;
            }

            LogDebug("Setting lasttried on pool: " + pool.Name);

            //Update lasttried of the pool
            var time = dateTimeService.GetDatabaseDateTime();
            Asset poolAsset = assetRepository.GetAsset(pool.AssetId, dbContext);
            poolAsset.Lasttried = time;
            poolAsset.ScannedBy |= ScannedBy.XDB;
            assetRepository.Update(poolAsset, dbContext);

            SetAssetLastTried(pool.AssetId, dbContext, credentialFailures);

            var poolAssetIds = pool.Hosts.Select(_ => _.AssetId)
                                            .Union(pool.Hosts.SelectMany(_ => _.Guests)
                                            .Select(_ => _.AssetId))
                                            .Distinct()
                                            .ToList();

            // The lookup is keyed by asset Id, so each host and guest below is found without a
            // further query.
            var assetLookup = assetRepository.GetAssetByIds(poolAssetIds, dbContext).ToLookup(_ => _.Id);

            foreach (var host in pool.Hosts)
            {
                // A missing id yields an empty group and therefore null. That host is then skipped
                // together with its guests.
                var hostAsset = assetLookup[host.AssetId].FirstOrDefault();

                if (hostAsset != null)
                {
                    //Update lasttried of hosts
                    if (hostAsset.LastIPScan == null || host.IsMaster)
                    {
                        hostAsset.Lasttried = time;
                        hostAsset.ScannedBy |= ScannedBy.XDB;
                        assetRepository.Update(hostAsset, dbContext);
                        SetAssetLastTried(hostAsset.Id, dbContext, credentialFailures);
                    }

                    // Update lasttried of guests if they are vitual machines
                    foreach (var guest in host.Guests)
                    {
                        var guestAsset = assetLookup[guest.AssetId].FirstOrDefault();

                        if (guestAsset != null && guestAsset.Assettype == AssetTypes.VirtualMachine)
                        {
                            guestAsset.Lasttried = time;
                            guestAsset.ScannedBy |= ScannedBy.XDB;
                            assetRepository.Update(guestAsset, dbContext);
                            SetAssetLastTried(guestAsset.Id, dbContext, credentialFailures);
                        }
                    }
                }
            }

            dbContext.SaveChanges();
        }

        /// <summary>
        /// Despite its name, this only writes an error record. Both Citrix error types are removed
        /// first, and then one new error is added. When credentialFailures is non-null the error is
        /// CitrixSystemNotSupported listing them: ["admin","root"] gives "Credentials tried: admin,
        /// root.", and an empty list gives "Credentials tried: .". When it is null,
        /// CannotCreateCitrixPoolInfo is used.
        /// </summary>
        private void SetAssetLastTried(int id, EntityFramework.Toolkit.IDbContext dbContext, List<string> credentialFailures = null)
        {
            var error = new AssetError
            {
                AssetId = id
            };

            if (credentialFailures != null)
            {
                error.Errortype = AssetErrorType.CitrixSystemNotSupported;
                error.ErrorText = "Pool credentials didn't work on any system in pool. Credentials tried: " + string.Join(", ", credentialFailures) + ".";
            }
            else
            {
                error.Errortype = AssetErrorType.CannotCreateCitrixPoolInfo;
                error.ErrorText = "Pool could not be scanned.";
            }
            assetErrorRepository.RemoveBy(entity => entity.AssetId == id && (entity.Errortype == AssetErrorType.CannotCreateCitrixPoolInfo || entity.Errortype == AssetErrorType.CitrixSystemNotSupported), dbContext);
            assetErrorRepository.Add(error, dbContext);
        }

        /// <summary>
        /// Records the Citrix error on the asset without stamping Lasttried.
        /// </summary>
        public void CannotCreatePool(int assetId, EntityFramework.Toolkit.IDbContext dbContext, List<string> credentialFailures = null)
        {
            SetAssetLastTried(assetId, dbContext, credentialFailures);
        }

        /// <summary>
        /// Turns storage reference strings into StorageId values. Pool references are searched
        /// across all hosts' storages, while host references are searched only in that host's
        /// storages. An empty or unmatched reference gives null. The pool is then updated and
        /// saved.
        /// </summary>
        private static void UpdateCitrixPoolReferences(ICitrixPoolRepository repository, CitrixPool pool, EntityFramework.Toolkit.IDbContext dbContext)
        {
            pool.CrashDumpStorageId = LoadStorageReference(pool, pool.CrashDumpStorageRef);
            pool.SuspendImageStorageId = LoadStorageReference(pool, pool.SuspendImageStorageRef);
            pool.DefaultStorageId = LoadStorageReference(pool, pool.DefaultStorageRef);
            foreach (var host in pool.Hosts)
            {
                host.CrashDumpStorageId = LoadStorageReference(host, host.CrashDumpStorageRef);
                host.LocalCacheStorageId = LoadStorageReference(host, host.LocalCacheStorageRef);
                host.SuspendImageStorageId = LoadStorageReference(host, host.SuspendImageStorageRef);
            }

            repository.UpdateAndSave(pool, dbContext);
        }

        private static int? LoadStorageReference(CitrixPool pool, string storageRef)
        {
            if (string.IsNullOrEmpty(storageRef))
            {
                return null;
            }

            // Ignoring case, finds the first host owning a storage with this reference, then that
            // storage within it.
            var host = pool.Hosts.FirstOrDefault(_ => _.Storages.Any(__ => string.Equals(__.StorageRef, storageRef, StringComparison.InvariantCultureIgnoreCase)));
            var storage = host?.Storages.FirstOrDefault(_ => string.Equals(_.StorageRef, storageRef, StringComparison.InvariantCultureIgnoreCase));
            return storage?.StorageId;
        }

        private static int? LoadStorageReference(CitrixHost host, string storageRef)
        {
            if (string.IsNullOrEmpty(storageRef))
            {
                return null;
            }

            return host.Storages.FirstOrDefault(_ => string.Equals(_.StorageRef, storageRef, StringComparison.InvariantCultureIgnoreCase))?.StorageId;
        }

        /// <summary>
        /// For every guest block device with a uuid, this finds the first disk image on the same
        /// host's storages whose uuid list contains it, ignoring case, and copies its DiskImageId.
        /// Devices with no match keep their current value. The pool is saved once at the end.
        /// </summary>
        private static void UpdateVirtualDiskImages(ICitrixPoolRepository repository, CitrixPool pool, EntityFramework.Toolkit.IDbContext dbContext)
        {
            foreach (var host in pool.Hosts)
            {
                foreach (var guest in host.Guests)
                {
                    foreach (var vbd in guest.VirtualBlockDevices)
                    {
                        if (string.IsNullOrEmpty(vbd.VirtualBlockDeviceUuid))
                        {
                            continue;
                        }

                        var vdi = host.Storages.SelectMany(_ => _.VirtualDiskImages).FirstOrDefault(_ => _.VirtualBlockDeviceUuids.Contains(vbd.VirtualBlockDeviceUuid, StringComparer.InvariantCultureIgnoreCase));
                        if (vdi != null)
                        {
                            vbd.DiskImageId = vdi.DiskImageId;
                        }
                    }
                }
            }

            repository.UpdateAndSave(pool, dbContext);
        }

        private void SaveAssetGroup(AssetGroup assetGroup, EntityFramework.Toolkit.IDbContext dbContext)
        {
            assetGroupRepository.UpdateAndSave(assetGroup, dbContext);
        }

        private void LogDebug(string message)
        {
            LogDebug(message, null);
        }

        /// <summary>
        /// Every message goes to the Citrix log section at Debug level.
        /// </summary>
        private void LogDebug(string message, Exception ex)
        {
            Logging.LogSection(LogSection.Citrix, LogLevel.Debug, ex, message);
        }

        /// <summary>
        /// Checks MACs in list order. For each one, it tries an asset whose AssetUnique is the MAC,
        /// then an asset by MAC address, and the first hit wins. Only when no MAC matches does it
        /// try IPs the same way, using the IP plus XenGuest.ASSET_UNIQUE_XDB as the key and then
        /// the IP address. These keys mirror the ones new host and guest assets are given. For
        /// example, macs [m1, m2] where only m2 matches by MAC address returns that asset without
        /// any IP lookup. Empty lists return null.
        /// </summary>
        private Asset GetFirstValidAsset(List<string> macs, List<string> ips, EntityFramework.Toolkit.IDbContext dbContext)
        {
            Asset asset = null;

            foreach (string mac in macs)
            {
                asset = assetRepository.GetAssetByAssetUnique(mac, dbContext);

                if (asset == null)
                {
                    asset = assetRepository.GetAssetByMacAddress(mac, dbContext);
                }

                if (asset != null)
                {
                    break;
                }
            }

            if (asset == null)
            {
                foreach (string ip in ips)
                {
                    asset = assetRepository.GetAssetByAssetUnique(ip + XenGuest.ASSET_UNIQUE_XDB, dbContext);

                    if (asset == null)
                    {
                        asset = assetRepository.GetAssetByIpAddress(ip, dbContext);
                    }

                    if (asset != null)
                    {
                        break;
                    }
                }
            }

            return asset;
        }
    }
}
