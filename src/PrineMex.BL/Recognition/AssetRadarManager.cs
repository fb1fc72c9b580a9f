/*
 * Connects a passive network scanner to the database: it loads known devices and their
 * fingerprints, starts the scanner with them, stores each device the scanner reports and writes
 * back the devices and details flagged as dirty. A second path syncs the machine's live IPv4
 * interfaces into stored interface rows and restarts listening when a new interface name appears.
 * A third path reads per-server flags from a server cache to recheck or install the Pcap driver,
 * then decides whether AssetRadar is enabled. The IsDirty flags on the scanner's CaptureDetails
 * objects decide what the periodic sync writes, and they are cleared once a write succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Infrastructure;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Exceptions;
using Ralvorix.PassiveScanning;
using Ralvorix.PassiveScanning.Domain;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.DL;
using PrineMex.DL.Toolkit;
using PrineMex.IBL;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.Recognition;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using Logging = PrineMex.Utilities.Logging;
using IPv4AndMask = PrineMex.Utilities.BaseClasses.IPv4AndMask;


namespace PrineMex.BL.Recognition
{
    /// <summary>
    /// Most public methods open their own context through dbContextFactory. CleanOlderDevices and
    /// AddAssetAsAssetRadarDevice work on a context the caller passes in.
    /// </summary>
    public class AssetRadarManager : IAssetRadarManager
    {
        private readonly IAsServerManager asServerManager;
        private readonly ISystemUpdateRepository systemUpdateRepository;
        private readonly IScanConfig scanSettings;
        private readonly IAsServerRepository asServerRepository;
        private readonly IAssetRadarDeviceRepository assetRadarDeviceRepository;
        private readonly ISystemInitialNetworkInterfaceRepository systemInitialNetworkInterfaceRepository;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IDateTimeService dateTimeService;
        private readonly PcapInstallationManager pcapInstallationManager;
        private readonly IManufactorProvider manufactorProvider;
        private readonly IIpRescanner ipRescanner;
        private readonly IRecognitionManager recognitionManager;
        private readonly IPassiveScanner passiveScanner;
        /// <summary>
        /// Holds the result of the latest Pcap prerequisites check, and each check overwrites it.
        /// </summary>
        private AssetRadarPrerequisitesResult assetRadarPrerequisitesResult;

        /// <summary>
        /// A null dependency throws ArgumentNullException before the handler is attached, so a
        /// failed construction leaves no handler on the scanner.
        /// </summary>
        public AssetRadarManager(IAssetRadarDeviceRepository assetRadarDeviceRepository, ISystemInitialNetworkInterfaceRepository systemInitialNetworkInterfaceRepository, IAsServerRepository asServerRepository, IAsServerManager asServerManager, IScanConfig scanConfig, IPassiveScanner passiveScanner, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService, ISystemUpdateRepository systemUpdateRepository, IIpRescanner ipRescanner, IRecognitionManager recognitionManager, IManufactorProvider manufactorProvider)
        {
            this.asServerManager = asServerManager ?? throw new ArgumentNullException("asServerManager");
            this.systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException("systemUpdateRepository");
            this.scanSettings = scanConfig ?? throw new ArgumentNullException("scanConfig");
            this.asServerRepository = asServerRepository ?? throw new ArgumentNullException("asServerRepository");
            this.assetRadarDeviceRepository = assetRadarDeviceRepository ?? throw new ArgumentNullException("assetRadarDeviceRepository");
            this.systemInitialNetworkInterfaceRepository = systemInitialNetworkInterfaceRepository ?? throw new ArgumentNullException("systemInitialNetworkInterfaceRepository");
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
            this.recognitionManager = recognitionManager ?? throw new ArgumentNullException("recognitionManager");
            this.passiveScanner = passiveScanner ?? throw new ArgumentNullException("passiveScanner");
            this.manufactorProvider = manufactorProvider ?? throw new ArgumentNullException("manufactorProvider");
            // The handler is attached here once. SetupPassiveScannerListening detaches it before
            // attaching it again, so a single NewDeviceFound event calls the handler once.
            this.passiveScanner.NewDeviceFound += PassiveScanner_NewDeviceFound;
            // The Pcap manager is built here rather than injected, and both the prerequisite
            // checks and the silent driver install go through it.
            pcapInstallationManager = new PcapInstallationManager();
            this.ipRescanner = ipRescanner;
        }

        /// <summary>
        /// Opens a fresh context for the check and disposes it once the result has been passed to
        /// this server's row.
        /// </summary>
        public AssetRadarPrerequisitesResult PerformPrerequisites()
        {
            using (var context = dbContextFactory.Create())
            {
                return GetAndSaveAssetRadarPreRrequisites(context);
            }
        }

        public void StopListening()
        {
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "***Stop listening AssetRadarManager started.***");
            passiveScanner.StopListening();
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "***Stop listening AssetRadarManager finished.***");
        }

        /// <summary>
        /// Stops the scanner and then starts it again with devices and fingerprints freshly
        /// reloaded from the database, passing 60 as the DNS refresh interval.
        /// </summary>
        public void RestartListening()
        {
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "************************* PERFORM RESTART OF AssetRadar-component *************************");
            StopListening();
            StartListening(60);
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "************************* END RESTART OF AssetRadar-component *************************");
        }

        /// <summary>
        /// The cutoff is the database clock minus numberOfDays, so 30 removes devices older than
        /// the same moment thirty days earlier, and a negative value moves the cutoff into the
        /// future. The ContextManager wraps the caller's context and is disposed in finally even
        /// when the removal throws.
        /// </summary>
        public void CleanOlderDevices(int numberOfDays, IDbContext context)
        {
            var cManager = new ContextManager(dbContextFactory, context);
            try
            {
                var removeBeforeTime = dateTimeService.GetDatabaseDateTime().AddDays(-numberOfDays);
                assetRadarDeviceRepository.RemoveOlderThanAndSave(removeBeforeTime, cManager.Context);
            }
            finally
            {
                cManager.Dispose();
            }
        }

        /// <summary>
        /// Any exception, including a failed connection, is logged and reported as disabled, so
        /// callers only ever get true or false.
        /// </summary>
        public bool IsAssetRadarEnabled()
        {
            try
            {
                // One connection backs both the context and the server cache refresh in
                // PerformNetworkRadarChecks, and both are disposed when the check returns.
                using (var sqlCon = DL.Infrastructure.DB.Instance.NewDbConnection(scanSettings.ConnectionString))
                {
                    using (var context = dbContextFactory.Create(sqlCon))
                    {
                        return PerformNetworkRadarChecks(context, sqlCon);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, ex, "************************* AssetRadar exception while checking if enabled *************************");
                return false;
            }
        }

        /// <summary>
        /// Installer errors are logged and turned into false.
        /// InstallRadarDriverAndHandleSideEffects branches on this flag.
        /// </summary>
        public bool InstallPcapDriverSilently()
        {
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "************************* Starting to install pcap driver *************************");
            try
            {
                pcapInstallationManager.InstallPcapDriverSilently();
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "************************* End of install pcap driver *************************");
                return true;
            }
            catch (Exception ex)
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, ex, "************************* Error installing pcap driver *************************");
            }

            return false;
        }

        /// <summary>
        /// Order matters: known devices are loaded first, then the MAC addresses of interfaces
        /// flagged EnabledForAssetRadar, and only then is the scanner started with both.
        /// </summary>
        public void StartListening(int dnsRefreshInterval)
        {
            Dictionary<string, CaptureDetails> existingDevicesByMac = GetExistingDevices();
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "*** Listen for new Asset Radar devices with all known macs ***");

            List<string> networkInterfacesMacAddresses;
            // This is an IDbConnection despite the variable name. GetNetworkInterfaces only uses
            // it when the interface cache returns no items.
            using (var context = DL.Infrastructure.DB.Instance.NewDbConnection(scanSettings.ConnectionString))
            {
                // Each interface flagged EnabledForAssetRadar contributes its MacAddress as
                // stored, and a null value is passed on as is.
                networkInterfacesMacAddresses = GetNetworkInterfaces(context).Where(x => x.EnabledForAssetRadar).Select(x => x.MacAddress).ToList();
            }
            SetupPassiveScannerListening(existingDevicesByMac, dnsRefreshInterval, networkInterfacesMacAddresses);
        }

        public void SyncInterfaces(IDbConnection starterSqLcon, bool firstRunWizardPassed)
        {
            this.SyncInterfacesBase(starterSqLcon, firstRunWizardPassed);
        }

        /// <summary>
        /// Adds the asset as an AssetRadar device, or updates the existing device with the same mac. The ipv6 address is optional.
        /// </summary>
        public void AddAssetAsAssetRadarDevice(Asset asset, IDbContext context, string ipV6Address = null)
        {
            // When Mac is null but the asset carries MAC address rows, the first row's Mac is
            // copied onto the asset itself, so the asset passed in is changed. Otherwise Mac is
            // left as it is.
            if (asset.Mac == null && !asset.AssetMacAddresses.IsNotAny())
            {
                asset.Mac = asset.AssetMacAddresses.Select(x => x.Mac).First();
            }
            // Only the first device with that MAC is used, and any further matches are left
            // untouched.
            var device = assetRadarDeviceRepository.GetAssetRadarDevicesByMac(context, asset.Mac).FirstOrDefault();
            if (device == null)
            {
                device = CreateAssetRadarDevice(asset, ipV6Address);
                assetRadarDeviceRepository.AddAndSave(device, context);
            }
            else
            {
                // An existing device gets the database time as LastSeen and is flagged dirty. Its
                // address and name fields are then overwritten from the asset, so leaving
                // ipV6Address out clears a stored IPv6 address.
                device.LastSeen = dateTimeService.GetDatabaseDateTime();
                device.IsDirty = true;
                UpdateAssetRadarDeviceValues(device, asset, ipV6Address);
                assetRadarDeviceRepository.UpdateAndSave(device, context);
            }
        }

        /// <summary>
        /// Writes the devices and details changed by the passive scanner to the database.
        /// </summary>
        public void SynchronizeExistingDevices()
        {
            // Database update and concurrency failures restart listening, so the scanner is given
            // data reloaded from the database. Other errors are only logged. In both cases the
            // dirty flags stay set, because MarkAllAssetRadarDevicesAsClean is not reached when a
            // save throws.
            try
            {
                UpdateExistingDevices();
            }
            catch (DbUpdateException)
            {
                RecoverFromDatabaseException();
            }
            catch (UpdateConcurrencyException)
            {
                RecoverFromDatabaseException();
            }
            catch (Exception ex)
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Error, ex, "AssetRadarManager::SynchronizeExistingDevices failed!");
            }
        }

        /// <summary>
        /// The manufacturer comes from the asset's first AssetCustom entry. When that list is null
        /// or empty, or the entry has no manufacturer, it is looked up from the MAC address.
        /// </summary>
        private AssetRadarDevice CreateAssetRadarDevice(Asset asset, string ipV6Address)
        {
            List<AssetCustom> assetCustom = asset.AssetCustom;
            var assetCustomItem = assetCustom != null
                ? assetCustom.FirstOrDefault()
                : null;
            var manufacturer = assetCustomItem?.Manufacturer;
            if (string.IsNullOrEmpty(manufacturer))
            {
                manufacturer = manufactorProvider.GetManufacturerFromMacAddress(asset.Mac);
            }

            // Missing times fall back in order. With Firstseen set and Lastseen null, LastSeen
            // takes Firstseen. With both null, both take the database time.
            var device = new AssetRadarDevice(dateTimeService.GetDatabaseDateTime())
            {
                MacAddress = asset.Mac,
                Manufacturer = manufacturer,
                FirstSeen = asset.Firstseen ?? dateTimeService.GetDatabaseDateTime(),
                LastSeen = asset.Lastseen ?? asset.Firstseen ?? dateTimeService.GetDatabaseDateTime()
            };
            // The address, server and name fields are filled by the same helper used for updates,
            // so new and updated devices get them the same way.
            UpdateAssetRadarDeviceValues(device, asset, ipV6Address);
            return device;
        }

        /// <summary>
        /// Copies every field unconditionally, including nulls, so a null value on the asset
        /// overwrites a stored one.
        /// </summary>
        private static void UpdateAssetRadarDeviceValues(AssetRadarDevice device, Asset asset, string ipV6Address)
        {
            device.Ipv4Address = asset.IPAddress;
            device.Ipv6Address = ipV6Address;
            device.ScanServer = asset.Scanserver;
            device.DeviceName = asset.AssetName;
            device.DomainName = asset.Domain;
        }

        /// <summary>
        /// Listen is called before the handler is re-attached. NetworkMessages is read after Listen
        /// so that the log shows the interfaces actually being listened on.
        /// </summary>
        private void SetupPassiveScannerListening(Dictionary<string, CaptureDetails> existingDevicesByMac, int dnsRefreshInterval, List<string> networkInterfacesMacAddresses)
        {
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "Listen called");
            passiveScanner.Listen(existingDevicesByMac, dnsRefreshInterval, networkInterfacesMacAddresses);
            // The handler is detached first, so it stays attached exactly once. See the note in
            // the constructor.
            passiveScanner.NewDeviceFound -= PassiveScanner_NewDeviceFound;
            passiveScanner.NewDeviceFound += PassiveScanner_NewDeviceFound;
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug,
                "Listening on : " + Environment.NewLine + string.Join(Environment.NewLine, passiveScanner.NetworkMessages));
        }

        private Dictionary<string, CaptureDetails> GetExistingDevices()
        {
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "*** Get existing devices ***");
            // One timestamp serves both as the base for the five-day cutoff and as the time given
            // to every mapped device.
            var existingFromTime = dateTimeService.GetDatabaseDateTime();

            Dictionary<string, CaptureDetails> existingDevicesByMac;
            using (ContextManager cManager = new ContextManager(dbContextFactory))
            {
                // Devices are keyed by MAC. ToDictionary throws ArgumentException if two returned
                // devices share a MAC, and ArgumentNullException for a null MAC.
                existingDevicesByMac = assetRadarDeviceRepository.GetExistingDevices(cManager.Context, existingFromTime.AddDays(-5)).ToDictionary(keySelector: assetRadarDevice => assetRadarDevice.MacAddress, elementSelector: device => AssetRadarDevice.MapToCaptureDetails(device, existingFromTime));
                FetchAllCaptureDetailsByMac(cManager, existingDevicesByMac);
            }
            return existingDevicesByMac;
        }

        /// <summary>
        /// All fingerprints are fetched in one call and then matched to each device by MAC, so the
        /// work grows with devices times fingerprints. Fingerprints whose MAC is not a key are not
        /// attached. Matching uses string ==, so the letter case must agree.
        /// </summary>
        private void FetchAllCaptureDetailsByMac(ContextManager cManager, Dictionary<string, CaptureDetails> existingDevicesByMac)
        {
            IList<DeviceFingerPrint> deviceDetails = recognitionManager.FetchAllFingerPrints(cManager.Context);
            foreach (var capturedetails in existingDevicesByMac.Values)
            {
                capturedetails.DetailsData.AddRange(deviceDetails.Where(x => x.MacAddress == capturedetails.MacAddress).Select(DeviceFingerPrint.MapToCaptureDetails));
            }
        }

        /// <summary>
        /// Writes only when the scanner holds at least one device. An empty DevicesByMac just logs.
        /// </summary>
        private void UpdateExistingDevices()
        {
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "*** Check and update existing devices ***");
            if (passiveScanner.DevicesByMac.Any())
            {
                AddModifiedDevices();
            }
            else
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "-- [Update devices]: No devices -- ");
            }
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "*** End updating existing devices* **");
        }

        /// <summary>
        /// The dirty devices are copied into a list first, so the set is fixed before any write.
        /// All updates go into one context and are saved together by SaveChanges. The flags are
        /// cleared only after that save returns.
        /// </summary>
        private void AddModifiedDevices()
        {
            List<CaptureDetails> dirtyDevices = GetOrderedDirtyDevices().ToList();
            using (ContextManager cManager = new ContextManager(dbContextFactory))
            {
                foreach (var device in dirtyDevices)
                {
                    AddModifiedDevice(device, cManager);
                }
                cManager.SaveChanges();
            }
            MarkAllAssetRadarDevicesAsClean();
        }

        /// <summary>
        /// Clears IsDirty on every device and detail the scanner holds, not just those written, so
        /// only flags set afterwards lead to a write.
        /// </summary>
        private void MarkAllAssetRadarDevicesAsClean()
        {
            foreach (CaptureDetails device in passiveScanner.DevicesByMac.Values)
            {
                device.IsDirty = false;
                foreach (var detail in device.DetailsData)
                {
                    detail.IsDirty = false;
                }
            }
        }

        /// <summary>
        /// Device rows are staged with Update and not saved here. Each dirty detail goes to
        /// recognitionManager with the device's MAC, using the shared context.
        /// </summary>
        private void AddModifiedDevice(CaptureDetails device, ContextManager cManager)
        {
            AssetRadarDevice arDevice = AssetRadarDevice.MapFromCaptureDetails(device);
            if (device.IsDirty)
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "[Update device] device dirty, devicename: " + device.DeviceName + ", device MAC: " + device.MacAddress + " ");
                assetRadarDeviceRepository.Update(arDevice, cManager.Context);
            }
            var dirtyDetails = device.DetailsData.Where((x) => x.IsDirty);
            foreach (var data in dirtyDetails)
            {
                recognitionManager.UpdateDeviceData(data, device.MacAddress, cManager.Context);
            }
        }

        /// <summary>
        /// Selects devices flagged dirty. The sequence is lazy, and AddModifiedDevices materializes
        /// it before writing.
        /// </summary>
        private IEnumerable<CaptureDetails> GetOrderedDirtyDevices()
        {
            var devicesByMac = passiveScanner.DevicesByMac.Values;

            return devicesByMac.Where(x => x.IsDirty);
        }

        /// <summary>
        /// Used for database update and concurrency failures. A full restart reloads devices and
        /// fingerprints from the database.
        /// </summary>
        private void RecoverFromDatabaseException()
        {
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Error, "Database exception during update existing devices, going to restart listen");
            RestartListening();
        }

        /// <summary>
        /// Stores the Pcap check result. When a row exists for this server, it passes the outcome
        /// to ToggleAssetRadarCompatibility along with the database time. Without a row the result
        /// is still returned, but nothing is written.
        /// </summary>
        private AssetRadarPrerequisitesResult GetAndSaveAssetRadarPreRrequisites(IDbContext context)
        {
            assetRadarPrerequisitesResult = GetAssetRadarPreRrequisites();

            AsServer asServer = asServerRepository.GetAsServerByServerName(scanSettings.ThisServer, context);
            if (asServer != null)
            {
                var toggled = asServerRepository.ToggleAssetRadarCompatibility(asServer, context, dateTimeService.GetDatabaseDateTime(), assetRadarPrerequisitesResult.Success);
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, string.Format("[Perform prerequisites] -- Toggled {0} as x86-compatible server ({1})", scanSettings.ThisServer, toggled));
            }
            return assetRadarPrerequisitesResult;
        }

        /// <summary>
        /// startListening only decides whether DisableCheckAssetRadarCompatibilityNow is called.
        /// CheckMachineForUpdate passes true, while the driver install path passes false. The
        /// prerequisites check and the cache refresh run in both cases.
        /// </summary>
        private void DisableAssetRadarAndUpdateCache(IDbContext context, bool startListening)
        {
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "[Prerequisites] disable AssetRadar because of PreRequisites, update cache, stop Listen");
            GetAndSaveAssetRadarPreRrequisites(context);
            if (startListening)
            {
                asServerManager.DisableCheckAssetRadarCompatibilityNow(scanSettings.ThisServer, context);
            }
            systemUpdateRepository.UpdateCacheItems(context, Domain.Enums.SystemUpdate.AssetRadar);
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "[PrerequisitesCheck] disable AssetRadar DONE");
        }

        private AssetRadarPrerequisitesResult GetAssetRadarPreRrequisites()
        {
            // Success is true only when an installation is found and its state is Installed. A
            // missing installation or any other state gives false.
            var result = new AssetRadarPrerequisitesResult { Success = false };

            var installedPcapInstallation = pcapInstallationManager.GetPcapInstallation();
            if (installedPcapInstallation == null || installedPcapInstallation.InstallState != PcapInstallationState.Installed)
            {
                result.Success = false;
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, $"Performed check if Pcap driver installed, result: {installedPcapInstallation}");
            }
            else
            {
                result.Success = true;
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, $"Performed check if Pcap driver installed, result: {installedPcapInstallation}");
            }

            return result;
        }

        /// <summary>
        /// The install flag is cleared and the cache refreshed whatever the outcome, so a failed
        /// install is not retried on the next check. Only a successful install reruns the
        /// prerequisites check, which writes the new result to the server row.
        /// </summary>
        private void InstallRadarDriverAndHandleSideEffects(IDbContext context)
        {
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "Installing radar driver requested, going to silently install Pcap.");
            bool success = InstallPcapDriverSilently();
            asServerManager.DisableInstallRadarDriverNow(scanSettings.ThisServer, context);
            systemUpdateRepository.UpdateCacheItems(context, Domain.Enums.SystemUpdate.AssetRadar);
            if (success)
            {
                DisableAssetRadarAndUpdateCache(context, false);
            }
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, $"***Installing radar driver requested, result: {success}");
        }

        /// <summary>
        /// All exceptions are caught and logged, so a failure while storing one device does not
        /// propagate back into the scanner that raised the event. Devices with a null, empty or
        /// whitespace MAC are ignored.
        /// </summary>
        private void PassiveScanner_NewDeviceFound(object sender, NewDeviceEventArgs e)
        {
            try
            {
                CaptureDetails device = e.Device;
                if (device != null && !string.IsNullOrWhiteSpace(device.MacAddress))
                {
                    HandleNewDevice(device);
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, ex, "NewDeviceHandler has exception");
            }
        }

        /// <summary>
        /// The database write runs in its own ContextManager, which is disposed before the rescan
        /// is requested, so the rescan never shares that context.
        /// </summary>
        private void HandleNewDevice(CaptureDetails capturedetails)
        {
            LogCaptureDetailsToWrite(capturedetails);
            var macAddressBlackList = scanSettings.MacAddressBlackListFilter;
            // Blacklisted devices are neither stored nor rescanned.
            if (!macAddressBlackList.IsMatch(capturedetails.MacAddress))
            {
                using (ContextManager cManager = new ContextManager(dbContextFactory))
                {
                    InsertOrUpdateAssetRadarDevice(capturedetails, cManager);
                }
                MarkAssetAsAssetRadarWhenDiscoveredByDhcp(capturedetails);
            }
            else
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, $"Mac ({capturedetails.MacAddress}) is blacklisted from AssetRadar registration, not going to store it.");
            }
        }

        /// <summary>
        /// Looks up the device by MAC and takes the first match. An existing row keeps its device
        /// fields and only receives the new detail data, while an unknown MAC creates a row.
        /// </summary>
        private void InsertOrUpdateAssetRadarDevice(CaptureDetails device, ContextManager cManager)
        {
            var assetRadarDevice = assetRadarDeviceRepository.GetAssetRadarDevicesByMac(cManager.Context, device.MacAddress).FirstOrDefault();
            if (assetRadarDevice != null)
            {
                UpdateExistingAssetRadarDevice(device, assetRadarDevice, cManager);
            }
            else
            {
                AddNewRadarDeviceToDb(device, cManager);
            }
        }

        /// <summary>
        /// The saved device's DeviceId and each saved fingerprint's Id are copied back onto the
        /// in-memory capture objects, so those objects carry the ids of the stored rows.
        /// </summary>
        private void AddNewRadarDeviceToDb(CaptureDetails device, ContextManager cManager)
        {
            AssetRadarDevice newDevice = AssetRadarDevice.MapFromCaptureDetails(device);
            newDevice = assetRadarDeviceRepository.AddAndSave(newDevice, cManager.Context);
            device.DeviceId = newDevice.DeviceId;
            foreach (CaptureDetailsData captureDetailsData in device.DetailsData)
            {
                DeviceFingerPrint fingerPrint = recognitionManager.AddDeviceData(DeviceFingerPrint.MapFromCaptureDetails(dateTimeService, captureDetailsData, device.MacAddress), cManager.Context);
                captureDetailsData.Id = fingerPrint.Id;
            }
            LogNewAssetRadarDevice(newDevice);
        }

        /// <summary>
        /// Copies the stored DeviceId onto the capture object and hands each detail to
        /// AddDeviceData together with the MAC. Unlike the insert path, no ids are copied back from
        /// that call.
        /// </summary>
        private void UpdateExistingAssetRadarDevice(CaptureDetails device, AssetRadarDevice existingDevice, ContextManager cManager)
        {
            LogExistingAssetRadarDevice(existingDevice);
            device.DeviceId = existingDevice.DeviceId;
            foreach (CaptureDetailsData data in device.DetailsData)
            {
                recognitionManager.AddDeviceData(data, device.MacAddress, cManager.Context);
            }
        }

        /// <summary>
        /// Blank or whitespace scan server, name and address values are logged as empty text.
        /// </summary>
        private static void LogNewAssetRadarDevice(AssetRadarDevice device)
        {
            StringBuilder deviceDetails = new StringBuilder();
            deviceDetails.Append("[New device] Add AssetRadarDevice: ScanServer=" + (!string.IsNullOrWhiteSpace(device.ScanServer) ? device.ScanServer : string.Empty) + ", ");
            deviceDetails.Append("DeviceName=" + (!string.IsNullOrWhiteSpace(device.DeviceName) ? device.DeviceName : string.Empty) + ", ");
            deviceDetails.Append("Ip=" + (!string.IsNullOrWhiteSpace(device.Ipv4Address) ? device.Ipv4Address : string.Empty) + ", ");
            deviceDetails.Append("MAC=" + device.MacAddress + " ");
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, deviceDetails.ToString());
        }

        /// <summary>
        /// LastSeen is formatted with the current thread's culture, which PerformNetworkRadarChecks
        /// may have set to invariant.
        /// </summary>
        private static void LogExistingAssetRadarDevice(AssetRadarDevice device)
        {
            StringBuilder deviceDetails = new StringBuilder("Existing AssetRadarDevice => ");
            deviceDetails.Append(string.Format("DeviceId={0}, ", device.DeviceId));
            deviceDetails.Append("DeviceName=" + (!string.IsNullOrWhiteSpace(device.DeviceName) ? device.DeviceName : string.Empty) + ", ");
            deviceDetails.Append("ScanServer=" + (!string.IsNullOrWhiteSpace(device.ScanServer) ? device.ScanServer : string.Empty) + ", ");
            deviceDetails.Append(string.Format("LastSeen={0} ", device.LastSeen));
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, deviceDetails.ToString());
        }

        /// <summary>
        /// Requires the status to be exactly On, while PerformNetworkRadarChecks and
        /// RestartListeningIfNeeded accept any status other than Off. Devices without an IP address
        /// are stored but not rescanned.
        /// </summary>
        private void MarkAssetAsAssetRadarWhenDiscoveredByDhcp(CaptureDetails device)
        {
            bool isThisAServerEnabledForAssetRadar = scanSettings.TsysAsServersCache.ThisServer.IsAssetRadarEnabled == AssetRadarScanEnabledStatus.On;
            bool isDeviceIpDefined = !string.IsNullOrWhiteSpace(device.IpAddress);
            if (isThisAServerEnabledForAssetRadar && isDeviceIpDefined)
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "Server is enabled for AssetRadar and got a new device (mac: " + device.MacAddress + ") with IP (" + device.IpAddress + "), trying to rescan IP!");
                ipRescanner.RescanIP(device.IpAddress);
            }
        }

        /// <summary>
        /// InventoryType shows the name of the passive scanner that reported the device.
        /// </summary>
        private static void LogCaptureDetailsToWrite(CaptureDetails device)
        {
            StringBuilder deviceDetails = new StringBuilder();
            deviceDetails.Append("[New device callback] InventoryType=" + (!string.IsNullOrWhiteSpace(device.PassiveScannerName) ? device.PassiveScannerName : string.Empty) + ", ");
            deviceDetails.Append("DeviceName=" + (!string.IsNullOrWhiteSpace(device.DeviceName) ? device.DeviceName : string.Empty) + ", ");
            deviceDetails.Append("Ip=" + (!string.IsNullOrWhiteSpace(device.IpAddress) ? device.IpAddress : string.Empty) + ", ");
            deviceDetails.Append("MAC=" + device.MacAddress + " ");
            Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, deviceDetails.ToString());
        }

        /// <summary>
        /// Interfaces are keyed by name, ignoring case. Only interfaces that are up are read, and
        /// those whose description contains Hyper-V Virtual Ethernet Adapter are skipped. An
        /// interface with no IPv4 address that has a mask adds nothing to the result.
        /// </summary>
        private List<SystemInitialNetworkInterface> GetLocalMachineNetworkInterfaces(string scanserver)
        {
            var systemInitialNetworkInterfaces = new Dictionary<string, SystemInitialNetworkInterface>(StringComparer.InvariantCultureIgnoreCase);
            foreach (NetworkInterface network in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (network.OperationalStatus == OperationalStatus.Up && network.Description.IndexOf("Hyper-V Virtual Ethernet Adapter", StringComparison.InvariantCultureIgnoreCase) < 0)
                {
                    MapNetworkInterfacesToIpAdresses(systemInitialNetworkInterfaces, network, scanserver);
                }
            }
            return systemInitialNetworkInterfaces.Values.ToList();
        }

        /// <summary>
        /// An interface whose name is already in the dictionary is skipped and logged. Otherwise
        /// each of its unicast addresses is offered in turn.
        /// </summary>
        private void MapNetworkInterfacesToIpAdresses(IDictionary<string, SystemInitialNetworkInterface> systemInitialNetworkInterfaces, NetworkInterface network, string scanserver)
        {
            if (!systemInitialNetworkInterfaces.ContainsKey(network.Name))
            {
                var ipProperties = network.GetIPProperties();
                foreach (var unicastIpInfo in ipProperties.UnicastAddresses)
                {
                    MapNetworkInterfaceToIpAdress(unicastIpInfo, network, scanserver, systemInitialNetworkInterfaces);
                }
            }
            else
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "RecognitionService->GetLocalMachineNetworkInterfaces() Current interface: " + network.Name + " NIC is already in the list.");
            }
        }

        private void MapNetworkInterfaceToIpAdress(UnicastIPAddressInformation unicastIpInfo, NetworkInterface network, string scanserver, IDictionary<string, SystemInitialNetworkInterface> systemInitialNetworkInterfaces)
        {
            var systemInitialNetworkInterface = MapNetworkInterface(unicastIpInfo, network, scanserver);

            if (systemInitialNetworkInterface != null && !systemInitialNetworkInterfaces.ContainsKey(systemInitialNetworkInterface.Name))
            {
                // When an adapter has several IPv4 addresses with masks, only the first one is
                // kept, because the name is already a key by then.
                systemInitialNetworkInterfaces.Add(systemInitialNetworkInterface.Name, systemInitialNetworkInterface);
            }
        }

        /// <summary>
        /// Only IPv4 addresses with a mask produce an interface. IPv6 and mask-less addresses
        /// return null, which the caller ignores. LastChanged uses UTC time, while the device times
        /// in this class use the database clock.
        /// </summary>
        private SystemInitialNetworkInterface MapNetworkInterface(UnicastIPAddressInformation unicastIpInfo, NetworkInterface network, string scanserver)
        {
            if (unicastIpInfo.IPv4Mask != null && unicastIpInfo.Address.AddressFamily == AddressFamily.InterNetwork)
            {
                var newInterface = new SystemInitialNetworkInterface
                {
                    Name = network.Name,
                    Description = network.Description,
                    SystemInterfaceId = network.Id,
                    ScanServer = scanserver,
                    LastChanged = dateTimeService.GetUtcDateTime()
                };
                MapMoreInformation(newInterface, unicastIpInfo, network);

                return newInterface;
            }

            return null;
        }

        /// <summary>
        /// IpMachine is the address converted to a number and back. MacAddress is the string from
        /// GetPhysicalAddress, or null when that string is empty. EnabledForAssetRadar is false
        /// when the lowercased description contains virtual ethernet, and also when the description
        /// is null, because null compared with false yields false.
        /// </summary>
        private static void MapMoreInformation(SystemInitialNetworkInterface systemInitialNetworkInterface, UnicastIPAddressInformation unicastIpInfo, NetworkInterface network)
        {
            var ipMask = new IPv4AndMask
            {
                IPv4Address = unicastIpInfo.Address,
                SubnetMask = unicastIpInfo.IPv4Mask
            };
            Tuple<uint, uint> range = GetIPAddressRange(ipMask);
            uint numericalIp = ipMask.IPv4Address.IPAddressToNumber();

            systemInitialNetworkInterface.IpStart = range.Item1.NumberToIPAddress();
            systemInitialNetworkInterface.IpEnd = range.Item2.NumberToIPAddress();

            systemInitialNetworkInterface.IpSubnet = unicastIpInfo.IPv4Mask?.ToString();
            systemInitialNetworkInterface.IpMachine = numericalIp.NumberToIPAddress();
            systemInitialNetworkInterface.MacAddress = !network.GetPhysicalAddress().ToString().IsNullOrEmpty() ? network.GetPhysicalAddress().ToString() : null;
            systemInitialNetworkInterface.EnabledForAssetRadar = network.Description?.ToLowerInvariant().Contains("virtual ethernet") == false;
        }

        private static Tuple<uint, uint> GetIPAddressRange(IPv4AndMask networkAddress)
        {
            var subnetAddress = networkAddress.IPv4Address.GetNetworkAddress(networkAddress.SubnetMask);
            var broadcastAddress = networkAddress.IPv4Address.GetBroadcastAddress(networkAddress.SubnetMask);

            uint start = subnetAddress.IPAddressToNumber() + 1; // increment by one to skip network address value
            uint end = broadcastAddress.IPAddressToNumber() - 1; // decrement by one to skip broadcast address value

            if (end < start)
            {
                var temp = end;
                end = start;
                start = temp;
            }

            return new Tuple<uint, uint>(start, end);
        }

        /// <summary>
        /// Returns null when nothing matches or when the lookup throws, and the throw is logged.
        /// </summary>
        private static SystemInitialNetworkInterface MatchingInterface(IEnumerable<SystemInitialNetworkInterface> currentInterfaces, SystemInitialNetworkInterface localInterface)
        {
            SystemInitialNetworkInterface matchingInterface = null;
            try
            {
                // Rows are matched on the system interface id. SystemInitialNetworkInterface does not
                // override Equals, so the caller updates every matched row with the current details.
                matchingInterface = currentInterfaces.FirstOrDefault(x => x.SystemInterfaceId == localInterface.SystemInterfaceId);
            }
            catch (Exception ex)
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, ex, "Error getting initial network interface");
            }

            return matchingInterface;
        }

        /// <summary>
        /// Runs only when no interface rows exist yet. Each interface is written through the raw
        /// connection and SqlRepository, with the enabled flag false for descriptions that contain
        /// virtual ethernet.
        /// </summary>
        private void InsertLocalMachineNetworkInterfaces(IEnumerable<SystemInitialNetworkInterface> currentLocalMachineNetworkInterfaceList, IDbConnection connection)
        {
            foreach (var intf in currentLocalMachineNetworkInterfaceList)
            {
                scanSettings.SqlRepository.InsertInitialNetworkInterface(DL.Infrastructure.DB.Instance, connection, intf, !intf.Description.ToLowerInvariant().Contains("virtual ethernet"));
            }
        }

        /// <summary>
        /// Errors are logged and swallowed, so one failed insert does not stop the remaining
        /// interfaces.
        /// </summary>
        private void InsertLocalMachineNetworkInterface(SystemInitialNetworkInterface localInterface, IDbContext context)
        {
            try
            {
                systemInitialNetworkInterfaceRepository.AddAndSave(localInterface, context);
            }
            catch (Exception ex)
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, ex, "InsertInitialNetworkInterface");
            }
        }

        /// <summary>
        /// Unmatched local interfaces are inserted and differing ones are updated. Stored rows with
        /// no local match are left alone here.
        /// </summary>
        private void SyncDbLocalMachineNetworkInterfaces(IEnumerable<SystemInitialNetworkInterface> currentLocalMachineNetworkInterfaceList, IList<SystemInitialNetworkInterface> currentInterfaces, IDbContext context)
        {
            foreach (var localInterface in currentLocalMachineNetworkInterfaceList)
            {
                var matchedInterface = MatchingInterface(currentInterfaces, localInterface);
                if (matchedInterface == null)
                { // current local machine is not available -> Add it
                    InsertLocalMachineNetworkInterface(localInterface, context);
                }
                else if (!matchedInterface.Equals(localInterface))
                { // differences between current local machine and previous state
                    UpdateLocalMachineInterface(localInterface, matchedInterface, context);
                }
            }
        }

        /// <summary>
        /// Copies the local details onto the matched row and stamps LastChanged with UTC time
        /// before saving. A failure is logged, and the caller's loop continues.
        /// </summary>
        private void UpdateLocalMachineInterface(SystemInitialNetworkInterface localInterface, SystemInitialNetworkInterface matchedInterface, IDbContext context)
        {
            try
            {
                matchedInterface.UpdateSystemInitialNetworkInterface(localInterface);
                matchedInterface.LastChanged = dateTimeService.GetUtcDateTime();
                systemInitialNetworkInterfaceRepository.UpdateAndSave(matchedInterface, context);
            }
            catch (Exception ex)
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, ex, "InitializeCompLocalMachineNetworkInterfaces");
            }
        }

        /// <summary>
        /// The caller's connection backs a context created here. Any exception during the sync is
        /// logged and not rethrown.
        /// </summary>
        private void SyncInterfacesBase(IDbConnection starterSqLcon, bool firstRunWizardPassed)
        {
            try
            {
                using (var context = dbContextFactory.Create(starterSqLcon))
                {
                    SyncInterfacesRefactored(starterSqLcon, firstRunWizardPassed, context);
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, ex, "InitializeCompLocalMachineNetworkInterfaces");
            }
        }

        /// <summary>
        /// The server name falls back to the lowercased machine name when ThisServer is empty, but
        /// GetNetworkInterfaces reads stored rows using scanSettings.ThisServer. With no stored
        /// rows, all local interfaces are bulk inserted. Otherwise they are synced, and this
        /// server's rows with no SystemInterfaceId are removed. The restart check compares against
        /// the rows read before any of these writes.
        /// </summary>
        private void SyncInterfacesRefactored(IDbConnection starterSqLcon, bool firstRunWizardPassed, IDbContext context)
        {
            var thisServerName = !string.IsNullOrEmpty(scanSettings.ThisServer) ? scanSettings.ThisServer : Environment.MachineName.ToLowerInvariant();
            var currentInterfaces = GetNetworkInterfaces(starterSqLcon);
            var currentLocalMachineNetworkInterfaceList = GetLocalMachineNetworkInterfaces(thisServerName);

            if (!currentInterfaces.Any())
            {
                InsertLocalMachineNetworkInterfaces(currentLocalMachineNetworkInterfaceList, starterSqLcon);
            }
            else
            {
                SyncDbLocalMachineNetworkInterfaces(currentLocalMachineNetworkInterfaceList, currentInterfaces, context);
                RemoveOldNetworkInterfacesFromDb(thisServerName, context);
            }
            RestartListeningIfNeeded(firstRunWizardPassed, currentInterfaces, currentLocalMachineNetworkInterfaceList);
        }

        /// <summary>
        /// Runs only after the first-run wizard. It blocks the calling thread for 10 seconds, then
        /// restarts listening when AssetRadar is not Off and a local interface name is missing from
        /// the stored rows.
        /// </summary>
        private void RestartListeningIfNeeded(bool firstRunWizardPassed, IList<SystemInitialNetworkInterface> currentInterfaces, IEnumerable<SystemInitialNetworkInterface> currentLocalMachineNetworkInterfaceList)
        {
            if (firstRunWizardPassed)
            {
                Thread.Sleep((int)TimeSpan.FromSeconds(10).TotalMilliseconds);
                if (scanSettings.TsysAsServersCache.ThisServer.IsAssetRadarEnabled != AssetRadarScanEnabledStatus.Off && CheckForNetworkChanges(currentInterfaces, currentLocalMachineNetworkInterfaceList))
                {
                    Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "New local interfaces were identified -> Restart passive scanner components");
                    RestartListening();
                }
            }
        }

        /// <summary>
        /// Deletes only this server's rows with a null SystemInterfaceId. Rows that still carry an
        /// id stay, even when the local machine no longer has that interface.
        /// </summary>
        private void RemoveOldNetworkInterfacesFromDb(string thisServerName, IDbContext context)
        {
            try
            {
                systemInitialNetworkInterfaceRepository.RemoveBy(x => x.ScanServer == thisServerName && x.SystemInterfaceId == null, context);
            }
            catch (Exception ex)
            {
                Logging.Logging.LogSection(LogSection.Scanning, LogLevel.Debug, ex, "In initializeCompLocalMachineNetworkInterfaces -> SystemInitialNetworkInterfaceRepository.RemoveBy");
            }
        }

        /// <summary>
        /// True when some local interface name is absent from the stored names, compared
        /// case-sensitively. For example, stored Ethernet against local Ethernet and Wi-Fi leaves
        /// Wi-Fi, so the result is true. An interface that has only disappeared gives false.
        /// </summary>
        private static bool CheckForNetworkChanges(IEnumerable<SystemInitialNetworkInterface> currentInterfaces, IEnumerable<SystemInitialNetworkInterface> currentLocalMachineNetworkInterfaceList)
        {
            return currentLocalMachineNetworkInterfaceList.Select(nif => nif.Name).Except(currentInterfaces.Select(intf => intf.Name)).Any();
        }

        /// <summary>
        /// The cache wins. The database is read only when the cached list is null or empty, and
        /// then only rows whose ScanServer equals scanSettings.ThisServer. The parameter is a
        /// connection, wrapped in a short-lived context for this query.
        /// </summary>
        private IList<SystemInitialNetworkInterface> GetNetworkInterfaces(IDbConnection context)
        {
            IList<SystemInitialNetworkInterface> interfaces = scanSettings.InitialNetworkInterfacesCache.CachedItems();
            if (interfaces.IsNullOrEmpty())
            {
                using (var dbContext = dbContextFactory.Create(context))
                {
                    interfaces = systemInitialNetworkInterfaceRepository.FindBy(x => x.ScanServer == scanSettings.ThisServer, dbContext);
                }
            }
            return interfaces;
        }

        /// <summary>
        /// Sets the current thread's culture to invariant, and that setting persists on the thread
        /// after the call. The server cache is reloaded only when a pending flag was handled, so
        /// the result reflects those changes. Enabled means a status other than Off and
        /// IsAssetRadarCompatible set to true.
        /// </summary>
        private bool PerformNetworkRadarChecks(IDbContext context, IDbConnection conn)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            if (CheckMachineForUpdate(context))
            {
                scanSettings.TsysAsServersCache.Update(conn);
            }
            return scanSettings.TsysAsServersCache.ThisServer.IsAssetRadarEnabled != AssetRadarScanEnabledStatus.Off && scanSettings.TsysAsServersCache.ThisServer.IsAssetRadarCompatible;
        }

        /// <summary>
        /// Both flags can be handled in one call, the compatibility check first and then the driver
        /// install. Returns true if either one ran.
        /// </summary>
        private bool CheckMachineForUpdate(IDbContext context)
        {
            bool haveUpdated = false;
            if (scanSettings.TsysAsServersCache.ThisServer.CheckAssetRadarCompatibilityNow)
            {
                DisableAssetRadarAndUpdateCache(context, true);
                haveUpdated = true;
            }
            if (scanSettings.TsysAsServersCache.ThisServer.InstallAssetRadarDriverNow)
            {
                InstallRadarDriverAndHandleSideEffects(context);
                haveUpdated = true;
            }
            return haveUpdated;
        }
    }
}
