/*
 * Drains asset scan data from a relay through a configuration service agent. The agent is created
 * for this server, then the loop fetches a batch, saves each scan through the caller's saveScan
 * callback unless the asset limit is exceeded, deletes that batch on the relay, and fetches again
 * until an empty or null batch comes back. Any exception is logged and rethrown.
 */
using System.Collections.Generic;
using PrineMex.Domain;
using log4net;
using System.Reflection;
using System;
using PrineMex.IBL;
using PrineMex.IBL.Echo;
using PrineMex.Utilities.Logging;
using System.Linq;

namespace PrineMex.BL
{
    public class ScanFileManager : IScanFileManager
    {
        private readonly IEchoConfigurationServiceAgentFactory _serviceAgentFactory;
        private readonly IScanConfig _scanConfig;
        private readonly bool _shouldBeLogged;

        public ScanFileManager(IEchoConfigurationServiceAgentFactory serviceAgentFactory,
            IScanConfig scanConfig)
        {
            _serviceAgentFactory = serviceAgentFactory ?? throw new ArgumentNullException(nameof(serviceAgentFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            // Read once at construction, so later changes to the log level do not affect the debug
            // messages of this instance.
            _shouldBeLogged = Logging.ShouldBeLogged(LogSection.ScanData, LogLevel.Info);
        }

        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public void ProcessScans(Guid relayKey, bool aboveAssetLimit, Func<byte[], Guid, DateTime, bool> saveScan)
        {
            if (_shouldBeLogged)
                _log.Debug("Processing scans.");

            try
            {
                using var serviceAgent = _serviceAgentFactory.Create(_scanConfig.TsysAsServersCache.ThisServer, _scanConfig.CredentialEncryption);
                var retData = serviceAgent.GetAssetData(relayKey);
                if (_shouldBeLogged)
                    _log.Debug((retData?.Count ?? 0) + " asset scans in relay.");
                while (retData != null && retData.Count > 0)
                {
                    // Above the asset limit, batches are still deleted from the relay without
                    // being saved, so those scans are discarded.
                    if (!aboveAssetLimit)
                    {
                        HandleScanFile(retData, saveScan);
                    }

                    // Deletion happens only after every scan in the batch was handed to saveScan,
                    // because an exception there is rethrown and skips the delete, leaving the
                    // batch on the relay.
                    var assetIds = retData.Select(s => s.AssetId).ToList();

                    //delete the data on relay
                    serviceAgent.DeleteAssetScanData(relayKey, assetIds);

                    //get next File
                    retData = serviceAgent.GetAssetData(relayKey);
                }
            }
            catch (Exception e)
            {
                _log.Error("Error processing file:", e);
                throw;
            }
        }
        /// <summary>
        /// The bool returned by saveScan is ignored. A throwing scan stops the remaining scans in
        /// the list, is logged with its asset id, and is rethrown.
        /// </summary>
        public void HandleScanFile(List<AssetScan> scans, Func<byte[], Guid, DateTime, bool> saveScan)
        {
            foreach (var scanFile in scans)
            {
                try
                {
                    if (_shouldBeLogged)
                        _log.Debug("Processing scan file");
                    saveScan(scanFile.Content, scanFile.AssetId, scanFile.ScanDate);
                }
                catch(Exception e)
                {
                    _log.Error("Error processing scan file: " + scanFile.AssetId, e);
                    throw;
                }
            }
        }
    }
}
