/*
 * Keeps the single Echo relay configuration record in step with the Echo cloud service, through a
 * service agent and local repositories. Pending request flags stored on that record (disable,
 * validation, override) are carried out by ExecuteRelayRequests; each handler calls the agent,
 * writes the reply back to the record, clears its flag and saves. SyncConfigurationToRelay uploads
 * assets and groups changed since the last sync time, and the validation and override handlers
 * reset that time when they enable the relay. The service agent is owned by this manager and
 * released in Dispose.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Echo;
using PrineMex.IDL;
using PrineMex.IDL.Echo;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Logging;
using System;
using System.Linq;

namespace PrineMex.BL.Echo
{
    public class EchoRelayConfigManager : IEchoRelayConfigManager, IDisposable
    {
        private readonly IEchoRelayConfigRepository _echoRelayConfigRepository;
        private readonly IEchoGroupRepository _echoGroupRepository;
        private readonly IEchoAssetRepository _echoAssetRepository;
        /// <summary>
        /// Created per instance by EchoRelayConfigManagerFactory and disposed with this manager.
        /// </summary>
        private readonly IEchoConfigurationServiceAgent _serviceAgent;
        private readonly IClientConfigManager _clientConfigManager;
        private readonly ISystemConfigRepository _systemConfigRepository;
        private readonly IDateTimeService _dateTimeService;

        public EchoRelayConfigManager(IEchoConfigurationServiceAgent serviceAgent, IClientConfigManager clientConfigManager, IEchoRelayConfigRepository echoRelayConfigRepository, IEchoGroupRepository echoGroupRepository, IEchoAssetRepository echoAssetRepository, ISystemConfigRepository systemConfigRepository, IDateTimeService dateTimeService)
        {
            _echoRelayConfigRepository = echoRelayConfigRepository ?? throw new ArgumentNullException("echoRelayConfigRepository");
            _echoGroupRepository = echoGroupRepository ?? throw new ArgumentNullException("echoGroupRepository");
            _echoAssetRepository = echoAssetRepository ?? throw new ArgumentNullException("echoAssetRepository");
            _systemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException("systemConfigRepository");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
            _serviceAgent = serviceAgent ?? throw new ArgumentNullException("service");
            _clientConfigManager = clientConfigManager ?? throw new ArgumentNullException("clientConfigManager");
        }

        /// <summary>
        /// Plain pass-through; the request handlers below load the record through this method,
        /// while SyncConfigurationToRelay and ExecuteRelayRequests call the repository directly.
        /// </summary>
        public EchoRelayConfig GetEchoRelayConfig(IDbContext dbContext)
        {
            return _echoRelayConfigRepository.GetEchoRelayConfig(dbContext);
        }

        public void SyncConfigurationToRelay(Guid relayKey, IDbContext dbContext)
        {
            var relayConfig = _echoRelayConfigRepository.GetEchoRelayConfig(dbContext);
            // A null LastConfigSync, which the validation and override handlers set on success,
            // means changes are looked up from one year before the database clock instead.
            var date = relayConfig.LastConfigSync ?? _dateTimeService.GetDatabaseDateTime().AddYears(-1);
            var updatedAssets = _echoAssetRepository.GetUpdatedAssets(relayKey, date, dbContext).ToList();
            // When any asset changed, the full group set is sent rather than only the groups
            // changed since the same date.
            var groups = updatedAssets.Count > 0 ? _echoGroupRepository.GetFullGroupsToSync(dbContext).ToList() : _echoGroupRepository.GetUpdatedGroups(date, dbContext).ToList();

            Log($"Number of groups to sync: {groups.Count}, number of assets to sync: {updatedAssets.Count}", null, LogLevel.Verbose);

            try
            {
                // CreateConfig is passed as a delegate and is not invoked here.
                _serviceAgent.UpdateConfiguration(relayConfig.RelayKey.Value, relayConfig.AgentKey, updatedAssets, groups, _clientConfigManager.CreateConfig);
                relayConfig.LastConfigSync = _dateTimeService.GetDatabaseDateTime(); // Manually set, because we did not save the updated value yet
                _echoRelayConfigRepository.UpdateAndSave(relayConfig, dbContext);
            }
            catch (Exception ex)
            {
                // Any failure of the upload or the first save is only logged. LastConfigSync is
                // left as it was, so the same date window is queried again next time.
                Log("Synchronizing the configuration to Echo cloud failed. Local Echo WILL continue working un-synced.", ex, LogLevel.Error);
                return;
            }
            // LastConfigSync is stamped and saved again only after a successful upload, so a
            // failed upload is resent on the next run.
            relayConfig.LastConfigSync = _dateTimeService.GetDatabaseDateTime();
            _echoRelayConfigRepository.UpdateAndSave(relayConfig, dbContext);
        }

        /// <summary>
        /// Returns true only for Accessible. Other values are still written to the record.
        /// </summary>
        public bool RequestRelayValidation(IDbContext dbContext)
        {
            var systemConfig = _systemConfigRepository.GetConfig(dbContext);
            // Guid.Parse throws if AssetState is null or not a GUID. Under ExecuteRelayRequests
            // that exception is caught and the record gets the generic error message.
            var assetKey = Guid.Parse(systemConfig.AssetState);
            var subscriptionKey = systemConfig.Licensekey;

            Log($"Calling agent creation service. AssetKey: {assetKey}", null, LogLevel.Verbose);
            VerifyRelayDto verificationResult = _serviceAgent.RequestRelayValidation(assetKey, subscriptionKey);

            var relayAccessibility = verificationResult.RelayAccessibility;

            var relayConfig = GetEchoRelayConfig(dbContext);

            // There is no default branch: any other value leaves Enabled and OverrideAvailable
            // unchanged, but the code after the switch still runs.
            switch (relayAccessibility)
            {
                case RelayAccessibilty.Accessible:
                    relayConfig.Enabled = true;
                    relayConfig.LastConfigSync = null;
                    Log($"Agent was successfully created and assigned to the relay.", null, LogLevel.Verbose);
                    break;
                case RelayAccessibilty.Blocked:
                    relayConfig.Enabled = false;
                    Log($"Agent creation failed. Multiple agents are not allowed.", null, LogLevel.Verbose);
                    break;
                case RelayAccessibilty.OverrideAvailable:
                    relayConfig.OverrideAvailable = true;
                    Log("Agent creation failed, but can still be overriden if you are sure. Multiple agents can lead to subscription overusage.", null, LogLevel.Verbose);
                    break;
            }
            // These three lines run for every outcome, so the validation request is cleared and
            // the agent's message and key overwrite earlier values even when the relay stays
            // blocked.
            relayConfig.RequestValidation = false;
            relayConfig.RelayErrorMessage = verificationResult.Message;
            relayConfig.AgentKey = verificationResult.AgentKey;
            _echoRelayConfigRepository.AddOrUpdate(relayConfig, dbContext);
            dbContext.SaveChanges();

            return relayAccessibility == RelayAccessibilty.Accessible;
        }

        /// <summary>
        /// On success the relay is enabled and LastConfigSync is cleared, which makes the next sync
        /// use the one-year window. Message, agent key and the cleared override flag are written in
        /// every case.
        /// </summary>
        public bool RequestRelayOverride(IDbContext dbContext)
        {
            SystemConfig systemConfig = _systemConfigRepository.GetConfig(dbContext);
            var assetKey = Guid.Parse(systemConfig.AssetState);
            var subscriptionKey = systemConfig.Licensekey;

            OverrideRelayAccessDto result = _serviceAgent.OverrideRelayAccess(assetKey, subscriptionKey);

            EchoRelayConfig relayConfig = GetEchoRelayConfig(dbContext);
            if (result.Success)
            {
                relayConfig.Enabled = true;
                relayConfig.LastConfigSync = null;
            }
            relayConfig.RelayErrorMessage = result.Message;
            relayConfig.AgentKey = result.AgentKey;
            relayConfig.RequestOverride = false;
            _echoRelayConfigRepository.AddOrUpdate(relayConfig, dbContext);
            dbContext.SaveChanges();

            return result.Success;
        }

        /// <summary>
        /// Clears RequestDisable after the call but does not change Enabled.
        /// </summary>
        public void RequestDisableRelay(IDbContext dbContext)
        {
            SystemConfig systemConfig = _systemConfigRepository.GetConfig(dbContext);
            var assetKey = Guid.Parse(systemConfig.AssetState);

            Log($"Calling agent deletion service. AssetKey: {assetKey}", null, LogLevel.Verbose);
            _serviceAgent.DisableRelay(assetKey);

            EchoRelayConfig relayConfig = GetEchoRelayConfig(dbContext);
            relayConfig.RequestDisable = false;
            _echoRelayConfigRepository.AddOrUpdate(relayConfig, dbContext);
            dbContext.SaveChanges();
        }

        /// <summary>
        /// Handles at most one pending request per call, in the order disable, validation,
        /// override; a later flag waits for a following call.
        /// </summary>
        public void ExecuteRelayRequests(IDbContext dbContext)
        {
            var relayConfig = _echoRelayConfigRepository.GetEchoRelayConfig(dbContext);
            try
            {
                if (relayConfig.RequestDisable)
                {
                    RequestDisableRelay(dbContext);
                }
                else if (relayConfig.RequestValidation)
                {
                    RequestRelayValidation(dbContext);
                }
                else if (relayConfig.RequestOverride)
                {
                    RequestRelayOverride(dbContext);
                }
            }
            catch (Exception)
            {
                relayConfig.RelayErrorMessage = "The agent/asset for the relay was not correctly created in the cloud. This is usually due to connectivity issues or denial in your firewall.";
                _echoRelayConfigRepository.AddOrUpdate(relayConfig, dbContext);
                dbContext.SaveChanges();

                throw;
            }
        }

        /// <summary>
        /// Creates the record with three send retries and a retry time of 10. All request flags
        /// keep their defaults.
        /// </summary>
        public void CreateEchoRelayConfig(Guid relayKey, AsServer asServer, IDbContext dbContext)
        {
            var echoRelayConfig = new EchoRelayConfig
            {
                Id = Guid.NewGuid(),
                RelayKey = relayKey,
                RetrySendAttempts = 3,
                RetrySendTime = 10,
                ScanServer = asServer,
                LastChanged = _dateTimeService.GetDatabaseDateTime()
            };
            _echoRelayConfigRepository.CreateEchoRelayConfig(echoRelayConfig, dbContext);
        }

        public void UpdateRelayConfig(EchoRelayConfig relayConfig, IDbContext dbContext)
        {
            _echoRelayConfigRepository.UpdateAndSave(relayConfig, dbContext);
        }

        /// <summary>
        /// Clears all three request flags and the error text, and inverts Enabled: an enabled relay
        /// becomes disabled and a disabled one enabled.
        /// </summary>
        public void ResetRelayRequests(EchoRelayConfig relayConfig, IDbContext dbContext)
        {
            relayConfig.RequestDisable = false;
            relayConfig.RequestOverride = false;
            relayConfig.RequestValidation = false;
            relayConfig.Enabled = !relayConfig.Enabled;
            relayConfig.RelayErrorMessage = string.Empty;
            _echoRelayConfigRepository.AddOrUpdate(relayConfig, dbContext);
            dbContext.SaveChanges();
        }
        /// <summary>
        /// Releases the service agent this manager owns; the repositories and the database context
        /// are not touched.
        /// </summary>
        public void Dispose()
        {
            _serviceAgent?.Dispose();
        }

        /// <summary>
        /// Routes every message of this class to the EchoCloud log section.
        /// </summary>
        private void Log(string text, Exception e, LogLevel loglevel)
        {
            Logging.LogSection(LogSection.EchoCloud, loglevel, e, text);
        }
    }
}
