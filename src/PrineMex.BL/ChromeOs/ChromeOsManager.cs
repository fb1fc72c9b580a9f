/*
 * Persists ChromeOS devices returned by a scanning service agent as inventory assets.
 * SaveChromeOsDevices matches each scanned device to an existing asset, first by its stored device
 * record, then by MAC address, then by AssetUnique. Fresh values are merged in through the field
 * locks, and the asset and the device record are written, with newly inserted assets joining the
 * asset group with id 0. RescanAsset resolves one asset's ChromeOS record, RescanDevice picks the
 * first credential the agent accepts for that device, and the single-device result is saved
 * through the same context. Interrupt clears the ScanNow flag of a scan server's targets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.ChromeOs;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Utilities.HttpClient;
using PrineMex.DL.Toolkit;

namespace PrineMex.BL.ChromeOs
{
    /// <summary>
    /// Holds only the collaborators injected in the constructor, so instances keep no per-scan
    /// state; per-batch data such as the email lookup cache lives inside SaveChromeOsDevices.
    /// </summary>
    public sealed class ChromeOsManager : IChromeOsManager
    {
        readonly IChromeOsServiceAgent _chromeOsServiceAgent;
        readonly IChromeOsRepository _chromeOsRepository;
        readonly IAssetRepository _assetRepository;
        readonly IAssetGroupRepository _assetGroupRepository;
        readonly IScanConfig _scanConfig;
        readonly IDbContextFactory _dbContextFactory;
        readonly IDB _data;
        readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Each dependency is checked up front and a null one throws ArgumentNullException naming
        /// that parameter.
        /// </summary>
        public ChromeOsManager(IChromeOsServiceAgent chromeOsServiceAgent, IChromeOsRepository chromeOsRepository, IAssetRepository assetRepository, IAssetGroupRepository assetGroupRepository, IScanConfig scanConfig, IDbContextFactory dbContextFactory, IDB dB, IDateTimeService dateTimeService)
        {
            _chromeOsServiceAgent = chromeOsServiceAgent ?? throw new ArgumentNullException(nameof(chromeOsServiceAgent));
            _chromeOsRepository = chromeOsRepository ?? throw new ArgumentNullException(nameof(chromeOsRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _data = dB ?? throw new ArgumentNullException(nameof(dB));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Passes null as the device id, where RescanDevice passes a single device id to scan only
        /// that device.
        /// </summary>
        public List<Domain.ChromeOs.ChromeOs> ScanTarget(string user, string jsonServiceAccount)
        {
            return _chromeOsServiceAgent.ScanChromeOsDevices(user, jsonServiceAccount, null);
        }

        /// <summary>
        /// Uses the factory and repository passed in, not the injected ones; the cleared ScanNow
        /// flags are persisted only by the SaveChanges at the end.
        /// </summary>
        public void Interrupt(string scanServer, IChromeOsScanningTargetRepository chromeOsScanningTargetRepository, IDbContextFactory dbContextFactory)
        {
            LogError("Stopping the scan...");
            using (var context = dbContextFactory.Create())
            {
                foreach (var target in chromeOsScanningTargetRepository.GetByServerName(scanServer, context))
                    target.ScanNow = false;

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Checks the credential without a device id, unlike RescanDevice, which validates against
        /// one specific device.
        /// </summary>
        public CredentialCheckResult IsValidCredential(SystemCredential credential)
        {
            return _chromeOsServiceAgent.IsValidCredential(credential, null);
        }

        public List<Domain.ChromeOs.ChromeOs> SaveChromeOsDevices(List<Domain.ChromeOs.ChromeOs> chromeOsDevices, IDbContext dbContext)
        {
            // Falls back to true when the server cache or this server's entry is missing; the
            // value decides whether GetAsset copies the scanned State onto the stored custom
            // record.
            var active = _scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? true;
            try
            {
                // The caller's context is handed to ContextManager, so RescanDevice's save shares
                // the context of RescanAsset.
                using (var contextManager = new ContextManager(_dbContextFactory, dbContext, null))
                {
                    // One database timestamp is taken for the whole batch, so every LastChanged,
                    // Lastseen and Firstseen written below carries the same value.
                    var scanDateTime = _dateTimeService.GetDatabaseDateTime();

                    // The stored records for the scanned device ids are removed before the loop
                    // re-adds each scanned device, while the loaded list still supplies their
                    // linked assets to GetDbChromeOsDevice.
                    var dbChromeOsDevices = _chromeOsRepository.GetAllChromeOsByDeviceIds(chromeOsDevices.Select(device => device.DeviceId).ToList(), FetchType.Basic, contextManager.Context);

                    if (dbChromeOsDevices.Any())
                    {
                        var ids = dbChromeOsDevices.Select(device => device.Id).ToArray();
                        _chromeOsRepository.RemoveBy(device => ids.Contains(device.Id), null);
                    }

                    var newAssets = new List<Domain.Asset>();
                    // Keyed case-insensitively so each email is queried at most once per batch,
                    // misses included.
                    var ldapUsers = new Dictionary<string, (string userDomain, string userName)>(StringComparer.InvariantCultureIgnoreCase);

                    foreach (var c in chromeOsDevices)
                    {
                        // Must run before AssignLdapValues, because it gives every recent user the
                        // same LastChanged.
                        LogSection(scanDateTime, c);

                        // Only devices arriving without an asset are matched; GetAsset always
                        // invokes the CreateAsset lambda, so a fresh asset is built even when a
                        // stored one is found.
                        if (c.Asset == null)
                        {
                            var dbChromeOsDevice = GetDbChromeOsDevice(dbChromeOsDevices, c, contextManager.Context);
                            c.Asset = GetAsset(dbChromeOsDevice, () => CreateAsset(c, dbChromeOsDevice, scanDateTime, contextManager.Context), c.DeviceId, contextManager.Context, active, scanDateTime);
                        }

                        c.Asset.Uptime = GetActiveTime(c.ActiveTimeRanges);
                        AssignLdapValues(c, ldapUsers);
                        UpdateProgress(c.Asset, scanDateTime);

                        // An Id above zero marks an already stored asset; anything else is
                        // inserted and remembered for the group with id 0.
                        if (c.Asset.Id > 0)
                        {
                            _assetRepository.UpdateAndSave(c.Asset, contextManager.Context);
                        }
                        else
                        {
                            var inserted = _assetRepository.AddAndSave(c.Asset, contextManager.Context);
                            newAssets.Add(inserted);
                        }

                        // c.Asset is replaced with the instance AddOrUpdateAndSave returns, so the
                        // returned list carries that instance.
                        var asset = _assetRepository.AddOrUpdateAndSave(c.Asset, contextManager.Context);
                        _chromeOsRepository.AddAndSave(c, contextManager.Context);

                        c.Asset = asset;
                    }

                    // Runs once after the loop; with an empty list the group is still updated and
                    // saved.
                    AddToZeroGroup(newAssets, contextManager.Context);
                    contextManager.SaveChanges();
                }

                // Returns the same list it received, now mutated, so a non-empty input yields a
                // non-empty result for RescanDevice.
                return chromeOsDevices;
            }
            catch (Exception exception)
            {
                // Logged and rethrown, so callers see the failure; RescanAsset catches it and
                // returns false.
                LogError("Error saving chrome os devices", exception, LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Prefers the asset linked to a stored record with the same device id; otherwise any MAC
        /// leads to GetAssetFromMac, which checks both MACs itself; with no MAC at all it returns
        /// null.
        /// </summary>
        Asset GetDbChromeOsDevice(List<Domain.ChromeOs.ChromeOs> dbChromeOsDevices, Domain.ChromeOs.ChromeOs device, IDbContext dbContext)
        {
            var dbChromeOsDevice = dbChromeOsDevices.FirstOrDefault(x => x.DeviceId == device.DeviceId)?.Asset;
            if (dbChromeOsDevice != null) return dbChromeOsDevice;

            if (device.MacAddress != null)
            {
                return GetAssetFromMac(device, dbContext);
            }

            if (device.EthernetMacAddress != null)
            {
                return GetAssetFromMac(device, dbContext);
            }

            return null;
        }

        Asset GetAssetFromMac(Domain.ChromeOs.ChromeOs chromeOs, IDbContext dbContext)
        {
            Asset asset = null;

            // The wireless MAC is checked after the Ethernet MAC. When both are present, a found
            // wireless result replaces the Ethernet one.
            if (chromeOs.EthernetMacAddress != null)
            {
                asset = _assetRepository.GetAssetByMacAddress(chromeOs.EthernetMacAddress, dbContext);
            }

            if (chromeOs.MacAddress != null)
            {
                asset = _assetRepository.GetAssetByMacAddress(chromeOs.MacAddress, dbContext) ?? asset;
            }

            // No asset for either MAC means no match, and GetAsset then searches by AssetUnique.
            if (asset == null) return null;

            var dbChromeOs = _chromeOsRepository.GetChromeOsByAssetId(asset.Id, FetchType.None, dbContext);

            if (dbChromeOs == null) return asset;

            // An asset already linked to a different ChromeOS device id is rejected, so two
            // devices reporting the same MAC stay separate; for example, asset 12 found by MAC but
            // linked to device "A" yields null while scanning device "B".
            if (dbChromeOs.DeviceId != chromeOs.DeviceId) return null;

            return asset;
        }

        /// <summary>
        /// Takes the first range in list order that has an ActiveTime and divides it by 1000:
        /// ranges [null, 7200000, 3600000] give 7200. A null or empty list, or one without values,
        /// gives null.
        /// </summary>
        static decimal? GetActiveTime(List<ChromeOsActiveTimeRange> ranges)
        {
            var lastRange = ranges?.FirstOrDefault(x => x.ActiveTime.HasValue);

            if (lastRange?.ActiveTime == null) return null;

            return (decimal)lastRange.ActiveTime.Value / 1000;
        }

        /// <summary>
        /// Stamps the device and each child collection with the scan time; null collections are
        /// skipped.
        /// </summary>
        static void LogSection(DateTime scanDateTime, Domain.ChromeOs.ChromeOs device)
        {
            device.LastChanged = scanDateTime;
            device.ChromeOsTpms?.ForEach(tpm => tpm.LastChanged = scanDateTime);
            device.RecentUsers?.ForEach(user => user.LastChanged = scanDateTime);
            device.Volumes?.ForEach(volume => volume.LastChanged = scanDateTime);
            device.ActiveTimeRanges?.ForEach(timeRange => timeRange.LastChanged = scanDateTime);
        }

        /// <summary>
        /// Every asset inserted in this batch is appended to the group fetched with id 0.
        /// </summary>
        void AddToZeroGroup(List<Domain.Asset> newAssets, IDbContext dbContext)
        {
            var group = _assetGroupRepository.GetAssetGroupById(0, dbContext);
            group.Assets.AddRange(newAssets);
            _assetGroupRepository.UpdateAndSave(group, dbContext);
        }

        /// <summary>
        /// Refreshes all four timestamps and the scanning server and version; the ChromeOS flag is
        /// OR'ed in so flags set by other scanners stay.
        /// </summary>
        void UpdateProgress(Asset asset, DateTime scanDateTime)
        {
            asset.Lastseen = scanDateTime;
            asset.Lasttried = scanDateTime;
            asset.LastSaved = scanDateTime;
            asset.LastChanged = scanDateTime;
            asset.Scanserver = _scanConfig.ThisServer;
            asset.ServiceVersion = _scanConfig.ServiceVersion;
            asset.ScannedBy |= ScannedBy.CHROMEOS;
            // SiteId is used only when it parses as a decimal; otherwise SiteID keeps its current
            // value.
            if (decimal.TryParse(_scanConfig.SiteId, out var site))
            {
                asset.SiteID = site;
            }
        }

        /// <summary>
        /// Search order is the matched asset, then an asset whose AssetUnique equals the fresh one,
        /// then one whose AssetUnique equals the device id. Each stored field is merged through
        /// Utils.GetValueToAssign with the stored value, the fresh value and that field's lock
        /// flag.
        /// </summary>
        Asset GetAsset(Asset dbAsset, Func<Asset> refreshAssetFunc, string deviceId, IDbContext dbContext, bool active, DateTime scanDateTime)
        {
            var refreshedAsset = refreshAssetFunc.Invoke();

            var retVal = dbAsset ??
                         _assetRepository.GetAssetByAssetUnique(refreshedAsset.AssetUnique, dbContext) ??
                         _assetRepository.GetAssetByAssetUnique(deviceId, dbContext);

            if (retVal != null)
            {
                retVal.AssetName = Utils.GetValueToAssign(retVal.AssetName, refreshedAsset.AssetName, retVal.AssetNameLock, false);
                retVal.Assettype = Utils.GetValueToAssign(retVal.Assettype, refreshedAsset.Assettype, retVal.AssetTypeLock, false);

                // The address changes only when the stored one is blank and the fresh one is not,
                // or the stored one is public and the fresh one private; assets from CreateAsset
                // carry an empty IPAddress, so the first clause never holds for them.
                if (string.IsNullOrWhiteSpace(retVal.IPAddress) && !string.IsNullOrWhiteSpace(refreshedAsset.IPAddress) ||
                    IpTools.IsPublicIp(retVal.IPAddress) && IpTools.IsPrivateIp(refreshedAsset.IPAddress))
                {
                    retVal.IPAddress = refreshedAsset.IPAddress;
                    retVal.IPNumeric = refreshedAsset.IPNumeric;
                }

                retVal.SiteID = Utils.GetValueToAssign(retVal.SiteID, refreshedAsset.SiteID, true, false);
                retVal.Mac = Utils.GetValueToAssign(retVal.Mac, refreshedAsset.Mac, true, false);
                retVal.Description = Utils.GetValueToAssign(retVal.Description, refreshedAsset.Description, retVal.Descriptionlock, false);
                retVal.OScode = Utils.GetValueToAssign(retVal.OScode, refreshedAsset.OScode, true, false);
                retVal.Version = Utils.GetValueToAssign(retVal.Version, refreshedAsset.Version, true, false);
                retVal.Memory = Utils.GetValueToAssign(retVal.Memory, refreshedAsset.Memory, true, false);

                // Only the first custom record of each side is merged, and only when both sides
                // have one.
                if (retVal.AssetCustom != null && retVal.AssetCustom.Any() && refreshedAsset.AssetCustom != null && refreshedAsset.AssetCustom.Any())
                {
                    var assetCustom = retVal.AssetCustom[0];
                    var refreshedAssetCustom = refreshedAsset.AssetCustom[0];

                    // State is copied only when this server is configured active, or when that
                    // setting is missing.
                    if (active)
                        assetCustom.State = refreshedAssetCustom.State;

                    assetCustom.Manufacturer = Utils.GetValueToAssign(assetCustom.Manufacturer, refreshedAssetCustom.Manufacturer, assetCustom.ManufacturerLock, false);
                    assetCustom.Model = Utils.GetValueToAssign(assetCustom.Model, refreshedAssetCustom.Model, assetCustom.ModelLock, false);
                    assetCustom.SystemSku = Utils.GetValueToAssign(assetCustom.SystemSku, refreshedAssetCustom.SystemSku, assetCustom.LockSystemSku, true);
                    assetCustom.PurchaseDate = Utils.GetValueToAssign(assetCustom.PurchaseDate, refreshedAssetCustom.PurchaseDate, assetCustom.PurchaseDateLock, true);
                    assetCustom.Warrantydate = Utils.GetValueToAssign(assetCustom.Warrantydate, refreshedAssetCustom.Warrantydate, assetCustom.WarrantyDateLock, true);
                    assetCustom.Contact = Utils.GetValueToAssign(assetCustom.Contact, refreshedAssetCustom.Contact, assetCustom.ContactLock, true);
                    assetCustom.Model = Utils.GetValueToAssign(assetCustom.Model, refreshedAssetCustom.Model, assetCustom.ModelLock, false);
                    assetCustom.Serialnumber = Utils.GetValueToAssign(assetCustom.Serialnumber, refreshedAssetCustom.Serialnumber, assetCustom.SerialnumberLock, false);
                    assetCustom.Location = Utils.GetValueToAssign(assetCustom.Location, refreshedAssetCustom.Location, assetCustom.LocationLock, true);
                    assetCustom.Lastchanged = scanDateTime;
                }
            }
            else
            {
                // With no stored match the fresh, unsaved asset is returned and reaches the insert
                // branch when its Id is not above zero.
                retVal = refreshedAsset;
                LogError("FirstOrDefaultByAssetUnique: " + retVal.AssetUnique + ".", logLevel: LogLevel.Debug);
            }

            return retVal;
        }

        Asset CreateAsset(Domain.ChromeOs.ChromeOs chromeOs, Asset asset, DateTime scanDateTime, IDbContext dbContext)
        {
            // The name is AnnotatedAssetId when set, else "ChromeOS-" plus the serial number, else
            // "ChromeOS-" plus the device id; serial "ABC" without an annotation gives
            // "ChromeOS-ABC". Mac prefers the wireless address over the Ethernet one.
            var retVal = new Asset
            {
                AssetName = !string.IsNullOrEmpty(chromeOs.AnnotatedAssetId) ? chromeOs.AnnotatedAssetId : string.IsNullOrEmpty(chromeOs.SerialNumber) ? "ChromeOS-" + chromeOs.DeviceId : "ChromeOS-" + chromeOs.SerialNumber,
                LocationID = -1,
                Assettype = AssetTypes.ChromeOS,
                IPAddress = string.Empty,
                Mac = chromeOs.MacAddress ?? chromeOs.EthernetMacAddress,
                AssetUnique = GetAssetUnique(chromeOs, asset, dbContext),
            };

            // Lists both MACs when present, wireless first.
            List<AssetMacAddress> assetMacAddresses = new List<AssetMacAddress>();

            if (chromeOs.MacAddress != null)
            {
                assetMacAddresses.Add(new AssetMacAddress
                {
                    Mac = chromeOs.MacAddress
                });
            }

            if (chromeOs.EthernetMacAddress != null)
            {
                assetMacAddresses.Add(new AssetMacAddress
                {
                    Mac = chromeOs.EthernetMacAddress
                });
            }

            retVal.AssetMacAddresses = assetMacAddresses;

            if (chromeOs.SystemRamTotal.HasValue)
                retVal.Memory = (decimal?)((double?)(chromeOs.SystemRamTotal / 1048576.0));

            // Must come before the AssetCustom[0] assignments, because it creates that
            // single-entry list.
            SetAssetDefault(retVal, scanDateTime);

            retVal.AssetCustom[0].Manufacturer = "Google";
            retVal.AssetCustom[0].Serialnumber = chromeOs.SerialNumber;
            retVal.AssetCustom[0].Model = chromeOs.Model;
            retVal.AssetCustom[0].Location = chromeOs.AnnotatedLocation;

            retVal.Operatingsystems.Add(new Operatingsystem { Caption = "ChromeOS" });

            return retVal;
        }

        /// <summary>
        /// Precedence is the matched asset's AssetUnique, then the wireless MAC, then the Ethernet
        /// MAC, then the device id. A MAC is used only when no asset already has it as AssetUnique,
        /// so a device whose wireless MAC is taken but Ethernet MAC is free gets the Ethernet MAC.
        /// </summary>
        string GetAssetUnique(Domain.ChromeOs.ChromeOs chromeOs, Asset asset, IDbContext dbContext)
        {
            var assetUnique = chromeOs.DeviceId;

            if (asset != null && !string.IsNullOrEmpty(asset.AssetUnique))
            {
                assetUnique = asset.AssetUnique;
            }
            else if (!string.IsNullOrEmpty(chromeOs.MacAddress) && _assetRepository.GetAssetByAssetUnique(chromeOs.MacAddress, dbContext) == null)
            {
                assetUnique = chromeOs.MacAddress;
            }
            else if (!string.IsNullOrEmpty(chromeOs.EthernetMacAddress) && _assetRepository.GetAssetByAssetUnique(chromeOs.EthernetMacAddress, dbContext) == null)
            {
                assetUnique = chromeOs.EthernetMacAddress;
            }

            return assetUnique;
        }

        /// <summary>
        /// Replaces any existing custom list with one record whose State is 1.
        /// </summary>
        static void SetAssetDefault(Asset asset, DateTime scanDateTime)
        {
            asset.Firstseen = scanDateTime;
            asset.AssetTypeLock = false;
            asset.AssetCustom = new List<AssetCustom>() { new AssetCustom { State = 1 } };
            asset.ManualMAC = false;
        }

        void AssignLdapValues(Domain.ChromeOs.ChromeOs chromeOsDevice, IDictionary<string, (string userDomain, string userName)> ldapUsers)
        {
            if (chromeOsDevice.RecentUsers == null || !chromeOsDevice.RecentUsers.Any()) return;
            // All recent users share the LastChanged stamped by LogSection and OrderByDescending
            // is stable, so this picks the first recent user in list order.
            var userEmail = chromeOsDevice.RecentUsers.OrderByDescending(user => user.LastChanged).First().Email;

            if (string.IsNullOrWhiteSpace(userEmail))
            {
                return;
            }

            // A cached miss is stored as (null, null), so a hit can also set Userdomain and
            // Username to null.
            if (ldapUsers.TryGetValue(userEmail, out var ldapUser))
            {
                chromeOsDevice.Asset.Userdomain = ldapUser.userDomain;
                chromeOsDevice.Asset.Username = ldapUser.userName;
                return;
            }

            using (var dataTable = _scanConfig.SqlRepository.GetAdUserByEmail(_data, userEmail))
            {
                // Column 0 of the first row is read as the domain and column 1 as the user name;
                // an empty or null result is cached as a miss.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    chromeOsDevice.Asset.Userdomain = dataTable.Rows[0][0]?.ToString();
                    chromeOsDevice.Asset.Username = dataTable.Rows[0][1]?.ToString();
                    ldapUsers.Add(userEmail, (chromeOsDevice.Asset.Userdomain, chromeOsDevice.Asset.Username));
                }
                else
                {
                    ldapUsers.Add(userEmail, (null, null));
                }
            }
        }

        /// <summary>
        /// Every log message of this class goes through here, at Debug level unless another level
        /// is given.
        /// </summary>
        static void LogError(string message, Exception exception = null, LogLevel logLevel = LogLevel.Debug)
        {
            Logging.LogSection(Utilities.Logging.LogSection.ChromeOs, logLevel, exception, message);
        }

        /// <summary>
        /// Opens its own context, returns false when the asset or its ChromeOS record is missing,
        /// and saves once after the re-scan.
        /// </summary>
        public bool RescanAsset(int assetId)
        {
            LogError($"Starting a re-scan of asset with ID: {assetId}.");

            try
            {
                using (var contextManager = new ContextManager(_dbContextFactory, null, null))
                {
                    var asset = _assetRepository.FindById(assetId, contextManager.Context);

                    if (asset == null)
                    {
                        LogError($"The asset with ID: {assetId} is not found.");
                        return false;
                    }

                    var chromeOs = _chromeOsRepository.GetChromeOsByAssetId(assetId, FetchType.None, contextManager.Context);

                    if (chromeOs == null) return false;

                    var isScanned = RescanDevice(chromeOs, contextManager.Context);

                    contextManager.SaveChanges();
                    return isScanned;
                }
            }
            catch (Exception exception)
            {
                // Unlike SaveChromeOsDevices, errors are logged and turned into false instead of
                // rethrown.
                LogError($"Error re-scanning the asset with ID: {assetId}", exception, LogLevel.Error);
                return false;
            }
        }

        bool RescanDevice(Domain.ChromeOs.ChromeOs chromeOs, IDbContext dbContext)
        {
            LogError($"Re-scanning of ${chromeOs.AnnotatedAssetId} asset with ID: ${chromeOs.AssetId} in progress...");

            // FirstOrDefault enumerates lazily, so credentials are validated in order and checking
            // stops at the first one the agent reports as OK for this device.
            var credential = _scanConfig.CredentialManager.GetCredentialsForType(CredentialType.ChromeOS)
                .Select(x => x.ToSystemCredential())
                .FirstOrDefault(c => _chromeOsServiceAgent.IsValidCredential(c, chromeOs.DeviceId) == CredentialCheckResult.OK);

            if (credential == null)
            {
                LogError($"No valid credentials found for the device {chromeOs.AnnotatedAssetId} with ID {chromeOs.AssetId}.",logLevel: LogLevel.Information);
                return false;
            }

            var result = _chromeOsServiceAgent.ScanChromeOsDevices(credential.Username, credential.JsonKey, chromeOs.DeviceId);

            // Saves through the caller's context and reports success when the scan returned at
            // least one device.
            return SaveChromeOsDevices(result, dbContext).Any();
        }
    }
}
