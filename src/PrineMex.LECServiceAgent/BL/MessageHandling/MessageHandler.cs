namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    using PrineMex.LECServiceAgent.Domain;
    using PrineMex.LECServiceAgent.Domain.Dto;
    using PrineMex.LECServiceAgent.Domain.LecListener;
    using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
    using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
    using PrineMex.LECServiceAgent.Interfaces.IDL;
    using PrineMex.Domain.Lec;
    using PrineMex.Domain.Lec.Enums;
    using PrineMex.IDL;
    using PrineMex.IDL.Lec;
    using PrineMex.IDL.Toolkit;
    using PrineMex.Roundtrip;
    using PrineMex.Utilities;
    using PrineMex.Utilities.Exceptions;
    using PrineMex.Utilities.Logging;
    using EntityFramework.Toolkit;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Handles a message from LEC cloud coming from remote.
    /// </summary>
    /// <typeparam name="T">T type object.</typeparam>
    /// <typeparam name="TDto">TDto type object.</typeparam>
    public abstract class MessageHandler<T, TDto> : IMessageHandler<T>
        where T : class
        where TDto : class, ICloudDto
    {
        /// <summary>
        /// The db context factory.
        /// </summary>
        protected readonly IDbContextFactory DbContextFactory;

        /// <summary>
        /// The system update repository.
        /// </summary>
        protected readonly ISystemUpdateRepository SystemUpdateRepository;

        /// <summary>
        /// The asset journal repository.
        /// </summary>
        protected readonly IAssetJournalRepository AssetJournalRepository;

        /// <summary>
        /// The date and time service.
        /// </summary>
        protected readonly IDateTimeService DateTimeService;

        /// <summary>
        /// The cloud configuration repository.
        /// </summary>
        protected readonly ICloudConfigurationRepository CloudConfigurationRepository;

        /// <summary>
        /// The job executor factory.
        /// </summary>
        private readonly IRoundTripJobExecutorFactory jobExecutorFactory;

        /// <summary>
        /// LEC journal `Action` values for which `Object.body.type` is not relevant and thus not mandatory.
        /// Values are `action` values as in LEC entities (not listener actions).
        /// </summary>
        private static readonly HashSet<string> ActionWithUntypedObject = new HashSet<string>
        {
            "auditoptionchange",
            "cloudfilemoved",
            "cloudfilerenamed",
            "filemoved",
            "filerenamed",
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageHandler{T, TDto}"/> class.
        /// </summary>
        /// <param name="dbContextFactory">The db context factory.</param>
        /// <param name="systemUpdateRepository">The system update repository.</param>
        /// <param name="assetJournalRepository">The asset journal repository.</param>
        /// <param name="dateTimeService">The date time service.</param>
        /// <param name="cloudConfigurationRepository">The cloud configuration repository.</param>
        /// <param name="jobExecutorFactory">The job executor factory.</param>
        protected MessageHandler(IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory)
        {
            DbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            SystemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
            AssetJournalRepository = assetJournalRepository ?? throw new ArgumentNullException(nameof(assetJournalRepository));
            DateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            CloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            this.jobExecutorFactory = jobExecutorFactory ?? throw new ArgumentNullException(nameof(jobExecutorFactory));
        }

        /// <inheritdoc/>
        public void HandleMessage(LecCommand command, IDbConnection dbConnection)
        {
            // Validation runs before the connection check, so a bad command is reported even when
            // the connection is also missing.
            ValidateCommand(command);

            if (dbConnection == null)
            {
                throw new ArgumentNullException(nameof(dbConnection));
            }

            // The action is lower-cased once so the switch in UseCorrectDtoForAction and
            // IsCrudAddOrApplyUpdate match case-insensitively. ValidateCommand has already
            // rejected a blank Action, so this is non-null in practice.
            string action = command.Action?.ToLowerInvariant();

            // A single acknowledgement gathers the results of every payload item. Its message list
            // starts empty, and the results are saved together after processing.
            LecAcknowledgement lecAcknowledgement = new LecAcknowledgement(command.TraceId, LecCommandActionConversion.LecActionToAssetJournalCrudAction(command.Action), null);
            if (command.Payload is JArray payloadList)
            {
                List<TDto> itemsToProcess = payloadList.ToObject<List<TDto>>();
                int itemIndex = 0;

                foreach (TDto param in itemsToProcess)
                {
                    // An item with no cloud id, on an action that needs one, is skipped on its own
                    // (continue). Items already handled keep their results, and later items are
                    // still processed.
                    if (action != null && string.IsNullOrWhiteSpace(param.CloudId) && !IsCrudAddOrApplyUpdate(command))
                    {
                        LogError($"The {Constants.CloudAbbreviation} Id was not set...", null, LogLevel.Debug);
                        itemIndex++;
                        continue;
                    }

                    using IDbContext context = DbContextFactory.Create(dbConnection);

                    // Append message results entities from lists to the acknowledgement.
                    JToken payloadItem = payloadList[itemIndex++];

                    // A failing item is caught here so the other items still run. Its error is
                    // written as its own journal entry and not added to
                    // lecAcknowledgement.Messages, so the summary acknowledgement only lists items
                    // that finished.
                    try
                    {
                        List<LecMessageResult> messageResult = UseCorrectDtoForAction(dbConnection, param, action);
                        lecAcknowledgement.Messages.AddRange(messageResult);
                    }
                    catch (Exception ex)
                    {
                        LogError($"An error has occurred in the {Constants.CloudAbbreviation}-OnPrem message handler with action {action}, trace id {command.TraceId} while processing payload item {payloadItem.ToString(Formatting.None)}...", ex);
                        // The clone is given a one-element payload so the error entry points at
                        // only the failing item and leaves the shared command unchanged.
                        LecCommand commandItem = command.Clone();
                        commandItem.Payload = new JArray { payloadItem };
                        AddErrorLecJournalEntry(commandItem, param, ex.Message, context);
                    }
                }
            }
            else
            {
                // Any payload that is not a JArray is cast straight to JObject. A scalar or other
                // token type throws InvalidCastException here, outside any catch.
                JObject payloadItem = (JObject)command.Payload;
                TDto dtoParameter = payloadItem.ToObject<TDto>();

                // A single-object payload with no required cloud id returns before the summary
                // block below, so such a command writes no acknowledgement journal entry at all.
                if (action != null && string.IsNullOrWhiteSpace(dtoParameter.CloudId) && !IsCrudAddOrApplyUpdate(command))
                {
                    LogError($"The {Constants.CloudAbbreviation} Id was not set...");
                    return;
                }

                try
                {
                    List<LecMessageResult> messageResult = UseCorrectDtoForAction(dbConnection, dtoParameter, action);
                    lecAcknowledgement.Messages.AddRange(messageResult);
                }
                catch (Exception exception)
                {
                    LogError($"An error has occurred in the {Constants.CloudAbbreviation}-OnPrem message handler with action {action}, trace id {command.TraceId} while processing payload item {payloadItem.ToString(Formatting.None)}...", exception);
                    using IDbContext context = DbContextFactory.Create(dbConnection);
                    AddErrorLecJournalEntry(command, dtoParameter, exception.Message, context);
                }
            }

            // Record request processed log
            {
                using IDbContext context = DbContextFactory.Create(dbConnection);
                // A failure to save the summary is only logged. HandleMessage then returns
                // normally, and the caller never sees the error.
                try
                {
                    // This summary entry is written even when every item failed or was skipped, as
                    // long as the code gets this far. It may then hold an empty message list.
                    AddLecJournalEntry(OnPremToLecMessageAction.Save, null, null, lecAcknowledgement, context, command.MessageId);
                }
                catch (Exception exception)
                {
                    LogError($"An error has occurred in the {Constants.CloudAbbreviation}-OnPrem message handler with action {action}, trace id {command.TraceId}", exception);
                }
            }

            SendAcknowledgmentMessage(lecAcknowledgement);
        }

        /// <summary>
        /// Sends a request to LEC with the results of processing for the received acknowledgement.
        /// Throws an exception if unsuccessful.
        /// </summary>
        /// <param name="lecAcknowledgement">The LEC acknowledgement.</param>
        private void SendAcknowledgmentMessage(LecAcknowledgement lecAcknowledgement)
        {
            // Get the CloudConfiguration
            CloudConfiguration cloudConfig = CloudConfigurationRepository.GetCloudConfiguration(null, string.Empty);
            if (cloudConfig == null)
            {
                // Without a cloud configuration no executor can be built, so the acknowledgement
                // cannot be sent.
                throw new NoNullAllowedException("CloudConfiguration is null in OnpremAgentSender. Save the configuration with required roundtrip config and try again.");
            }

            List<RoundtripEntity> messages = new List<RoundtripEntity>();
            foreach (LecMessageResult m in lecAcknowledgement.Messages)
            {
                // A null result message becomes an empty string, and the action is sent as its
                // integer value.
                messages.Add(new RoundtripEntity(m.EntityName, m.CloudId, m.OnPremId, m.ResultMessage ?? string.Empty, (int)m.Action, m.Success));
            }

            try
            {
                using IRoundtripJobExecutor executor = jobExecutorFactory.Create(cloudConfig);
                // Blocks on the async send. Wait wraps any failure in an AggregateException, which
                // is why the log takes the innermost message. The exception is then rethrown so
                // the caller learns that the send failed.
                executor.SendRoundtripMessageAsync(messages).Wait();
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.OnPremSynchronization, LogLevel.Error, "An error has occurred in the Cloud-OnPrem message handler while sending a list of RoundtripEntity to the remote ... Message: " + ex.GetInnermostExceptionMessage());
                throw;
            }
        }

        /// <summary>
        /// Determines whether the command may be handled without a cloud id.
        /// </summary>
        /// <param name="command">The command to check.</param>
        /// <returns>True if the cloud id is not required for the command.</returns>
        private static bool IsCrudAddOrApplyUpdate(LecCommand command)
        {
            string action = command.Action?.ToLowerInvariant();
            if (action == null)
            {
                return false;
            }

            // The checks below compare Type.Name, the short class name with no namespace. Renaming
            // a handler or DTO class silently changes which commands may arrive without a cloud
            // id.
            string handlerEntityName = typeof(T).Name;
            string dtoName = typeof(TDto).Name;

            // A command skips the cloud id check if any one of these holds: its EntityType
            // contains "admin" (any case), its action is listed in
            // ActionWithUntypedObject, the handler is AssetJournalHandler with getdeltajournal, or
            // the DTO is AuthenticationDto with one of three named actions. EntityType must not be
            // null here, or IndexOf throws.
            if (command.EntityType.IndexOf("admin", StringComparison.InvariantCultureIgnoreCase) >= 0
                || ActionWithUntypedObject.Contains(action)
                || (handlerEntityName == "AssetJournalHandler" && action.Equals("getdeltajournal"))
                || (dtoName == "AuthenticationDto" && (action.Equals("setonpremauthenticationconfiguration") || action.Equals("testarp") || action.Equals("downloadprivatekey"))))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds an asset journal entry in the DB for the update of an error result.
        /// </summary>
        /// <param name="command">The LEC command.</param>
        /// <param name="entity">The received on-prem entity.</param>
        /// <param name="resultMessage">The error message.</param>
        /// <param name="dbContext">The database context.</param>
        protected void AddErrorLecJournalEntry(LecCommand command, TDto entity, string resultMessage, IDbContext dbContext)
        {
            OnPremToLecMessageAction crudAction = LecCommandActionConversion.LecActionToAssetJournalCrudAction(command.Action);
            // The failure is recorded both as the acknowledgement body and in EntityId. The DTO's
            // OnPremId is cast to long? so the serialized id matches the shape AddLecJournalEntry
            // uses.
            LecAcknowledgement lecAcknowledgement = new LecAcknowledgement(command.TraceId, crudAction, LecMessageResult.CreateFailAcknowledgement(crudAction, entity.CloudId, entity.OnPremId.ToString(), command.EntityType, resultMessage));

            AssetJournalRecord insertRecord = new AssetJournalRecord()
            {
                Action = crudAction,
                CreatedOn = DateTimeService.GetDatabaseDateTime(),
                ChangedBy = Environment.UserName,
                EntityId = JsonConvert.SerializeObject(new { Id = (long?)entity.OnPremId }),
                EntityTable = command.EntityType,
                Object = JsonConvert.SerializeObject(lecAcknowledgement),
            };

            AssetJournalRepository.AddAndSave(insertRecord, dbContext);

            // Error entries are written as local debug files as well, under the same AssetJournal
            // folder.
            LogAcknowledgementAsJsonFileLocally(string.Empty, "AssetJournal", insertRecord, command.MessageId);
        }

        /// <summary>
        /// Adds an asset journal entry in the DB for the update of a result after the processing of an incoming message.
        /// </summary>
        /// <param name="action">The processing action.</param>
        /// <param name="entityId">The id of the entity.</param>
        /// <param name="entityTable">The entity table name.</param>
        /// <param name="lecAcknowledgement">The LEC acknowledgement.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="messageId">The message id.</param>
        protected void AddLecJournalEntry(OnPremToLecMessageAction action, long? entityId, string entityTable, LecAcknowledgement lecAcknowledgement, IDbContext dbContext, Guid messageId)
        {
            // A large acknowledgement can be split into several JSON batches. Each batch becomes
            // its own journal row with the same action, entity and message id.
            List<string> acknowledgementResult = LecMessageHelper.SerializeToBatch(lecAcknowledgement);
            foreach (string json in acknowledgementResult)
            {
                AssetJournalRecord insertRecord = new AssetJournalRecord()
                {
                    Action = action,
                    CreatedOn = DateTimeService.GetDatabaseDateTime(),
                    ChangedBy = Environment.UserName,
                    EntityId = entityId.HasValue ? JsonConvert.SerializeObject(new { Id = entityId }) : null,
                    EntityTable = entityTable,
                    Object = json,
                };

                AssetJournalRepository.AddAndSave(insertRecord, dbContext);

                // Every batch writes its debug file under the same messageId, so a later batch
                // overwrites an earlier batch's file.
                LogAcknowledgementAsJsonFileLocally(string.Empty, "AssetJournal", insertRecord, messageId);
            }
        }

        /// <summary>
        /// Selects the correct method to call for the action received.
        /// </summary>
        /// <param name="dbConnection">The db connection.</param>
        /// <param name="param">The message payload DTO item.</param>
        /// <param name="action">The command action.</param>
        /// <returns>The result of the execution.</returns>
        private List<LecMessageResult> UseCorrectDtoForAction(IDbConnection dbConnection, TDto param, string action)
        {
            List<LecMessageResult> messageResult = new List<LecMessageResult>();
            // Each CRUD verb is accepted with and without an "onprem" suffix, and remove is
            // treated as delete. Any other action, including custom ones, goes to HandleAction.
            switch (action)
            {
                case "createonprem":
                case "create":
                    messageResult.AddRange(HandleAdd(param, dbConnection));
                    break;

                case "updateonprem":
                case "update":
                    messageResult.AddRange(HandleUpdate(param, dbConnection));
                    break;

                case "deleteonprem":
                case "delete":
                case "removeonprem":
                case "remove":
                    messageResult.AddRange(HandleDelete(param, dbConnection));
                    break;

                default:
                    messageResult.AddRange(HandleAction(param, dbConnection, action));
                    break;
            }

            return messageResult;
        }

        /// <summary>
        /// Writes the synchronization journal to a plain text file locally.
        /// Failures are logged to Error log but do not affect workflow.
        /// </summary>
        /// <param name="logPath">The path that will be used to save the Journal synchronization entities. If not provided in the parameter, the local path will be used.</param>
        /// <param name="folderName">The name of the journal entries folder.</param>
        /// <param name="assetJournalRecord">The <see cref="AssetJournalRecord"/> object to form the file name and content.</param>
        /// <param name="messageId">The message id.</param>
        public void LogAcknowledgementAsJsonFileLocally(string logPath, string folderName, AssetJournalRecord assetJournalRecord, Guid? messageId = null)
        {
            // Local files are only written when Service debug logging is on. Otherwise the method
            // does nothing.
            if (!Logging.ShouldBeLogged(LogSection.Service, LogLevel.Debug))
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(logPath))
            {
                string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (!string.IsNullOrWhiteSpace(directoryName))
                {
                    logPath = Path.Combine(directoryName, folderName);
                }
                else
                {
                    Logging.LogSection(LogSection.Service, LogLevel.RareInfo, $"[{Constants.ConsumerName}] No journal folder location has been set, and the application's current executable path could not be determined to infer the folder path ({folderName}) to write the audit record at {directoryName}...");
                }
            }

            if (string.IsNullOrWhiteSpace(logPath))
            {
                return;
            }

            // Without a message id the file is named by service time, to the millisecond. For
            // example, 14:03:07.250 gives "140307-250.json". Two writes in the same millisecond
            // overwrite each other.
            string fileName = messageId.HasValue ? messageId.Value.ToString() : DateTimeService.GetServiceDateTime().ToString("HHmmss-fff");

            Logging.LogSection(LogSection.Service, LogLevel.Debug, $"[{Constants.ConsumerName}] Arranging to locally log '{fileName}' file log to folder {logPath}...");

            // Write the synchronization entity to a file
            Directory.CreateDirectory(logPath);

            // Get just essential message
            JObject assetJournalRecordObject = (JObject)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(assetJournalRecord));
            // The Object payload is dropped, so the debug file holds only the record's metadata,
            // not the acknowledgement body.
            assetJournalRecordObject.Property("Object")?.Remove();

            // Write sent or received message data to a local file: optional.
            try
            {
                File.WriteAllText(
                    Path.Combine(logPath, fileName + ".json"),
                    "[" + JsonConvert.SerializeObject(assetJournalRecordObject) + "\r\n");
            }
            catch (Exception e)
            {
                Logging.LogSection(LogSection.Service, LogLevel.Error, e, $"[{Constants.ConsumerName}] Cannot write message '{fileName}' file locally to folder {logPath}...");
            }
        }

        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="logLevel">The notification level.</param>
        private static void LogError(string message, Exception exception = null, LogLevel logLevel = LogLevel.Error)
        {
            Logging.LogSection(LogSection.OnPremSynchronization, logLevel, exception, $"[{Constants.ConsumerName}] " + message);
        }

        /// <summary>
        /// Validates the command before running the handler logic.
        /// Throws an exception if invalid.
        /// </summary>
        /// <param name="command">The command to validate.</param>
        private void ValidateCommand(LecCommand command)
        {
            if (command == null) {
                throw new ArgumentNullException(nameof(command));
            }

            // The payload is checked before the format flag. A null payload therefore always
            // yields InvalidOperationException.
            if (command.Payload == null) {
                throw new InvalidOperationException("Command payload is null.");
            }

            if (!command.IsCorrectMessageFormat) {
                throw new ArgumentException("The command is not in the correct format to be handled.");
            }

            // Envelope ids are checked before the action, so a command missing both reports the
            // envelope problem first.
            if (command.TenantId == Guid.Empty) {
                throw new ArgumentNullException("Invalid message. Cloud Envelope", "TenantId is required.");
            }

            if (command.MessageId == Guid.Empty) {
                throw new ArgumentNullException("Invalid message. Cloud Envelope", "MessageId is required.");
            }

            if (string.IsNullOrWhiteSpace(command.TraceId)) {
                throw new ArgumentNullException("Invalid message. Cloud Envelope", "TraceId is required.");
            }

            if (string.IsNullOrWhiteSpace(command.Action))
            {
                throw new ArgumentException("Action is required in Payload.Type");
            }

            // MessageType must be exactly "CRUD ACTION" or "MESSAGING ACTION". The comparison is
            // ordinal and case-sensitive, and a null MessageType throws NullReferenceException.
            if (!command.MessageType.Equals("CRUD ACTION") && !command.MessageType.Equals("MESSAGING ACTION"))
            {
                throw new ArgumentException("Action should be either CRUD or MESSAGING");
            }
        }

        internal void AddAcknowledgementSuccessToList(OnPremToLecMessageAction crudAction, string cloudId, string onPremId, List<LecMessageResult> resultMessages, string entity, bool success, Exception exception, string onPremResultMessage)
        {
            // On success the result message is passed through unchanged. Only failures are logged.
            if (success)
            {
                resultMessages.Add(LecMessageResult.CreateSuccessAcknowledgement(crudAction, cloudId, onPremId, entity, onPremResultMessage));
                return;
            }

            string handlerName = GetType().Name;

            // Default error messages for empty errors.
            if (exception == null)
            {
                // Strips the last 14 characters of the concrete handler type's name for the log
                // prefix. A subclass name shorter than 14 characters makes Remove throw
                // ArgumentOutOfRangeException, so every concrete handler needs a name of at least
                // that length.
                string errorMessage = string.IsNullOrWhiteSpace(onPremResultMessage) ? $"[{Constants.ConsumerName}] {handlerName.Remove(handlerName.Length - 14)}: an exception occurred during local operation, but no reasons are known." : $"An error occurred during {handlerName.Remove(handlerName.Length - 14)} local operation: {onPremResultMessage}";

                Logging.LogSection(LogSection.OnPremSynchronization, LogLevel.Error, errorMessage);
                resultMessages.Add(LecMessageResult.CreateFailAcknowledgement(crudAction, cloudId, onPremId, entity, onPremResultMessage));
                return;
            }

            // The innermost exception message is used, so the acknowledgement shows the root cause
            // rather than a wrapper's message.
            string exceptionMessage = exception.GetInnermostExceptionMessage();
            Logging.LogSection(LogSection.OnPremSynchronization, LogLevel.Error, $"[{Constants.ConsumerName}] {handlerName.Remove(handlerName.Length - 14)}: an exception occurred during local operation when processing {onPremId}: " + exceptionMessage);
            resultMessages.Add(LecMessageResult.CreateFailAcknowledgement(crudAction, cloudId, onPremId, entity, exceptionMessage));
        }

        /// <summary>
        /// Invalidates the cache.
        /// </summary>
        /// <param name="context">The context.</param>
        protected abstract void InvalidateCache(IDbContext context);

        /// <summary>
        /// Employ the add logic for the DTO.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="dbConnection">The database connection.</param>
        /// <returns><see cref="List{LecMessageResult}"/></returns>
        protected abstract List<LecMessageResult> HandleAdd(TDto param, IDbConnection dbConnection);

        /// <summary>
        /// Employ the update logic for the DTO.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="dbConnection">The database connection.</param>
        /// <returns><see cref="List{LecMessageResult}"/></returns>
        protected abstract List<LecMessageResult> HandleUpdate(TDto param, IDbConnection dbConnection);

        /// <summary>
        /// Employ the delete logic for the DTO.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="dbConnection">The database connection.</param>
        /// <returns><see cref="List{LecMessageResult}"/></returns>
        protected abstract List<LecMessageResult> HandleDelete(TDto param, IDbConnection dbConnection);

        /// <summary>
        /// Employ the action logic for the DTO.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="dbConnection">The database connection.</param>
        /// <param name="action">The action.</param>
        /// <returns><see cref="List{LecMessageResult}"/></returns>
        protected abstract List<LecMessageResult> HandleAction(TDto param, IDbConnection dbConnection, string action);

        /// <summary>
        /// Maps the TDto to one or more domain objects.
        /// </summary>
        /// <param name="dtoObject">The DTO object to be mapped.</param>
        /// <param name="context">The database context.</param>
        /// <param name="updateWithDeleteExistingMappings">True if child objects should be deleted before update operations.</param>
        /// <returns>The T object.</returns>
        protected virtual List<T> MapToDomainObject(TDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            return new List<T> { MapToDomainObject(dtoObject) };
        }

        /// <summary>
        /// Maps the TDto to one domain object.
        /// </summary>
        /// <param name="dtoObject">The DTO object to be mapped.</param>
        /// <returns>The T object.</returns>
        protected virtual T MapToDomainObject(TDto dtoObject)
        {
            throw new NotSupportedException($"{GetType().Name} maps its DTO only with a database context.");
        }
    }
}
