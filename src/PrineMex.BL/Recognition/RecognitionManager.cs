/*
 * Stores per-MAC device fingerprints built from assets, radar devices or capture details, and
 * sends them grouped by MAC to a recognition API, writing the returned recognitions back to the
 * database. New prints go through SaveFingerPrint, which always saves them. It queues the MAC for
 * recognition only in first-run mode, with a licence that grants feature access, recognition
 * enabled for this scan server, and no negotiated terms present. Changes to existing prints are
 * saved with IsDirty and LastChanged set but are never queued. SendToApiForRecognition loads the
 * prints for the queued MACs, attaches an Active/New state from last-seen dates, calls the API,
 * upserts DeviceRecognition rows and then clears IsDirty on the loaded prints.
 */
namespace PrineMex.BL.Recognition
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading.Tasks;
    using EntityFramework.Toolkit;
    using Ralvorix.PassiveScanning.Domain;
    using Ralvorix.Scanning;
    using PrineMex.Domain;
    using PrineMex.Domain.Configuration;
    using PrineMex.Domain.Recognition;
    using PrineMex.DL.Toolkit;
    using PrineMex.IBL;
    using PrineMex.IBL.Helper;
    using PrineMex.IBL.Recognition;
    using PrineMex.IDL;
    using PrineMex.IDL.Recognition;
    using PrineMex.IDL.Toolkit;
    using PrineMex.ISA.Recognition;
    using PrineMex.Utilities;
    using PrineMex.Utilities.Logging;
    using Newtonsoft.Json;

    #endregion

    public class RecognitionManager : IRecognitionManager
    {
        /// <summary>
        /// Client used only by Recognize to turn the grouped fingerprints into DeviceRecognition
        /// results.
        /// </summary>
        private readonly IRecognitionApiCommunicator _recognitionApiCommunicator;

        private readonly IDeviceFingerPrintRepository _deviceFingerPrintRepository;

        private readonly IDeviceRecognitionRepository _deviceRecognitionRepository;

        private readonly IAssetRepository _assetRepository;

        private readonly IAssetRadarDeviceRepository _assetRadarDeviceRepository;

        /// <summary>
        /// Passed to every ContextManager this class creates, both in SendToApiForRecognition and
        /// in the negotiated-terms check.
        /// </summary>
        private readonly IDbContextFactory _dbContextFactory;

        /// <summary>
        /// Supplies database time for LastChanged and for the 14-day state cutoff, and UTC time for
        /// RecognitionDate.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Fed only by SaveFingerPrint, so only newly added prints can put a MAC on the queue.
        /// </summary>
        private readonly IRecognitionQueueManager _recognitionQueueManager;

        /// <summary>
        /// SaveFingerPrint enqueues only while this reports first-run mode.
        /// </summary>
        private readonly IFirstRunHelper _firstRunHelper;

        /// <summary>
        /// Provides the licence and the per-server recognition flag that SaveFingerPrint checks
        /// before enqueueing.
        /// </summary>
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Consulted in CheckIfNegotiatedTermsAreSet, which can also change the stored terms and
        /// server settings.
        /// </summary>
        private readonly INegotiatedTermsManager _negotiatedTermsManager;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming that
        /// parameter.
        /// </summary>
        public RecognitionManager(IRecognitionApiCommunicator recognitionApiCommunicator, IDeviceFingerPrintRepository deviceFingerPrintRepository, IDeviceRecognitionRepository deviceRecognitionRepository, 
            IAssetRepository assetRepository, IAssetRadarDeviceRepository assetRadarDeviceRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService, 
            IFirstRunHelper firstRunHelper, IRecognitionQueueManager recognitionQueueManager, INegotiatedTermsManager negotiatedTermsManager, IScanConfig scanConfig)
        {
            _recognitionQueueManager = recognitionQueueManager ?? throw new ArgumentNullException(nameof(recognitionQueueManager));
            _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            _recognitionApiCommunicator = recognitionApiCommunicator ?? throw new ArgumentNullException(nameof(recognitionApiCommunicator));
            _deviceFingerPrintRepository = deviceFingerPrintRepository ?? throw new ArgumentNullException(nameof(deviceFingerPrintRepository));
            _deviceRecognitionRepository = deviceRecognitionRepository ?? throw new ArgumentNullException(nameof(deviceRecognitionRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _assetRadarDeviceRepository = assetRadarDeviceRepository ?? throw new ArgumentNullException(nameof(assetRadarDeviceRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _negotiatedTermsManager = negotiatedTermsManager ?? throw new ArgumentNullException(nameof(negotiatedTermsManager));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// The MAC is passed to the repository as given and is not sanitized, unlike on the add and
        /// update paths.
        /// </summary>
        public DeviceRecognition GetRecognizedDevice(string mac)
        {
            return _deviceRecognitionRepository.FindByMacAddress(mac);
        }

        /// <summary>
        /// A print is added only when none with message type 0 exists for the asset's MAC. Prints
        /// of other message types do not block it, and a null or empty MAC does nothing. Because it
        /// goes through SaveFingerPrint, the new print is saved at once and may be queued.
        /// </summary>
        public void AddAssetAsFingerPrintIfNotExists(Asset asset, IDbContext context)
        {
            string mac = GetMacAddress(asset);

            if (!string.IsNullOrEmpty(mac))
            {
                if (_deviceFingerPrintRepository.FindBy(f => f.MacAddress == mac && f.MessageType == 0, context).FirstOrDefault() == null)
                {
                    var fingerPrint = GetFingerPrint(mac, asset);
                    SaveFingerPrint(fingerPrint, context);

                    Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, "Enqueued DeviceRecognition for mac address " + mac);
                }
            }
        }

        /// <summary>
        /// Radar device MACs are used exactly as stored, without the unknown-device sanitizing that
        /// asset MACs get.
        /// </summary>
        public void AddAssetRadarDevicesAsFingerPrintWithoutSave(IList<AssetRadarDevice> assetRadarDevices, IDbContext context)
        {
            AddFingerPrintForDevicesWithoutSave(assetRadarDevices, context, device => device.MacAddress, GetFingerPrint);
        }

        /// <summary>
        /// Unlike AddAssetAsFingerPrintIfNotExists, this does not look for an existing print and
        /// neither saves nor enqueues. The added prints stay in the caller's context until the
        /// caller saves it.
        /// </summary>
        public void AddAssetsAsFingerPrintWithoutSave(IList<Asset> assets, IDbContext context)
        {
            AddFingerPrintForDevicesWithoutSave(assets, context, GetMacAddress, GetFingerPrint);
        }

        private void AddFingerPrintForDevicesWithoutSave<T>(ICollection<T> devices, IDbContext context, Func<T, string> macAddressSelector, Func<string, T, DeviceFingerPrint> fingerPrintSelector)
        {
            // total is the 1-based number of the print being added, and it counts only devices
            // that have a MAC.
            int total = 1;
            foreach (var device in devices)
            {
                string mac = macAddressSelector(device);
                if (!string.IsNullOrEmpty(mac))
                {
                    DeviceFingerPrint fingerPrint = fingerPrintSelector(mac, device);
                    _deviceFingerPrintRepository.AddNoSave(fingerPrint, context);

                    Logging.LogSection(LogSection.RecognitionManager, LogLevel.NormalVerbose, "Enqueued DeviceRecognition for mac address " + mac);

                    // Progress is logged every 500 prints, and again when total reaches
                    // devices.Count, which happens only if every device had a MAC. For example,
                    // with 1200 devices that all have MACs the log lines come at 500, 1000 and
                    // 1200. If one of them lacks a MAC, the last line is at 1000.
                    if (total % 500 == 0 || total == devices.Count)
                    {
                        Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, $"Enqueued DeviceRecognition for {total} mac addresses");
                    }

                    total++;
                }
            }
        }

        /// <summary>
        /// The asset name is used as both HostName and NameInDomain.
        /// </summary>
        private DeviceFingerPrint GetFingerPrint(string mac, Asset asset)
        {
            var netbios = new NetbiosData
            {
                Domain = asset.Domain,
                HostName = asset.AssetName,
                NameInDomain = asset.AssetName
            };
            return GetFingerPrint(mac, netbios);
        }

        /// <summary>
        /// Same mapping as the asset overload, using the radar device's domain and device name.
        /// </summary>
        private DeviceFingerPrint GetFingerPrint(string mac, AssetRadarDevice assetRadarDevice)
        {
            var netbios = new NetbiosData
            {
                Domain = assetRadarDevice.DomainName,
                HostName = assetRadarDevice.DeviceName,
                NameInDomain = assetRadarDevice.DeviceName
            };
            return GetFingerPrint(mac, netbios);
        }

        /// <summary>
        /// Builds an unsaved print with message type 0, protocol 0 and empty data. Only when the
        /// NetBIOS data is not empty does it store that data as JSON and switch the protocol to
        /// Netbios.
        /// </summary>
        private DeviceFingerPrint GetFingerPrint(string mac, NetbiosData netbios)
        {
            var fingerPrint = new DeviceFingerPrint(_dateTimeService)
            {
                IsDirty = true,
                MacAddress = mac,
                Data = string.Empty,
                MessageType = 0,
                Protocol = 0,
            };

            if (!netbios.IsEmpty())
            {
                fingerPrint.Data = JsonConvert.SerializeObject(netbios);
                fingerPrint.Protocol = (int)CaptureProtocol.Netbios;
            }
            return fingerPrint;
        }

        /// <summary>
        /// Adds a print only when none exists for this MAC, protocol and message type. It returns
        /// true only when one was added, and writes the new Id back into detailsData so a later
        /// UpdateDeviceData call can find the print by Id. An empty MAC returns false.
        /// </summary>
        public bool AddDeviceData(CaptureDetailsData detailsData, string macAddress, IDbContext context)
        {
            macAddress = SanitizeMacAddress(macAddress);
            bool hasFingerprintChanged = false;

            if (!string.IsNullOrEmpty(macAddress) && !_deviceFingerPrintRepository.DoesFingerPrintExists(macAddress, (int)detailsData.Protocol, detailsData.MessageType, context))
            {
                var fingerPrint = DeviceFingerPrint.MapFromCaptureDetails(_dateTimeService, detailsData, macAddress);
                fingerPrint.IsDirty = true;

                DeviceFingerPrint newFingerPrint = SaveFingerPrint(fingerPrint, context);

                detailsData.Id = newFingerPrint.Id;

                hasFingerprintChanged = true;

                Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, "Enqueued DeviceRecognition for mac address " + macAddress + " and " + EnumHelper.GetDescription(detailsData.Protocol) + " protocol");
            }
            return hasFingerprintChanged;
        }

        /// <summary>
        /// A null asset or whitespace-only data returns false without any lookup. When a MAC is
        /// found, the method returns true even if the stored data already equals newData and
        /// nothing is written.
        /// </summary>
        public bool UpdateDeviceData(IAsset asset, CaptureProtocol captureProtocol, string newData, IDbContext context)
        {
            bool hasFingerprintChanged = false;

            if ((asset != null) && !string.IsNullOrWhiteSpace(newData))
            {
                // This IAsset overload of GetMacAddress does not sanitize the unknown-device MAC.
                string mac = GetMacAddress(asset);
                if (!string.IsNullOrEmpty(mac))
                {
                    DeviceFingerPrint currentFingerprint = GetFingerprintByMacAndProtocol(mac, captureProtocol, context);
                    hasFingerprintChanged = true;
                    UpdateDeviceDataAndEnqueue(mac, captureProtocol, newData, context, currentFingerprint);
                }
            }
            return hasFingerprintChanged;
        }

        /// <summary>
        /// Matches on MAC and protocol only, not message type. If several prints share both,
        /// FirstOrDefault returns one of them without the query giving any order.
        /// </summary>
        private DeviceFingerPrint GetFingerprintByMacAndProtocol(string macAddress, CaptureProtocol captureProtocol, IDbContext context)
        {
            return _deviceFingerPrintRepository.FindBy(f => f.MacAddress == macAddress && f.Protocol == (int)captureProtocol, context).FirstOrDefault();
        }

        /// <summary>
        /// Three outcomes. With no print, a new one is saved through SaveFingerPrint and may be
        /// queued. With different data, the stored print is updated. With equal data, nothing
        /// happens.
        /// </summary>
        private void UpdateDeviceDataAndEnqueue(string macAddress, CaptureProtocol captureProtocol, string newData, IDbContext context, DeviceFingerPrint currentFingerprint)
        {
            if (currentFingerprint == null)
            {
                AddNewDeviceDataAndEnqueue(macAddress, captureProtocol, newData, context);
                Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, $"Enqueued DeviceRecognition for mac address {macAddress} and {EnumHelper.GetDescription(captureProtocol)} protocol");
                return;
            }

            // This comparison is case-sensitive, while the CaptureDetailsData update path ignores
            // case.
            if (currentFingerprint.Data != newData)
            {
                UpdateStoredDeviceData(currentFingerprint, newData, context);
                Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, $"DeviceFingerPrint for mac address {macAddress} and {EnumHelper.GetDescription(captureProtocol)} protocol updated changed.");
            }
        }

        /// <summary>
        /// Unlike MapFromCaptureDetails, this sets no message type, so the print keeps whatever the
        /// constructor gives it.
        /// </summary>
        private void AddNewDeviceDataAndEnqueue(string macAddress, CaptureProtocol captureProtocol, string newData, IDbContext context)
        {
            var fingerprint = new DeviceFingerPrint(_dateTimeService)
            {
                MacAddress = macAddress,
                Protocol = (int)captureProtocol,
                Data = newData,
                IsDirty = true
            };

            SaveFingerPrint(fingerprint, context);
        }

        /// <summary>
        /// Add new finger print/device data to the batabase and if possible enqueue for recognition
        /// </summary>
        public DeviceFingerPrint AddDeviceData(DeviceFingerPrint print, IDbContext context)
        {
            // Sanitizing before the save keeps unknown-device prints under the same lower-case MAC
            // as the other add paths.
            print.MacAddress = SanitizeMacAddress(print.MacAddress);
            print.IsDirty = true;
            print.LastChanged = _dateTimeService.GetDatabaseDateTime();

            // The return value is the entity returned by AddAndSave, and it is saved whether or
            // not it gets queued.
            DeviceFingerPrint existing = SaveFingerPrint(print, context);
            Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, $"Enqueued DeviceRecognition for mac address {print.MacAddress} and {EnumHelper.GetDescription((CaptureProtocol)print.Protocol)} protocol");
            return existing;
        }

        public IList<DeviceFingerPrint> FetchAllFingerPrints(IDbContext context)
        {
            return _deviceFingerPrintRepository.GetAllAsNoTracking(context);
        }

        /// <summary>
        /// An empty MAC returns false and leaves detailsData.Id unchanged. On other paths
        /// detailsData.Id may be set or reset as a side effect.
        /// </summary>
        public bool UpdateDeviceData(CaptureDetailsData detailsData, string macAddress, IDbContext context)
        {
            macAddress = SanitizeMacAddress(macAddress);
            var hasFingerprintChanged = false;

            if (!string.IsNullOrEmpty(macAddress))
            {
                // Id 0 means this capture has not been linked to a stored print yet, so the unique
                // print is looked up by MAC, protocol and message type. A non-zero Id updates that
                // print directly, or is reset to 0 when no print has that Id anymore.
                hasFingerprintChanged = (detailsData.Id != 0 && UpdateDeviceData(detailsData, context)) || (detailsData.Id == 0 && AddOrUpdateDeviceData(detailsData, macAddress, context));

                if (hasFingerprintChanged)
                {
                    Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, $"Enqueued DeviceRecognition for mac address {macAddress} and {EnumHelper.GetDescription(detailsData.Protocol)} protocol");
                }
            }

            return hasFingerprintChanged;
        }

        public async Task SendToApiForRecognition(IList<SystemRecognitionQueue> queueItems, RecognitionConfiguration config, IDbContext context = null)
        {
            // A null or empty list returns before any context is created. The caller's context may
            // be null, because the ContextManager also receives the factory.
            if (queueItems != null && queueItems.Any())
            {
                using (var contextManager = new ContextManager(_dbContextFactory, context, memberName: "RecognitionManager.SendToApiForRecognition"))
                {
                    await Recognize(contextManager, config, queueItems);
                }
            }
        }

        /// <summary>
        /// The print is saved before any check, so it is stored even when enqueueing is skipped.
        /// Outside first-run mode nothing is queued. In first-run mode the checks run in order:
        /// licence features, then this server's recognition flag, then negotiated terms. The first
        /// check that fails stops the sequence.
        /// </summary>
        private DeviceFingerPrint SaveFingerPrint(DeviceFingerPrint fingerprint, IDbContext context)
        {
            DeviceFingerPrint newFingerPrint = _deviceFingerPrintRepository.AddAndSave(fingerprint, context);

            if (_firstRunHelper.IsSystemInFirstRunMode())
            {
                if (!_scanConfig.LicenseCache.License.HasAccessToFeatures())
                {
                    Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, "Skip adding device and fingerprint to registration queue because feature is not supported in scanserver with free license");
                    return newFingerPrint;
                }

                if (!_scanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition)
                {
                    Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, "Skip adding device and fingerprint to registration queue because feature is not supported for this scanserver");
                    return newFingerPrint;
                }

                if (!CheckIfNegotiatedTermsAreSet())
                {
                    Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, "Adding device and fingerprint " + fingerprint.MacAddress + " to registration queue");
                    // The result of TryEnqueueDevice is not checked, and the method returns the
                    // saved print either way.
                    _recognitionQueueManager.TryEnqueueDevice(fingerprint.MacAddress, RecognitionQueuePriority.Rescan, context);
                }
            }
            return newFingerPrint;
        }

        /// <summary>
        /// Opens its own context from the factory rather than using the caller's. When terms exist,
        /// it fills them in if they are not set and disables device recognition on all scan
        /// servers. It then returns true, which makes SaveFingerPrint skip the queue.
        /// </summary>
        private bool CheckIfNegotiatedTermsAreSet()
        {
            using (var contextManager = new ContextManager(_dbContextFactory, memberName: "RecognitionManager.SaveFingerPrint"))
            {
                if (_negotiatedTermsManager.HasNegotiatedTerms(contextManager.Context))
                {
                    _negotiatedTermsManager.UpdateNegotiatedTermsIfNotSet(contextManager.Context);
                    _negotiatedTermsManager.DisableDeviceRecognitionForAllScanServers(contextManager.Context);

                    Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, "Skip adding device and fingerprint to registration queue because negotiated terms are set already (indicating migration case).");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the unknown-device constant, in any casing, is replaced by its lower-case form.
        /// Every other value, null included, is returned unchanged.
        /// </summary>
        private static string SanitizeMacAddress(string macAddress)
        {
            if (Constants.UnknownDeviceMacAddress.Equals(macAddress, StringComparison.InvariantCultureIgnoreCase))
            {
                macAddress = Constants.UnknownDeviceMacAddressLowerCase;
            }
            return macAddress;
        }

        /// <summary>
        /// Uses the asset's own Mac first and falls back to the first entry of AssetMacAddresses.
        /// When both are empty the result is null, which callers treat as "no MAC".
        /// </summary>
        private static string GetMacAddress(Asset asset)
        {
            string mac = asset.Mac;
            if (string.IsNullOrEmpty(mac))
                mac = asset.AssetMacAddresses.FirstOrDefault()?.Mac;

            return SanitizeMacAddress(mac);
        }

        /// <summary>
        /// Same fallback as the Asset overload, but the result is returned without sanitizing.
        /// </summary>
        private static string GetMacAddress(IAsset asset)
        {
            string mac = asset.Mac;
            if (string.IsNullOrEmpty(mac))
                mac = asset.MacAddresses.GetFirst();
            return mac;
        }

        private void UpdateStoredDeviceData(DeviceFingerPrint fingerPrint, string newData, IDbContext context)
        {
            fingerPrint.Data = newData;
            fingerPrint.IsDirty = true;
            fingerPrint.LastChanged = _dateTimeService.GetDatabaseDateTime();

            // Updates bypass SaveFingerPrint, so a changed print is only marked dirty and not put
            // on the recognition queue.
            _deviceFingerPrintRepository.UpdateAndSave(fingerPrint, context);
        }

        /// <summary>
        /// Both branches end with detailsData.Id holding the stored print's Id. A new print goes
        /// through SaveFingerPrint and may be queued, while an update is only saved.
        /// </summary>
        private bool AddOrUpdateDeviceData(CaptureDetailsData detailsData, string macAddress, IDbContext context)
        {
            DeviceFingerPrint fingerPrint = _deviceFingerPrintRepository.GetUniqueFingerPrint(macAddress, (int)detailsData.Protocol, detailsData.MessageType, context);

            bool hasBeenUpdated;
            if (fingerPrint == null)
            {
                AddNewDeviceDataAndEnqueue(detailsData, macAddress, context);
                hasBeenUpdated = true;
            }
            else
            {
                hasBeenUpdated = UpdateStoredDeviceData(fingerPrint, detailsData, context);
            }
            return hasBeenUpdated;
        }

        /// <summary>
        /// The Id is copied even when the data is unchanged. The comparison ignores case, so stored
        /// "ABC" and new "abc" count as no change and return false.
        /// </summary>
        private bool UpdateStoredDeviceData(DeviceFingerPrint fingerPrint, CaptureDetailsData detailsData, IDbContext context)
        {
            detailsData.Id = fingerPrint.Id;
            bool hasBeenUpdated = false;
            if (!string.Equals(fingerPrint.Data, detailsData.Data, StringComparison.InvariantCultureIgnoreCase))
            {
                fingerPrint.Data = detailsData.Data;
                fingerPrint.IsDirty = true;
                fingerPrint.LastChanged = _dateTimeService.GetDatabaseDateTime();
                _deviceFingerPrintRepository.UpdateAndSave(fingerPrint, context);

                hasBeenUpdated = true;
            }
            return hasBeenUpdated;
        }

        /// <summary>
        /// Same as the adding branch of AddDeviceData, but without the existence check, because
        /// AddOrUpdateDeviceData has already found no matching print.
        /// </summary>
        private void AddNewDeviceDataAndEnqueue(CaptureDetailsData detailsData, string macAddress, IDbContext context)
        {
            var fingerPrint = DeviceFingerPrint.MapFromCaptureDetails(_dateTimeService, detailsData, macAddress);
            fingerPrint.IsDirty = true;
            fingerPrint.LastChanged = _dateTimeService.GetDatabaseDateTime();

            DeviceFingerPrint newFingerPrint = SaveFingerPrint(fingerPrint, context);
            detailsData.Id = newFingerPrint.Id;
        }

        private bool UpdateDeviceData(CaptureDetailsData detailsData, IDbContext context)
        {
            // If no print has this Id, the Id is reset to 0 so the caller looks the print up by
            // MAC, protocol and message type instead.
            DeviceFingerPrint fingerPrint = _deviceFingerPrintRepository.FirstOrDefault(f => f.Id == detailsData.Id, context);
            if (fingerPrint == null)
            {
                detailsData.Id = 0;
                return false;
            }
            return UpdateStoredDeviceData(fingerPrint, detailsData, context);
        }

        /// <summary>
        /// Loads every stored print for the queued MACs and merges last-seen dates from assets and
        /// radar devices into a lookup that can hold several dates per MAC. If no print has a
        /// non-null MAC, the API is not called and no IsDirty flag is cleared.
        /// </summary>
        private async Task Recognize(ContextManager contextManager, RecognitionConfiguration config, IEnumerable<SystemRecognitionQueue> queueItems)
        {
            var macAddresses = queueItems.Select(q => q.MacAddress).ToList();
            var fingerprints = _deviceFingerPrintRepository.GetByMacAddresses(macAddresses, contextManager.Context);

            ILookup<string, DateTime> assetsRadarDeviceAndAssetsLastSeenDateQuery = _assetRepository.GetLastSeenByMacAddresses(macAddresses, contextManager.Context)
                .Union(_assetRadarDeviceRepository.GetLastSeenByMacAddresses(macAddresses, contextManager.Context))
                .ToLookup(a => a.MacAddress, a => a.LastSeen);

            // GroupBy compares MACs exactly, so prints whose MACs differ only in case form
            // separate entries in the request.
            Dictionary<string, RecognitionInfo> recognitionInfos = fingerprints.GroupBy(f => f.MacAddress).Where(f => f.Key != null).ToDictionary(f => f.Key, f => GetRecognitionInfoForMacAddress(f, assetsRadarDeviceAndAssetsLastSeenDateQuery));

            if (recognitionInfos.Count > 0)
            {
                Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, $"Sending {recognitionInfos.Count} finger print requests to recognition api for recognition");
                ICollection<DeviceRecognition> recognitions = await _recognitionApiCommunicator.GetRecognitionResultsFromQuery(recognitionInfos, config);

                // Results are stored before the flags are cleared. If storing throws, the prints
                // stay dirty.
                StoreResults(recognitions, contextManager.Context);
                DeleteRecognitionQueueItems(fingerprints, contextManager.Context);
            }
        }

        /// <summary>
        /// The cutoff is 14 days before the database time, and the comparison is strict. For
        /// example, with now at day 20 the cutoff is day 6: last seen on day 10 gives Active, on
        /// day 6 or day 1 gives New. DateTime.MinValue, meaning no asset or radar row was found,
        /// also gives Active.
        /// </summary>
        internal string GetState(DateTime lastSeenFromAsset)
        {
            DateTime lastSeenForState = _dateTimeService.GetDatabaseDateTime().AddDays(-14);
            if (lastSeenFromAsset > lastSeenForState || lastSeenFromAsset == DateTime.MinValue)
            {
                return PrineMex.Domain.Recognition.DeviceState.Active;
            }
            return PrineMex.Domain.Recognition.DeviceState.New;
        }

        /// <summary>
        /// Clears IsDirty on every print loaded for the batch and saves them all in one call. The
        /// queue items themselves are not touched here.
        /// </summary>
        private void DeleteRecognitionQueueItems(IList<DeviceFingerPrint> fingerprints, IDbContext context)
        {
            foreach (DeviceFingerPrint fingerprint in fingerprints)
            {
                fingerprint.IsDirty = false;
            }
            _deviceFingerPrintRepository.AddOrUpdateAndSave(fingerprints, context);
        }

        /// <summary>
        /// The timing callback receives the TimeSpan from PerformanceLogging when the block ends.
        /// The counts assume one result per existing row: 10 results with 3 stored rows found are
        /// logged as 3 changes and 7 insertions.
        /// </summary>
        private void StoreResults(ICollection<DeviceRecognition> recognitions, IDbContext context)
        {
            using (new PerformanceLogging(s => LogRecognitionSaveResult(s, recognitions.Count)))
            {
                IList<DeviceRecognition> existingRecognitions = _deviceRecognitionRepository.FindByMacAddresses(recognitions.Select(r => r.MacAddress).ToList(), context);
                IList<DeviceRecognition> recognitionsToSave = recognitions.Select(n => UpsertDeviceRecognition(n, existingRecognitions)).ToList();
                _deviceRecognitionRepository.AddOrUpdateAndSave(recognitionsToSave, context);

                int updatedCount = existingRecognitions.Count;
                int insertedCount = recognitions.Count - updatedCount;

                Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, $"{updatedCount} device recognition changes were made");
                Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, $"{insertedCount} new device recognitions were inserted");
            }
        }

        /// <summary>
        /// Reusing the stored row keeps its identity, so the save updates it instead of inserting a
        /// second row for the same MAC.
        /// </summary>
        private DeviceRecognition UpsertDeviceRecognition(DeviceRecognition recognitionFromResult, IList<DeviceRecognition> existingRecognitions)
        {
            // Matching ignores case, since new rows are stored upper-cased.
            var recognition = existingRecognitions.FirstOrDefault(r => string.Equals(r.MacAddress, recognitionFromResult.MacAddress, StringComparison.OrdinalIgnoreCase));
            if (recognition == null)
            {
                // New rows get an upper-cased MAC, whatever casing the API result used.
                recognition = new DeviceRecognition { MacAddress = recognitionFromResult.MacAddress.ToUpper() };
            }
            UpdateRecognition(recognition, recognitionFromResult);
            return recognition;
        }

        private static void LogRecognitionSaveResult(TimeSpan timeSpan, int recognitionsCount)
        {
            Logging.LogSection(LogSection.RecognitionManager, LogLevel.Debug, $"Writing {recognitionsCount} recognition results to database to took: {timeSpan:g} (days;hours:minutes:seconds:)");
        }

        /// <summary>
        /// Takes the latest last-seen date across assets and radar devices for this MAC. With none
        /// it uses DateTime.MinValue, which GetState turns into Active.
        /// </summary>
        private RecognitionInfo GetRecognitionInfoForMacAddress(IGrouping<string, DeviceFingerPrint> identifierHelper,
            ILookup<string, DateTime> assetRepositoryResult)
        {
            DateTime lastSeenFromAsset = assetRepositoryResult[identifierHelper.Key].DefaultIfEmpty(DateTime.MinValue).Max();

            return new RecognitionInfo { DeviceFingerPrints = identifierHelper.Select(f => f).ToList(), State = GetState(lastSeenFromAsset) };
        }

        /// <summary>
        /// RecognitionDate is always set from the service's current UTC time, and no date is copied
        /// from the result. Each listed field is copied as is, so a null or empty value in the
        /// result overwrites the stored one.
        /// </summary>
        private void UpdateRecognition(DeviceRecognition deviceRecognition, DeviceRecognition deviceRecognitionIncludingRecognitionDate)
        {
            deviceRecognition.RecognitionDate = _dateTimeService.GetUtcDateTime();
            deviceRecognition.Brand = deviceRecognitionIncludingRecognitionDate.Brand;
            deviceRecognition.MacVendor = deviceRecognitionIncludingRecognitionDate.MacVendor;
            deviceRecognition.Model = deviceRecognitionIncludingRecognitionDate.Model;
            deviceRecognition.Rank = deviceRecognitionIncludingRecognitionDate.Rank;
            deviceRecognition.RecogType = deviceRecognitionIncludingRecognitionDate.RecogType;
            deviceRecognition.TypeGroupName = deviceRecognitionIncludingRecognitionDate.TypeGroupName;
            deviceRecognition.Type = deviceRecognitionIncludingRecognitionDate.Type;
            deviceRecognition.TypeName = deviceRecognitionIncludingRecognitionDate.TypeName;
            deviceRecognition.OsBuild = deviceRecognitionIncludingRecognitionDate.OsBuild;
            deviceRecognition.OsName = deviceRecognitionIncludingRecognitionDate.OsName;
            deviceRecognition.OsVersion = deviceRecognitionIncludingRecognitionDate.OsVersion;
        }
    }
}
