/*
 * Polls, on a fixed cycle, for auto-update actions requested for this server and acts on them.
 * Each run reads the server row and its auto-update record in one transaction. It then either
 * restarts the service for a user-triggered update or runs an update check for pending check
 * flags, clearing those flags and writing four server columns back. When the server's update type
 * switches to Disabled, the next run instead empties the auto-update table and the update folder.
 * The two fields carry state from one run to the next, so they only work if the same instance
 * handles successive runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrineMex.BL.AutoUpdater;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Enums;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IBL.Configuration;
using PrineMex.IDL;
using PrineMex.IDL.AutoUpdater;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Jobs
{
    public class CheckForUserTriggersInAutoUpdatesJob : CheckForServiceUpdatesJobBase
    {
        /// <summary>
        /// Set when the type has just become Disabled; it makes the run skip the database read and
        /// do the cleanup, and is reset once the cleanup finishes.
        /// </summary>
        bool _configRefreshNeeded;
        /// <summary>
        /// Update type seen on the previous run; null until a run first gets past the Disabled
        /// check, so a job that starts with updates already Disabled never cleans up.
        /// </summary>
        AutoUpdateType? _currentAutoUpdateType;

        /// <summary>
        /// The run interval comes from the auto-update settings, in seconds, and every dependency
        /// is handed to the base class, whose properties this job then uses.
        /// </summary>
        public CheckForUserTriggersInAutoUpdatesJob(IScanConfig scanConfig,
            IAsServerRepository asServerRepository, IAutoUpdateRepository autoUpdateRepository,
            IDbContextFactory dbContextFactory,
            IDatabaseSqlRepository databaseSqlRepository,
            IAsServerAutoUpdateManager asServerAutoUpdateManager,
            ISqlRepository sqlRepository,
            ILicenseTokenManager licenseTokenManager,
            IAutoUpdateApiManager autoUpdateApiManager,
            IDateTimeService dateTimeService,
            IRegistryManager registryManager) :
            base(
                TimeSpan.FromSeconds(
                    AutoUpdateSettings
                        .AutoUpdateCheckForUserTriggeredUpdatesJobCycleInSeconds),
                scanConfig, asServerRepository, databaseSqlRepository, autoUpdateRepository,
                dbContextFactory, autoUpdateApiManager, asServerAutoUpdateManager,
                dateTimeService, sqlRepository, licenseTokenManager, registryManager)
        {
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            try
            {
                var autoUpdateType = ScanConfig.TsysAsServersCache.ThisServer.AutoUpdateType;

                // Example: the last run recorded a type other than Disabled and the cache now says
                // Disabled, so the flag is set and the run goes on to the cleanup. If the last
                // recorded type was also Disabled, or nothing was recorded yet, the run stops
                // here.
                if (autoUpdateType.Equals(AutoUpdateType.Disabled))
                {
                    if (_currentAutoUpdateType.HasValue &&
                        _currentAutoUpdateType != ScanConfig.TsysAsServersCache.ThisServer.AutoUpdateType)
                        _configRefreshNeeded = true;
                    else
                        return;
                }

                var contextManager = new ContextManager(DbContextFactory, null,
                    null, 51, LoggingCategory.ScanningQueries, 
                    LoggingSubCategory.Default);
                try
                {
                    AsServer server = null;
                    var asServerAutoUpdate = (AutoUpdate) null;
                    var exit = false;

                    if (!_configRefreshNeeded)
                    {
                        // Both reads share one transaction, and the second read needs the server
                        // name from the first, so the server row must be found before its
                        // auto-update record can be fetched.
                        var result = contextManager.ExecuteInTransactionScope(
                            TransactionTimeoutInSeconds, a =>
                            {
                                server = AsServerRepository
                                    .GetAsServerByServerName(
                                        ScanConfig.TsysAsServersCache.ThisServer.ID, a);
                                asServerAutoUpdate = AsServerAutoUpdateManager.GetAutoUpdateForServer(
                                    a, server.Servername);
                            });

                        // A failed transaction ends the run before the recorded type or any flag
                        // changes, so the next cycle simply tries again.
                        if (result.HasError)
                        {
                            Logging.LogSection(LogSection.Auto_Update_Executor,
                                LogLevel.Error, @"Error Rolling back transaction: " +
                                                result.ErrorMessage +
                                                @", on : CheckForUserTriggersInAutoUpdatesJob" +
                                                @". Setting Auto Update Status to Error");
                            return;
                        }
                    }

                    // During a refresh no server was read, so the cached type, Disabled, is
                    // recorded; later runs that still see Disabled then return early instead of
                    // cleaning up again.
                    _currentAutoUpdateType = server?.AutoUpdateType ??
                                             ScanConfig.TsysAsServersCache.ThisServer.AutoUpdateType;

                    if (exit)
                        return;

                    if (_configRefreshNeeded)
                    {
                        CleanupServerTable(contextManager);
                        _configRefreshNeeded = false;
                    }
                    else if (server != null)
                    {
                        // A user-triggered update takes precedence over check requests, and the
                        // record is set to Updating before the restart is requested.
                        if (server.IsAutoUpdateTriggeredByUser)
                        {
                            AsServerAutoUpdateManager.UpdateAndSaveAutoUpdateForServer(
                                asServerAutoUpdate, server?.Servername,
                                AutoUpdateStatus.Updating);
                            RestartService("CheckForUserTriggersInAutoUpdatesJob");
                        }
                        else if (server.TriggerAutoUpdateJobs ||
                                 server.IsCheckForUpdatesTriggeredByUser)
                        {
                            ExecuteServiceUpdateCheck(
                                "CheckForUserTriggersInAutoUpdatesJob");

                            // The flags are cleared only after the check has run, and only in
                            // memory; the dictionary below is what persists them.
                            server.TriggerAutoUpdateJobs = false;
                            server.IsFetcherCheckingForUpdates = false;
                            server.IsCheckForUpdatesTriggeredByUser = false;
                        }

                        // Built on every run that found the server, even when neither branch ran,
                        // in which case the values read are written back unchanged; the feedback
                        // message is always taken from the row as read.
                        Dictionary<string, object> valueForFieldDictionary =
                            new Dictionary<string, object>
                            {
                                {
                                    Constants.TS_ASSERVER_TRIGGERAUTOUPDATEJOBS,
                                    server.TriggerAutoUpdateJobs
                                },
                                {
                                    Constants.TS_ASSERVER_ISCHECKFORUPDATESTRIGGEREDBYUSER,
                                    server.IsCheckForUpdatesTriggeredByUser
                                },
                                {
                                    Constants.TS_ASSERVER_ISFETCHERCHECKINGFORUPDATES,
                                    server.IsFetcherCheckingForUpdates
                                },
                                {
                                    Constants.TS_ASSERVER_AUTOUPDATEFEEDBACKMESSAGE,
                                    server.AutoUpdateFeedbackMessage
                                }
                            };

                        AsServerRepository.UpdateMultipleConfigProperties(server,
                            valueForFieldDictionary, contextManager.Context);
                    }
                }
                finally
                {
                    contextManager.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with its innermost message and swallowed, so a failing
                // run does not stop the job; fields already changed in that run keep their new
                // values.
                Logging.Error(@"Error: " + ex.GetInnermostExceptionMessage(),
                    ex);
            }
        }

        void CleanupServerTable(ContextManager contextManager)
        {
            // The auto-update table is emptied and saved before the folder is examined, so the
            // database is cleared even when no update folder exists.
            AutoUpdateRepository.RemoveAllEntriesAndSave(contextManager.Context);

            // We remove this update if it's present, we test if there is an update by testing if the directory exists.
            var currentUpdate = new DirectoryInfo(UpdateFolder);
            if (!currentUpdate.Exists)
                return;
            
            // Files and subdirectories are deleted separately; a failure on one item is logged and
            // the loop moves on, and the update folder itself is left in place.
            foreach (var file in currentUpdate.EnumerateFiles())
            {
                try
                {
                    file.Delete();
                }
                catch (Exception ex)
                {
                    Logging.Error(@"Error deleting file " + file.FullName +
                                  " because " + ex.Message, ex);
                }
            }

            foreach (var directory in currentUpdate.EnumerateDirectories())
            {
                try
                {
                    // Recursive delete, so each subdirectory goes with everything nested inside
                    // it.
                    directory.Delete(true);
                }
                catch (Exception ex)
                {
                    Logging.Error(@"Error deleting directory " + directory.FullName +
                                  " because " + ex.Message, ex);
                }
            }
        }
    }
}
