/*
 * Saves scanned Intune containers as assets. The manager passes scanning and credential checks to
 * the agent. SaveIntuneContainer drops any stored container with the same app id and filters
 * devices by asset type. It then matches each device that has no asset to an existing asset or
 * builds a new one, saves the container, and adds the assets to the default group. RescanAsset
 * walks from an asset to its device and container, picks the matching Intune credential, scans
 * again and saves through the same path in one context. A per-save username cache lets devices
 * share email lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Intune;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL.Intune;
using PrineMex.IDL;
using PrineMex.IDL.Intune;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.MacAddresses;

namespace PrineMex.BL
{
    public class IntuneManager : IIntuneManager
    {
        private readonly IIntuneAgent intuneScanningAgent;
        private readonly IIntuneContainerRepository intuneContainerRepository;
        private readonly IAssetRepository assetRepository;
        private readonly IDB db;
        private readonly IDateTimeService dateTimeService;
        private readonly IDbContextFactory contextFactory;
        /// <summary>
        /// Copied from scanConfig once, at construction, so this field keeps the object that
        /// TsysIPLocations returned then; MapToAsset tolerates it being null.
        /// </summary>
        private readonly ITsysIpLocations ipLocationsCache;
        private readonly IScanConfig scanConfig;
        private readonly IIntuneDeviceRepository deviceRepository;
        private readonly IAssetMacAddressRepository assetMacAddressRepository;
        private readonly IAssetGroupRepository assetGroupRepository;

        public IntuneManager(
            IIntuneAgent intuneScanningAgent,
            IIntuneContainerRepository intuneContainerRepository,
            IAssetRepository assetRepository,
            IDbContextFactory contextFactory,
            IScanConfig scanConfig,
            IIntuneDeviceRepository deviceRepository,
            IAssetMacAddressRepository assetMacAddressRepository,
            IDB db,
            IDateTimeService dateTimeService,
            IAssetGroupRepository assetGroupRepository)
        {
            this.intuneScanningAgent = intuneScanningAgent ?? throw new ArgumentNullException(nameof(intuneScanningAgent));
            this.intuneContainerRepository = intuneContainerRepository ?? throw new ArgumentNullException(nameof(intuneContainerRepository));
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            this.contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            // Runs after scanConfig's null check, so a null scanConfig throws
            // ArgumentNullException rather than failing here on the dereference.
            ipLocationsCache = scanConfig.TsysIPLocations;
            this.assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException(nameof(assetMacAddressRepository));
            this.assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
        }

        public IntuneContainer ScanIntuneContainer(string email, string appId, string password) => intuneScanningAgent.ScanIntuneContainer(email, appId, password);

        public CredentialCheckResult IsValidCredential(SystemCredential credential) => intuneScanningAgent.IsValidCredential(credential);

        /// <summary>
        /// Returns false for a null container or for any exception, which is logged rather than
        /// rethrown; returns true only after the container is saved and its assets are grouped.
        /// </summary>
        public bool SaveIntuneContainer(IntuneContainer container, IDbContext dbContext)
        {
            if (container == null)
                return false;

            try
            {
                // Falls back to true when the server cache or this server's entry is missing; the
                // flag decides whether a matched asset's State is overwritten during the merge.
                var makeActive = scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? true;
                var scanDate = dateTimeService.GetDatabaseDateTime();

                var existingContainer = intuneContainerRepository.GetByAppId(container.AppId, dbContext);
                if (existingContainer != null)
                {
                    // The old container and its devices are removed before the new one is added,
                    // so devices are replaced wholesale; the existingContainer reference is still
                    // read below to reuse assets by serial number.
                    deviceRepository.RemoveBy(d => d.IntuneContainerId == existingContainer.Id);
                    intuneContainerRepository.RemoveBy(c => c.Id == existingContainer.Id);
                }

                // Drops devices whose derived type has no defined AssetTypePanels value; an
                // unknown OS yields AssetToBeDiscovered, which is kept only if AssetTypePanels
                // defines that number.
                var devicesToDelete = container.IntuneDevices.Where(d => !Enum.IsDefined(typeof(AssetTypePanels), (int)GetAssetType(d.OperatingSystem, d.Model))).ToList();
                container.IntuneDevices = container.IntuneDevices.Except(devicesToDelete).ToList();

                if (scanConfig.TsysAssetTypeExclude != null)
                {
                    // Excluded types are appended to the same list, so the application pass below
                    // strips both unsupported and excluded devices.
                    devicesToDelete.AddRange(container.IntuneDevices.Where(IsAssetTypeExcluded).ToList());
                    container.IntuneDevices = container.IntuneDevices.Except(devicesToDelete).ToList();
                }

                foreach (var application in container.IntuneApplications)
                {
                    // Except relies on IntuneDevice equality, so an application's entries must be
                    // the same instances as, or compare equal to, those in the container list.
                    application.ManagedDevices = application.ManagedDevices.Except(devicesToDelete).ToList();
                }

                // An application whose managed devices were all filtered out is removed rather
                // than saved with an empty list.
                container.IntuneApplications.RemoveAll(i => i.ManagedDevices.Count == 0);

                // Keyed case-insensitively and also stores misses as nulls, so each email hits the
                // AD lookup at most once per save.
                var usernameCache = new Dictionary<string, (string userdomain, string username)>(StringComparer.InvariantCultureIgnoreCase);

                foreach (var intuneDevice in container.IntuneDevices)
                {
                    // Devices that already carry an asset skip matching. For the rest, lookup
                    // order is the old container's asset with the same serial number, then
                    // AssetUnique, then MAC. MapToAsset runs even when a match is found.
                    if (intuneDevice.Asset == null)
                    {
                        intuneDevice.Asset = MapAssetToDevice(
                            existingContainer?.IntuneDevices.FirstOrDefault(i => i.Asset != null && i.SerialNumber == intuneDevice.SerialNumber)?.Asset,
                            () => MapToAsset(intuneDevice, scanDate, usernameCache),
                            dbContext,
                            makeActive,
                            scanDate);
                    }

                    // Stamps scan times, server and the Intune flag on every device's asset,
                    // whether it was matched or newly built.
                    MapAssetToDevice(intuneDevice.Asset, scanDate);

                    // A positive Id marks an asset already stored, so only those get their MAC
                    // rows reconciled and are updated; others are added.
                    if (intuneDevice.Asset.Id > 0)
                    {
                        UpdateMacAddresses(intuneDevice.Asset, intuneDevice.WiFiMacAddress, assetMacAddressRepository, dbContext);
                        assetRepository.UpdateNoSave(intuneDevice.Asset, dbContext);
                    }
                    else
                    {
                        assetRepository.AddNoSave(intuneDevice.Asset, dbContext);
                    }

                    intuneDevice.AssetId = intuneDevice.Asset.Id;
                }

                usernameCache.Clear();

                // The container is saved before the assets are grouped, so the group call gets the
                // AssetId values set in the loop above.
                intuneContainerRepository.AddOrUpdateAndSave(container, dbContext);
                assetGroupRepository.AddAssetsToDefaultGroup(container.IntuneDevices.Select(w => w.AssetId).ToList(), dbContext);
                return true;
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection._84_Intune, LogLevel.Error, ex, $"Error saving Intune container: {ex.GetInnermostExceptionMessage(string.Empty)}");
                return false;
            }
        }

        /// <summary>
        /// Builds a fresh asset from the device. AssetUnique is made from the type, device name,
        /// cleaned Wi-Fi MAC, serial number and the mobile host type. The username, AssetCustom and
        /// location id are then filled in.
        /// </summary>
        private Asset MapToAsset(IntuneDevice intuneDevice, DateTime scanDate, IDictionary<string, (string userdomain, string username)> usernameCache)
        {
            var macAddressCleaner = new MacAddressConverter();
            var cleanMacAddress = macAddressCleaner.Convert(intuneDevice.WiFiMacAddress);
            var osAssetType = GetAssetType(intuneDevice.OperatingSystem, intuneDevice.Model);
            var asset = new Asset
            {
                Assettype = osAssetType,
                AssetUnique = Asset.CreateAssetUnique(osAssetType, null, intuneDevice.DeviceName, cleanMacAddress, string.Empty, string.Empty, intuneDevice.SerialNumber, string.Empty, string.Empty, HostType.MobileDevice),
                AssetName = intuneDevice.DeviceName,
                Mac = cleanMacAddress,
                OScode = intuneDevice.OsVersion,
                Version = intuneDevice.OsVersion,
                Firstseen = scanDate,
                LastChanged = scanDate,
            };
            GetAssetUsername(intuneDevice, usernameCache, asset);
            AddAssetMembers(intuneDevice, asset, scanDate);
            var ipLocationId = ipLocationsCache?.GetLocationIdForIp(asset.IPAddress);
            // A null or zero location id becomes -1; for example GetLocationIdForIp returning 0
            // stores -1, and returning 7 stores 7.
            asset.LocationID = ipLocationId is { } locId && locId != 0 ? locId : -1;
            return asset;
        }

        /// <summary>
        /// Fills Userdomain and Username from columns 0 and 1 of the first row the AD lookup
        /// returns. It leaves them untouched when the device has no email.
        /// </summary>
        private void GetAssetUsername(IntuneDevice intuneDevice, IDictionary<string, (string userdomain, string username)> usernameCache, Asset asset)
        {
            if (string.IsNullOrWhiteSpace(intuneDevice.EmailAddress))
                return;

            var emailAddress = intuneDevice.EmailAddress.ToLowerInvariant();
            if (string.IsNullOrWhiteSpace(emailAddress))
                return;
            // A cached entry may hold (null, null) from an earlier miss, which copies nulls
            // without querying again.
            if (usernameCache.TryGetValue(emailAddress, out var cachedUser))
            {
                asset.Userdomain = cachedUser.userdomain;
                asset.Username = cachedUser.username;
                return;
            }
            // The lookup result is disposed after reading; a null or empty table caches a miss for
            // this email.
            using (var adUser = scanConfig.SqlRepository.GetAdUserByEmail(db, emailAddress))
            {
                if (adUser is { Rows.Count: > 0 })
                {
                    asset.Userdomain = adUser.Rows[0][0]?.ToString();
                    asset.Username = adUser.Rows[0][1]?.ToString();
                    usernameCache.Add(emailAddress, (asset.Userdomain, asset.Username));
                }
                else
                {
                    usernameCache.Add(emailAddress, (null, null));
                }
            }
        }

        /// <summary>
        /// The OS is trimmed and lowercased before matching, so " iOS " maps to AppleDevice; a null
        /// OS falls to the default.
        /// </summary>
        private static AssetTypes GetAssetType(string operatingSystem, string model)
        {
            switch (operatingSystem?.Trim().ToLowerInvariant())
            {
                case "ios":
                    return AssetTypes.AppleDevice;

                case "android":
                    // Model substrings are tested in order slate, smartphone, tab. "Galaxy Tab S8"
                    // gives the tablet type, "Slate Tab" gives the slate type, and an empty model
                    // gives the generic Android type.
                    model ??= string.Empty;
                    if (model.ToLowerInvariant().Contains("slate"))
                        return AssetTypes.AndroidDeviceSlate;

                    if (model.ToLowerInvariant().Contains("smartphone"))
                        return AssetTypes.AndroidDeviceSmartPhone;

                    if (model.ToLowerInvariant().Contains("tab"))
                        return AssetTypes.AndroidDeviceTablet;

                    return AssetTypes.AndriodDevice;

                case "chromeos":
                    return AssetTypes.ChromeBook;

                case "windows":
                    return AssetTypes.WindowsDevice;

                default:
                    return AssetTypes.AssetToBeDiscovered;
            }
        }

        /// <summary>
        /// Always invokes the factory first, building a candidate asset even when a match exists.
        /// The match is the passed asset, else one found by AssetUnique, else by MAC. Unlocked
        /// fields of a match are overwritten from the candidate, and the candidate itself is
        /// returned when nothing matches.
        /// </summary>
        private Asset MapAssetToDevice(Asset asset, Func<Asset> GetLastUsedAsset, IDbContext dbContext, bool makeActive, DateTime scanDate)
        {
            var incomingAsset = GetLastUsedAsset();

            var foundAsset = asset ?? assetRepository.GetAssetByAssetUnique(incomingAsset.AssetUnique, dbContext) ?? assetRepository.GetAssetByMacAddress(incomingAsset.Mac, dbContext);

            Asset finalAsset;

            if (foundAsset != null)
            {
                // A lock counts as off when null or false, so only an explicit true keeps the
                // stored value; the same rule applies to every lock below.
                if (foundAsset.AssetNameLock == null || foundAsset.AssetNameLock == false)
                    foundAsset.AssetName = incomingAsset.AssetName;

                if (foundAsset.AssetTypeLock == null || foundAsset.AssetTypeLock == false)
                    foundAsset.Assettype = incomingAsset.Assettype;

                if (foundAsset.Descriptionlock == null || foundAsset.Descriptionlock == false)
                    foundAsset.Description = incomingAsset.Description;

                // These fields are overwritten regardless of locks, including Username, which
                // takes the candidate's value even when no AD user was found.
                foundAsset.OScode = incomingAsset.OScode;
                foundAsset.Version = incomingAsset.Version;
                foundAsset.Mac = incomingAsset.Mac;
                foundAsset.LastChanged = incomingAsset.LastChanged;
                foundAsset.Memory = incomingAsset.Memory;
                foundAsset.Username = incomingAsset.Username;

                // Only the first AssetCustom entry of each side is merged, and only when both
                // sides have one.
                if (foundAsset.AssetCustom?.Any() == true && incomingAsset.AssetCustom?.Any() == true)
                {
                    var foundAssetCustom = foundAsset.AssetCustom[0];
                    var incomingAssetCustom = incomingAsset.AssetCustom[0];

                    // The candidate's State is 1, set by AddAssetMembers, so with makeActive the
                    // stored asset is set back to 1.
                    if (makeActive)
                        foundAssetCustom.State = incomingAssetCustom.State;

                    if (foundAssetCustom.ManufacturerLock == null || foundAssetCustom.ManufacturerLock == false)
                        foundAssetCustom.Manufacturer = incomingAssetCustom.Manufacturer;

                    if (foundAssetCustom.LockSystemSku == null || foundAssetCustom.LockSystemSku == false)
                        foundAssetCustom.SystemSku = incomingAssetCustom.SystemSku;

                    if (foundAssetCustom.PurchaseDateLock == null || foundAssetCustom.PurchaseDateLock == false)
                        foundAssetCustom.PurchaseDate = incomingAssetCustom.PurchaseDate;

                    if (foundAssetCustom.WarrantyDateLock == null || foundAssetCustom.WarrantyDateLock == false)
                        foundAssetCustom.Warrantydate = incomingAssetCustom.Warrantydate;

                    if (foundAssetCustom.ContactLock == null || foundAssetCustom.ContactLock == false)
                        foundAssetCustom.Contact = incomingAssetCustom.Contact;

                    if (foundAssetCustom.LocationLock == null || foundAssetCustom.LocationLock == false)
                        foundAssetCustom.Location = incomingAssetCustom.Location;

                    if (foundAssetCustom.SerialnumberLock == null || foundAssetCustom.SerialnumberLock == false)
                        foundAssetCustom.Serialnumber = incomingAssetCustom.Serialnumber;

                    if (foundAssetCustom.ModelLock == null || foundAssetCustom.ModelLock == false)
                        foundAssetCustom.Model = incomingAssetCustom.Model;

                    foundAssetCustom.Lastchanged = scanDate;
                }

                finalAsset = foundAsset;
            }
            else
            {
                // A new asset is returned unsaved; the caller adds it through the repository
                // because its Id is not positive.
                finalAsset = incomingAsset;
                Logging.LogSection(LogSection._84_Intune, LogLevel.Info, $"Creating new asset: Asset;Microsoft Intune;{finalAsset.AssetUnique}");
            }

            return finalAsset;
        }

        /// <summary>
        /// Gives the new asset a single AssetCustom entry with State 1 and the device's
        /// manufacturer, model and serial number. It also sets the asset type as unlocked and marks
        /// the MAC as not manual.
        /// </summary>
        private static void AddAssetMembers(IntuneDevice id, Asset asset, DateTime scanDate)
        {
            asset.Firstseen = scanDate;

            asset.AssetTypeLock = false;
            asset.HostType = HostType.MobileDevice;

            asset.AssetCustom = new List<AssetCustom> { new() { State = 1, Manufacturer = id.Manufacturer, Model = id.Model, Serialnumber = id.SerialNumber } };
            asset.ManualMAC = false;
        }

        /// <summary>
        /// Applied to every saved asset. The Intune bit is ORed in, so flags from other scanners
        /// stay set. The host type is forced to mobile unless it is a workstation or member server.
        /// </summary>
        private void MapAssetToDevice(Asset asset, DateTime scanDate)
        {
            asset.Lastseen = scanDate;
            asset.Lasttried = scanDate;
            asset.LastSaved = scanDate;
            asset.LastChanged = scanDate;
            asset.Scanserver = scanConfig.ThisServer;
            asset.ServiceVersion = scanConfig.ServiceVersion;
            asset.ScannedBy |= ScannedBy.Intune;
            if (asset.HostType is HostType.ComputerWorkstation || asset.HostType is HostType.MemberServer)
                return;
            asset.HostType = HostType.MobileDevice;
        }

        /// <summary>
        /// Leaves the asset with at most one relationship, for the cleaned Wi-Fi MAC. Other
        /// relationships are removed through the repository and then dropped from the collection.
        /// </summary>
        private static void UpdateMacAddresses(Asset asset, string wifiMacAddress, IAssetMacAddressRepository assetMacAddressRepository, IDbContext dbContext)
        {
            var macAddressCleaner = new MacAddressConverter();
            var cleanWifiMacAddress = macAddressCleaner.Convert(wifiMacAddress);
            // A blank MAC only clears the in-memory collection and does not call the repository.
            if (string.IsNullOrWhiteSpace(cleanWifiMacAddress))
            {
                asset.AssetMacAddresses.Clear();
                return;
            }
            var relationshipsToRemove = asset.AssetMacAddresses.Where(ma => ma.Mac != cleanWifiMacAddress).ToList();

            foreach (var relationshipToRemove in relationshipsToRemove.ToArray())
            {
                assetMacAddressRepository.RemoveAndSave(relationshipToRemove, dbContext);
            }

            foreach (var assetMacAddress in relationshipsToRemove)
            {
                asset.AssetMacAddresses.Remove(assetMacAddress);
            }

            // Matches case-insensitively, so a kept entry differing only in case does not get a
            // duplicate added.
            if (!asset.AssetMacAddresses.Select(d => d.Mac).ToList().Contains(cleanWifiMacAddress, StringComparer.InvariantCultureIgnoreCase))
            {
                asset.AssetMacAddresses.Add(new AssetMacAddress { Mac = cleanWifiMacAddress });
            }
        }

        /// <summary>
        /// Returns false when the asset, its Intune device or its container is missing. Otherwise
        /// it returns the rescan result, and SaveChanges runs on the shared context whatever that
        /// result is.
        /// </summary>
        public bool RescanAsset(int assetId)
        {
            Logging.LogSection(LogSection._84_Intune, LogLevel.Info, $"Rescanning Intune asset {assetId}");

            using var contextManager = new ContextManager(contextFactory, null, null, 336, "dbContext", "GenericScannerExtensions.RescanAsset");
            if (assetRepository.FindById(assetId, contextManager.Context) == null)
            {
                return false;
            }

            var device = deviceRepository.FindByAssetId(assetId, contextManager.Context);
            if (device is null)
                return false;

            var container = intuneContainerRepository.FindById(device.IntuneContainerId, contextManager.Context);
            if (container is null)
                return false;

            var result = RescanContainer(container, contextManager.Context);

            contextManager.SaveChanges();
            return result;
        }

        private bool RescanContainer(IntuneContainer intuneContainer, IDbContext dbContext)
        {
            Logging.LogSection(LogSection._84_Intune, LogLevel.Info, $"Rescanning container {intuneContainer.AppId}");

            // The container's AppId must parse as a GUID, because credentials are matched on their
            // Intune application id.
            if (!Guid.TryParse(intuneContainer.AppId, out var intuneContainerAppId))
            {
                Logging.LogSection(LogSection._84_Intune, LogLevel.Info, $"Could not parse App ID {intuneContainer.AppId} in tsyscredentials");
                return false;
            }

            // Credentials are ordered by ascending Priority, so the lowest-priority number with a
            // matching app id wins; a null credential list also ends in null here.
            var credential = scanConfig.CredentialManager.GetCredentialsForType(CredentialType._13_MicrosoftIntune)?.OrderBy(p => p.Priority).Select(p => p.ToSystemCredential()).FirstOrDefault(cred => cred.IntuneApplicationId == intuneContainerAppId);
            if (credential == null)
            {
                Logging.LogSection(LogSection._84_Intune, LogLevel.Warn, $"Could not find credential for App ID {intuneContainer.AppId}");
                return false;
            }
            var result = intuneScanningAgent.ScanIntuneContainer(credential.Username, credential.IntuneApplicationId?.ToString(), credential.Password);
            // A null scan result makes SaveIntuneContainer return false.
            return SaveIntuneContainer(result, dbContext);
        }

        /// <summary>
        /// Uses its own context from the passed factory, not the injected one. It clears ScanNow on
        /// every target of the given server and saves once.
        /// </summary>
        public void Interrupt(string scanServer, IIntuneScanningTargetRepository intuneScanningTargetRepository, IDbContextFactory dbContextFactory)
        {
            Logging.LogSection(LogSection._84_Intune, LogLevel.Info, "Interrupting Intune operations");
            using (var context = dbContextFactory.Create(418, "GenericScannerExtensions", "Interrupt"))
            {
                var scanningTargets = intuneScanningTargetRepository.GetByServerName(scanServer, context);
                foreach (IntuneScanningTarget target in scanningTargets)
                {
                    target.ScanNow = false;
                }
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Only called when TsysAssetTypeExclude is non-null. A device counts as excluded when the
        /// lookup by its type's numeric value returns anything.
        /// </summary>
        private bool IsAssetTypeExcluded(IntuneDevice device) => scanConfig.TsysAssetTypeExclude.GetData((int)GetAssetType(device.OperatingSystem, device.Model)) != null;
    }
}
