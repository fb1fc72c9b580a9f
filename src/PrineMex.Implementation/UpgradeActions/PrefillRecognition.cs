/*
 * Runs as an upgrade step that makes sure some server has recognition enabled and then, on this
 * server, turns existing assets and asset radar devices into recognition fingerprints. Execute
 * checks the license before either step, then calls EnableAtLeastOneServerOnUpgrade before
 * PrefillFingerprints. The order matters because the first step may enable this server and refresh
 * the server cache that the second step reads. Each step catches and logs its own exceptions, so a
 * failed enable still lets the prefill run, and neither failure stops the upgrade. Both sources
 * share PrefillFrom, which reads the pending items and saves them through one context per source.
 */
using System;
using System.Collections.Generic;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Toolkit;
using PrineMex.IBL;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.Recognition;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.Logging;

namespace PrineMex.UpgradeActions {
    public class PrefillRecognition : IPrefillRecognition, IUpgradeAction {
        private readonly IAssetManager _assetManager;
        private readonly IAssetRadarDeviceRepository _assetRadarDeviceRepository;
        private readonly IRecognitionManager _recognitionManager;
        private readonly IDbContextFactory _contextFactory;
        private readonly IScanConfig _scanConfig;
        private readonly IAsServerRepository _asServerRepository;

        public PrefillRecognition(
            IAssetManager assetManager,
            IRecognitionManager recognitionManager,
            IDbContextFactory contextFactory,
            IScanConfig scanConfig,
            IAsServerRepository asServerRepository,
            IAssetRadarDeviceRepository assetRadarDeviceRepository
        ) {
            _assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
            _assetRadarDeviceRepository = assetRadarDeviceRepository ?? throw new ArgumentNullException(nameof(assetRadarDeviceRepository));
            _recognitionManager = recognitionManager ?? throw new ArgumentNullException(nameof(recognitionManager));
            _contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
        }

        public void Execute(string version) {
            // The version argument is the version being upgraded from, as UpgradeActionManager
            // reads it from its upgrade file.
            Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Info, $"Upgraded from version {version} to {_scanConfig.ServiceVersion} - going to prefill recognition");

            // Without feature access neither step runs, but the start and finish lines are still
            // logged.
            if (_scanConfig.LicenseCache.License.HasAccessToFeatures()) {
                EnableAtLeastOneServerOnUpgrade();
                PrefillFingerprints();
            } else {
                Logging.LogSection(LogSection.Recognition, LogLevel.Info, "License does not allow recognition - abort recognition prefill");
            }

            Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Info, $"Upgraded from version {version} to {_scanConfig.ServiceVersion} - finished recognition prefill");
        }

        private void EnableAtLeastOneServerOnUpgrade() {
            try {
                Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Info, "Making sure that at least one server has recognition enabled after upgrade");
                // The context manager is disposed once the check and any update finish, even if
                // they throw.
                using (var contextManager = new ContextManager(_contextFactory)) {
                    EnableAtLeastOneServer(contextManager);
                }
            } catch (Exception exception) {
                Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Warning, "Error while enabling recognition on at least one server", error: exception);
            }
        }

        private void EnableAtLeastOneServer(ContextManager contextManager) {
            // This server is switched on only when no server at all has recognition enabled; an
            // enabled server, even another one, leaves everything unchanged.
            if (!_asServerRepository.HasAnyServerAssetRecognitionEnabled(contextManager.Context)) {
                Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Info, "No server has recognition enabled. Enabling current server");

                AsServer server = _asServerRepository.GetAsServerByServerName(_scanConfig.ThisServer, contextManager.Context);
                // If no server matches this server's name, nothing changes and no further message
                // is logged.
                if (server != null) {
                    // Only the EnableAssetRecognition property is passed, keyed through nameof so
                    // the key follows the property name.
                    _asServerRepository.UpdateMultipleConfigProperties(server, new Dictionary<string, object> {
                        { nameof(AsServer.EnableAssetRecognition), true }
                    }, contextManager.Context);

                    // Refreshes the server cache because PrefillFingerprints reads the flag from
                    // that cache rather than from the database.
                    ReloadAsServerCache();
                    Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Info, "The current server has been enabled");
                }
            } else {
                Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Info, "A server has recognition enabled. No need for further actions.");
            }
        }

        private void ReloadAsServerCache() {
            // The refresh uses its own connection, opened from the configured connection string
            // and disposed right after the update, apart from the context used above.
            using (var connection = DB.Instance.NewDbConnection(_scanConfig.ConnectionString)) _scanConfig.TsysAsServersCache.Update(connection);
        }

        private void PrefillFingerprints() {
            try {
                // The decision uses the cached entry for this server, so this server prefills
                // nothing unless its own flag is set, even when another server has it.
                if (_scanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition) {
                    PrefillFromAssets();
                    // Both sources share one try block, so if the asset prefill throws, the radar
                    // devices are skipped for this run.
                    PrefillFromAssetRadarDevices();
                } else {
                    Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Info, "No recognition prefill as this server is not configured as recognition server");
                }
            } catch (Exception exception) {
                Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Warning, "Error while prefilling recognition", error: exception);
            }
        }

        private void PrefillFromAssets() {
            PrefillFrom("assets",
                GetAssetsNotYetAddedToRecognition,
                AddAssetsAsFingerPrints
            );
        }

        private void PrefillFromAssetRadarDevices() {
            PrefillFrom("asset radar devices",
                GetAssetRadarDevicesNotYetAddedToRecognition,
                AddAssetRadarDevicesAsFingerPrints
            );
        }

        /// <summary>
        /// Generic over the item type so assets and radar devices share one flow: getItems reads on
        /// the context, addItems passes the items to the same context, and one SaveChanges writes
        /// them.
        /// </summary>
        private void PrefillFrom<T>(string sourceName, Func<EntityFramework.Toolkit.IDbContext, IList<T>> getItems, Action<IList<T>, EntityFramework.Toolkit.IDbContext> addItems) {
            using (var contextManager = new ContextManager(_contextFactory)) {
                contextManager.DisableChangeDetection();
                IList<T> items = getItems(contextManager.Context);
                // With an empty list nothing is added and SaveChanges is not called. Example: 250
                // pending assets give one addItems call with all 250 and one SaveChanges.
                if (items.Count > 0) {
                    Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Info, $"Start prefilling {items.Count} recognition fingerprints from {sourceName}.");

                    addItems(items, contextManager.Context);

                    // This is the one save for the whole batch from this source; if it throws, the
                    // exception reaches the catch in PrefillFingerprints.
                    contextManager.Context.SaveChanges();
                    Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Info, $"Saved all queued recognition fingerprints from {sourceName}.");
                } else {
                    Logging.AlwaysLogSection(LogSection.Recognition, LogLevel.Info, $"No {sourceName} found that needed recognition prefill");
                }
            }
        }

        /// <summary>
        /// These four methods adapt the asset manager, the radar device repository and the
        /// recognition manager to the delegate shapes PrefillFrom expects, passing the context
        /// straight through.
        /// </summary>
        private IList<Asset> GetAssetsNotYetAddedToRecognition(EntityFramework.Toolkit.IDbContext context) {
            return _assetManager.GetAssetsNotYetAddedToRecognition(context);
        }

        private void AddAssetsAsFingerPrints(IList<Asset> assets, EntityFramework.Toolkit.IDbContext context) {
            _recognitionManager.AddAssetsAsFingerPrintWithoutSave(assets, context);
        }

        private IList<AssetRadarDevice> GetAssetRadarDevicesNotYetAddedToRecognition(EntityFramework.Toolkit.IDbContext context) {
            return _assetRadarDeviceRepository.GetAssetRadarDevicesNotYetAddedToRecognition(context);
        }

        private void AddAssetRadarDevicesAsFingerPrints(IList<AssetRadarDevice> devices, EntityFramework.Toolkit.IDbContext context) {
            _recognitionManager.AddAssetRadarDevicesAsFingerPrintWithoutSave(devices, context);
        }
    }
}
