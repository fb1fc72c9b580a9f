/*
 * Scans a vCenter through a client and writes the returned tree of datacenters, host clusters,
 * Esxi hosts, datastores and virtual machines into the database. SaveOrUpdateData drives the
 * write. It first captures and removes any vCenter already stored for the same asset or id, then
 * gives each host its own copies of shared datastores. It saves each clustered Esxi through
 * SaveOrUpdateDataEsxi and prunes the hosts that were skipped from the tree. Finally it saves the
 * vCenter twice, so that datacenter Ids produced by the first save can be copied into child
 * datastores and hosts before the second. Each saving method wraps the caller's context in its own
 * ContextManager, commits through it and disposes it in a finally block.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.Vmware;
using PrineMex.ISA.Vmware;
using PrineMex.IBL.Vmware;
using PrineMex.DL;
using PrineMex.DL.Toolkit;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Vmware
{
    /// <summary>
    /// Coordinates the scan client, the repositories and the guest manager. The only state kept
    /// between calls is the injected services and the repositories, so calls share nothing else.
    /// </summary>
    public class VCenterManager : IVCenterManager
    {
        private readonly IScanConfig _scanConfig;
        private readonly ITsysIpLocations _tsysIpLocations;
        private readonly IVCenterClient _vCenterClient;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;
        /// <summary>
        /// The repository fields are not injected; the constructor fetches them from the static
        /// RepositoryBuilder.
        /// </summary>
        private readonly IVcenterRepository _vcenterRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IEsxiRepository _esxiRepository;
        private readonly IAssetGroupRepository _assetGroupRepository;
        private readonly IVmwareGuestManager _vmwareGuestManager;
        private readonly IAssetMacAddressRepository _assetMacAddressRepository;
        private readonly IAssetErrorRepository _assetErrorRepository;
        private readonly IAssetCustomRepository _assetCustomRepository;

        /// <summary>
        /// Every injected dependency is null-checked and throws ArgumentNullException at
        /// construction rather than failing later in a scan.
        /// </summary>
        public VCenterManager(IScanConfig scanConfig, ITsysIpLocations tsysIpLocations, IVmwareGuestManager vmManager, IVCenterClient vCenterClient, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _tsysIpLocations = tsysIpLocations ?? throw new ArgumentNullException(nameof(tsysIpLocations));
            _vmwareGuestManager = vmManager ?? throw new ArgumentNullException(nameof(vmManager));
            _vCenterClient = vCenterClient ?? throw new ArgumentNullException(nameof(vCenterClient));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _vcenterRepository = RepositoryBuilder.GetRepository<IVcenterRepository>();
            _assetRepository = RepositoryBuilder.GetRepository<IAssetRepository>();
            _esxiRepository = RepositoryBuilder.GetRepository<IEsxiRepository>();
            _assetGroupRepository = RepositoryBuilder.GetRepository<IAssetGroupRepository>();
            _assetMacAddressRepository = RepositoryBuilder.GetRepository<IAssetMacAddressRepository>();
            _assetErrorRepository = RepositoryBuilder.GetRepository<IAssetErrorRepository>();
            _assetCustomRepository = RepositoryBuilder.GetRepository<IAssetCustomRepository>();
        }

        /// <summary>
        /// Only the username is written to the log. The password and target address go straight to
        /// the client, together with the configured local IP addresses.
        /// </summary>
        public VCenter Scan(string username, string password, string ipAddress)
        {
            Log("Scanning vcenter with username: " + username + " for virtual machines and ESXi Hosts.", null, LogLevel.DEBUG);
            return _vCenterClient.ScanVCenter(username, password, ipAddress, _scanConfig.LocalIpAddresses);
        }

        /// <summary>
        /// Returns the database Id of the vCenter after the final save. The ContextManager is
        /// disposed even when a step throws, and nothing is committed through it unless the whole
        /// sequence reaches the final SaveChanges.
        /// </summary>
        public int SaveOrUpdateData(VCenter vCenter, IDbContext dbContext)
        {
            var contextManager = new ContextManager(_dbContextFactory, dbContext, null, 70, "Add data to database", "DL");
            try
            {
                // Puts the product name in brackets for log messages: a FullName of "X" gives
                // "[X]". A missing or blank name gives an empty string.
                string identifier = vCenter.ProductInfo is { FullName: { } versionName } && !string.IsNullOrWhiteSpace(versionName) ? $"[{versionName}]" : string.Empty;
                Log($"Saving information from vcenter {identifier} to database..", null, LogLevel.DEBUG);

                DateTime dateTime = _dateTimeService.GetDatabaseDateTime();
                // Newly created Esxi assets are added to the group fetched with id 0, and that
                // group is saved after each host.
                AssetGroup assetGroup = _assetGroupRepository.GetAssetGroupById(0, contextManager.Context);

                // Only hosts listed under host clusters are collected; hosts attached directly to
                // a datacenter are not saved one by one here. Null Datacenters or HostClusters
                // give an empty list instead of throwing.
                List<Esxi> esxiListInMemory = vCenter.Datacenters?.SelectMany(datacenter => datacenter.HostClusters?.SelectMany(cluster => cluster.Hosts) ?? []).ToList() ?? [];

                if (vCenter.Asset == null)
                {
                    Log($"Getting asset for vcenter {identifier} from database..", null, LogLevel.DEBUG);
                    // When the asset is not already attached, AssetId must refer to an asset that
                    // exists, because the next statements dereference it.
                    vCenter.Asset = _assetRepository.GetAsset(vCenter.AssetId, contextManager.Context);
                }

                // A null description lock counts as unlocked, so the description is replaced with
                // the product name unless the lock is explicitly true.
                if (vCenter.Asset.Descriptionlock == null || !vCenter.Asset.Descriptionlock.Value)
                {
                    vCenter.Asset.Description = vCenter.ProductInfo?.FullName;
                }

                vCenter.Asset.Mac = vCenter.Asset.Mac?.ToUpperInvariant();
                // The flag is OR-ed in, so scanner flags already set on the asset are kept.
                vCenter.Asset.ScannedBy |= ScannedBy.Vmfosdb;

                VCenter vCenterWithEsxiAssetsFromDatabase = _vcenterRepository.GetVCenterWithEsxiAssetsByIdOrAssetId(vCenter.AssetId, vCenter.Id, contextManager.Context);
                Dictionary<Esxi, List<object>> esxiAssetsInVcenterDatabase = null;
                if (vCenterWithEsxiAssetsFromDatabase != null && !vCenterWithEsxiAssetsFromDatabase.Datacenters.IsNullOrEmpty())
                {
                    Log($"Removing vCenter {identifier} data from database..", null, LogLevel.DEBUG);
                    //For cleaning up the old Esxi objects, we need to save the Assets containing the Esxi information because they will be removed together with the old vCenter object.
                    List<Esxi> esxiListInDatabase = vCenterWithEsxiAssetsFromDatabase.Datacenters.SelectMany(datacenter => datacenter.HostClusters?.SelectMany(cluster => cluster.Hosts) ?? []).Where(host => host.Asset != null).ToList();
                    // Cleanup detaches these hosts from the stored tree before GetOldEsxiAssets
                    // runs, so the dictionary is built only from the cluster hosts still attached
                    // after the detach.
                    if (esxiListInDatabase.Count > 0)
                    {
                        Cleanup(vCenterWithEsxiAssetsFromDatabase, esxiListInDatabase);
                    }
                    // This dictionary is the fallback matching source in SaveOrUpdateDataEsxi. It
                    // stays null when no stored vCenter with datacenters exists.
                    esxiAssetsInVcenterDatabase = GetOldEsxiAssets(vCenterWithEsxiAssetsFromDatabase);
                    _vcenterRepository.RemoveVCenter(vCenterWithEsxiAssetsFromDatabase, contextManager.Context);
                }

                // Runs before any host is saved, so two hosts never share one Datastore instance
                // when they are persisted.
                PatchVCenterData(vCenter, esxiListInMemory, identifier);

                Log($"Saving {esxiListInMemory.Count} Esxi assets for vcenter {identifier} to database..", null, LogLevel.DEBUG);

                // Collects hosts that SaveOrUpdateDataEsxi declined, such as disconnected or
                // excluded ones. A host whose save throws is only logged and stays in the tree.
                List<Esxi> esxiFailed = [];
                foreach (var esxi in esxiListInMemory)
                {
                    try
                    {
                        if (!SaveOrUpdateDataEsxi(esxi, dateTime, assetGroup, esxiAssetsInVcenterDatabase, contextManager.Context))
                        {
                            esxiFailed.Add(esxi);
                        }
                    }
                    catch (Exception exception)
                    {
                        Log($"Error occoured while saving vcenter esxi asset. Types include: {esxi.IpAddress} and {esxi.GetMacAddress} and assettype of id {esxi.AssetId}", exception, LogLevel.DEBUG);
                    }
                }

                //Failed Esxis are removed from the vCenter tree so they are not saved with it.
                if (esxiFailed.Count > 0)
                {
                    try
                    {
                        Cleanup(vCenter, esxiFailed);
                    }
                    catch (Exception exception)
                    {
                        Log("Error occoured while cleaning up failed Esxi", exception, LogLevel.DEBUG);
                    }
                }

                Log($"Saving vcenter asset {identifier} information to database..", null, LogLevel.DEBUG);
                // The first save gives the datacenters Ids that SetIdsForDatacenters needs.
                var newVCenterAsset = _vcenterRepository.AddOrUpdateAndSave(vCenter, contextManager.Context);

                Log("Setting Ids for vcenter added or updated in database..", null, LogLevel.DEBUG);
                var finalVCenter = SetIdsForDatacenters(newVCenterAsset);

                Log($"Saving vcenter asset {identifier} to database with Ids...", null, LogLevel.DEBUG);
                // The second save persists the DatacenterId values copied down by
                // SetIdsForDatacenters. Its Id is the method's result.
                var finalVCenterId = _vcenterRepository.AddOrUpdateAndSave(finalVCenter, contextManager.Context).Id;
                contextManager.SaveChanges();

                return finalVCenterId;
            }
            finally
            {
                contextManager.Dispose();
            }
        }

        /// <summary>
        /// Gives every Esxi that shares a Datastore with another Esxi its own copy of that Datastore in the vCenter memory.
        /// </summary>
        private void PatchVCenterData(VCenter vCenter, List<Esxi> esxiListInMemory, string identifier)
        {
            // Pairs every host with each of its datastores. Esxi.Datastores must not be null here.
            List<Tuple<Esxi, Datastore>> esxiDatastores = new List<Tuple<Esxi, Datastore>>();
            foreach (Esxi esxi in esxiListInMemory)
            {
                foreach (Datastore datastore in esxi.Datastores)
                {
                    esxiDatastores.Add(new Tuple<Esxi, Datastore>(esxi, datastore));
                }
            }

            // Groups the pairs by datastore. A group with more than one entry is a datastore that
            // several hosts share.
            List<IGrouping<Datastore, Tuple<Esxi, Datastore>>> sharedDatastores = esxiDatastores.GroupBy(a => a.Item2).Where(a => a.Count() > 1).ToList();
            if (sharedDatastores.Any())
            {
                Log($"Setting new Datastore location for VMware vCenter {identifier}", null, LogLevel.DEBUG);
            }

            foreach (IGrouping<Datastore, Tuple<Esxi, Datastore>> sharedDatastore in sharedDatastores)
            {
                // The first host keeps the original instance and every further host gets its own
                // copy. Example: datastore D on H1, H2 and H3 leaves D on H1, gives H2 and H3 one
                // new copy each, and adds two copies next to D in its container.
                foreach (Tuple<Esxi, Datastore> esxiDatastore in sharedDatastore.Skip(1))
                {
                    esxiDatastore.Item1.Datastores.Remove(esxiDatastore.Item2);
                    var cachedDatastore = new Datastore(esxiDatastore.Item2);
                    esxiDatastore.Item1.Datastores.Add(cachedDatastore);

                    // The copy goes into the datacenter whose datastore list holds the original.
                    // Failing that, it goes into the first datastore cluster that holds it. If
                    // neither holds the original, the copy exists only on the host.
                    DataCenter datacenter = vCenter.Datacenters?.FirstOrDefault(candidate => candidate.Datastores.Any(datastore => datastore == esxiDatastore.Item2));
                    if (datacenter == null)
                    {
                        DatastoreCluster datastoreCluster = vCenter.Datacenters?.SelectMany(candidate => candidate.DatastoreClusters).FirstOrDefault(cluster => cluster.Datastores.Any(datastore => datastore == esxiDatastore.Item2));
                        if (datastoreCluster != null)
                        {
                            datastoreCluster.Datastores.Add(cachedDatastore);
                        }
                        continue;
                    }
                    datacenter.Datastores.Add(cachedDatastore);
                }
            }
        }

        /// <summary>
        /// Saves or updatesEsxi
        /// </summary>
        private bool SaveOrUpdateDataEsxi(Esxi esxi, DateTime scanDate, AssetGroup assetGroup, Dictionary<Esxi, List<object>> oldestEsxiAssetsInVcenterDatabase, IDbContext dbContext)
        {
            Log($"Saving vcenter esxi: {esxi.FullHostName} to database..", null, LogLevel.DEBUG);
            // Wraps the same caller context; the SaveChanges calls below commit through this
            // wrapper.
            var esxiContextManager = new ContextManager(_dbContextFactory, dbContext, null, 236, "Saving vcenter esxi to database", "DL");
            try
            {
                Asset esxiAsset = null;
                var esxiMac = esxi.GetMacAddress;

                //We need to get the esxi from database.
                Esxi oldEsxi = _esxiRepository.GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerial(esxiMac, esxi.Uuid, esxi.Serial, esxiContextManager.Context);
                // The old-vCenter dictionary is consulted only when the repository lookup finds
                // nothing and the dictionary has entries.
                if (oldEsxi == null && !oldestEsxiAssetsInVcenterDatabase.IsNullOrEmpty())
                {
                    // Match by any of the key identifiers: MAC address, UUID, Serial or FullHostName
                    var oldEsxiAndAssets = oldestEsxiAssetsInVcenterDatabase.FirstOrDefault(a => a.Key.GetMacAddress == esxiMac || a.Key.Uuid == esxi.Uuid || a.Key.Serial == esxi.Serial || a.Key.FullHostName == esxi.FullHostName);
                    // FirstOrDefault returns the default pair when nothing matches, so comparing
                    // against it detects "no match". Two null values compare equal in the match
                    // above, so two hosts that both lack a serial can match each other.
                    if (!oldEsxiAndAssets.Equals(default(KeyValuePair<Esxi, List<object>>)))
                    {
                        oldEsxi = oldEsxiAndAssets.Key;
                        // OfType skips a null asset entry, so an old host stored without an asset
                        // gives a null Asset here.
                        oldEsxi.Asset = oldEsxiAndAssets.Value.OfType<Asset>().Select(a => a).FirstOrDefault();
                        // Restores the network device copies made in GetOldEsxiAssets, because the
                        // originals were removed along with the old vCenter.
                        oldEsxi.NetworkDevices.AddRange(oldEsxiAndAssets.Value.OfType<VmwareNetwork>());
                    }
                }

                if (oldEsxi != null)
                {
                    // Compares case-insensitively against the enum name, so "connected" and
                    // "CONNECTED" both pass. This check applies only when an earlier record was
                    // found.
                    if (!string.Equals(esxi.ConnectionState, ConnectionState.Connected.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        //When the Esxi is not connected, its virtual machines and network devices are not saved.
                        esxi.VirtualMachines.Clear();
                        esxi.NetworkDevices.Clear();
                        return false;
                    }

                    // Reuses the old host's asset, which also skips the asset lookup chain below.
                    esxiAsset = oldEsxi.Asset;
                    if (_scanConfig.AssetIsExcluded(esxiAsset))
                    {
                        return false;
                    }
                    if (esxi.Hostname == null && !string.Equals(oldEsxi.Hostname, esxi.IpAddress, StringComparison.InvariantCultureIgnoreCase))
                    {
                        esxi.Hostname = oldEsxi.Hostname;
                        esxi.DnsAddresses = oldEsxi.DnsAddresses;
                        esxi.DefaultGateway = oldEsxi.DefaultGateway;
                        esxi.DomainName = oldEsxi.DomainName;
                        esxi.Dhcp = oldEsxi.Dhcp;
                        esxi.ConnectionState = oldEsxi.ConnectionState;
                        esxi.PowerState = oldEsxi.PowerState;
                        esxi.HostMaxVirtualDiskCapacity = oldEsxi.HostMaxVirtualDiskCapacity;
                        esxi.NetworkDevices = oldEsxi.NetworkDevices;
                    }

                    // A non-blank stored IP replaces the scanned one.
                    if (!string.IsNullOrWhiteSpace(oldEsxi.IpAddress))
                    {
                        esxi.IpAddress = oldEsxi.IpAddress;
                    }

                    Log($"Removing old vCenter Esxi: {oldEsxi.FullHostName} from database..", null, LogLevel.DEBUG);
                    // The asset is detached before the old row is removed; it is kept in esxiAsset
                    // and reattached to the new host below.
                    oldEsxi.Asset = null;
                    _esxiRepository.RemoveEsxi(oldEsxi.Id, esxiContextManager.Context);
                    // The removal is committed before the new host and asset are written.
                    esxiContextManager.SaveChanges();
                }

                if (esxiAsset == null)
                {
                    var macAddress = esxi.GetMacAddress;
                    // Lookup order goes from most to least specific: asset unique key, then MAC,
                    // then UUID, then name. Name matching uses the full host name, when one is
                    // known.
                    esxiAsset = _assetRepository.GetAssetByAssetUnique(macAddress, esxiContextManager.Context)
                                ?? _assetRepository.GetAssetByMacAddress(macAddress, esxiContextManager.Context)
                                ?? _assetRepository.GetAssetByUuid(esxi.Uuid, esxiContextManager.Context)
                                ?? (string.IsNullOrEmpty(esxi.FullHostName) ? null : _assetRepository.GetAssetByName(esxi.FullHostName, esxiContextManager.Context));
                }

                if (esxiAsset == null)
                {
                    // An unmatched host gets no new asset when the VMWAREHOST asset type is
                    // excluded.
                    if (_scanConfig.AssetIsExcludedOnAssetType(AssetTypes.VMWAREHOST))
                    {
                        return false;
                    }
                    string identifier = esxi.FullHostName ?? esxi.IpAddress;
                    if (string.IsNullOrEmpty(identifier))
                    {
                        identifier = esxi.Hostname ?? esxi.Uuid;
                    }
                    Log($"Creating new Esxi asset: {identifier} in database..", null, LogLevel.DEBUG);

                    esxiAsset = CreateEsxiAsset(esxi, scanDate);
                    // UpdateEsxiAsset may replace this name, because the new asset has no name
                    // lock set.
                    esxiAsset.AssetName = identifier;
                    assetGroup.Assets.Add(esxiAsset);

                    if (string.IsNullOrWhiteSpace(esxi.Uuid))
                    {
                        // A blank UUID is filled from AssetUnique when that parses as a Guid;
                        // otherwise a fresh random Guid is used.
                        esxi.Uuid = Guid.TryParse(esxiAsset.AssetUnique, out var assetIdGuid) ? assetIdGuid.ToString() : Guid.NewGuid().ToString();
                    }
                }
                else
                {
                    if (_scanConfig.AssetIsExcluded(esxiAsset))
                    {
                        return false;
                    }
                    // Links the host to the matched asset's Id so later lookups, such as the
                    // AssetCustom one below, use it.
                    esxi.AssetId = esxiAsset.Id;
                    //cleaning potential existing errors in database so the Esxi will get found
                    _assetErrorRepository.RemoveCredentialAndConnectionAndVmwareErrors(esxiAsset.Id, esxiContextManager.Context);
                }

                if (esxiAsset != null)
                {
                    esxiAsset.ScannedBy |= ScannedBy.Vmfosdb;
                }
                esxi.Asset = esxiAsset;
                // Copies the scanned hardware, network and version data onto the asset; esxi.Asset
                // must be set first.
                UpdateEsxiAsset(esxi, scanDate);

                //cleaning Esxi connections
                CleanEsxiConnections(esxi, esxiContextManager.Context);

                // Loads the custom record only when the navigation is null. An AssetId of 0 skips
                // the lookup and leaves an empty list, and a null AssetId reaches the repository
                // as 0.
                if (esxi.Asset.AssetCustom == null)
                {
                    AssetCustom assetCustom = esxi.AssetId == 0 ? null : _assetCustomRepository.GetByAssetId(esxi.AssetId.GetValueOrDefault(), esxiContextManager.Context);
                    esxi.Asset.AssetCustom = assetCustom != null ? [assetCustom] : [];
                }

                if (!esxi.Asset.AssetCustom.IsNullOrEmpty())
                {
                    // Only the first custom record is checked for locks against the scanned
                    // version, model, serial and vendor.
                    AssetCustom assetCustom = esxi.Asset.AssetCustom.First();
                    //Check for locks
                    _vmwareGuestManager.CheckAssetCustomLocks(assetCustom, scanDate, esxi.Version, esxi.Model, esxi.Serial, esxi.Vendor);
                }

                _assetRepository.AddOrUpdateAndSave(esxi.Asset, esxiContextManager.Context);
                _assetGroupRepository.UpdateAndSave(assetGroup, esxiContextManager.Context);

                // Excluded machines are collected and removed after the loop, because the
                // collection cannot change while foreach walks it.
                List<VirtualMachine> virtualMachinesExcluded = new List<VirtualMachine>(0);
                foreach (var vm in esxi.VirtualMachines)
                {
                    try
                    {
                        string identifier = string.IsNullOrEmpty(vm.HostName) ? vm.ConfigName : vm.HostName;
                        Log($"Saving virtual machine data for {identifier} to database.", null, LogLevel.DEBUG);
                        // The guest manager builds or updates the VM's asset and marks whether it
                        // is excluded; only non-excluded machines are saved here.
                        _vmwareGuestManager.CreateOrUpdateVmAssetData(vm, esxi, scanDate, assetGroup, esxiContextManager.Context, ScannedBy.Vmfosdb);

                        if (vm.IsExcluded)
                        {
                            virtualMachinesExcluded.Add(vm);
                            continue;
                        }
                        _assetRepository.AddOrUpdateAndSave(vm.Asset, esxiContextManager.Context);
                        _assetGroupRepository.UpdateAndSave(assetGroup, esxiContextManager.Context);
                    }
                    catch (Exception exception)
                    {
                        Log($"Error creating or updating vm asset data for: {vm.GetIpAddress} and {vm.GetMacAddress} and assettype of id {vm.AssetId}", exception, LogLevel.DEBUG);
                        // Discards the failed machine's pending changes so the next machine and
                        // the final SaveChanges start from a consistent context.
                        esxiContextManager.RevertPendingChanges();
                    }
                }

                foreach (VirtualMachine vmExcluded in virtualMachinesExcluded)
                {
                    esxi.VirtualMachines.Remove(vmExcluded);
                }

                esxiContextManager.SaveChanges();
                return true;
            }
            finally
            {
                esxiContextManager.Dispose();
            }
        }

        /// <summary>
        /// Removes the datastores and hosts of the given Esxis from the vCenter tree.
        /// </summary>
        private static void Cleanup(VCenter newVcenter, List<Esxi> esxiListNotMigrated)
        {
            // A missing tree or missing datacenter list is a no-op.
            if (newVcenter?.Datacenters == null)
            {
                return;
            }
            List<Datastore> datastoresOfHostsInMemory = newVcenter.Datacenters.SelectMany(datacenter => datacenter.Hosts.SelectMany(host => host.Datastores)).ToList();
            List<Datastore> datastoresOfClusterHostsInMemory = newVcenter.Datacenters.SelectMany(datacenter => datacenter.HostClusters.SelectMany(cluster => cluster.Hosts.SelectMany(host => host.Datastores))).ToList();
            // Snapshots the datastores before removal; hosts with a null Datastores list
            // contribute nothing.
            foreach (Datastore datastoreInList in esxiListNotMigrated.SelectMany(a => a.Datastores ?? []).ToList())
            {
                // Datastores of hosts attached directly to a datacenter are looked for in
                // datacenter-level lists. Datastores of clustered hosts are looked for in
                // datastore clusters. A datastore on both kinds of host takes only the first path.
                if (datastoresOfHostsInMemory.Count > 0 && datastoresOfHostsInMemory.Contains(datastoreInList))
                {
                    foreach (var datacenter in newVcenter.Datacenters)
                    {
                        if (datacenter.Datastores.Contains(datastoreInList))
                        {
                            datacenter.Datastores.Remove(datastoreInList);
                            break;
                        }
                    }
                    continue;
                }

                if (datastoresOfClusterHostsInMemory.Count > 0 && datastoresOfClusterHostsInMemory.Contains(datastoreInList))
                {
                    foreach (var datacenter in newVcenter.Datacenters)
                    {
                        bool breakOut = false;
                        foreach (var datastoreCluster in datacenter.DatastoreClusters)
                        {
                            if (datastoreCluster.Datastores.Contains(datastoreInList))
                            {
                                datastoreCluster.Datastores.Remove(datastoreInList);
                                breakOut = true;
                                break;
                            }
                        }
                        if (breakOut)
                        {
                            break;
                        }
                    }
                }
            }

            // Hosts directly on a datacenter are removed from there; otherwise they are removed
            // from the first host cluster holding them. A host in neither list is ignored.
            List<Esxi> esxiInListInCommon = newVcenter.Datacenters.SelectMany(a => a.Hosts).ToList();
            List<Esxi> esxiInListInCluster = newVcenter.Datacenters.SelectMany(datacenter => datacenter.HostClusters.SelectMany(cluster => cluster.Hosts)).ToList();

            foreach (Esxi esxiInList in esxiListNotMigrated)
            {
                if (esxiInListInCommon.Count > 0 && esxiInListInCommon.Contains(esxiInList))
                {
                    foreach (var datacenter in newVcenter.Datacenters)
                    {
                        if (datacenter.Hosts.Contains(esxiInList))
                        {
                            datacenter.Hosts.Remove(esxiInList);
                            break;
                        }
                    }
                    continue;
                }

                if (esxiInListInCluster.Count > 0 && esxiInListInCluster.Contains(esxiInList))
                {
                    foreach (var datacenter in newVcenter.Datacenters)
                    {
                        bool breakOut = false;
                        foreach (var hostCluster in datacenter.HostClusters)
                        {
                            if (hostCluster.Hosts.Contains(esxiInList))
                            {
                                hostCluster.Hosts.Remove(esxiInList);
                                breakOut = true;
                                break;
                            }
                        }
                        if (breakOut)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps every clustered host of the stored vCenter to a list. The list's first element is
        /// the host's asset, which may be null, followed by copies of its network devices. A host
        /// instance listed in two clusters would make ToDictionary throw on the duplicate key.
        /// </summary>
        private static Dictionary<Esxi, List<object>> GetOldEsxiAssets(VCenter oldVCenter)
        {
            // Datacenters must not be null; the caller checks this before calling.
            Dictionary<Esxi, object> oldEsxis = oldVCenter.Datacenters.SelectMany(datacenter => datacenter.HostClusters.SelectMany(cluster => cluster.Hosts)).ToDictionary(host => host, host => (object)host.Asset);
            Dictionary<Esxi, List<VmwareNetwork>> oldNetworkDevices = oldVCenter.Datacenters.SelectMany(datacenter => datacenter.HostClusters.SelectMany(cluster => cluster.Hosts)).ToDictionary(host => host, host => host.NetworkDevices);

            Dictionary<Esxi, List<object>> groupedOldEsxisAssets = [];
            foreach (var esxi in oldEsxis)
            {
                List<object> connectedObjects = [esxi.Value];
                foreach (var networkDevice in oldNetworkDevices)
                {
                    if (networkDevice.Key == esxi.Key)
                    {
                        List<object> objects = [];
                        foreach (var item in networkDevice.Value)
                        {
                            // Copies are made so the devices can be reattached to a new host after
                            // the stored vCenter, and the originals with it, are removed.
                            objects.Add(new VmwareNetwork(item));
                        }
                        connectedObjects.AddRange(objects);
                        break;
                    }
                }
                groupedOldEsxisAssets.Add(esxi.Key, connectedObjects);
            }
            return groupedOldEsxisAssets;
        }

        /// <summary>
        /// Create new asset for esxi
        /// </summary>
        private static Asset CreateEsxiAsset(Esxi esxi, DateTime scanDate)
        {
            // AssetUnique is built only from the MAC address and UUID, with empty strings for the
            // other parts. The asset type is VMWAREHOST with its lock cleared, so later updates
            // may set the type.
            return new Asset
            {
                AssetUnique = Asset.CreateAssetUnique(AssetTypes.ESXI, string.Empty, string.Empty, esxi.GetMacAddress, string.Empty, string.Empty, string.Empty, esxi.Uuid),
                Firstseen = scanDate,
                Assettype = AssetTypes.VMWAREHOST,
                AssetTypeLock = false,
                AssetCustom =
                [
                    new AssetCustom
                    {
                        Manufacturer = esxi.Vendor,
                        Model = esxi.Model
                    }
                ],
                ManualMAC = false
            };
        }

        /// <summary>
        /// Update the asset information
        /// </summary>
        private void UpdateEsxiAsset(Esxi esxi, DateTime scanDate)
        {
            // With no hostname, the IP stands in for it. The AssetName rule below then names the
            // asset after the IP.
            if (esxi.Hostname == null)
            {
                esxi.Hostname = esxi.IpAddress;
            }

            // Integer division by 1024 twice truncates: 68,719,476,736 becomes 65,536.
            esxi.Asset.Memory = esxi.MemorySize / 1024 / 1024;
            esxi.Asset.Processor = esxi.CpuModel.RemoveJunk()?.Trim();
            // Counts comma-separated entries: "a,b" gives 2, and a null description leaves the
            // count null.
            esxi.Asset.NrProcessors = esxi.CpuPackagesDescriptions?.Split(',').ToList().Count;
            esxi.Asset.IPAddress = esxi.IpAddress;
            esxi.Asset.IPNumeric = esxi.IpAddress.IPtoIPnumeric();
            esxi.Asset.Domain = esxi.DomainName;
            esxi.Asset.Scanserver = _scanConfig.ThisServer;
            esxi.Asset.ServiceVersion = _scanConfig.ServiceVersion;
            esxi.Asset.Lastseen = scanDate;
            esxi.Asset.Lasttried = scanDate;
            int? locationId = _tsysIpLocations?.GetLocationIdForIp(esxi.IpAddress);
            // A location lookup of null or 0 is stored as -1.
            esxi.Asset.LocationID = locationId != null && locationId != 0 ? locationId.Value : -1;
            // The scanned MAC is uppercased. Without one, AssetUnique is used only when it is 17
            // characters long, the length of a colon-separated MAC such as "00:11:22:33:44:55";
            // otherwise the value is null.
            esxi.Asset.Mac = esxi.GetMacAddress?.ToUpperInvariant() ?? (esxi.Asset.AssetUnique.Length == 17 ? esxi.Asset.AssetUnique : null);
            esxi.Asset.BuildNumber = esxi.ProductInfo?.Build;
            esxi.Asset.Version = esxi.ProductInfo?.Version;
            esxi.Asset.Uptime = esxi.UpTime;
            esxi.Asset.ScannedBy |= ScannedBy.Vmfosdb;
            // Each null lock counts as unlocked, so description, name and type are overwritten
            // unless their lock is explicitly true.
            if (esxi.Asset.Descriptionlock == null || !esxi.Asset.Descriptionlock.Value)
            {
                esxi.Asset.Description = esxi.Model;
            }
            if (esxi.Asset.AssetNameLock == null || !esxi.Asset.AssetNameLock.Value)
            {
                // The asset is named after the IP when the hostname equals it, otherwise after
                // FullHostName, and after the UUID when that is null or empty.
                esxi.Asset.AssetName = esxi.Hostname == esxi.IpAddress ? esxi.IpAddress : esxi.FullHostName;
                if (string.IsNullOrEmpty(esxi.Asset.AssetName))
                {
                    esxi.Asset.AssetName = esxi.Uuid;
                }
            }
            if (esxi.Asset.AssetTypeLock == null || !esxi.Asset.AssetTypeLock.Value)
            {
                esxi.Asset.Assettype = AssetTypes.VMWAREHOST;
            }
        }

        /// <summary>
        /// Cleaning old esxi and vm esxi connections
        /// </summary>
        private void CleanEsxiConnections(Esxi esxi, IDbContext dbContext)
        {
            // Makes the asset's MAC rows match the host's current network devices, and commits
            // through its own wrapper of the caller context.
            var connectionsContextManager = new ContextManager(_dbContextFactory, dbContext, null, 624, "cleaning Esxi connections", "DL");
            try
            {
                //removing old Esxi connections
                var assetMacAddressesToRemove = esxi.Asset.AssetMacAddresses.Where(assetMac => !esxi.NetworkDevices.Any(device => device.Mac == assetMac.Mac)).ToList();
                if (assetMacAddressesToRemove.Count > 0)
                {
                    _assetMacAddressRepository.RemoveMultiple(assetMacAddressesToRemove, connectionsContextManager.Context);
                    foreach (var assetMacAddressToRemove in assetMacAddressesToRemove)
                    {
                        esxi.Asset.AssetMacAddresses.Remove(assetMacAddressToRemove);
                    }
                }

                // Get all MAC addresses from the VMware network devices
                var vmMacAddresses = esxi.NetworkDevices.Select(nd => nd.Mac).ToArray();
                
                // Attempt to find Assets by MAC address that are currently in use
                var assetsInUse = _assetMacAddressRepository.FilterOnMacsInUse(vmMacAddresses, connectionsContextManager.Context);

                foreach (var networkDevice in esxi.NetworkDevices)
                {
                    // A device MAC is added only when the asset lacks it and it is not reported as
                    // in use elsewhere. Each add updates AssetMacAddresses, so two devices with
                    // the same MAC add one row. Example: asset rows A and B, devices B and C, with
                    // C in use, leaves only B.
                    if (MacExistsOnEsxi(esxi, networkDevice.Mac) || assetsInUse.Any(a => a == networkDevice.Mac))
                    {
                        continue;
                    }

                    esxi.Asset.AssetMacAddresses.Add(new AssetMacAddress
                    {
                        Mac = networkDevice.Mac,
                    });
                }
                connectionsContextManager.SaveChanges();
            }
            finally
            {
                connectionsContextManager.Dispose();
            }
        }

        /// <summary>
        /// Check if a mac already exists on an esxi asset
        /// </summary>
        private static bool MacExistsOnEsxi(Esxi esxi, string mac)
        {
            // Comparison is exact and case-sensitive.
            return esxi.Asset.AssetMacAddresses.Any(a => a.Mac == mac);
        }

        /// <summary>
        /// Setting DatacenterId when there are IDs present. When there are no IDs present, objects are depend on the Saving of the parent of the objects to set the Datacenter Ids correctly. - This method sets the DatacenterId for the objects that can set the DatacenterId when there are Ids present/
        /// </summary>
        private static VCenter SetIdsForDatacenters(VCenter vCenter)
        {
            foreach (var datacenter in vCenter.Datacenters)
            {
                foreach (var datastoreCluster in datacenter.DatastoreClusters)
                {
                    foreach (var datastore in datastoreCluster.Datastores)
                    {
                        datastore.DatacenterId = datacenter.Id;
                    }
                }

                foreach (var esxiCluster in datacenter.HostClusters)
                {
                    foreach (var host in esxiCluster.Hosts)
                    {
                        host.DatacenterId = datacenter.Id;
                    }
                }
            }
            return vCenter;
        }

        /// <summary>
        /// This method is an override of default logging to make it easier to separate the VMware logging from other logging in the service.
        /// </summary>
        private void Log(string logText, Exception exception, LogLevel logLevel)
        {
            // Writes every message of this class under the VMWareVCenterManager section.
            Logging.LogSection(LogSection.VMWareVCenterManager, logLevel, exception, logText);
        }
    }
}
