/*
 * Scans Azure through an injected service agent and stores the resource groups and virtual
 * machines it returns as assets. The public scan methods only shape arguments for the agent and
 * hand back its resource groups. RescanAsset and SaveResourceGroups are the paths that write to
 * the database. SaveResourceGroups deletes the stored rows that have the same Azure ids. For each
 * scanned group it then merges or creates the group asset and each virtual machine asset through
 * MergeAsset, stamps them with SetAssetDefaultValues, saves them, and only then adds the group
 * itself. All of this runs on one context shared through ContextManager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using EntityFramework.Toolkit;
using PrineMex.DL;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL.Azure;
using PrineMex.IDL;
using PrineMex.IDL.Azure;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL
{
    /// <summary>
    /// Entry point for Azure scans and for persisting their results; every dependency is required
    /// and injected once in the constructor.
    /// </summary>
    public class AzureScanningManager : IAzureScanningManager
    {
        private readonly IAzureServiceAgent _azureServiceAgent;
        private readonly IResourceGroupRepository _resourceGroupRepository;
        private readonly IAzureVirtualMachineRepository _virtualMachineRepository;
        private readonly IAzureNetworkInterfaceRepository _networkInterfaceRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IAssetMacAddressRepository _assetMacAddressRepository;
        private readonly IScanConfig _scanConfig;
        /// <summary>
        /// Creates or wraps the database context behind each ContextManager used by RescanAsset and
        /// SaveResourceGroups.
        /// </summary>
        private readonly IDbContextFactory _dbContextFactory;
        /// <summary>
        /// Used only by SetAssetTypeLocked to run raw SQL on the context's own connection.
        /// </summary>
        private readonly IDB _db;
        private readonly IDateTimeService _dateTimeService;

        public AzureScanningManager(IAzureServiceAgent azureServiceAgent,
            IResourceGroupRepository resourceGroupRepository,
            IAzureVirtualMachineRepository virtualMachineRepository,
            IAzureNetworkInterfaceRepository networkInterfaceRepository,
            IAssetRepository assetRepository,
            IAssetMacAddressRepository assetMacAddressRepository,
            IScanConfig scanConfig,
            IDbContextFactory dbContextFactory,
            IDB db,
            IDateTimeService dateTimeService)
        {
            // Each dependency is checked here, so a missing registration fails at construction
            // with ArgumentNullException instead of later in a scan.
            _azureServiceAgent = azureServiceAgent ?? throw new ArgumentNullException(nameof(azureServiceAgent));
            _resourceGroupRepository = resourceGroupRepository ?? throw new ArgumentNullException(nameof(resourceGroupRepository));
            _virtualMachineRepository = virtualMachineRepository ?? throw new ArgumentNullException(nameof(virtualMachineRepository));
            _networkInterfaceRepository = networkInterfaceRepository ?? throw new ArgumentNullException(nameof(networkInterfaceRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException(nameof(assetMacAddressRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Picks the agent call from the filter list: a null or empty list scans the default
        /// subscription with no filters, and a list holding the all-subscriptions marker scans each
        /// other filter value as a subscription id.
        /// </summary>
        public List<ResourceGroup> ScanTarget(string tenantId, string appId, string secret, List<AzureScanningFilter> filters)
        {
            if (filters.IsNullOrEmpty())
            {
                return _azureServiceAgent.ScanDefaultSubscription(tenantId, appId, secret, null);
            }
            // Null entries are dropped, but every remaining Filter value is kept, including the
            // all-subscriptions marker, and is passed as the filter list to the agent.
            var filterStrings = filters.Where(f => f != null).Select(f => f.Filter).ToList();
            // Example: filters "ALL", "sub-a", "sub-b" (with ALL being the marker) call
            // ScanSubscription twice, for sub-a and sub-b, and concatenate the results; a list of
            // only the marker returns an empty list.
            if (filters.Any(f => f?.Filter == Constants.Variables.ALL_SUBSCRIPTIONS))
            {
                var result = new List<ResourceGroup>();
                foreach (var filter in filters.Where(f => f != null && f.Filter != Constants.Variables.ALL_SUBSCRIPTIONS))
                {
                    result.AddRange(_azureServiceAgent.ScanSubscription(tenantId, appId, secret, filter.Filter, filterStrings));
                }

                return result;
            }
            // Without the marker, all filter strings narrow a single scan of the default
            // subscription.
            return _azureServiceAgent.ScanDefaultSubscription(tenantId, appId, secret, filterStrings);
        }

        public List<ResourceGroup> ScanDefaultSubscription(string tenantId, string appId, string secret)
        {
            return _azureServiceAgent.ScanDefaultSubscription(tenantId, appId, secret, null);
        }

        public List<ResourceGroup> ScanSubscription(string tenantId, string appId, string secret, string subscriptionId)
        {
            return _azureServiceAgent.ScanSubscription(tenantId, appId, secret, subscriptionId, null);
        }

        public List<ResourceGroup> ScanRegion(string tenantId, string appId, string secret, string region)
        {
            return _azureServiceAgent.ScanRegion(tenantId, appId, secret, region);
        }

        public List<ResourceGroup> ScanResourceGroup(string tenantId, string appId, string secret, string resourceGroupName)
        {
            // The single name is wrapped in a list because the agent accepts several resource
            // group names in one call.
            return _azureServiceAgent.ScanResourceGroup(tenantId, appId, secret, new List<string> { resourceGroupName });
        }

        public CredentialCheckResult IsValidCredential(SystemCredential credential, string subscription = null)
        {
            return _azureServiceAgent.IsValidCredential(credential, subscription);
        }

        /// <summary>
        /// Returns false when the asset, its resource group or a matching credential cannot be
        /// found, and also when any exception is thrown, so callers never see the failure itself.
        /// </summary>
        public bool RescanAsset(int assetId)
        {
            Logging.LogSection(LogSection.AZURE, LogLevel.DEBUG, $"Trying to rescan asset {assetId}");
            try
            {
                // Passing null for context and connection lets ContextManager create its own
                // context from the factory; it is disposed when the using block ends.
                using (var contextManager = new ContextManager(_dbContextFactory, context: null, dbConnection: null, sourceLineNumber: 112))
                {
                    var asset = _assetRepository.FindById(assetId, contextManager.Context);

                    if (asset == null)
                    {
                        Logging.LogSection(LogSection.AZURE, LogLevel.DEBUG, $"Could not find asset by id {assetId}");
                        return false;
                    }

                    // The asset may be the resource group itself; when it is not, the lookup falls
                    // back to a sub-item, for example a virtual machine, whose ResourceGroupId
                    // leads to the owning group.
                    var resourceGroup = _resourceGroupRepository.FindByAssetId(assetId, contextManager.Context);

                    if (resourceGroup == null)
                    {
                        var subItem = _resourceGroupRepository.FindSubItemByAssetId(assetId, contextManager.Context);

                        if (subItem == null)
                        {
                            return false;
                        }

                        resourceGroup = _resourceGroupRepository.FindById(subItem.ResourceGroupId, FetchType.DEFAULT, contextManager.Context);

                        if (resourceGroup == null)
                        {
                            return false;
                        }
                    }

                    // The scan saves through the same context, and the SaveChanges after it
                    // flushes whatever is still pending on this ContextManager.
                    var scanResult = ScanAndSaveAzureResourceGroup(resourceGroup, contextManager.Context);
                    contextManager.SaveChanges();

                    return scanResult;
                }
            }
            catch (Exception exception)
            {
                Logging.LogSection(LogSection.AZURE, LogLevel.INFO, exception, $"Unable to rescan asset by id {assetId}");
                return false;
            }
        }

        private bool ScanAndSaveAzureResourceGroup(ResourceGroup resourceGroup, IDbContext context)
        {
            // Only the group's name and subscription are reused; the stored group is rescanned
            // from Azure and replaced through SaveResourceGroups.
            Logging.LogSection(LogSection.AZURE, LogLevel.DEBUG, $"Rescanning Azure {resourceGroup.Name} by assetId {resourceGroup.AssetId}");
            // Credentials are ordered by Id, so when several Azure credentials match the
            // subscription, the one with the lowest Id is used.
            var subscription = _scanConfig.CredentialManager.GetCredentialsForType(CredentialType.AZURE).OrderBy(x => x.ID).Select(x => x.ToSystemCredential()).FirstOrDefault(x => x.CredentialAzureFilter(resourceGroup.SubscriptionId));

            // No Azure credential accepted this subscription, so nothing is scanned or changed.
            if (subscription == null)
            {
                Logging.LogSection(LogSection.AZURE, LogLevel.ERROR, $"Unable to find azure credentials for subscription {resourceGroup.SubscriptionId} for resourceGroup {resourceGroup.Name} by assetId {resourceGroup.AssetId}");
                return false;
            }

            // The credential's Username is passed as the tenant id, its AzureApplicationId as the
            // app id and its Password as the secret, in the agent's argument order.
            var resourceGroups = _azureServiceAgent.ScanResourceGroup(subscription.Username, subscription.AzureApplicationId?.ToString(), subscription.Password, new List<string> { resourceGroup.Name });

            return SaveResourceGroups(resourceGroups, context);
        }

        /// <summary>
        /// Replaces stored copies of the given resource groups with the scanned ones. Unlike
        /// RescanAsset it logs and rethrows any exception, and it returns true once every group has
        /// been saved.
        /// </summary>
        public bool SaveResourceGroups(List<ResourceGroup> resourceGroups, IDbContext dbContext)
        {
            // Scanned state is copied onto existing assets unless this server's cached setting
            // says otherwise; with no cache or server entry it defaults to true.
            var toMakeActive = _scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? true;

            try
            {
                using (var contextManager = new ContextManager(_dbContextFactory, dbContext, sourceLineNumber: 177))
                {
                    var dateTimeNow = _dateTimeService.GetDatabaseDateTime();
                    // Matches by AzureId, so a group scanned again replaces its earlier row
                    // instead of duplicating it.
                    var resourceGroupsFromDb = _resourceGroupRepository.FindByAzureIds(resourceGroups.Select(r => r.AzureId).ToArray(), FetchType.DEFAULT_MAX_DEPTH, contextManager.Context);

                    if (resourceGroupsFromDb.Any())
                    {
                        // Ids are collected before any removal because the delete predicates below
                        // are built from these arrays.
                        var resourceGroupIds = resourceGroupsFromDb.Select(k => k.Id).ToArray();
                        var virtualMachineIds = resourceGroupsFromDb.SelectMany(k => k.VirtualMachines.Select(r => r.Id)).ToArray();

                        // Network interfaces are unlinked first, then virtual machines and
                        // resource groups are removed, and all of it is saved before the scanned
                        // groups are added.
                        _networkInterfaceRepository.UnlinkNetworkInterfacesBeforeResourceGroupDelete(resourceGroupIds, contextManager.Context);
                        _virtualMachineRepository.RemoveBy(f => virtualMachineIds.Contains(f.Id), contextManager.Context);
                        _resourceGroupRepository.RemoveBy(f => resourceGroupIds.Contains(f.Id), contextManager.Context);
                        contextManager.SaveChanges();
                    }

                    // resourceGroupsFromDb still holds the deleted entities in memory, so their
                    // Asset objects can be reused below as merge targets for matching Ids.
                    foreach (var resourceGroup in resourceGroups)
                    {
                        if (resourceGroup.Asset == null)
                        {
                            // The factory lambda defers building the scanned asset until
                            // MergeAsset needs it, and when no stored match exists the new asset
                            // returned from it is used.
                            resourceGroup.Asset = MergeAsset(resourceGroupsFromDb.FirstOrDefault(k => k.Id == resourceGroup.Id)?.Asset, () => ToAzureResourceGroupAsset(resourceGroup, dateTimeNow), contextManager.Context, toMakeActive, dateTimeNow);
                        }
                        // Default values are applied after merging, so scan time, scan server and
                        // the configured site always overwrite what the merge left.
                        SetAssetDefaultValues(resourceGroup.Asset, dateTimeNow);

                        // A positive Id means the merge found a stored asset; otherwise the asset
                        // is new and gets an Id from AddAndSave.
                        if (resourceGroup.Asset.Id > 0)
                        {
                            _assetRepository.UpdateAndSave(resourceGroup.Asset, contextManager.Context);
                        }
                        else
                        {
                            _assetRepository.AddAndSave(resourceGroup.Asset, contextManager.Context);
                            // Runs after AddAndSave because the raw SQL needs the Id that the
                            // insert assigns.
                            SetAssetTypeLocked(resourceGroup.Asset.Id, contextManager.Context);
                        }

                        foreach (var vm in resourceGroup.VirtualMachines)
                        {
                            if (vm.Asset == null)
                            {
                                // The stored match is searched across the virtual machines of
                                // every deleted group, not only the group being processed.
                                vm.Asset = MergeAsset(resourceGroupsFromDb.SelectMany(k => k.VirtualMachines).FirstOrDefault(k => k.Id == vm.Id)?.Asset, () => ToAzureVirtualMachineAsset(vm, resourceGroup.SubscriptionId, dateTimeNow), contextManager.Context, toMakeActive, dateTimeNow);
                            }
                            SetAssetDefaultValues(vm.Asset, dateTimeNow);

                            if (vm.Asset.Id > 0)
                            {
                                // Only existing assets need their MAC list synced; a new asset
                                // already carries the scanned MACs from
                                // ToAzureVirtualMachineAsset.
                                SaveMacAddresses(vm.Asset, vm.GetMacAddresses(), contextManager.Context);
                                _assetRepository.UpdateAndSave(vm.Asset, contextManager.Context);
                            }
                            else
                            {
                                _assetRepository.AddAndSave(vm.Asset, contextManager.Context);
                                SetAssetTypeLocked(vm.Asset.Id, contextManager.Context);
                            }
                        }

                        // The group is added after its own asset and its machines' assets are
                        // saved, and each group is committed before the next one starts.
                        _resourceGroupRepository.AddAndSave(resourceGroup, contextManager.Context);
                        contextManager.SaveChanges();
                    }
                }

                return true;
            }
            catch (Exception exception)
            {
                Logging.LogSection(LogSection.AZURE, LogLevel.INFO, exception, "Unable to save Resource Groups");
                throw;
            }
        }

        /// <summary>
        /// Writes through the context's underlying connection with raw SQL, so dbContext must
        /// actually be a DatabaseContext or the cast throws InvalidCastException.
        /// </summary>
        private void SetAssetTypeLocked(int assetId, IDbContext dbContext)
        {
            var connection = ((DatabaseContext)dbContext).Database.Connection;
            using (var command = connection.CreateCommand())
            {
                // The id is bound as the @assetId parameter rather than formatted into the SQL
                // text.
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@assetId";
                parameter.Value = assetId;
                _db.ExecuteNonQuery(connection, "UPDATE Asset SET Assettypelock = 0 WHERE id = @assetId", new IDbDataParameter[] { parameter });
            }
        }

        /// <summary>
        /// Makes the asset's MAC rows match the scanned list. Example: stored A and B with scanned
        /// B and C removes A, keeps B and adds C.
        /// </summary>
        private void SaveMacAddresses(Asset asset, List<string> macAddresses, IDbContext dbContext)
        {
            // ToList copies the matches first, because removing from AssetMacAddresses while
            // enumerating it directly would throw.
            foreach (var deletedMac in asset.AssetMacAddresses.Where(mac => !macAddresses.Contains(mac.Mac)).ToList())
            {
                asset.AssetMacAddresses.Remove(deletedMac);
                _assetMacAddressRepository.RemoveAndSave(deletedMac, dbContext);
            }
            // The remaining stored MACs are captured once; the scanned MACs missing from them
            // become new rows saved with the asset.
            var currentMacs = asset.AssetMacAddresses.Select(macs => macs.Mac).ToList();
            foreach (var macAddress in macAddresses.Where(mac => !currentMacs.Contains(mac)))
            {
                asset.AssetMacAddresses.Add(new AssetMacAddress { Mac = macAddress});
            }
        }

        /// <summary>
        /// Looks for a stored asset in this order: the one passed in, then one with the same
        /// AssetUnique, then one with the same MAC when the scan has one. It merges scanned values
        /// into the match and returns it, or returns the scanned asset unchanged when no match
        /// exists.
        /// </summary>
        private Asset MergeAsset(Asset asset, Func<Asset> assetToMerge, IDbContext dbContext, bool toMakeActive, DateTime dateTimeNow)
        {
            // The scanned asset is always built, even when a stored one was passed in, because its
            // AssetUnique and Mac drive the lookups.
            var newAsset = assetToMerge.Invoke();
            var oldAsset = asset ?? _assetRepository.GetAssetByAssetUnique(newAsset.AssetUnique, dbContext) ?? (!string.IsNullOrWhiteSpace(newAsset.Mac) ? _assetRepository.GetAssetByMacAddress(newAsset.Mac, dbContext) : null);
            if (oldAsset != null)
            {
                // When an Azure virtual machine matches an asset typed Linux or Windows, that asset
                // keeps its name, type and domain, and only the other fields below are merged.
                if (!(newAsset.Assettype == AssetTypes.AzureVirtualMachine && (oldAsset.Assettype == AssetTypes.Linux || oldAsset.Assettype == AssetTypes.Windows)))
                {
                    oldAsset.AssetName = Utils.GetValueToAssign(oldAsset.AssetName, newAsset.AssetName, oldAsset.AssetNameLock);
                    oldAsset.Assettype = Utils.GetValueToAssign(oldAsset.Assettype, newAsset.Assettype, oldAsset.AssetTypeLock);
                    oldAsset.Domain = Utils.GetValueToAssign(oldAsset.Domain, newAsset.Domain);
                }
                // The IP is taken from the scan when the stored one is blank, or when the stored
                // one is public and the scanned one private; address and numeric form change
                // together.
                if (string.IsNullOrWhiteSpace(oldAsset.IPAddress) && !string.IsNullOrWhiteSpace(newAsset.IPAddress) || IpTools.IsPublicIp(oldAsset.IPAddress) && IpTools.IsPrivateIp(newAsset.IPAddress))
                {
                    oldAsset.IPAddress = newAsset.IPAddress;
                    oldAsset.IPNumeric = newAsset.IPNumeric;
                }
                oldAsset.SiteID = Utils.GetValueToAssign(oldAsset.SiteID, newAsset.SiteID);
                oldAsset.Mac = Utils.GetValueToAssign(oldAsset.Mac, newAsset.Mac);
                oldAsset.Description = Utils.GetValueToAssign(oldAsset.Description, newAsset.Description, oldAsset.Descriptionlock);
                oldAsset.OScode = Utils.GetValueToAssign(oldAsset.OScode, newAsset.OScode);
                oldAsset.Version = Utils.GetValueToAssign(oldAsset.Version, newAsset.Version);
                oldAsset.Memory = Utils.GetValueToAssign(oldAsset.Memory, newAsset.Memory);
                oldAsset.NrProcessors = Utils.GetValueToAssign(oldAsset.NrProcessors, newAsset.NrProcessors);
                // A stored host type that is already known is never replaced; an unknown one takes
                // any known scanned value.
                if ((oldAsset.HostType == null || oldAsset.HostType == HostType.Unknown) && newAsset.HostType != HostType.Unknown)
                {
                    oldAsset.HostType = newAsset.HostType;
                }
                // Only the first AssetCustom row on each side is merged, and only when both sides
                // have one.
                if (oldAsset.AssetCustom?.Any() == true && newAsset.AssetCustom?.Any() == true)
                {
                    var assetCustom = oldAsset.AssetCustom[0];
                    var scannedAssetCustom = newAsset.AssetCustom[0];

                    // State is copied only when this server makes scanned assets active; every
                    // other custom field is merged regardless.
                    if (toMakeActive)
                    {
                        assetCustom.State = scannedAssetCustom.State;
                    }

                    assetCustom.Manufacturer = Utils.GetValueToAssign(assetCustom.Manufacturer, scannedAssetCustom.Manufacturer, assetCustom.ManufacturerLock);
                    assetCustom.SystemSku = Utils.GetValueToAssign(assetCustom.SystemSku, scannedAssetCustom.SystemSku, assetCustom.LockSystemSku);
                    assetCustom.PurchaseDate = Utils.GetValueToAssign(assetCustom.PurchaseDate, scannedAssetCustom.PurchaseDate, assetCustom.PurchaseDateLock);
                    assetCustom.Warrantydate = Utils.GetValueToAssign(assetCustom.Warrantydate, scannedAssetCustom.Warrantydate, assetCustom.WarrantyDateLock);
                    assetCustom.Contact = Utils.GetValueToAssign(assetCustom.Contact, scannedAssetCustom.Contact, assetCustom.ContactLock);
                    assetCustom.Model = Utils.GetValueToAssign(assetCustom.Model, scannedAssetCustom.Model, assetCustom.ModelLock);
                    assetCustom.Serialnumber = Utils.GetValueToAssign(assetCustom.Serialnumber, scannedAssetCustom.Serialnumber, assetCustom.SerialnumberLock);
                    assetCustom.Location = Utils.GetValueToAssign(assetCustom.Location, scannedAssetCustom.Location, assetCustom.LocationLock);
                    assetCustom.Lastchanged = dateTimeNow;
                }

                // Operating systems are added only when the stored asset has none, so an existing
                // list is never replaced or extended.
                if (oldAsset.Operatingsystems.IsNullOrEmpty() && !newAsset.Operatingsystems.IsNullOrEmpty())
                {
                    oldAsset.Operatingsystems.AddRange(newAsset.Operatingsystems);
                }

                return oldAsset;
            }

            // The scanned asset is returned with Id unset, which leads SaveResourceGroups down its
            // add path.
            Logging.LogSection(LogSection.AZURE, LogLevel.DEBUG, $"Not yet in db: {newAsset.AssetUnique}");

            return newAsset;
        }

        /// <summary>
        /// Applied to every saved asset, merged or new, just before it is written.
        /// </summary>
        private void SetAssetDefaultValues(Asset asset, DateTime dateTimeNow)
        {
            asset.Lastseen = dateTimeNow;
            asset.Lasttried = dateTimeNow;
            asset.LastSaved = dateTimeNow;
            asset.LastChanged = dateTimeNow;
            asset.Scanserver = _scanConfig.ThisServer;
            asset.ServiceVersion = _scanConfig. ServiceVersion;
            // The Azure flag is OR-ed in, so flags from other scanners stay set.
            asset.ScannedBy |= ScannedBy.Azure;
            if (asset.HostType == null || asset.HostType == HostType.Unknown)
            {
                asset.HostType = HostType.Azure;
            }
            // The site is overwritten only when the configured SiteId parses as a decimal, e.g.
            // "3" gives 3; an unparsable value leaves the asset's site as it was.
            if (decimal.TryParse(_scanConfig.SiteId, out var siteId))
            {
                asset.SiteID = siteId;
            }
        }

        /// <summary>
        /// The unique key joins subscription and group name with "~", e.g. "sub1~rg-web", so groups
        /// with the same name in different subscriptions stay distinct.
        /// </summary>
        private static Asset ToAzureResourceGroupAsset(ResourceGroup resourceGroup, DateTime dateTimeNow)
        {
            var asset = new Asset
            {
                AssetUnique = $"{resourceGroup.SubscriptionId}~{resourceGroup.Name}",
                AssetName = resourceGroup.Name,
                LocationID = -1,
                Assettype = AssetTypes.AzureResourceGroup
            };
            // SetDefaultValues creates the single AssetCustom row, so it must run before
            // AssetCustom[0] is indexed.
            SetDefaultValues(asset, dateTimeNow);

            asset.AssetCustom[0].Manufacturer = "Microsoft";

            return asset;
        }

        private Asset ToAzureVirtualMachineAsset(AzureVirtualMachine azureVirtualMachine, string subscriptionId, DateTime dateTimeNow)
        {
            var asset = new Asset
            {
                AssetName = azureVirtualMachine.Name,
                IPAddress = azureVirtualMachine.GetIpAddress(),
                Mac = azureVirtualMachine.GetMacAddress(),
                AssetMacAddresses = azureVirtualMachine.GetMacAddresses().Select(mac => new AssetMacAddress { Mac = mac}).ToList(),
                OScode = azureVirtualMachine.OsVersion.GetWindowsOsCode(),
                Memory = azureVirtualMachine.MemoryInMb,
                NrProcessors = azureVirtualMachine.NumberOfCores,
                Assettype = AssetTypes.AzureVirtualMachine
            };
            SetDefaultValues(asset, dateTimeNow);

            asset.HostType = HostType.Azure;
            // A null or zero location id from the IP location table becomes -1, the same value
            // resource group assets get.
            var locationId = _scanConfig.TsysIPLocations?.GetLocationIdForIp(asset.IPAddress);
            asset.LocationID = locationId == null || locationId == 0 ? -1 : locationId.Value;
            asset.IPNumeric = (decimal?)IpTools.IPtoIPnumeric(asset.IPAddress);
            asset.AssetCustom[0].SystemSku = azureVirtualMachine.DiskImage.Sku;
            asset.AssetCustom[0].Manufacturer = "Microsoft";

            // Windows machines are keyed by domain and name; the domain is the primary interface's
            // internal FQDN, or "WORKGROUP" when it is blank or no primary interface exists.
            if (string.Equals(azureVirtualMachine.OsType, "windows", StringComparison.InvariantCultureIgnoreCase))
            {
                var networkInterface = azureVirtualMachine.NetworkInterfaces.FirstOrDefault(ni => ni.IsPrimaryNetworkInterface);
                asset.Domain = string.IsNullOrWhiteSpace(networkInterface?.InternalFqdn) ? "WORKGROUP" : networkInterface.InternalFqdn;
                asset.AssetUnique = Asset.CreateAssetUnique(assettype: asset.Assettype, domain: asset.Domain, computerName: asset.AssetName, mac: asset.Mac, ipaddress: asset.IPAddress, manufacturer: "Microsoft", hosttype: HostType.Azure);
            }
            else
            {
                // Other machines have no domain, so the computer name is prefixed with the
                // subscription, e.g. "sub1.vm01", to keep equal machine names in different
                // subscriptions apart.
                asset.AssetUnique = Asset.CreateAssetUnique(assettype: asset.Assettype, computerName: $"{subscriptionId}.{azureVirtualMachine.Name}", mac: asset.Mac, ipaddress: asset.IPAddress, manufacturer: "Microsoft", hosttype: HostType.Azure);
            }

            asset.Operatingsystems.Add(new Operatingsystem { Caption = azureVirtualMachine.OsName });

            return asset;
        }

        /// <summary>
        /// Shared setup for newly built scan assets: it replaces AssetCustom with exactly one
        /// Active row and clears the type lock and the manual MAC flag.
        /// </summary>
        private static void SetDefaultValues(Asset asset, DateTime dateTimeNow)
        {
            asset.Firstseen = dateTimeNow;
            asset.AssetTypeLock = false;
            asset.HostType = HostType.Azure;
            asset.AssetCustom = new List<AssetCustom>
            {
                new AssetCustom()
                {
                    State = (int)Asset.AssetState.Active,
                }
            };
            asset.ManualMAC = false;
        }

        /// <summary>
        /// Clears ScanNow on every Azure target assigned to the named server, using the repository
        /// and factory passed in rather than this instance's own, and saves once at the end.
        /// </summary>
        public void Interrupt(string scanServer, IAzureScanningTargetRepository azureScanningTargetRepository, IDbContextFactory dbContextFactory)
        {
            Logging.LogSection(LogSection.AZURE, LogLevel.DEBUG, "Removing all AzureScanningTarget jobs from this server");
            using (var context = dbContextFactory.Create(sourceLineNumber: 442))
            {
                var azureTargets = azureScanningTargetRepository.GetByServerName(scanServer, context);
                foreach (var target in azureTargets)
                {
                    target.ScanNow = false;
                }
                context.SaveChanges();
            }
        }
    }
}
