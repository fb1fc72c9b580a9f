#region using directives

using System;
using PrineMex.BL.AutoUpdater;
using PrineMex.Domain;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Enums;
using PrineMex.DL.Toolkit;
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
using AutoUpdateTypeEnum = PrineMex.Domain.Enums.AutoUpdateType;

#endregion

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// A job that checks for any pending update: if the update is critical or the server allows automatic installation,
    /// and the current time is within the configured installation timeframe, it will approve the update and restart the
    /// service so the update gets installed.
    /// </summary>
    public class CheckForPendingUpdateJob : CheckForServiceUpdatesJobBase
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckForPendingUpdateJob"/> class.
        /// </summary>
        public CheckForPendingUpdateJob(IScanConfig scanConfig, IAsServerRepository asServerRepository,
            IAutoUpdateRepository autoUpdateRepository, IDbContextFactory dbContextFactory,
            IDatabaseSqlRepository databaseSqlRepository, IDateTimeService dateTimeService,
            IAsServerAutoUpdateManager asServerAutoUpdateManager, PrineMex.DL.Infrastructure.ISqlRepository sqlRepository,
            ILicenseTokenManager licenseTokenManager, IAutoUpdateApiManager autoUpdateApiManager, IRegistryManager registryManager)
            : base(TimeSpan.FromMinutes(AutoUpdateSettings.AutoUpdateCheckPendingUpdateCycleInMinutes), scanConfig,
                asServerRepository, databaseSqlRepository, autoUpdateRepository, dbContextFactory, autoUpdateApiManager,
                asServerAutoUpdateManager, dateTimeService, sqlRepository, licenseTokenManager, registryManager)
        {
            // The job runs once shortly after startup and then every
            // AutoUpdateCheckPendingUpdateCycleInMinutes minutes.
            this.TriggerOnStartup = true;
            this.InitialDelay = TimeSpan.FromMinutes(1);
        }
        #endregion

        #region methods

        /// <summary>
        ///     Method that is called when the job has to execute its logic.
        /// </summary>
        /// <param name="e"></param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!this.IsInitializedCorrectly)
            {
                // do nothing when service is not initialized correctly yet 
                return;
            }

            // exit when automatic updates are not allowed
            if (!this.AreAutomaticUpdatesAllowed())
            {
                Logging.LogSection(LogSection.ServiceUpdate, LogLevel.Info, "Not checking for pending update because automatic updates are not enabled.");
            }
            // exit when update triggeres by user, because a user can initiate the pending update otherwise when the settings are not proper
            else if (this.ScanConfig.TsysAsServersCache.ThisServer.IsAutoUpdateTriggeredByUser)
            {
                Logging.LogSection(LogSection.ServiceUpdate, LogLevel.Info, "Not checking for pending update because update is triggered by user.");
            }
            else
            {
                try
                {
                    // The database clock is read once per run, so the window check uses the same
                    // time as the database rather than the local machine clock.
                    DateTime dbDateTimeScopedJob = this.DateTimeService.GetDatabaseDateTime();

                    AsServer updatedServer = null;
                    // Set inside the transaction delegate; read only after the scope has finished,
                    // so the early return inside the delegate cannot stop the outer method by
                    // itself.
                    bool skip = false;

                    AutoUpdate pendingAutoUpdate;
                    using (var contextManager = new ContextManager(this.DbContextFactory, null, null))
                    {
                        pendingAutoUpdate = null;
                        ServiceResult result = contextManager.ExecuteInTransactionScope(TransactionTimeoutInSeconds,
                            delegate(EntityFramework.Toolkit.IDbContext context)
                            {
                                // get server record
                                updatedServer =
                                    this.AsServerRepository.GetAsServerByServerName(
                                        this.ScanConfig.TsysAsServersCache.ThisServer.ID, context);

                                if (updatedServer == null)
                                {
                                    Logging.LogSection(LogSection.ServiceUpdate, LogLevel.Error,
                                        "Could not retrieve server record from database.");
                                    skip = true;
                                    return;
                                }

                                // check for pending updates in the database for this service
                                pendingAutoUpdate = this.AutoUpdateRepository.GetPendingAutoUpdateForService(updatedServer.Servername, context);
                                
                                if (pendingAutoUpdate == null)
                                {
                                    skip = true;
                                }
                            });

                        // A failed transaction is checked before skip, so a database error is
                        // logged as a warning rather than silently treated as "nothing pending".
                        if (result.HasError)
                        {
                            Logging.LogSection(LogSection.ServiceUpdate, LogLevel.Warn,
                                "Unable to complete pending update approval for the service. Error: " + result.ErrorMessage + ".");
                            return;
                        }

                        // Reached when the server record is missing or there is no pending update;
                        // in both cases pendingAutoUpdate or updatedServer may be null, so
                        // everything below depends on this guard.
                        if (skip)
                            return;

                        // Every pending update is moved to ReadyForDownload first, even one that
                        // is not installed in this run, so its status is advanced on each cycle.
                        this.AsServerAutoUpdateManager.UpdateAndSaveAutoUpdateForServer(pendingAutoUpdate,
                            updatedServer?.Servername, AutoUpdateStatus.ReadyForDownload);

                        // Either condition is enough: a Critical severity overrides a server that
                        // only allows download, and the flag test requires all DownloadAndInstall
                        // bits to be set, not just any of them.
                        if (pendingAutoUpdate.Severity == (int) UpdateSeverity.Critical ||
                            ((updatedServer.AutoUpdateType & AutoUpdateTypeEnum.DownloadAndInstall) ==
                             AutoUpdateTypeEnum.DownloadAndInstall))
                        {
                            // is it allowed to install the pending update at this moment in time?
                            if (!this.IsInInstallationTimeWindow(updatedServer, dbDateTimeScopedJob,
                                    (UpdateSeverity) pendingAutoUpdate.Severity))
                            {
                                // the installation of the update for this service has to wait until the right moment
                                return;
                            }

                            // Marks the update as triggered by the service itself, which makes the
                            // IsAutoUpdateTriggeredByUser check at the top skip later runs while
                            // the install is underway.
                            var settings = new System.Collections.Generic.Dictionary<string, object>
                            {
                                {ServerConfigKeys.SYS_AUTOUPDATE_TRIGGERED_BY_USER, true},
                                {ServerConfigKeys.SYS_LAST_ACTIVE_COLLECTOR_SERVICE_VERSION, string.Empty}
                            };

                            // These settings are written before the status changes to
                            // ValidatingForInstallation and before the restart, so they are in
                            // place when the service comes back up.
                            this.AsServerRepository.UpdateMultipleConfigProperties(updatedServer, settings, contextManager.Context);

                            // update the database - mark pending update as approved, so the service will install it at the next opportunity 
                            this.AsServerAutoUpdateManager.UpdateAndSaveAutoUpdateForServer(pendingAutoUpdate,
                                updatedServer?.Servername, AutoUpdateStatus.ValidatingForInstallation);

                            // restart the service now that the update is approved
                            this.RestartService(ServerConfiguration.AsServer.AsServerService);
                        }
                        else
                        {
                            // Outside the automatic path the approval and in-progress flags are
                            // reset to false, so an earlier approval does not carry over and the
                            // user has to approve again.
                            Logging.LogSection(LogSection.ServiceUpdate, LogLevel.Trace,
                                "Skipping installation of pending update for this service. Checking again later.");
                            // non-critical pending updates will be updated with user approval
                            var settings = new System.Collections.Generic.Dictionary<string, object>
                            {
                                {ServerConfigKeys.SYS_AUTOUPDATE_APPROVED, false},
                                {ServerConfigKeys.SYS_AUTOUPDATE_IN_PROGRESS, false},
                                {ServerConfigKeys.SYS_LAST_ACTIVE_COLLECTOR_SERVICE_VERSION, string.Empty}
                            };

                            this.AsServerRepository.UpdateMultipleConfigProperties(updatedServer, settings, contextManager.Context);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any exception, including one from the restart, is only logged; the job keeps
                    // its schedule and tries again on the next cycle.
                    Logging.Error("Couldn't handle check for pending update job with message " +
                                  exception.GetInnermostExceptionMessage(), exception);
                }

            }
        }

        /// <summary>
        /// Returns true only when the database time falls in today's window, from the start time up
        /// to ten minutes before the end time. Only the time-of-day part of the configured values
        /// is used.
        /// </summary>
        private bool IsInInstallationTimeWindow(AsServer updatedServer, DateTime dbDateTimeScopedJob, UpdateSeverity severity)
        {
            // does setting exist?
            if (!updatedServer.AvailableUpdateInstallationTimeFrameStart.HasValue)
            {
                Logging.LogSection(LogSection.ServiceUpdate, LogLevel.Warn, "No installation timeframe start is configured. Update approval not possible.");
                return false;
            }

            // build timeframe based on current day beginning and end with configured times in timeframe settings
            DateTime start = DateTime.Today.Add
                (updatedServer.AvailableUpdateInstallationTimeFrameStart.Value.TimeOfDay);

            // Example: start 02:00 with no end gives end 03:00, so approval is possible from 02:00
            // to 02:49:59. If the end is earlier in the day than the start, the range is empty and
            // approval never happens.
            DateTime end = !updatedServer.AvailableUpdateInstallationTimeFrameEnd.HasValue ?
                 start.AddHours(1) : // setting is allowed to be empty, if empty, already set start date + 1 hour as end
                DateTime.Today.Add
                    (updatedServer.AvailableUpdateInstallationTimeFrameEnd.Value.TimeOfDay);

            // check if installation time is within timeframe setting -10 minutes
            if (dbDateTimeScopedJob >= start &&
                dbDateTimeScopedJob < end.AddMinutes(-10))
            {
                Logging.LogSection(LogSection.ServiceUpdate, LogLevel.Debug, $"Checking conditions for installing service update '{ServerConfiguration.AsServer.AsServerService}' severity: '{severity}'. Timeframe: '{start.TimeOfDay}' - '{end.TimeOfDay}'. Current time: '{dbDateTimeScopedJob.TimeOfDay}'.");

                // conditions good (pending update available, in timeframe)
                return true;
            }
            
            Logging.LogSection(LogSection.ServiceUpdate, LogLevel.Info, "Skipping update approval. Is not in the configured update timeframe");

            return false;
        }
        #endregion
    }
}
