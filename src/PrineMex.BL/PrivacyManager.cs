/*
 * Runs two jobs against a cloud service for one installation, keyed by the asset-state GUID from
 * the scan configuration. RunNotifications pulls notifications and keeps the local notification
 * table and its users in step with them. RunMetrics asks the cloud what to send, applies any AMQ
 * definition changes it returns, gathers basic and advanced metrics from the database and posts
 * them back. Both jobs open one EF context with its underlying connection, make sure the single
 * privacy configuration row has a lower-case server name, and clear that name when the cloud host
 * name cannot be resolved. SQL supplied by the cloud must pass a whole-word keyword filter and
 * runs inside transactions that are never committed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using EntityFramework.Toolkit;
using PrineMex.BL.Licenses.Counters;
using PrineMex.BL.Licenses.LicenseFactories;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Notifications;
using PrineMex.Domain.Privacy;
using PrineMex.IBL;
using PrineMex.IBL.Privacy;
using PrineMex.IDL;
using PrineMex.IDL.Notifications;
using PrineMex.IDL.Privacy;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;

namespace PrineMex.BL
{
    /// <summary>
    ///     Manager that will handle all Privacy operations.
    /// </summary>
    public class PrivacyManager : IPrivacyManager
    {
        /// <summary>
        /// Source of the single privacy configuration row; both run methods read it with First and
        /// write ServerName, LastSentDate and LastError back through it.
        /// </summary>
        private readonly IPrivacyConfigurationRepository _privacyConfigurationRepository;
        /// <summary>
        /// AMQ definitions are read to build the what-to-send request and the advanced metrics,
        /// changed by HandleAmqs, and get their Data column set from the sent results.
        /// </summary>
        private readonly IAMQDefinitionRepository _aMQDefinitionRepository;
        private readonly IPermissionRepository _permissionRepository;
        private readonly INotificationRepository _notificationRepository;
        private readonly IScanConfig _scanConfig;
        private readonly IDbContextFactory _dbContextFactory;
        /// <summary>
        /// Raw ADO.NET helper that builds commands on the context's own connection and runs the
        /// fixed scalar queries for basic metrics.
        /// </summary>
        private readonly Utilities.Data.IDB _db;
        /// <summary>
        /// The cloud client; the outbound calls made through it are GetNotifications, GetWhatToSend
        /// and SendResults.
        /// </summary>
        private readonly IMetricsCloudCommunicator _client;
        private readonly INotificationCategoryRepository _notificationCategoryRepository;
        /// <summary>
        /// Supplies the service date for default notification expiry, the UTC check-in time and the
        /// database time stamped as LastSentDate.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;
        private readonly ISqlRepository _sqlRepository;

        /// <summary>
        ///     Default constructor.
        /// </summary>
        /// <param name="privacyConfigurationRepository">PrivacyConfiguratioNRepository.</param>
        /// <param name="amqDefinitionRepository">AMQDefinitionRepository.</param>
        /// <param name="permissionRepository">PermissionRepository.</param>
        /// <param name="notificationRepository">NotificationRepository.</param>
        /// <param name="metricsCloudCommunicator">MetricsCloudCommunicator.</param>
        /// <param name="scanConfig">ScanConfig.</param>
        /// <param name="dbContextFactory">DBContextFactory.</param>
        /// <param name="db">DB.</param>
        /// <param name="notificationCategoryRepository">NotificationCategoryRepository.</param>
        /// <param name="dateTimeService">DateTimeService.</param>
        /// <param name="sqlRepository">SqlRepository.</param>
        public PrivacyManager(
            IPrivacyConfigurationRepository privacyConfigurationRepository,
            IAMQDefinitionRepository amqDefinitionRepository,
            IPermissionRepository permissionRepository,
            INotificationRepository notificationRepository,
            IScanConfig scanConfig,
            IDbContextFactory dbContextFactory,
            Utilities.Data.IDB db,
            IMetricsCloudCommunicator metricsCloudCommunicator,
            INotificationCategoryRepository notificationCategoryRepository,
            IDateTimeService dateTimeService,
            ISqlRepository sqlRepository)
        {
            // Every dependency is required, and a null one throws ArgumentNullException naming
            // that parameter, so a missing dependency fails at construction rather than on first
            // use.
            _aMQDefinitionRepository = amqDefinitionRepository ?? throw new ArgumentNullException(nameof(amqDefinitionRepository));
            _permissionRepository = permissionRepository ?? throw new ArgumentNullException(nameof(permissionRepository));
            _notificationRepository = notificationRepository ?? throw new ArgumentNullException(nameof(notificationRepository));
            _privacyConfigurationRepository = privacyConfigurationRepository ?? throw new ArgumentNullException(nameof(privacyConfigurationRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _client = metricsCloudCommunicator ?? throw new ArgumentNullException(nameof(metricsCloudCommunicator));
            _notificationCategoryRepository = notificationCategoryRepository ?? throw new ArgumentNullException(nameof(notificationCategoryRepository));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _sqlRepository = sqlRepository ?? throw new ArgumentNullException(nameof(sqlRepository));
        }

        /// <inheritdoc />
        public string ServerName()
        {
            // The context lives only for this lookup, which passes the scan configuration's
            // ThisServer name to the repository.
            using (var dbContext = _dbContextFactory.Create())
            {
                return _privacyConfigurationRepository.GetServerName(_scanConfig.ThisServer, dbContext);
            }
        }

        /// <inheritdoc />
        public void RunNotifications()
        {
            Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "------ Starting notification manager run ------");
            // A blank AssetState becomes Guid.Empty and ends the run early; a non-blank value that
            // is not a GUID makes Guid.Parse throw here, outside the try block, so that exception
            // reaches the caller.
            var assetState = string.IsNullOrWhiteSpace(_scanConfig.TsysConfig.Config.AssetState) ? Guid.Empty : Guid.Parse(_scanConfig.TsysConfig.Config.AssetState);
            if (assetState == Guid.Empty)
            {
                Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "AssetState is empty.");
                return;
            }

            using (var dbContext = _dbContextFactory.Create())
            {
                // The raw connection behind the EF context is opened once and shared by every
                // prerequisite query in the loop, because ExecuteScalarWithoutCommit begins
                // transactions on it and needs it open.
                var dbConn = ((System.Data.Entity.DbContext)dbContext).Database.Connection;
                dbConn.Open();

                // Set the server name in the database if it has not been set
                var currentServerName = _scanConfig.ThisServer.ToLowerInvariant();
                // First throws when the table has no row, and it does so before the try block; the
                // same instance is written again if the cloud host cannot be resolved.
                var privacyConfig = _privacyConfigurationRepository.GetAll(dbContext).First();
                // Only an empty name is filled in, with the machine name lower-cased, e.g. SRV01
                // becomes srv01; an existing name is kept as it is.
                if (string.IsNullOrEmpty(privacyConfig.ServerName))
                {
                    privacyConfig.ServerName = currentServerName;
                    _privacyConfigurationRepository.UpdateAndSave(privacyConfig, dbContext);
                }

                try
                {
                    // Fetch the notifications
                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Fetching notifications");
                    if (_client != null)
                    {
                        Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Fetching notifications: _client is not null");
                    }

                    // The request carries only the asset-state GUID; which notifications come back
                    // is decided by the cloud.
                    var data =
                        _client.GetNotifications(
                            new GetNotificationsRequest
                            {
                                Installstate = assetState,
                            });
                    if (data == null)
                    {
                        Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Fetching notifications: response is null");
                        return;
                    }

                    // Notifications may be null at this point, so the logged count falls back to
                    // 0.
                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"Fetching notifications: Response contains '{data.Notifications?.Count ?? 0}' notifications.");
                    // A failed result stops the run only when it carries error text; ResultOk
                    // false with a blank message falls through, and its notifications are still
                    // processed.
                    if (!data.ResultOk && !string.IsNullOrWhiteSpace(data.ErrorMessage))
                    {
                        Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Fetching notifications: Response is not okay => " + data.ErrorMessage);
                        return;
                    }

                    // Null and empty lists both mean nothing to do, and the database lookups below
                    // are then skipped.
                    if (data.Notifications.IsNullOrEmpty())
                    {
                        Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "There are no notifications to process");
                        return;
                    }

                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Getting user permission information");
                    // Loaded once before the loop and shared by every notification, so each one
                    // filters the same snapshot of user permission rows.
                    var usersPermissionInfos = _permissionRepository.GetUserPermissionInfo(dbContext).ToList();

                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Getting notifications from databse");
                    // Local notifications are matched to cloud ones by Id; a local notification
                    // that the cloud no longer returns is left untouched by this run.
                    var notificationsFromDatabase = _notificationRepository.GetAllNotifications(dbContext);

                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Getting notification categories");
                    var notificationCategories = _notificationCategoryRepository.GetAll(dbContext);
                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Processing retrieved notifications");

                    foreach (var cloudNotification in data.Notifications)
                    {
                        Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"--- Processing Notification (Cloud='{cloudNotification.Id}').");

                        // Run the prerequisites
                        var prerequisitesValid = ValidateNotificationPrerequisites(dbConn, cloudNotification, notificationCategories);

                        // Determine item is locally present?
                        Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "-> Determining item is locally present?");
                        // Without required permissions every user permission row qualifies;
                        // otherwise only rows whose PermissionId is in the list, e.g. required [3]
                        // keeps only rows with PermissionId 3. The Where is lazy and is evaluated
                        // when ToList builds the user list further down.
                        var userPermissionInfoResult = cloudNotification.RequiredPermissions.IsNullOrEmpty()
                            ? usersPermissionInfos
                            : usersPermissionInfos.Where(u => cloudNotification.RequiredPermissions.Contains(u.PermissionId));
                        Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "<- END Determining item is locally present?");

                        Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "-> Locally Search result");
                        var localNotification = notificationsFromDatabase.FirstOrDefault(n => n.Id == cloudNotification.Id);
                        Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "<- END Locally Search result");

                        // A new notification is stored only when its prerequisites hold and at
                        // least one user qualifies; otherwise nothing is written, and it is
                        // examined again on the next run.
                        if (localNotification == null)
                        {
                            Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Notification doesn't exists yet locally");

                            // Item not found in local database
                            if (!prerequisitesValid)
                            {
                                Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Prerequisite did not metch do not mail this user.");
                                continue;
                            }

                            // Create the notificationuser entry
                            var usersToAdd = userPermissionInfoResult.Select(e => new NotificationUser(e)).ToList();
                            Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"Prerequisite matched add notification, adding users ({usersToAdd.ToList().Count}) to local notification table");
                            Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"Notification from cloud with id '{cloudNotification.Id}'");
                            if (!usersToAdd.IsNullOrEmpty())
                            {
                                // ExpirationDate falls back to the service date plus 30 days, e.g.
                                // a service date of the 1st gives the 31st; Category may already
                                // have been reset to 0 by the category check.
                                _notificationRepository.AddAndSave(new Domain.Notifications.Notification
                                {
                                    Id = cloudNotification.Id,
                                    Content = cloudNotification.Content,
                                    ExpirationDate = cloudNotification.ExpirationDate ?? _dateTimeService.GetServiceDate().AddDays(30),
                                    NotificationCategoryId = cloudNotification.Category,
                                    Users = usersToAdd,
                                }, dbContext);
                            }
                        }
                        else
                        {
                            Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"Notification already exists locally, updating previous local notification '{cloudNotification.Id}'");

                            // Item located in local database (update user times)
                            if (!prerequisitesValid)
                            {
                                // An existing notification whose prerequisites no longer hold is
                                // deleted together with its users rather than kept.
                                Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"Prerequisite did not match, removing notification from local database '{cloudNotification.Id}'");

                                // Prerequisites no longer valid, remove notification.
                                _notificationRepository.RemoveAndSave(localNotification, dbContext);
                            }
                            else
                            {
                                Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"Prerequisite match update notification '{cloudNotification.Id}'");

                                // Update
                                localNotification.NotificationCategoryId = cloudNotification.Category;
                                localNotification.Content = cloudNotification.Content;
                                // Unlike the create path, a missing cloud expiry keeps the stored
                                // date instead of moving it to 30 days out.
                                if (cloudNotification.ExpirationDate.HasValue)
                                {
                                    localNotification.ExpirationDate = cloudNotification.ExpirationDate.Value;
                                }

                                var usersToAdd = userPermissionInfoResult.Select(e => new NotificationUser(e)).ToList();
                                // When the permission filter now matches no user, the whole
                                // notification row is removed instead of being kept with an empty
                                // user list.
                                if (usersToAdd.IsNullOrEmpty())
                                {
                                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"No users to add remove notification from table '{cloudNotification.Id}'");

                                    // Remove item.
                                    _notificationRepository.RemoveAndSave(localNotification, dbContext);
                                }
                                else
                                {
                                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"Remove users that are no longer applicable in '{cloudNotification.Id}'");

                                    // The users are copied to a list first, because removing from
                                    // localNotification.Users while enumerating that same
                                    // collection would throw InvalidOperationException.
                                    var notificationDbUsers = localNotification.Users.ToList();
                                    foreach (var user in notificationDbUsers)
                                    {
                                        // Users are matched on UserId only, so a user who still
                                        // qualifies keeps the existing NotificationUser entry and
                                        // whatever state it holds.
                                        if (usersToAdd.Any(u => u.UserId == user.UserId))
                                        {
                                            continue;
                                        }

                                        Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"Removing user from notification '{user}'");
                                        localNotification.Users.Remove(user);
                                    }

                                    // After the removals, only users missing by UserId are added,
                                    // so the collection ends up matching the filtered set, e.g.
                                    // stored {1,2} and filtered {2,3} becomes {2,3}.
                                    foreach (var newUser in usersToAdd)
                                    {
                                        if (!localNotification.Users.Any(u => u.UserId == newUser.UserId))
                                        {
                                            localNotification.Users.Add(newUser);
                                        }
                                    }

                                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Update notification in table");
                                    _notificationRepository.UpdateAndSave(localNotification, dbContext);
                                }
                            }
                        }
                    }
                }
                catch (WebException we)
                {
                    // Only this exact name-resolution message clears ServerName, and the start of
                    // the next run fills it in again with the local machine name; other web errors
                    // are only logged.
                    if (we.Message == "The remote name could not be resolved: 'api.cloud.ralvorix.com'")
                    {
                        privacyConfig.ServerName = null;
                        _privacyConfigurationRepository.UpdateAndSave(privacyConfig, dbContext);
                    }

                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Error, we, "Unable to communicate with ralvorix cloud.");
                }
                catch (Exception ex)
                {
                    // Any other failure ends the loop for all remaining notifications; changes
                    // already saved by earlier AddAndSave, UpdateAndSave or RemoveAndSave calls
                    // stay in place.
                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Error, ex, "Error while running the notification manager.");
                }
            }
        }

        private bool ValidateNotificationPrerequisites(IDbConnection dbConn, CloudNotification cloudNotification, IList<NotificationCategory> notificationCategories)
        {
            // The category check runs first and the && short-circuits, so prerequisite SQL is not
            // executed for a notification whose category is rejected.
            var categoryValid = ValidatePrerequisiteCategory(cloudNotification, notificationCategories);

            return categoryValid && ValidatePrerequisitesSql(dbConn, cloudNotification);
        }

        /// <summary>
        /// Validate the prerequisites of a notification with the database.
        /// </summary>
        /// <param name="cloudNotification">Notification to validate.</param>
        /// <param name="notificationCategories">List of possible notification categories.</param>
        /// <returns>If the prerequisites are valid.</returns>
        private bool ValidatePrerequisiteCategory(CloudNotification cloudNotification, IList<NotificationCategory> notificationCategories)
        {
            bool categoryValid;

            // The lookup is by category Id against the categories loaded once in RunNotifications.
            var notificationCategory = notificationCategories.FirstOrDefault(nc => nc.Id == cloudNotification.Category);
            if (notificationCategory == null)
            {
                Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"The given notification category type with id '{cloudNotification.Category}' is not known in the system setting to default category");
                // This changes the cloud notification object itself, so when it is stored or
                // updated afterwards it carries category 0 instead of the unknown value.
                cloudNotification.Category = 0;
                // An unknown category is valid only if a category with Id 0 exists and is
                // selected, and false when there is no such row; e.g. incoming 7, no category 7
                // and category 0 selected gives true.
                categoryValid = notificationCategories.FirstOrDefault(nc => nc.Id == 0)?.IsSelected ?? false;
            }
            else
            {
                // Category -1 passes whether or not it is selected; any other known category
                // passes only when IsSelected is set.
                categoryValid = notificationCategory.Id == -1 || notificationCategory.IsSelected;
            }

            if (!categoryValid)
            {
                Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Prerequisite notification category check failed, continue with next notification.");
            }

            return categoryValid;
        }

        /// <summary>
        /// Validate the prerequisites of a notification with the database.
        /// </summary>
        /// <param name="dbConn">Database connection.</param>
        /// <param name="cloudNotification">Notification to validate.</param>
        /// <returns>If it is a valid notification setting it returns <see cref="true"/> if so.</returns>
        private bool ValidatePrerequisitesSql(IDbConnection dbConn, CloudNotification cloudNotification)
        {
            // Starts true, so a blank PrerequisiteSql means no condition and the notification
            // passes.
            var validPrereqMetrics = true;

            try
            {
                if (!string.IsNullOrWhiteSpace(cloudNotification.PrerequisiteSql))
                {
                    Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, "Running sql prerequisites" + cloudNotification.PrerequisiteSql);

                    // The query must first pass the keyword filter; a rejected query counts as a
                    // failed prerequisite rather than an error.
                    if (ValidateQuery(cloudNotification.PrerequisiteSql))
                    {
                        // Only a scalar equal to exactly 1 passes, e.g. SELECT 1 passes while
                        // SELECT 0 or SELECT 2 fails; the query runs in a transaction that is
                        // rolled back, so any writes it makes do not persist.
                        validPrereqMetrics = Utils.FixDbNullInt(ExecuteScalarWithoutCommit(dbConn, cloudNotification.PrerequisiteSql)) == 1;
                    }
                    else
                    {
                        Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"Prerequisite sql check failed for notification '{cloudNotification.Id}', continue with next notification.");
                        validPrereqMetrics = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a SQL error, becomes a failed prerequisite, so one bad
                // query does not stop the notification loop.
                Logging.LogSection(LogSection.NotificationManager, LogLevel.Info, $"Prerequisite sql check failed for notification '{cloudNotification.Id}', continue with next notification. Error: {ex.Message}");

                // If something fails the prereq is probably not okay.
                validPrereqMetrics = false;
            }

            return validPrereqMetrics;
        }

        /// <summary>
        /// Handle the privacy sending in the metrics of the installation.
        /// </summary>
        /// <remarks>
        /// On premise customers should send their Metrics data to Ralvorix.
        /// Shows the confirmation window to the user.
        /// If accepting the metrics it will continue with the job handling.
        ///
        /// Steps:
        /// 1. Fetch Privacy Configuration from DB.
        /// 2. Fetch WhatToSend from Ralvorix Cloud Api.
        /// 3. Handle AMQ Definitions from Ralvorix Cloud Api.
        /// 4. Check basic/advanced metrics permission from Privacy Configuration and from Ralvorix Cloud Api.
        /// 5. Fetch both the basic and advanced metrics from database.
        /// 6. Send the metrics information to the Ralvorix Cloud Api.
        /// 7. Handle the results from the cloud api.
        /// </remarks>
        public void RunMetrics()
        {
            // The app setting must be exactly the string 1; when it is, basic and advanced metrics
            // are both gathered and sent even if the cloud did not ask for them.
            var configLocal = ConfigurationManager.AppSettings["ForceSendMetricsAnyway"] != null && ConfigurationManager.AppSettings["ForceSendMetricsAnyway"] == "1";

            Logging.LogSection(LogSection.Metrics, LogLevel.Info, "------ Starting privacy run ------");
            // The same asset-state rule as in RunNotifications applies: a blank value stops the
            // run, and a malformed one throws from Guid.Parse outside the try block.
            var assetState = string.IsNullOrWhiteSpace(_scanConfig.TsysConfig.Config.AssetState) ? Guid.Empty : Guid.Parse(_scanConfig.TsysConfig.Config.AssetState);
            if (assetState == Guid.Empty)
            {
                Logging.LogSection(LogSection.Metrics, LogLevel.Info, "AssetState is empty.");
                return;
            }

            using (var dbContext = _dbContextFactory.Create())
            {
                var dbConn = ((System.Data.Entity.DbContext)dbContext).Database.Connection;
                // Opened once and reused for the basic and advanced metric queries and for the
                // transactions they begin.
                dbConn.Open();

                //// Set the server name in the database if it has not been set
                var currentServerName = _scanConfig.ThisServer.ToLowerInvariant();
                // Read before the try, so a missing row throws to the caller; ServerName is
                // ensured here because the basic metrics query the database of that name.
                var privacyConfig = _privacyConfigurationRepository.GetAll(dbContext).First();
                if (string.IsNullOrEmpty(privacyConfig.ServerName))
                {
                    privacyConfig.ServerName = currentServerName;
                    _privacyConfigurationRepository.UpdateAndSave(privacyConfig, dbContext);
                }

                try
                {
                    // Fetch what to send
                    Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Fetching what to send");
                    // The request reports whether advanced metrics are allowed and, only in that
                    // case, sends the local AMQ definitions, so the cloud can send back changes to
                    // them.
                    var data = GetWhatToSend(dbContext, assetState,  privacyConfig);
                    if (data == null)
                    {
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Fetching notifications: response is null");
                        return;
                    }

                    Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Check AMQ definitions in response.");
                    // Definition changes are applied before any metrics are gathered, so the
                    // advanced queries below already run against the updated set.
                    if (data.AmqDefinitions != null && data.AmqDefinitions.Any())
                    {
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Update AMQ definitions");
                        HandleAmqs(data.AmqDefinitions, dbContext);
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Done updating AMQ definitions");
                    }

                    // Stops when neither metrics type is requested and the override is off; any
                    // AMQ changes above have already been saved by then.
                    if (!configLocal && !data.SendBasicMetrics && !data.SendAdvancedMetrics)
                    {
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "User did not sub to any metrics type.");
                        return;
                    }

                    var request =
                        new HandleResultsRequest
                        {
                            Installstate = assetState,
                        };

                    //// Sending basic
                    if (data.SendBasicMetrics || configLocal)
                    {
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Send basic metrics to ralvorix cloud");
                        // ServerName is non-empty here because it was filled in before the try
                        // block; it is lower-cased again before being used as the database name in
                        // the OS query.
                        request.BasicMetrics = GetBasicMetrics(dbConn, assetState, privacyConfig.ServerName.ToLowerInvariant());
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Done sending basic metrics to ralvorix cloud");
                    }

                    //// Sending advanced
                    if (data.SendAdvancedMetrics || configLocal)
                    {
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Send advanced metrics to ralvorix cloud");
                        // All stored definitions are read again, so the run reflects what
                        // HandleAmqs just added, updated or removed.
                        var amqs = _aMQDefinitionRepository.GetAll(dbContext);
                        request.AdvancedMetrics = GetAdvancedMetrics(dbConn, amqs);
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Done sending advanced metrics to ralvorix cloud");
                    }

                    if (request.BasicMetrics == null && request.AdvancedMetrics == null)
                    {
                        return;
                    }

                    Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Sending results to cloud.");
                    // Nothing is recorded locally unless the cloud answers with ResultOK; a null
                    // or failed response leaves LastSentDate and the AMQ Data unchanged.
                    var response = _client.SendResults(request);
                    if (response  == null)
                    {
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Response is null");
                        return;
                    }

                    if (response.ResultOK)
                    {
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Response is ok");

                        //// Update Privacy Configuration
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Updating Privacy Configuration");
                        // Runs only on success, storing each AMQ result and the send time.
                        this.HandleResults(privacyConfig, response, request, dbContext);
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Done updating Privacy Configuration");
                    }
                    else
                    {
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, "Response is not ok" + response.ErrorMessage);
                    }
                }
                catch (WebException we)
                {
                    // Either of these two exact name-resolution messages clears ServerName, so it
                    // is set again on the next run.
                    if (we.Message == "The remote name could not be resolved: 'api.cloud.ralvorix.com'" ||
                        we.Message == "The remote name could not be resolved: 'cloud.ralvorix.com'")
                    {
                        privacyConfig.ServerName = null;
                        _privacyConfigurationRepository.UpdateAndSave(privacyConfig, dbContext);
                    }

                    Logging.LogSection(LogSection.Metrics, LogLevel.Error, we, "Unable to communicate with the ralvorix cloud.");
                }
                catch (Exception ex)
                {
                    // Only exceptions whose message contains the 404 text are logged; any other
                    // exception ends the run without a log entry.
                    if (ex.Message.Contains("404 (Not Found"))
                    {
                        Logging.LogSection(LogSection.Metrics, LogLevel.Error, ex, "Unable to communicate with the ralvorix cloud.");
                    }
                }
            }
        }

        /// <summary>
        /// Fetch the what to send of the metrics data to the cloud.
        /// </summary>
        /// <param name="dbContext">Db context.</param>
        /// <param name="assetState">The asset state id.</param>
        /// <param name="privacyConfig">The <see cref="PrivacyConfiguration"/> of the database.</param>
        /// <returns>The actual data to send to the cloud.</returns>
        private WhatToSendResponse GetWhatToSend(IDbContext dbContext, Guid assetState,  PrivacyConfiguration privacyConfig)
        {
            //// Query AMQ definitions
            var amqDefinitions = privacyConfig.AllowMetrics ? _aMQDefinitionRepository.GetAll(dbContext) : new List<AmqDefinition>(0);
            // AllowsAdvancedMetrics and the definitions sent both follow the local AllowMetrics
            // flag; when it is off, an empty list is sent.
            var data =
                _client.GetWhatToSend(new WhatToSendRequest
                {
                    AllowsAdvancedMetrics = privacyConfig.AllowMetrics,
                    Installstate = assetState,
                    AmqDefinitions = amqDefinitions.Select(a => new AmqDefinitionInfo(a)).ToList(),
                });
            return data;
        }

        /// <summary>
        /// Handle the communication results from the privacy api cloud on the remote machine.
        /// </summary>
        /// <param name="privacyConfiguration">The current privacy configurations on the machine.</param>
        /// <param name="response">The response from the cloud.</param>
        /// <param name="request">The actuial request send.</param>
        /// <param name="dbContext">The database context.</param>
        private void HandleResults(PrivacyConfiguration privacyConfiguration, HandleResultsReponse response, HandleResultsRequest request, IDbContext dbContext)
        {
            //// Update Last Error Date
            if (!request.AdvancedMetrics.IsNullOrEmpty())
            {
                // Each result is written to its definition's Data as JSON, and a null Result is
                // stored as null, e.g. a definition whose query failed gets its Data cleared.
                foreach (var amq in request.AdvancedMetrics)
                {
                    var amqDefinition = _aMQDefinitionRepository.FindById(amq.AmqDefinitionId, dbContext);
                    var sqlResult = amq.Result != null ? JsonConvert.SerializeObject(amq.Result) : null;

                    _aMQDefinitionRepository.UpdateProperty(amqDefinition, a => a.Data, sqlResult, dbContext);
                }
            }

            // The send time comes from the database clock, not the local one, and is passed
            // through Truncate with a one-minute span.
            privacyConfiguration.LastSentDate = _dateTimeService.GetDatabaseDateTime().Truncate(TimeSpan.FromMinutes(1));
            // Whatever error text the response holds, including null, replaces the earlier value.
            privacyConfiguration.LastError = response.ErrorMessage;
            _privacyConfigurationRepository.AddOrUpdateAndSave(privacyConfiguration, dbContext);
        }

        /// <summary>
        /// Handle the communication results from the privacy api cloud on the remote machine.
        /// </summary>
        /// <param name="amqDefinitions">The amqs.</param>
        /// <param name="dbContext">The current database context.</param>
        internal void HandleAmqs(List<AmqDefinition> amqDefinitions, IDbContext dbContext)
        {
            // Actions are compared after ToLowerInvariant, so Add and ADD both match; any other
            // action is ignored, and a null CrudAction throws.
            foreach (var amqDefinition in amqDefinitions)
            {
                switch (amqDefinition.CrudAction.ToLowerInvariant())
                {
                    case "add":
                        _aMQDefinitionRepository.Add(amqDefinition, dbContext);
                        break;

                    case "update":
                        {
                            // The stored definition with the same Id is looked up and passed to
                            // Update together with the incoming values.
                            var amq = _aMQDefinitionRepository.FindById(amqDefinition.Id, dbContext);
                            _aMQDefinitionRepository.Update(amq, amqDefinition, dbContext);
                            break;
                        }

                    case "delete":
                        {
                            var amq = _aMQDefinitionRepository.FindById(amqDefinition.Id, dbContext);
                            _aMQDefinitionRepository.RemoveAndSave(amq, dbContext);
                            break;
                        }
                    default:
                        break;
                }
            }

            // The final SaveChanges persists whatever the loop has left pending in the context.
            dbContext.SaveChanges();
        }

        /// <summary>
        /// Run the basic query on the database.
        /// </summary>
        /// <param name="dbConn">The db connection.</param>
        /// <param name="installState">The install state guid.</param>
        /// <param name="serverName">The server name.</param>
        /// <returns>The basic metrics data.</returns>
        private BasicMetrics GetBasicMetrics(IDbConnection dbConn, Guid installState, string serverName)
        {
            var basicMetrics = new BasicMetrics();
            // Counts which step is running so the log shows where gathering stopped, e.g. if the
            // asset count throws, four steps have completed and the log reports task 5.
            var currentTask = 1;

            // Any failure ends gathering but still returns the partly filled object, so fields set
            // before the failing step are sent and later ones keep their defaults.
            try
            {
                var tsysConfigSource = new TsysConfigLicenseInformationSource();
                // License order details are read through the same open connection.
                var licensedInformation = tsysConfigSource.GetInformation(dbConn);
                basicMetrics.Email = licensedInformation.OrderedByEmail;
                currentTask++;

                basicMetrics.OrderReference = licensedInformation.OrderedByName;
                currentTask++;

                basicMetrics.LicenseType = _scanConfig.LicenseCache.LicenseType.ToString();
                currentTask++;

                basicMetrics.LicenseState = _scanConfig.LicenseCache.LicenseStatus.ToString();
                currentTask++;

                // The asset count also decides below whether the OS query runs at all.
                basicMetrics.NrOfAssets = new LicensedAssetCounter().Count(dbConn);
                currentTask++;

                // The STATUSINFO value is compared as text: exactly 1 gives IIS, and anything else
                // gives ASNET.
                basicMetrics.WebServer = _db.ExecuteScalar("select lssystem.dbo.ufnvar('STATUSINFO', 'IISInstalled');").ToString() == "1" ? "IIS" : "ASNET";
                currentTask++;

                basicMetrics.LastCheckInDate = _dateTimeService.GetUtcDateTime();
                currentTask++;

                basicMetrics.InstallState = installState;
                currentTask++;

                basicMetrics.CurrentVersion = _scanConfig?.ServiceVersion;
                currentTask++;

                basicMetrics.Database = _scanConfig?.SqlServerVersionFull;
                currentTask++;

                // The installation mode enum is sent as its integer value.
                basicMetrics.InstallationMode = (int)_sqlRepository.GetInstallationMode(_db, dbConn);
                currentTask++;

                //// If there are no assets, return an empty string (this is just to avoid any OS:Unknown customers).
                basicMetrics.OS = basicMetrics.NrOfAssets > 0 ? _db.ExecuteScalar(dbConn, "DECLARE @OSName nvarchar(255) = (SELECT top 1 OsCaption FROM [" + serverName?.Replace("]", "]]") + "].[dbo].tAssetSoftware WHERE OsCaption is not null and OsCaption not like '%unknown%' and AssetEnabled = 1); If (Reverse(@OSName) like '[0-9]% %') set @OSName = replace(replace(replace(replace(replace(replace(replace(replace(replace(replace(@OSName,'0',''),'1',''),'2',''),'3',''),'4',''),'5',''),'6',''),'7',''),'8',''),'9',''); SELECT @OSName;")?.ToString() : string.Empty;
                // A null scalar result is turned into an empty string, so a successful run never
                // sends a null OS.
                if (basicMetrics.OS == null)
                {
                    basicMetrics.OS = string.Empty;
                }
            }
            catch (Exception e)
            {
                Logging.LogSection(LogSection.Metrics, LogLevel.Info, $"Error while gathering basic metrics task: {currentTask} message: {e.Message}.");
            }

            return basicMetrics;
        }

        /// <summary>
        /// Run the advanced query on the database.
        /// </summary>
        /// <param name="dbConn">The db connection.</param>
        /// <param name="amqDefinitions">The current AMQ definitions.</param>
        /// <returns>The advanced metrics data.</returns>
        private List<AdvancedMetricsQueryResult> GetAdvancedMetrics(IDbConnection dbConn, IList<AmqDefinition> amqDefinitions)
        {
            // Collects one result per definition that is processed, carrying either the rows or an
            // error text.
            var resMetrics = new List<AdvancedMetricsQueryResult>();

            foreach (var amqDefinition in amqDefinitions)
            {
                var validPrereqMetrics = false;
                // Set only when the prerequisite throws; it then stops the generic
                // prerequisites-failed entry at the bottom from adding a second result for the
                // same definition.
                var errorMessage = string.Empty;

                // Check prerequisites.
                try
                {
                    // A blank prerequisite means no condition, so the main query runs.
                    if (string.IsNullOrWhiteSpace(amqDefinition.PrerequisiteSql))
                    {
                        validPrereqMetrics = true;
                    }
                    else if (ValidateQuery(amqDefinition.PrerequisiteSql))
                    {
                        // The prerequisite passes only when its scalar equals exactly 1, evaluated
                        // inside a rolled-back transaction.
                        validPrereqMetrics = Utils.FixDbNullInt(ExecuteScalarWithoutCommit(dbConn, amqDefinition.PrerequisiteSql)) == 1;
                    }
                    else
                    {
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, $"Prerequisite sql check failed for AMQ With Id '{amqDefinition.Id}'.");
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = "Error while preforming query: " + ex.Message;
                    Logging.LogSection(LogSection.Metrics, LogLevel.Info, $"Prerequisite sql check failed for AMQ With Id '{amqDefinition.Id}'.");

                    // The failing definition gets its result here; validPrereqMetrics stays false,
                    // so the main query is skipped.
                    resMetrics.Add(
                        new AdvancedMetricsQueryResult
                        {
                            AmqDefinitionId = amqDefinition.Id,
                            Result = null,
                            ErrorMessage = errorMessage,
                        });
                }

                if (validPrereqMetrics)
                {
                    // Stays null when the query throws, so the result then carries a null Result
                    // along with the error text.
                    System.Collections.Generic.IDictionary<string, object>[] result = null;

                    // Run the sql query if valid.
                    if (ValidateQuery(amqDefinition.Sql))
                    {
                        try
                        {
                            // The transaction is never committed, so disposing it rolls back any changes.
                            using (var transaction = dbConn.BeginTransaction())
                            using (var command = _db.NewDbCommand(amqDefinition.Sql, dbConn))
                            {
                                ((IDbCommand)command).Transaction = transaction;
                                using (var reader = command.ExecuteReader())
                                {
                                    // Each row becomes a dictionary from column key to value, one
                                    // array element per row; the reader is read fully before the
                                    // transaction is disposed.
                                    result = RowData.ConvertDataReaderToListOfRowData(new Connection(_db), reader, string.Empty, null, false)
                                        .Select(row => row.Values.ToDictionary(p => p.Key, p => (object)p.Value)).ToArray();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            errorMessage = "Error while preforming query: " + ex.Message;
                            Logging.LogSection(LogSection.Metrics, LogLevel.Info, $"Advanced query failed for AMQ With Id '{amqDefinition.Id}'.");
                        }

                        resMetrics.Add(
                            new AdvancedMetricsQueryResult
                            {
                                AmqDefinitionId = amqDefinition.Id,
                                Result = result,
                                ErrorMessage = errorMessage,
                            });
                    }
                    else
                    {
                        Logging.LogSection(LogSection.Metrics, LogLevel.Info, $"SQL Query check for AMQ With Id '{amqDefinition.Id}' is not valid.");

                        resMetrics.Add(
                        new AdvancedMetricsQueryResult
                        {
                            AmqDefinitionId = amqDefinition.Id,
                            Result = null,
                            ErrorMessage = "SQL Query is not valid.",
                        });
                    }
                }
                else if (string.IsNullOrEmpty(errorMessage))
                {
                    // Reached when the prerequisite returned something other than 1 or was
                    // rejected by the filter, without throwing.
                    resMetrics.Add(
                    new AdvancedMetricsQueryResult
                    {
                        AmqDefinitionId = amqDefinition.Id,
                        Result = null,
                        ErrorMessage = "Prerequisites check failed",
                    });
                }
            }

            return resMetrics;
        }

        /// <summary>
        /// Run a scalar query inside a transaction that is never committed.
        /// </summary>
        /// <param name="dbConn">The db connection.</param>
        /// <param name="sql">The query to run.</param>
        /// <returns>The scalar result of the query.</returns>
        private object ExecuteScalarWithoutCommit(IDbConnection dbConn, string sql)
        {
            // The caller must pass an open connection. The scalar is read first, and then the
            // transaction is disposed without Commit, which rolls back anything the query changed.
            using (var transaction = dbConn.BeginTransaction())
            using (var command = _db.NewDbCommand(sql, dbConn))
            {
                ((IDbCommand)command).Transaction = transaction;
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Validate the give thquery for restricted words.
        /// </summary>
        /// <param name="query">A given query.</param>
        /// <returns>True is the given query is valid. (False if not)</returns>
        public static bool ValidateQuery(string query)
        {
            // A query is rejected when any listed keyword appears as a whole word in any case,
            // e.g. select count(*) from sys.objects fails on sys, while a column named SystemInfo
            // passes because sys is not a whole word there.
            return !(ValidateRegex("drop", query) ||
                     ValidateRegex("truncate", query) ||
                     ValidateRegex("delete", query) ||
                     ValidateRegex("insert", query) ||
                     ValidateRegex("sys", query) ||
                     ValidateRegex("exec", query) ||
                     ValidateRegex("execute", query) ||
                     ValidateRegex("xp", query));
        }

        /// <summary>
        /// Validate the give thquery for restricted words.
        /// </summary>
        /// <param name="term">The term to check.</param>
        /// <param name="query">A given query.</param>
        /// <returns>True is the given query is valid. (False if not)</returns>
        public static bool ValidateRegex(string term, string query)
        {
            // Returns true when the term is found as a whole word, ignoring case, and
            // ValidateQuery negates that; the term is inserted unescaped, which works for the
            // plain words passed here, and a null query makes IsMatch throw ArgumentNullException.
            var regex = new Regex(@"\b" + term + @"\b", RegexOptions.IgnoreCase);
            return regex.IsMatch(query);
        }
    }
}
