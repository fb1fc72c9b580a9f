/*
 * Drains one batch of received SQS messages. Each message body becomes a LecCommand and goes to
 * the handler the factory picks for its entity type, and every handler shares one open database
 * connection for the whole batch. Messages that cannot be parsed, and bare test pings, are deleted
 * without further work. A message whose handling throws gets a failure acknowledgement in the
 * asset journal and is then deleted as well. When Debug logging is on for the listener section,
 * each raw message is also written to disk as JSON before it is processed.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Amazon.SQS;
using Amazon.SQS.Model;
using EntityFramework.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.LecListener;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Constants = PrineMex.LECServiceAgent.Constants;

namespace PrineMex.LECServiceAgent.BL;

public class LecCommandManager : ILecCommandManager
{
    #region Constructors

    /// <summary>
    /// All six dependencies are required; a null for any of them throws ArgumentNullException at
    /// construction, so the methods below never null-check them.
    /// </summary>
    public LecCommandManager(ILecMessageHandlerFactory messageHandlerFactory, ISqsManager sqsManager, IDB db, IAssetJournalRepository assetJournalRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
    {
        _messageHandlerFactory = messageHandlerFactory ?? throw new ArgumentNullException(nameof(messageHandlerFactory));
        _sqsManager = sqsManager ?? throw new ArgumentNullException(nameof(sqsManager));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _assetJournalRepository = assetJournalRepository ?? throw new ArgumentNullException(nameof(assetJournalRepository));
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    #endregion

    #region Public methods

    public void HandleSqsMessages(ReceiveMessageResponse sqsMessageResponse, string scanningServer, IAmazonSQS sqsClient, string queueUrl)
    {
        // A null response, a null message list or an empty list returns before any database
        // connection is opened.
        if (sqsMessageResponse?.Messages == null || sqsMessageResponse.Messages.IsNullOrEmpty())
        {
            return;
        }

        try
        {
            using IDbConnection conn = _db.NewDbConnection(_db.ConnectionString);
            // One connection serves the whole batch: every handler receives it and the error path
            // builds its context on it, and the using disposes it once the loop ends or the outer
            // catch is reached.
            _db.OpenConn(conn);

            foreach (Message message in sqsMessageResponse.Messages)
            {
                // Runs before the per-message try, so a failure while writing the debug file, such
                // as creating its folder, goes to the outer catch and stops the rest of the batch.
                LogMessageAsJsonFileLocally(string.Empty, "LecListenerMessages", message);
                LecCommand lecCommand = null;
                IMessageHandler messageHandler = null;
                try
                {
                    // Parse the message body
                    var body = new byte[] { };
                    // An empty body leaves body as zero bytes, which decodes to an empty string;
                    // Json.NET returns null for that, so the message falls into the invalid branch
                    // below.
                    if (string.IsNullOrEmpty(message.Body))
                    {
                        LogManager(nameof(HandleSqsMessages) + " MessageId: " + message.MessageId + " has no body.");
                    }
                    else
                    {
                        // Every occurrence of the CLOUDSCANSERVER placeholder is swapped for the
                        // scanning server name passed in before deserialization, so handlers see
                        // the concrete server.
                        string bodyNewScanServer = message.Body.Replace("CLOUDSCANSERVER", scanningServer);
                        body = Encoding.UTF8.GetBytes(bodyNewScanServer);
                    }

                    lecCommand = JsonConvert.DeserializeObject<LecCommand>(Encoding.UTF8.GetString(body));
                    // Unreadable commands are removed from the queue at once and never reach the
                    // journal, because continue bypasses both the catch and the delete at the end
                    // of the loop.
                    if (lecCommand == null)
                    {
                        LogManager(nameof(HandleSqsMessages) + " MessageId: " + message.MessageId + " is invalid");
                        _sqsManager.DeleteSqsMessage(sqsClient, queueUrl, message.ReceiptHandle);
                        continue;
                    }

                    // A command with no Action, EntityType, MessageFullName or MessageType is
                    // checked for a test ping; a null or non-object Payload throws on the cast or
                    // on Count and lands in the catch, which journals it as a failure.
                    if (lecCommand.Action.IsNullOrEmpty() && lecCommand.EntityType.IsNullOrEmpty() && lecCommand.MessageFullName.IsNullOrEmpty() && lecCommand.MessageType.IsNullOrEmpty())
                    {
                        var payload = (JObject)lecCommand.Payload;
                        // Only a payload of exactly one property, TEST, whose value is boolean
                        // true counts as a test; {"TEST": true, "x": 1} has Count 2 and goes on to
                        // the handler lookup.
                        if (payload.Count.Equals(1) && payload.ContainsKey("TEST") && ((JValue)payload["TEST"]).Value.Equals(true))
                        {
                            // Test message
                            _sqsManager.DeleteSqsMessage(sqsClient, queueUrl, message.ReceiptHandle);
                            continue;
                        }
                    }

                    // Get handler for this command type and delegate
                    LogManager(nameof(HandleSqsMessages) + " Start processing message with MessageId: " + message.MessageId);
                    // The factory throws when the entity type is malformed or has no registered
                    // handler, which leaves messageHandler null for the catch; the
                    // null-conditional call does nothing when the handler is null.
                    messageHandler = _messageHandlerFactory.GetMessageHandler(lecCommand);
                    messageHandler?.HandleMessage(lecCommand, conn);
                }
                catch (Exception ex)
                {
                    // Log any error, as we are not allowed to crash the Listener.
                    LogManager(nameof(HandleSqsMessages) + " got exception for MessageId: " + message.MessageId, ex, LogLevel.Error);
                    // The journal entry is saved through its own short-lived context on the shared
                    // connection; if building or saving it throws, the exception escapes to the
                    // outer catch, this message is not deleted and the remaining messages are not
                    // processed.
                    using var databaseContext = _dbContextFactory.Create(conn);
                    HandleAssetJournalResult(messageHandler, lecCommand, ex.Message, databaseContext, message.MessageId);
                    databaseContext.SaveChanges();
                }

                // Reached after both success and a handled failure, so a failed message is not
                // redelivered and the journal acknowledgement is its only record.
                _sqsManager.DeleteSqsMessage(sqsClient, queueUrl, message.ReceiptHandle);
            }
        }
        catch (AmazonSQSException amazonSqsException)
        {
            // Both outer catches only log; messages after the one that failed are left undeleted
            // in this batch.
            LogManager(nameof(HandleSqsMessages), amazonSqsException, LogLevel.Error);
        }
        catch (Exception ex)
        {
            LogManager(nameof(HandleSqsMessages), ex, LogLevel.Error);
        }
    }

    /// <summary>
    /// Writes the raw SQS message as &lt;MessageId&gt;.json only when Debug logging is enabled for
    /// the listener section; an empty logPath falls back to folderName under the directory of the
    /// executing assembly.
    /// </summary>
    public void LogMessageAsJsonFileLocally(string logPath, string folderName, Message message)
    {
        bool isLoggingEnabled = Logging.ShouldBeLogged(LogSection.ConsumersLecListener, LogLevel.Debug);
        if (!isLoggingEnabled)
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(logPath))
        {
            string exeDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (!string.IsNullOrWhiteSpace(exeDirectory))
            {
                logPath = Path.Combine(exeDirectory, folderName);
            }
            else
            {
                Logging.LogSection(LogSection.ConsumersLecListener, LogLevel.Debug, $"{Constants.ConsumerName} | An attempt was made to produce the {folderName} folder location using the executing assembly location. This failed as we could not get the executing assembly location. A default location will be used instead. The executing assembly location tried is: {exeDirectory}");
            }
        }

        // If no folder could be derived, nothing is written.
        if (string.IsNullOrWhiteSpace(logPath))
        {
            return;
        }

        Logging.LogSection(LogSection.ConsumersLecListener, LogLevel.Debug, $"{Constants.ConsumerName} | START Logging the {Constants.CloudAbbreviation} Message (Message Id = {message.MessageId}) as a json file locally in: {logPath}");

        //write a file for each Message
        Directory.CreateDirectory(logPath);
        try
        {
            var json = JsonConvert.SerializeObject(message);
            // One file per message id, so a redelivered message overwrites its earlier file;
            // serialization or write errors are logged at Debug and swallowed.
            File.WriteAllText(Path.Combine(logPath, message.MessageId + ".json"), json);
        }
        catch (Exception)
        {
            Logging.LogSection(LogSection.ConsumersLecListener, LogLevel.Debug, $"{Constants.ConsumerName} | END Failed to make Json string from a {Constants.CloudAbbreviation} Message (Message Id = {message.MessageId}). It wasn't written to disk in: {logPath}");
        }
    }

    #endregion

    /// <summary>
    /// Builds a failure or unknown acknowledgement for a message whose processing threw and adds it
    /// to the journal through dbContext; the caller does the SaveChanges.
    /// </summary>
    private void HandleAssetJournalResult(IMessageHandler? messageHandler, LecCommand? lecCommand, string? errorMessage, IDbContext dbContext, string messageId)
    {
        LecAcknowledgement? lecAcknowledgement = null;
        var action = OnPremToLecMessageAction.NotSpecified;
        // The GUID comes from the parsed command if there is one, otherwise from the SQS MessageId
        // when that text is a GUID, otherwise it is Guid.Empty; for example, a null command with
        // MessageId "abc" yields Guid.Empty.
        Guid messageGuid = lecCommand?.MessageId ?? (Guid.TryParse(messageId, out Guid result) ? Guid.Parse(messageId) : Guid.Empty);

        // Without a command there is no trace id or action, so the acknowledgement gets an empty
        // trace id, NotSpecified and a fixed reason text.
        if (lecCommand == null)
        {
            lecAcknowledgement = new LecAcknowledgement(string.Empty, action);
            lecAcknowledgement.Messages.Add(LecMessageResult.CreateUnknownAcknowledgement("Could not read Lec Command", messageGuid));
        }
        else
        {
            action = LecCommandActionConversion.LecActionToAssetJournalCrudAction(lecCommand.Action);
            lecAcknowledgement = new LecAcknowledgement(lecCommand.TraceId, action);
            // An action that maps to NotSpecified is reported as unknown under the entity type;
            // any recognised action is reported as failed with the exception message.
            lecAcknowledgement.Messages.Add(action == OnPremToLecMessageAction.NotSpecified ? LecMessageResult.CreateUnknownAcknowledgement(lecCommand.EntityType, messageGuid) : LecMessageResult.CreateFailAcknowledgement(action, errorMessage));
        }

        // EntityId is left empty; the acknowledgement itself is stored as JSON in Object, stamped
        // with the database time and the account name of the running process.
        AssetJournalRecord? responseRecord = new AssetJournalRecord
        {
            Action = action,
            CreatedOn = _dateTimeService.GetDatabaseDateTime(),
            ChangedBy = Environment.UserName,
            EntityId = string.Empty,
            EntityTable = lecCommand?.EntityType ?? string.Empty,
            Object = JsonConvert.SerializeObject(lecAcknowledgement)
        };

        _assetJournalRepository.Add(responseRecord, dbContext);

        //Logs the journal record as a JSON file in an output folder, in the same place as the executable.
        if (messageHandler != null)
        {
            // The journal record is also written to disk as JSON through the handler's own logger,
            // but only when a handler was resolved.
            messageHandler.LogAcknowledgementAsJsonFileLocally(string.Empty, "LecListenerMessages", responseRecord, messageGuid);
        }
    }

    /// <summary>
    /// Logs under the all-consumers section with the method name as the text; by default it logs at
    /// Debug with no exception.
    /// </summary>
    private static void LogManager(string methodName, Exception? ex = null, LogLevel logLevel = LogLevel.Debug)
    {
        Logging.LogSection(LogSection.AllConsumers, logLevel, ex, $"{Constants.ConsumerName} | {methodName}");
    }

    #region Private Variables

    private readonly ILecMessageHandlerFactory _messageHandlerFactory;
    private readonly ISqsManager _sqsManager;
    private readonly IDB _db;
    private readonly IAssetJournalRepository _assetJournalRepository;
    private readonly IDbContextFactory _dbContextFactory;
    private readonly IDateTimeService _dateTimeService;

    #endregion
}
