/*
 * Imports Hyper-V event logs scanned from a host into the database, resolving each log's event
 * message, guest and source/destination hosts before storing it. ScanHyperVLogs checks that the
 * host exists and has a Hyper-V host record. It asks the log client for entries since the last
 * stored scan date and hands any result to SaveHyperVLogsOfAsset. That method tags each log with
 * the host id and a change time, links it to a stored message and drops logs that processing
 * rejects. SaveScanningResults then replaces the host's scan errors, adds the logs and rewrites
 * last-scan records per guest. The _hyperVHostAsset field carries the host from ScanHyperVLogs to
 * GetHostAsset, and the other public methods delete stored logs in bulk, by age, by asset or by
 * guest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;
using PrineMex.DL.Toolkit;
using PrineMex.IBL;
using PrineMex.IBL.HyperV;
using PrineMex.IDL;
using PrineMex.IDL.HyperV;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA.HyperV;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

using PrineMex.Domain.Enums;
using PrineMex.Utilities.ELinq;

namespace PrineMex.BL.HyperV
{
    /// <summary>
    /// Besides its injected services it keeps one mutable field, _hyperVHostAsset, which each scan
    /// on this instance overwrites.
    /// </summary>
    public class HyperVLogManager : IHyperVLogManager
    {
        private readonly IHyperVLogRepository _hyperVLogRepository;
        private readonly IHyperVLogClient _hyperVLogClient;
        private readonly IAssetErrorManager _assetErrorManager;
        /// <summary>
        /// Checks whether an asset has a Hyper-V host record and maps assets to host record ids; it
        /// is injected separately from _assetManager, which finds assets by unique key or by name
        /// within a domain.
        /// </summary>
        private readonly IAssetManager _hyperVHostAssetManager;
        /// <summary>
        /// Set by ScanHyperVLogs and read only by GetHostAsset, so GetHostAsset depends on a scan
        /// having stored the host first.
        /// </summary>
        private Asset _hyperVHostAsset;
        private readonly INtlogMessageManager _ntlogMessageManager;
        private readonly IHyperVGuestManager _hyperVGuestManager;
        private readonly IAssetManager _assetManager;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly LogHelper _logHelper;
        private readonly ILastScanRepository _lastScanRepository;
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Every injected dependency is required, and a null one throws ArgumentNullException; only
        /// the LogHelper is created here instead of being injected.
        /// </summary>
        public HyperVLogManager(IHyperVLogClient hyperVLogClient, IHyperVLogRepository hyperVLogRepository,
            IAssetErrorManager assetErrorManager, IHyperVGuestManager hyperVGuestManager,
            INtlogMessageManager ntlogMessageManager, IAssetManager hyperVHostAssetManager, IAssetManager assetManager,
            IDbContextFactory dbContextFactory, ILastScanRepository lastScanRepository, IDateTimeService dateTimeService)
        {
            _hyperVLogRepository = hyperVLogRepository ?? throw new ArgumentNullException("hyperVLogRepository");
            _hyperVLogClient = hyperVLogClient ?? throw new ArgumentNullException("hyperVLogClient");
            _assetErrorManager = assetErrorManager ?? throw new ArgumentNullException("assetErrorManager");
            _hyperVHostAssetManager = hyperVHostAssetManager ?? throw new ArgumentNullException("hyperVHostAssetManager");
            _ntlogMessageManager = ntlogMessageManager ?? throw new ArgumentNullException("ntlogMessageManager");
            _hyperVGuestManager = hyperVGuestManager ?? throw new ArgumentNullException("hyperVGuestManager");
            _assetManager = assetManager ?? throw new ArgumentNullException("assetManager");
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
            _logHelper = new LogHelper();
            _lastScanRepository = lastScanRepository ?? throw new ArgumentNullException(nameof(lastScanRepository));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));;
        }

        /// <summary>
        /// Callers pass the host's id and an existing context; ContextManager wraps it, and all
        /// lookups and writes in this call share contextManager.Context until the final
        /// SaveChanges.
        /// </summary>
        public void SaveHyperVLogsOfAsset(HyperVLogScanResult hyperVLogScan,
            int hyperVHostAssetId, 
            DateTime startCurrentHyperVLogsScan,
            IDbContext context)
        {
            var contextManager = new ContextManager(_dbContextFactory, context);
            try
            {
                // The host record comes from the host asset manager by id, and its Id is what each
                // log is tagged with below.
                var hyperVHostAsset = _hyperVHostAssetManager.GetAsset(hyperVHostAssetId, contextManager.Context);
                
                // create list to register all the hyper v logs that can't be saved, because of event messages that can't be saved
                var hyperVLogsToRemoveFromScanResults = new List<HyperVLog>();
                
                // save / update all the hyperv logs..
                foreach (var hyperVLog in hyperVLogScan.Logs)
                {
                    // May later be reset to null in ProcessHyperVLogOfAssetToSave for event ids
                    // that the LogHelper's ClearScannedId selects.
                    hyperVLog.HyperVHostScannedId = hyperVHostAsset.Id;
                    // An unset LastChanged still holds default(DateTime), so such logs get the
                    // database clock instead, which RemoveOlderThanAndSave later compares against.
                    if (hyperVLog.LastChanged == new DateTime())
                    {
                        hyperVLog.LastChanged = _dateTimeService.GetDatabaseDateTime();
                    }

                    // The text prefers the attached NtlogMessage and falls back to MessageContent;
                    // a log with neither keeps an empty string and is stored without an
                    // EventMessageId or any processing.
                    var eventMessage = string.Empty;
                    if (hyperVLog.NtlogMessage != null && hyperVLog.NtlogMessage.Message != null)
                    {
                        eventMessage = hyperVLog.NtlogMessage.Message;
                    }
                    else if (hyperVLog.MessageContent != null)
                    {
                        eventMessage = hyperVLog.MessageContent;
                    }
                    
                    if (!string.IsNullOrEmpty(eventMessage))
                    {
                        // check if event message is valid to use..
                        var eventMessageForCompare = eventMessage.LCase();
                        // The lookup uses the lowercased text; a null result means no earlier log
                        // can be matched by message id in the processing step.
                        var ntLogMessage = _ntlogMessageManager.GetNtlogMessageByMessage(eventMessageForCompare);
                        
                        if (!ProcessHyperVLogOfAssetToSave(hyperVHostAsset, 
                                contextManager.Context,
                                hyperVLog, 
                                eventMessageForCompare,
                                ntLogMessage))
                        {
                            // event message was invalid to save..
                            hyperVLogsToRemoveFromScanResults.Add(hyperVLog);
                            // Skipping here leaves the rejected log without an EventMessageId; it
                            // is taken out of the scan result after the loop.
                            continue;
                        }
                        
                        // The stored message is fetched or created from the original, not
                        // lowercased, text, and the log is then linked by id alone with its object
                        // reference cleared.
                        ntLogMessage = _ntlogMessageManager.GetOrCreateNtLogMessage(eventMessage);
                        hyperVLog.NtlogMessage = null;
                        hyperVLog.EventMessageId = ntLogMessage.Id;
                    }
                }

                // remove all the hyper v logs that couldn't be saved, because the event message that couldn't be saved...
                foreach (var hyperVLog in hyperVLogsToRemoveFromScanResults)
                {
                    // Removal runs in a second loop because the list cannot change while the first
                    // foreach enumerates it; removed logs are neither saved nor used for last-scan
                    // records.
                    hyperVLogScan.Logs.Remove(hyperVLog);
                }
                
                // save new hyper v logs
                SaveScanningResults(hyperVHostAsset, hyperVLogScan, contextManager.Context, startCurrentHyperVLogsScan);
                // Commits whatever is still pending on the shared context after the helpers' own
                // saves.
                contextManager.SaveChanges();
            }
            finally
            {
                // Runs on success and on exception, so the manager is released even when a lookup
                // or save throws.
                contextManager.Dispose();
            }
        }

        /// <summary>
        /// Scans one host: it returns without doing anything for a null host, a host not found by
        /// AssetUnique, a host without a Hyper-V host record, or a scan that yields no logs.
        /// </summary>
        public void ScanHyperVLogs(List<SystemCredential> credentials, Asset hyperVHostAsset,
            DateTime startCurrentHyperVLogsScan, IDbContext dbContext)
        {
            // No hypervisor assets
            if (hyperVHostAsset == null)
            {
                return;
            }

            var contextManager = new ContextManager(_dbContextFactory, dbContext);
            try
            {
                // GetHostAsset reads this field, so it has to be assigned before that call.
                _hyperVHostAsset = hyperVHostAsset;
                var hostAsset = GetHostAsset(contextManager.Context);
                
                // hostAsset is the record found by AssetUnique, and its Id, not the passed
                // asset's, is checked against the host asset manager.
                if (hostAsset == null || !AssetIsHyperVLogScannable(hostAsset, contextManager.Context))
                {
                    return;
                }

                DateTime? lastHyperVLogScanDate;
                // The last stored scan date, possibly null, is handed to the client together with
                // the current scan start.
                lastHyperVLogScanDate = _hyperVLogRepository.GetLastHyperVLogScanDateByHyperVHostScannedId(hyperVHostAsset.Id, contextManager.Context);

                // The client is addressed by FQDN when present, otherwise by AssetName.
                var hyperVLogScanResult = _hyperVLogClient.ScanHyperVLogs(!string.IsNullOrEmpty(hostAsset.FQDN) ? hostAsset.FQDN : hostAsset.AssetName, credentials,
                    hyperVHostAsset,
                    lastHyperVLogScanDate,
                    startCurrentHyperVLogsScan);

                // Returning here skips SaveScanningResults, so scan errors and last-scan records
                // stay unchanged when no logs come back.
                if (hyperVLogScanResult == null || hyperVLogScanResult.Logs.Count <= 0)
                {
                    return;
                }
                
                // The context in use is passed on, so the nested call's ContextManager works on
                // the same context as this one.
                SaveHyperVLogsOfAsset(hyperVLogScanResult, hyperVHostAsset.Id, startCurrentHyperVLogsScan, contextManager.Context);
            }
            finally
            {
                contextManager.Dispose();
            }
        }

        /// <summary>
        /// Resolves the stored host by the unique key of _hyperVHostAsset; a miss is logged at info
        /// level and returns null, which ScanHyperVLogs treats as nothing to scan.
        /// </summary>
        private Asset GetHostAsset(IDbContext context)
        {
            var hostAsset = _assetManager.GetAssetByAssetUnique(_hyperVHostAsset.AssetUnique, context);

            if (hostAsset==null)
            {
                Logging.LogSection(LogSection.BL, LogLevel.info, "GetHostAsset for assetUnique: " + _hyperVHostAsset.AssetUnique + ", could not be retrieved from database");
            }

            return hostAsset;
        }

        /// <summary>
        /// Delegates entirely to IsHyperVWithHost, so an asset is scannable exactly when the host
        /// asset manager has a record for it.
        /// </summary>
        public bool AssetIsHyperVLogScannable(Asset asset, IDbContext dbContext)
        {
            return IsHyperVWithHost(asset, dbContext);
        }

        /// <summary>
        /// Treats an asset as Hyper-V when the host asset manager returns a record for its Id, and
        /// logs the start of the scan only in that case.
        /// </summary>
        public bool IsHyperVWithHost(Asset asset, IDbContext dbContext)
        {
            var hyperVHostAsset = _hyperVHostAssetManager.GetAsset(asset.Id, dbContext);
            var isHyperV = hyperVHostAsset != null;
            if (isHyperV)
            {
                Logging.LogSection(LogSection.BL, LogLevel.info, "Scanning Hyper-V Logs for asset " + asset.AssetName + ".");
            }

            return isHyperV;
        }

        /// <summary>
        /// Errors are replaced first, then logs are added, then last-scan records are written for
        /// the guests found in the filtered log list.
        /// </summary>
        private void SaveScanningResults(Asset hyperVHostAsset,
            HyperVLogScanResult hyperVLogScanningResult,
            IDbContext context,
            DateTime startCurrentHyperVLogsScan)
        {
            SaveScanningErrors(hyperVHostAsset, hyperVLogScanningResult.ScanningTargetErrors, context);
            SaveLogs(hyperVLogScanningResult.Logs, context);

            SaveLastScan(hyperVLogScanningResult.Logs, context, startCurrentHyperVLogsScan);
        }

        private void SaveLastScan(List<HyperVLog> hyperVLogs, IDbContext context, DateTime startCurrentHyperVLogsScan)
        {
            // Collects each log's guest and keeps one per GuestAssetId; guests without a
            // GuestAssetId collapse into one entry that is skipped below.
            var guests = hyperVLogs
                .Where(log => log.HyperVGuest != null)
                .Select(log => log.HyperVGuest)
                .ToList().DistinctBy(g => g.GuestAssetId).ToList();
            
            if (guests.Count > 0)
            {
                var now = _dateTimeService.GetDatabaseDateTime();
                // Seconds from scan start to the database's current time, for example a start at
                // 10:00:00 and now at 10:00:12.5 give 12.5.
                var duration = Convert.ToDecimal(now.Subtract(startCurrentHyperVLogsScan).TotalSeconds);
                
                foreach (var guest in guests)
                {
                    if (guest.GuestAssetId.HasValue)
                    {
                        // The old entry is looked up with WaitTimeType.HyperVLogs, the same code the
                        // new one is stored with.
                        var lastScan = _lastScanRepository.GetLastScanByAssetIdAndCode(guest.GuestAssetId.Value, 
                            WaitTimeType.HyperVLogs, context);
                        // Any entry found is removed and saved before the new one is added and
                        // saved, so stored entries are replaced, not added to.
                        if (lastScan != null)
                        {
                            _lastScanRepository.RemoveAndSave(lastScan, context);
                        }

                        // Lasttime and Scantime are equal for every guest in this call because now
                        // and duration are computed once before the loop.
                        var newLastScan = new LastScan()
                        {
                            AssetID = guest.GuestAssetId.Value,
                            CFGcode = (int) WaitTimeType.HyperVLogs,
                            Lasttime = now,
                            Scantime = duration
                        };
                        
                        _lastScanRepository.AddAndSave(newLastScan, context);
                    }
                }
            }
        }

        /// <summary>
        /// Existing HyperVLogScan errors returned for the asset are removed first, then the new
        /// messages, if any, are added as a single record.
        /// </summary>
        private void SaveScanningErrors(Asset asset, IReadOnlyCollection<string> errors, IDbContext context)
        {
            var assetErrors = _assetErrorManager.GetErrorsByAssetIdAndErrorType(asset.Id, AssetErrorType.HyperVLogScan, context);
            _assetErrorManager.RemoveAndSaveMultiple(assetErrors, context);

            if (errors != null && errors.Count > 0)
            {
                // Messages are joined with newlines, so errors "a" and "b" become one ErrorText of
                // "a", a newline and "b".
                _assetErrorManager.Add(new AssetError()
                {
                    AssetId = asset.Id,
                    Errortype = AssetErrorType.HyperVLogScan,
                    ErrorText = string.Join(Environment.NewLine, errors)
                },context);
            }

            // Commits the pending Add; the removal was already saved by RemoveAndSaveMultiple.
            context.SaveChanges();
        }

        /// <summary>
        /// A null list is ignored; otherwise each log is added and saved one at a time through the
        /// repository.
        /// </summary>
        private void SaveLogs(List<HyperVLog> hyperVLogs, IDbContext context)
        {
            if (hyperVLogs == null)
            {
                return;
            }
            
            Logging.LogSection(LogSection.BL, LogLevel.info, "Saving (new) Hyper-V Logs.");
            foreach (var hyperVLog in hyperVLogs)
            {
                _hyperVLogRepository.AddAndSave(hyperVLog, context);
            }
        }

        public void RemoveAllAndSave(IDbContext context)
        {
            _hyperVLogRepository.RemoveAllAndSave(context);
        }

        /// <summary>
        /// Deletes logs whose LastChanged is strictly before database time minus numberOfDays, so
        /// 30 removes everything older than thirty days and a negative value moves the cutoff into
        /// the future.
        /// </summary>
        public void RemoveOlderThanAndSave(int numberOfDays, IDbContext context)
        {
            var olderThanDate = _dateTimeService.GetDatabaseDateTime().AddDays(-numberOfDays);

            _hyperVLogRepository.RemoveBy(hyperVLog => hyperVLog.LastChanged < olderThanDate, context);
            context.SaveChanges();
        }

        /// <summary>
        /// Bulk removal is left to the repository; the asset ids are passed through unchanged.
        /// </summary>
        public void RemoveAndCleanupHyperVLogForAssetIds(List<int> assetIds, IDbContext context)
        {
            _hyperVLogRepository.RemoveAndCleanupHyperVLogByAssetIds(assetIds, context);
        }
        
        public void CleanupHyperVLogForHyperVGuestId(int hyperVGuestId, IDbContext context)
        {
            _hyperVLogRepository.CleanupHyperVLogForHyperVGuestId(hyperVGuestId, context);
        }

        /// <summary>
        /// First stage of deciding whether a log is kept: sets the host-scanned id and action from
        /// the event id, takes up to three quoted values from the lowercased message and calls the
        /// second overload for guest and hosts. It returns false only when that overload rejects
        /// the log; if the quote check skips it or an exception is caught, the log is kept.
        /// </summary>
        private bool ProcessHyperVLogOfAssetToSave(Asset asset,
            IDbContext context,
            HyperVLog hyperVLog,
            string eventMessageForCompare,
            NtlogMessage ntLogMessage)
        {
            var retval = true;

            try
            {
                // if event is an action, don't store hyper v host scanned id, only scanned guest id.
                if (_logHelper.ClearScannedId(hyperVLog.EventId))
                {
                    // This overrides the host id the caller set for those event ids.
                    hyperVLog.HyperVHostScannedId = null;
                }
                hyperVLog.Action = _logHelper.GetLogAction(hyperVLog.EventId);

                var singleQuotedStrings = string.Empty;
                var sourceServer = string.Empty;
                var destinationServer = string.Empty;

                // items[0] is taken as the guest name and items[1] and items[2] as source and
                // destination servers, all in lowercase.
                var items = GetSingleQuotedStrings(eventMessageForCompare);
                if (items != null && items.Count > 0)
                {
                    singleQuotedStrings = items[0];
                    if(items.Count > 1) sourceServer = items[1];
                    if (items.Count > 2) destinationServer = items[2];
                }

                // The second stage runs when there is no quoted value, or when the first one
                // differs from both server values; with vm1, hosta and hostb it runs, but if the
                // first value equals the source value the log is kept without resolving guest or
                // hosts.
                if (string.IsNullOrEmpty(singleQuotedStrings) ||
                    !string.IsNullOrEmpty(singleQuotedStrings) && 
                    singleQuotedStrings!=sourceServer && singleQuotedStrings!= destinationServer)
                {
                    retval = ProcessHyperVLogOfAssetToSave(asset, hyperVLog, ntLogMessage, context, singleQuotedStrings,
                        sourceServer, destinationServer, true);
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged at debug level and swallowed, leaving retval as it was.
                LogMessage(exception, string.Format("An exception occurred processing HyperVLog for asset with id {0} and event id {1}", asset.Id, hyperVLog.EventId));
            }

            return retval;
        }

        /// <summary>
        /// Appends the exception message and any inner exception message on separate lines to the
        /// given text before logging it under the BL section.
        /// </summary>
        public void LogMessage(Exception e, string messageToLog,
            LogLevel logLevel = LogLevel.debug)
        {
            if (e.Message != null)
            {
                messageToLog += Environment.NewLine + e.Message;
            }

            if (e.InnerException?.Message != null)
            {
                messageToLog += Environment.NewLine + e.InnerException.Message;
            }

            Logging.LogSection(LogSection.BL, logLevel, messageToLog);
        }

        /// <summary>
        /// Splitting on apostrophes puts quoted text at odd indices: "moved 'vm1' from 'hosta' to
        /// 'hostb'" splits into seven parts and yields vm1, hosta and hostb. At most three values
        /// are returned, and a message without an apostrophe gives an empty list.
        /// </summary>
        private List<string> GetSingleQuotedStrings(string message)
        {
            var result = new List<string>(3);

            var items = message.Split('\'');
            if (items.Length > 1)
            {
                result.Add(items[1]);
                if (items.Length > 3)
                {
                    result.Add(items[3]);    
                }
                if (items.Length > 5)
                {
                    result.Add(items[5]);    
                }
            }
            return result;
        }

        /// <summary>
        /// Second stage: if an earlier stored log shares this message id, ids are copied from it
        /// instead of being resolved by name; otherwise the guest is looked up when saveGuestId is
        /// set and the hosts when the event id carries source and destination.
        /// </summary>
        private bool ProcessHyperVLogOfAssetToSave(Asset asset,
            HyperVLog hyperVLog,
            NtlogMessage ntlogMessage,
            IDbContext context,
            string hyperVGuestName,
            string sourceServer,
            string destinationServer,
            bool saveGuestId = false)
        {
            var retval = true;
            try
            {
                var containsSourceDest = _logHelper.HandleSourceDestinationId(hyperVLog.EventId);
                
                // multiple entries with one eventID update the event
                HyperVLog lastHyperVLog = null;
                if (ntlogMessage != null)
                {
                    // Only possible when the message was already stored; with a null message the
                    // name-resolution path below is always taken.
                    lastHyperVLog = _hyperVLogRepository.GetLastHyperVLogByEventMessageId(ntlogMessage.Id, context);
                }

                if (lastHyperVLog != null)
                {
                    // When the repository reports the log as already present, the caller drops it,
                    // so the ids copied below are not saved for it.
                    if (_hyperVLogRepository.HyperVLogExists(hyperVLog, lastHyperVLog, context))
                    {
                        // newer --> no need to save..
                        retval = false;
                    }

                    hyperVLog.HyperVGuestId = lastHyperVLog.HyperVGuestId;
                    if (containsSourceDest)
                    {
                        hyperVLog.HyperVHostSourceId = lastHyperVLog.HyperVHostSourceId;
                        hyperVLog.HyperVHostDestinationId = lastHyperVLog.HyperVHostDestinationId;
                    }
                }
                else
                {
                    if (saveGuestId)
                    {
                        // single quoted message = Containing the guest id -->
                        SaveGuestId(hyperVLog, context, hyperVGuestName, asset.Id);
                    }
                    if (containsSourceDest)
                    {
                        SaveSource(asset, hyperVLog, context, sourceServer);
                        SaveDestination(asset, hyperVLog, context, destinationServer);
                    }
                }
            }
            catch (Exception exception)
            {
                // Handled as in the first stage: logged, swallowed, and retval left unchanged.
                LogMessage(exception, string.Format("An exception occurred processing HyperVLog for asset with id {0} and event id {1}", asset.Id, hyperVLog.EventId));
            }

            return retval;
        }

        /// <summary>
        /// An empty name, or a name with no match for this host, leaves HyperVGuestId as it was;
        /// the name arrives lowercased from the message.
        /// </summary>
        private void SaveGuestId(HyperVLog hyperVLog, IDbContext context, string hyperVGuestName, int hostHyperVAssetId)
        {
            if (!string.IsNullOrEmpty(hyperVGuestName))
            {
                var hyperVGuestId =_hyperVGuestManager.GetHyperVGuestIdByName(hyperVGuestName, hostHyperVAssetId, context);
                if (hyperVGuestId.HasValue)
                {
                    hyperVLog.HyperVGuestId = hyperVGuestId;
                }
            }
        }
        
        /// <summary>
        /// The server name is matched within the host asset's domain, and the id stored is the
        /// matching Hyper-V host record's Id, so a server without a host record leaves the field
        /// unset.
        /// </summary>
        private void SaveSource(Asset asset, HyperVLog hyperVLog, IDbContext context, string sourceServer)
        {
            if (!string.IsNullOrEmpty(sourceServer))
            {
                var sourceAsset = _assetManager.GetAssetByAssetNameInDomain(sourceServer, asset.Domain, context);
                if (sourceAsset != null)
                {
                    var sourceHyperVAsset = _hyperVHostAssetManager.GetAsset(sourceAsset.Id, context);
                    if (sourceHyperVAsset != null)
                    {
                        hyperVLog.HyperVHostSourceId = sourceHyperVAsset.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup as SaveSource for the destination server, returning at once on an empty
        /// name.
        /// </summary>
        private void SaveDestination(Asset asset, HyperVLog hyperVLog, IDbContext context, string destinationServer)
        {
            if (string.IsNullOrEmpty(destinationServer)) return;
            
            var destinationAsset = _assetManager.GetAssetByAssetNameInDomain(destinationServer, asset.Domain, context);
            if (destinationAsset != null)
            {
                var destinationHyperVAsset = _hyperVHostAssetManager.GetAsset(destinationAsset.Id, context);

                if (destinationHyperVAsset != null)
                {
                    hyperVLog.HyperVHostDestinationId = destinationHyperVAsset.Id;
                }
            }
        }
    }
}
