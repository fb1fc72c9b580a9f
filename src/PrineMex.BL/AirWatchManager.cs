/*
 * Turns AirWatch scan results (organization groups holding devices and users) into stored AirWatch
 * records and inventory assets. A full save deletes stored groups whose Uuid matches an incoming
 * group, drops devices whose mapped asset type is excluded, finds or creates an asset for each
 * remaining device, and then adds the groups. A single-asset rescan finds the stored device for an
 * asset, rescans only that device with the credential recorded on it, and replaces that one device
 * row. Assets are matched by their previous device link, then by AssetUnique, then by MAC address,
 * and are merged field by field through lock-aware helpers. Both save paths run inside a
 * ContextManager and finish with one SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrineMex.Domain;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.AirWatch;
using PrineMex.IDL;
using PrineMex.IDL.AirWatch;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using EntityFramework.Toolkit;


namespace PrineMex.BL
{
    /// <summary>
    /// Holds only readonly injected dependencies and no mutable state of its own.
    /// </summary>
    public class AirWatchManager : IAirWatchManager
    {
        private readonly IAirWatchServiceAgent _airWatchServiceAgent;
        private readonly IAirWatchOrganizationGroupRepository _airWatchOrganizationGroupRepository;
        private readonly IAirWatchDeviceRepository _airWatchDeviceRepository;
        private readonly IAirWatchUserRepository _airWatchUserRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IAssetGroupRepository _assetGroupRepository;
        private readonly IScanConfig _scanConfig;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;
        private readonly IAssetMacAddressRepository _assetMacAddressRepository;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException.
        /// </summary>
        public AirWatchManager(
            IAirWatchServiceAgent airWatchServiceAgent,
            IAirWatchOrganizationGroupRepository airWatchOrganizationGroupRepository,
            IAirWatchDeviceRepository airWatchDeviceRepository,
            IAirWatchUserRepository airWatchUserRepository,
            IAssetRepository assetRepository,
            IAssetGroupRepository assetGroupRepository,
            IScanConfig scanConfig,
            IAssetMacAddressRepository assetMacAddressRepository,
            IDbContextFactory dbContextFactory,
            IDateTimeService dateTimeService)
        {
            _airWatchServiceAgent = airWatchServiceAgent ?? throw new ArgumentNullException(nameof(_airWatchServiceAgent));
            _airWatchOrganizationGroupRepository = airWatchOrganizationGroupRepository ?? throw new ArgumentNullException(nameof(_airWatchOrganizationGroupRepository));
            _airWatchDeviceRepository = airWatchDeviceRepository ?? throw new ArgumentNullException(nameof(_airWatchDeviceRepository));
            _airWatchUserRepository = airWatchUserRepository ?? throw new ArgumentNullException(nameof(_airWatchUserRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(_assetRepository));
            _assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(_assetGroupRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(_scanConfig));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(_dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(_dateTimeService));
            _assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException(nameof(_assetMacAddressRepository));
        }

        /// <summary>
        /// Only returns the agent's scan result and stores nothing; the returned groups are the
        /// input that SaveAirWatchOrganizationGroups takes.
        /// </summary>
        public List<AirWatchOrganizationGroup> ScanTarget(string base64Key, string serverUrl, string apiKey)
        {
            return _airWatchServiceAgent.Scan(base64Key, serverUrl, apiKey);
        }

        /// <summary>
        /// Uses the repository and factory passed in rather than the injected ones, and clears
        /// ScanNow on every scanning target assigned to thisServer.
        /// </summary>
        public void Interrupt(string thisServer, IAirWatchScanningTargetRepository airWatchScanningTargetRepository, IDbContextFactory dbContextFactory)
        {
            LogInfo(@"Interrupting AirWatch scans", null, LogLevel.Debug);

            using (var context = dbContextFactory.Create())
            {
                foreach (var airWatchScanningTarget in airWatchScanningTargetRepository.GetByServerName(thisServer, context))
                {
                    airWatchScanningTarget.ScanNow = false;
                }
                // A single SaveChanges commits all cleared flags together; when the server has no
                // targets, nothing changes.
                context.SaveChanges();
            }
        }

        public CredentialCheckResult IsValidCredential(SystemCredential credential)
        {
            return _airWatchServiceAgent.IsValidCredential(credential);
        }

        /// <summary>
        /// Replaces the stored copies of the incoming groups. Matching stored groups are deleted
        /// together with their devices and users, each incoming device gets an asset, users are
        /// linked to devices, and the groups are added. The same list instance comes back, now
        /// holding assets and timestamps.
        /// </summary>
        public List<AirWatchOrganizationGroup> SaveAirWatchOrganizationGroups(List<AirWatchOrganizationGroup> organizationGroups, IDbContext context)
        {
            // The MAKEACTIVE setting of this server decides whether a matched asset takes the
            // State of the new scan. It falls back to true when the server cache or this server's
            // entry is missing.
            bool shouldActivateAssetTypes = _scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? true;

            try
            {
                using (var contextManager = new ContextManager(_dbContextFactory, context, null))
                {
                    var databaseDateTime = _dateTimeService.GetDatabaseDateTime();
                    // The stored groups are loaded by the Uuids of the incoming groups. They are
                    // used both for deletion and, after that, to find the asset each old device
                    // pointed to.
                    var existingOrganizationGroups = _airWatchOrganizationGroupRepository.GetAllOrganizationGroupsByUuid(organizationGroups.Select(o => o.Uuid).ToList(), FetchType.Default, contextManager.Context);

                    // Devices and users are removed before their groups. The loaded objects stay
                    // in memory, so the lookup of old assets further down still reads them after
                    // the rows are removed.
                    if (existingOrganizationGroups.IsNullOrEmpty() == false)
                    {
                        var organizationGroupIdsToDelete = existingOrganizationGroups.Select(x => x.Id).ToArray();
                        var deviceIdsToDelete = existingOrganizationGroups.SelectMany(x => x.AirWatchDevices).Select(x => x.Id).ToArray();
                        var userIdsToDelete = existingOrganizationGroups.SelectMany(x => x.AirWatchUsers).Select(x => x.Id).ToArray();

                        _airWatchDeviceRepository.RemoveBy(x => deviceIdsToDelete.Contains(x.Id));
                        _airWatchUserRepository.RemoveBy(x => userIdsToDelete.Contains(x.Id));
                        _airWatchOrganizationGroupRepository.RemoveBy(x => organizationGroupIdsToDelete.Contains(x.Id));
                    }

                    // First pass over the groups: stamp every child with the database time, drop
                    // excluded devices, then resolve and save an asset for each device that is
                    // kept.
                    foreach (var org in organizationGroups)
                    {
                        SetLastChanged(databaseDateTime, org);
                        var orgDevices = GetDevicesForOrganizationGroup(org);
                        org.SetAirWatchDevices(orgDevices);
                        foreach (var device in org.AirWatchDevices)
                        {
                            // For a device without an asset, the stored device with the same
                            // DeviceId supplies its old asset as the first match. Failing that,
                            // GetAssetForDevice tries AssetUnique and then MAC before falling back
                            // to the freshly built asset.
                            if (device.Asset == null)
                            {
                                var _ = GetAssetForDevice(existingOrganizationGroups.SelectMany(og => og.AirWatchDevices).FirstOrDefault(d => d.DeviceId == device.DeviceId)?.Asset, () => CreateAssetFromAirWatchDevice(device, databaseDateTime), contextManager.Context, shouldActivateAssetTypes);
                                device.SetAsset(_);
                            }
                            // Scan timestamps, server and site are stamped on new and matched
                            // assets alike, before the save decision.
                            UpdateAssetValues(device.Asset, databaseDateTime);

                            // An asset with a positive Id already exists in the database. Its MAC
                            // list is cut down to this device's one MAC before the update. A new
                            // asset is added and then placed in the default group.
                            if (device.Asset.Id > 0)
                            {
                                MergeMacAddressesIntoAsset(device.Asset, new List<string> { device.MacAddress }, _assetMacAddressRepository, context);
                                _assetRepository.UpdateAndSave(device.Asset, contextManager.Context);
                            }
                            else
                            {
                                _assetRepository.AddAndSave(device.Asset, contextManager.Context);
                                AssignAssetToDefaultGroup(device.Asset, contextManager.Context);
                            }
                        }
                    }

                    // Second pass, run after every group's devices have been filtered. A user is
                    // linked to all kept devices with its UserId in any group, not only its own.
                    // Example: a user in group A and a device in group B carrying that UserId end
                    // up linked.
                    foreach (var org in organizationGroups)
                    {
                        foreach (var user in org.AirWatchUsers)
                        {
                            var orgDevices = organizationGroups.SelectMany(x => x.AirWatchDevices).Where(y => y.UserId == user.UserId).ToList();
                            user.SetAirWatchDevices(orgDevices);
                        }
                    }

                    // The groups are added only after this point, when every kept device holds an
                    // asset that has already been added or updated.
                    foreach (var org in organizationGroups)
                    {
                        _airWatchOrganizationGroupRepository.AddAndSave(org, contextManager.Context);
                    }
                    contextManager.SaveChanges();
                }
                return organizationGroups;
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so the caller still receives the original
                // exception.
                Logging.LogSection(LogSection.AirWatch, LogLevel.Error, ex, @"Could not save and/or cache AirWatch data.");
                throw;
            }
        }

        /// <summary>
        /// Enumerable.Except yields a set difference, so besides removing excluded devices it also
        /// collapses duplicate device references into one.
        /// </summary>
        private List<AirWatchDevice> GetDevicesForOrganizationGroup(AirWatchOrganizationGroup organizationGroup)
        {
            var deviceExclusions = organizationGroup.AirWatchDevices.Where(IsAssetTypeExcluded).ToList();
            return organizationGroup.AirWatchDevices.Except(deviceExclusions).ToList();
        }

        /// <summary>
        /// Saves the result of a single-device rescan. The old row for that device is replaced by
        /// the rescanned one, while its user link and asset are kept. Failures are logged and
        /// rethrown; success returns true.
        /// </summary>
        private bool SaveAirWatchDeviceEntry(List<AirWatchOrganizationGroup> organizationGroups, IDbContext context)
        {
            bool shouldActivateAssetTypes = _scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? true;

            try
            {
                using (var contextManager = new ContextManager(_dbContextFactory, context, null))
                {
                    // Only the first group with at least one device is used, and only that group's
                    // first device. First throws when no group has a device.
                    AirWatchOrganizationGroup relevantOrg = organizationGroups.First(x => x.AirWatchDevices.Any());
                    var existingOrg = _airWatchOrganizationGroupRepository.FirstOrDefault(x => x.Uuid == relevantOrg.Uuid, contextManager.Context);
                    var databaseDateTime = _dateTimeService.GetDatabaseDateTime();

                    // A group not stored yet is timestamped and added first, so that its Id can be
                    // set on the device further down.
                    if (existingOrg == null)
                    {
                        SetLastChanged(databaseDateTime, relevantOrg);
                        existingOrg = _airWatchOrganizationGroupRepository.AddAndSave(relevantOrg, contextManager.Context);
                    }

                    var relevantDevice = relevantOrg.AirWatchDevices.First();
                    // The stored device is found by the Uuid of the rescanned device. Its user id
                    // is read before the row is removed.
                    var existingDevice = _airWatchDeviceRepository.FindByUuid(relevantDevice.Uuid, FetchType.Default, contextManager.Context);
                    AirWatchUser existingUser = null;
                    var oldUserId = existingDevice.AirWatchUserId;

                    // The old device row is removed and saved before the rescanned device is added
                    // as a new row.
                    _airWatchDeviceRepository.RemoveAndSave(existingDevice, contextManager.Context);
                    if (oldUserId.HasValue)
                    {
                        existingUser = _airWatchUserRepository.FindById(oldUserId.Value, contextManager.Context);
                        // The stored user is loaded by the old id. The device is linked to that
                        // user again at the end of the method.
                        relevantDevice.SetAirWatchUserId(existingUser.Id);
                    }

                    if (relevantDevice.Asset == null)
                    {
                        // The removed device's asset goes in as the first match, so the rescan
                        // updates the same asset rather than creating another.
                        var _ = GetAssetForDevice(existingDevice.Asset, () => CreateAssetFromAirWatchDevice(relevantDevice, databaseDateTime), contextManager.Context, shouldActivateAssetTypes);
                        relevantDevice.SetAsset(_);
                    }

                    UpdateAssetValues(relevantDevice.Asset, databaseDateTime);

                    // Same add-or-update rule as the full save: a positive Id gets the MAC merge
                    // and an update, and anything else is added and put in the default group.
                    if (relevantDevice.Asset.Id > 0)
                    {
                        MergeMacAddressesIntoAsset(relevantDevice.Asset, new List<string> { relevantDevice.MacAddress }, _assetMacAddressRepository, context);
                        _assetRepository.UpdateAndSave(relevantDevice.Asset, contextManager.Context);
                    }
                    else
                    {
                        _assetRepository.AddAndSave(relevantDevice.Asset, contextManager.Context);
                        AssignAssetToDefaultGroup(relevantDevice.Asset, contextManager.Context);
                    }

                    // Sets the user link again, and clears it when the old device had no user.
                    // Group id and timestamps follow, then the device is added.
                    relevantDevice.SetAirWatchUserId(existingUser?.Id);
                    relevantDevice.SetAirWatchOrganizationGroupId(existingOrg.Id);
                    relevantDevice.SetLastChanged(databaseDateTime);
                    relevantDevice.AirWatchApplications.ForEach(x => x.SetLastChanged(databaseDateTime));
                    // The asset's custom records get the same Lastchanged as the device.
                    relevantDevice.Asset?.AssetCustom?.ForEach(x => x.Lastchanged = databaseDateTime);
                    _airWatchDeviceRepository.AddAndSave(relevantDevice, contextManager.Context);

                    contextManager.SaveChanges();
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.AirWatch, LogLevel.Error, ex, "Could not save and/or cache AirWatch data.");
                throw;
            }
        }

        /// <summary>
        /// Returns false when the asset is missing, when no AirWatch device points to it, when its
        /// credential cannot be found, or when any exception occurs. The work runs in a context of
        /// its own.
        /// </summary>
        public bool RescanAsset(int assetId)
        {
            LogInfo($"Starting to rescan asset with AssetId: {assetId}", null, LogLevel.Debug);

            try
            {
                using (var contextManager = new ContextManager(_dbContextFactory, null, null))
                {
                    var asset = _assetRepository.FindById(assetId, contextManager.Context);
                    if (asset is null)
                    {
                        LogInfo($"Could not locate Asset with AssetId: {assetId} for rescan", null, LogLevel.Debug);
                        return false;
                    }

                    AirWatchDevice existingDevice = _airWatchDeviceRepository.FindByAssetId(assetId, contextManager.Context);
                    if (existingDevice == null)
                    {
                        Logging.LogSection(LogSection.AirWatch, LogLevel.Info, $"Could not locate AirWatchDevice with Asset Id: {assetId} for rescan.");
                        return false;
                    }

                    // The rescan saves through this context, and the final SaveChanges commits
                    // whatever is still pending.
                    var rescanSuccessful = RescanAssetDevice(existingDevice, contextManager.Context);
                    contextManager.SaveChanges();

                    return rescanSuccessful;
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.AirWatch, LogLevel.Error, ex, $"Could not rescan asset with AssetId: {assetId}");
                return false;
            }
        }

        /// <summary>
        /// The credential is chosen by matching its Id against the SystemCredentialId stored on the
        /// device, among the AirWatch credentials only.
        /// </summary>
        private bool RescanAssetDevice(AirWatchDevice assetDevice, IDbContext context)
        {
            LogInfo($"Rescanning Asset with AssetName: {assetDevice.Asset.AssetName} and AssetId: {assetDevice.AssetId}", null, LogLevel.Debug);

            var credential = _scanConfig.CredentialManager.GetCredentialsForType(CredentialType.AirWatch).Select(y => y.ToSystemCredential()).FirstOrDefault(x => x.Id == assetDevice.SystemCredentialId);
            if (credential == null)
            {
                Logging.LogSection(LogSection.AirWatch, LogLevel.Warning, $"Could not find AirWatch Credential to rescan asset with AssetName: {assetDevice.Asset.AssetName} and AssetId: {assetDevice.AssetId}");
                return false;
            }
            // Builds a Basic-style token from UTF-8 "username:password". Example: user "user" with
            // password "pass" gives "dXNlcjpwYXNz".
            string base64Key = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(credential.Username + @":" + credential.Password));

            // The scan is narrowed to this device's DeviceId, so the result is expected to hold
            // just that device.
            var organizationGroups = _airWatchServiceAgent.Scan(base64Key, credential.ApiURL, credential.ApiKey, assetDevice.DeviceId);
            return SaveAirWatchDeviceEntry(organizationGroups, context);
        }

        /// <summary>
        /// Stamps the group, its devices, those devices' applications, its users and the devices
        /// attached to each user with one time. A null device or user list is skipped.
        /// </summary>
        private static void SetLastChanged(DateTime dateTime, AirWatchOrganizationGroup airWatchOrganizationGroup)
        {
            airWatchOrganizationGroup.SetLastChanged(dateTime);
            airWatchOrganizationGroup.AirWatchDevices?.ForEach(x => x.SetLastChanged(dateTime));
            var _ = airWatchOrganizationGroup.AirWatchDevices;
            if (_ != null) _.SelectMany(x => x.AirWatchApplications).ForEach(x => x.SetLastChanged(dateTime));
            airWatchOrganizationGroup.AirWatchUsers?.ForEach(x => x.SetLastChanged(dateTime));
            var __ = airWatchOrganizationGroup.AirWatchUsers;
            if (__ == null) return;
            __.SelectMany(x => x.AirWatchDevices).ForEach(x => x.SetLastChanged(dateTime));
        }
        /// <summary>
        /// The candidate asset is always built first, because its AssetUnique and Mac are the
        /// lookup keys. Matching tries existingAsset, then AssetUnique, then MAC (only when Mac is
        /// not blank). A match is merged and returned; otherwise the unsaved candidate is returned,
        /// and the caller adds it because its Id is not positive.
        /// </summary>
        private Asset GetAssetForDevice(Asset existingAsset, Func<Asset> assetCreator, IDbContext context, bool shouldActivateTypes)
        {
            var newAsset = assetCreator.Invoke();
            Asset asset = existingAsset ?? _assetRepository.GetAssetByAssetUnique(newAsset.AssetUnique, context) ?? (!string.IsNullOrWhiteSpace(newAsset.Mac) ? _assetRepository.GetAssetByMacAddress(newAsset.Mac, context) : null);
            if (asset != null)
            {
                // Every merged field goes through Utils.GetValueToAssign with either the field's
                // own lock flag or a fixed true or false.
                asset.AssetName = Utils.GetValueToAssign(asset.AssetName, newAsset.AssetName, asset.AssetNameLock);
                asset.Assettype = Utils.GetValueToAssign(asset.Assettype, newAsset.Assettype, asset.AssetTypeLock);
                asset.Domain = Utils.GetValueToAssign(asset.Domain, newAsset.Domain, false);
                if ((string.IsNullOrWhiteSpace(asset.IPAddress) && !string.IsNullOrWhiteSpace(newAsset.IPAddress)) || (IpTools.IsPublicIp(asset.IPAddress) && IpTools.IsPrivateIp(newAsset.IPAddress)))
                {
                    asset.IPAddress = newAsset.IPAddress;
                    asset.IPNumeric = newAsset.IPNumeric;
                }

                asset.SiteID = Utils.GetValueToAssign(asset.SiteID, newAsset.SiteID, true);
                asset.Mac = Utils.GetValueToAssign(asset.Mac, newAsset.Mac, true);
                asset.Description = Utils.GetValueToAssign(asset.Description, newAsset.Description, asset.Descriptionlock, true);
                asset.OScode = Utils.GetValueToAssign(asset.OScode, newAsset.OScode, true);
                asset.Version = Utils.GetValueToAssign(asset.Version, newAsset.Version, true);
                asset.Memory = Utils.GetValueToAssign(asset.Memory, newAsset.Memory, true);

                // HostType is filled only when the stored value is unset or 0 and the candidate's
                // value is not 0.
                if ((asset.HostType == null || asset.HostType == 0) && newAsset.HostType != 0)
                {
                    asset.HostType = newAsset.HostType;
                }

                // Only the first AssetCustom record on each side is merged, and only when both
                // sides have one. State is copied only when this server activates asset types.
                if (asset.AssetCustom?.Any() == true && newAsset.AssetCustom?.Any() == true)
                {
                    var existingAssetCustom = asset.AssetCustom[0];
                    var newAssetCustom = newAsset.AssetCustom[0];
                    if (shouldActivateTypes)
                    {
                        existingAssetCustom.State = newAssetCustom.State;
                    }
                    existingAssetCustom.Manufacturer = Utils.GetValueToAssign(existingAssetCustom.Manufacturer, newAssetCustom.Manufacturer, existingAssetCustom.ManufacturerLock);
                    existingAssetCustom.SystemSku = Utils.GetValueToAssign(existingAssetCustom.SystemSku, newAssetCustom.SystemSku, existingAssetCustom.LockSystemSku);
                    existingAssetCustom.PurchaseDate = Utils.GetValueToAssign(existingAssetCustom.PurchaseDate, newAssetCustom.PurchaseDate, existingAssetCustom.PurchaseDateLock);
                    existingAssetCustom.Warrantydate = Utils.GetValueToAssign(existingAssetCustom.Warrantydate, newAssetCustom.Warrantydate, existingAssetCustom.WarrantyDateLock);
                    existingAssetCustom.Contact = Utils.GetValueToAssign(existingAssetCustom.Contact, newAssetCustom.Contact, existingAssetCustom.ContactLock);
                    existingAssetCustom.Model = Utils.GetValueToAssign(existingAssetCustom.Model, newAssetCustom.Model, existingAssetCustom.ModelLock);
                    existingAssetCustom.Serialnumber = Utils.GetValueToAssign(existingAssetCustom.Serialnumber, newAssetCustom.Serialnumber, existingAssetCustom.SerialnumberLock);
                    existingAssetCustom.Location = Utils.GetValueToAssign(existingAssetCustom.Location, newAssetCustom.Location, existingAssetCustom.LocationLock);
                    // Lastchanged uses a fresh database time, not the time passed to the caller.
                    existingAssetCustom.Lastchanged = _dateTimeService.GetDatabaseDateTime();
                }

                // Operating systems are copied only when the stored asset has none, so an existing
                // list is never merged.
                if (asset.Operatingsystems.IsNullOrEmpty() && newAsset.Operatingsystems.IsNullOrEmpty() == false)
                {
                    asset.Operatingsystems.AddRange(newAsset.Operatingsystems);
                }

                return asset;
            }
            LogInfo(@"Asset " + newAsset.AssetUnique + @" is new", null, LogLevel.Debug);
            return newAsset;
        }

        /// <summary>
        /// Builds an unsaved asset for a device. A blank friendly name becomes "AirWatch Device "
        /// followed by the Uuid. The IP is empty, and the device MAC is both the asset Mac and its
        /// only MAC entry.
        /// </summary>
        private Asset CreateAssetFromAirWatchDevice(AirWatchDevice airWatchDevice, DateTime databaseTime)
        {
            var asset = new Asset
            {
                AssetName = string.IsNullOrWhiteSpace(airWatchDevice.DeviceFriendlyName) ? "AirWatch Device " + airWatchDevice.Uuid : airWatchDevice.DeviceFriendlyName,
                IPAddress = string.Empty,
                Mac = airWatchDevice.MacAddress,
                AssetMacAddresses = new List<AssetMacAddress>
                {
                    new AssetMacAddress
                    {
                        Mac = airWatchDevice.MacAddress
                    }
                },
                Assettype = GetAssetTypeFromAirWatchDevice(airWatchDevice.Platform)
            };

            // InitAssetValues creates the AssetCustom list, so it has to run before the [0]
            // assignments below.
            InitAssetValues(asset, databaseTime);

            var locationId = _scanConfig.TsysIPLocations?.GetLocationIdForIp(asset.IPAddress);
            // A missing location or location 0 both become -1. Example: 0 gives -1, null gives -1,
            // and 5 stays 5.
            asset.LocationID = locationId != null && locationId == 0 ? -1 : locationId ?? -1;
            asset.IPNumeric = IpTools.IPtoIPnumeric(asset.IPAddress);
            asset.AssetCustom[0].Manufacturer = "AirWatch";
            asset.AssetCustom[0].Model = airWatchDevice.Model;
            asset.AssetCustom[0].Serialnumber = airWatchDevice.SerialNumber;
            // AssetUnique is the MAC, or the Uuid when the MAC is blank. This is the key
            // GetAssetForDevice searches on.
            asset.AssetUnique = string.IsNullOrWhiteSpace(airWatchDevice.MacAddress) ? airWatchDevice.Uuid : airWatchDevice.MacAddress;
            asset.Version = airWatchDevice.OsVersion;

            return asset;
        }

        /// <summary>
        /// Comparisons ignore case. Apple iOS, iPadOS and OSX all map to Tablet_iPad, and null or
        /// any unlisted platform maps to Other.
        /// </summary>
        private static AssetTypes GetAssetTypeFromAirWatchDevice(string deviceType)
        {
            if (String.Equals(deviceType, @"Android", StringComparison.InvariantCultureIgnoreCase)) return AssetTypes.Mobile_AndroidTablet;
            if (String.Equals(deviceType, @"Apple iOS", StringComparison.InvariantCultureIgnoreCase)
                || String.Equals(deviceType, @"Apple iPadOS", StringComparison.InvariantCultureIgnoreCase)
                || String.Equals(deviceType, "AppleOSX", StringComparison.InvariantCultureIgnoreCase)) return AssetTypes.Tablet_iPad;
            if (String.Equals(deviceType, @"Windows Phone", StringComparison.InvariantCultureIgnoreCase)) return AssetTypes.Mobile_WindowsPhone;
            if (String.Equals(deviceType, @"Windows Mobile/CE", StringComparison.InvariantCultureIgnoreCase)) return AssetTypes.WindowsPhones;
            if (String.Equals(deviceType, @"WindowsRT", StringComparison.InvariantCultureIgnoreCase)) return AssetTypes.Mobile_WindowsRT;
            if (String.Equals(deviceType, @"WindowsPc", StringComparison.InvariantCultureIgnoreCase) || String.Equals(deviceType, @"Desktop", StringComparison.InvariantCultureIgnoreCase)) return AssetTypes.WindowsComputers;
            return AssetTypes.Other;
        }

        /// <summary>
        /// Defaults for a new asset: first seen now, type unlocked, a user asset, one custom record
        /// with State 1, and a MAC that was not entered by hand.
        /// </summary>
        private static void InitAssetValues(Asset asset, DateTime databaseTime)
        {
            asset.Firstseen = databaseTime;
            asset.AssetTypeLock = false;
            asset.HostType = HostType.UserAsset;
            asset.AssetCustom = new List<AssetCustom>
            {
                new AssetCustom
                {
                    State = 1
                }
            };
            asset.ManualMAC = false;
        }

        /// <summary>
        /// Applied to every saved asset. It stamps the four scan times plus the server and service
        /// version, and sets the AirWatch bit in ScannedBy with OR so that other scan flags stay.
        /// </summary>
        private void UpdateAssetValues(Asset asset, DateTime databaseTime)
        {
            asset.Lastseen = databaseTime;
            asset.Lasttried = databaseTime;
            asset.LastSaved = databaseTime;
            asset.LastChanged = databaseTime;
            asset.Scanserver = _scanConfig.ThisServer;
            asset.ServiceVersion = _scanConfig.ServiceVersion;
            asset.ScannedBy = asset.ScannedBy| ScannedBy.AirWatchScan;
            // An unset, 0 or Scanned host type becomes UserAsset; any other type is kept.
            if (asset.HostType == null || asset.HostType == 0 || asset.HostType == HostType.Scanned)
            {
                asset.HostType = HostType.UserAsset;
            }

            // SiteID changes only when the configured SiteId parses as a decimal; otherwise the
            // current value stays.
            if (decimal.TryParse(_scanConfig.SiteId, out var parsedSiteId))
            {
                asset.SiteID = parsedSiteId;
            }
        }

        /// <summary>
        /// Makes the asset's MAC entries match the given list, ignoring case. Entries not in the
        /// list are deleted through the repository and dropped from the asset, then missing
        /// addresses are added. Example: stored "AA" and "bb" with the list {"BB"} deletes "AA",
        /// keeps "bb" and adds nothing.
        /// </summary>
        private static void MergeMacAddressesIntoAsset(Asset asset, List<string> macAddresses, IAssetMacAddressRepository assetMacAddressRepository, IDbContext context)
        {
            var removedMacs = asset.AssetMacAddresses.Where(x => !macAddresses.Contains(x.Mac, StringComparer.InvariantCultureIgnoreCase)).ToList();
            // The repository deletes happen before the entries are taken off the asset's
            // collection, in a separate loop.
            foreach (var removedMac in removedMacs.ToArray())
            {
                assetMacAddressRepository.RemoveAndSave(removedMac, context);
            }
            foreach (var removedMac in removedMacs)
            {
                asset.AssetMacAddresses.Remove(removedMac);
            }

            var existingMacs = asset.AssetMacAddresses.Select(m => m.Mac).ToList();

            foreach (var macAddress in macAddresses.Where(mac => !existingMacs.Contains(mac, StringComparer.InvariantCultureIgnoreCase)))
            {
                asset.AssetMacAddresses.Add(new AssetMacAddress { Mac = macAddress });
            }
        }

        /// <summary>
        /// Group Id 0 is used as the default group. The asset is added to its Assets and the group
        /// is saved.
        /// </summary>
        private void AssignAssetToDefaultGroup(Asset asset, IDbContext context)
        {
            var defaultAssetGroup = _assetGroupRepository.GetAssetGroupById(0, context);
            defaultAssetGroup.Assets.Add(asset);
            _assetGroupRepository.UpdateAndSave(defaultAssetGroup, context);
        }

        private void LogInfo(string message, Exception exception, LogLevel logLevel)
        {
            Logging.LogSection(LogSection.AirWatch, logLevel, exception, message);
        }

        /// <summary>
        /// A device is excluded when the exclusion table returns an entry for the integer value of
        /// its mapped asset type.
        /// </summary>
        private bool IsAssetTypeExcluded(AirWatchDevice airWatchDevice)
        {
            return _scanConfig.TsysAssetTypeExclude.GetData((int)GetAssetTypeFromAirWatchDevice(airWatchDevice.Platform)) != null;
        }
    }
}
