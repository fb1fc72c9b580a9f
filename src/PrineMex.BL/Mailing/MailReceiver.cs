/*
 * Polls incoming mailboxes over IMAP, EWS or POP3 in an endless background loop, hands each
 * fetched message to ProcessMail and then archives, trashes or deletes it on the server according
 * to the returned EmailAction. Each pass opens a fresh database connection that is passed down to
 * every helper, refreshes MailConfig first, and does mail work only when the servers cache marks
 * this server as the mail server. The other static helpers turn mail into ticket data: they parse
 * ticket ids from subjects, map addresses to user ids (creating users when needed), insert
 * tickets, notes and history rows, store attachments deduplicated by content hash, and queue
 * automatic replies. MailConfig holds the static settings that all of them read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Ralvorix.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Threading;
using Rebex.Mail;
using Rebex.Mime;
using Rebex.Mime.Headers;
using Logging = PrineMex.Utilities.Logging;

namespace PrineMex.BL.Mailing
{
    public partial class MailReceiver
    {
        /// <summary>
        /// Return code from folderConnecter.Connect that GetAttachments treats like a successful
        /// connection: attachments are still saved, but the connection is not disposed afterwards
        /// and no error is logged.
        /// </summary>
        private const int ErrorSessionCredentialConflict = 1219;

        public MailReceiver()
        {

        }

        /// <summary>
        /// Runs forever on its own thread. Each pass opens a new connection, refreshes MailConfig,
        /// reads every incoming account, sends queued history mail, closes the connection and
        /// sleeps 60 seconds. Exceptions raised while the pass works with the open connection are
        /// logged, and the loop carries on with the next pass, so one bad mailbox or database error
        /// does not end polling.
        /// </summary>
        public static void PollingThread(IScanConfig scanConfig, IFolderConnecter folderConnecter, IMemoryHelper memoryHelper, IDateTimeService dateTimeService)
        {
            // Invariant culture keeps number and date formatting and parsing on this thread
            // independent of the machine's regional settings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            new ThreadExceptionHandler();

            // Counts passes in which this server actually polled mail and is not reset between
            // passes. When it reaches 100, a forced garbage collection runs and the count restarts
            // at 0. With the 60 second sleep, that is roughly every 100 minutes plus processing
            // time, as long as this server stays the mail server.
            int forceGbCCount = 0;
            while (true)
            {
                // A new connection object is created for every pass, and the finally below
                // disposes it, so nothing from a failed pass carries over into the next one.
                IDbConnection conn = DB.Instance.NewDbConnection(44, MailLogger.MailTag , MailConfig.LogSource);
                try
                {
                    conn.ConnectionString = scanConfig.ConnectionString;
                    try
                    {
                        DB.Instance.OpenConn(conn);
                        Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Polling: Get new email");

                        // MailConfig is refreshed before anything else, because ServerNameChanged
                        // and the account list read right after it come from that refresh and so
                        // reflect the database state of this pass.
                        MailConfig.UpdateConfig(conn, scanConfig, folderConnecter, dateTimeService);

                        Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Polling: updated config");
                        Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Polling: This server = " + scanConfig.ThisServer);
                        Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Polling: Scanconfig thisserver = " + scanConfig.TsysAsServersCache.ThisServer.MailServer);
                        Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Polling: ServerNameChanged = " + MailConfig.ServerNameChanged);
                        // Only the server flagged as mail server polls, and not while MailConfig
                        // reports ServerNameChanged. Otherwise the pass just closes the
                        // connection, sleeps and tries again.
                        if (scanConfig.TsysAsServersCache.ThisServer.MailServer && !MailConfig.ServerNameChanged)
                        {
                            // Incremented once per polling pass on the mail server, not once per
                            // account or message.
                            forceGbCCount++;
                            if (!MailConfig.Accounts.Any())
                            {
                                Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "No accounts found");
                            }

                            foreach (MailConfig.EmailAccount account in MailConfig.Accounts)
                            {
                                // Accounts marked NoIncoming are not read at all and are skipped
                                // without a log line.
                                if (!account.NoIncoming)
                                {
                                    Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Valid account: " + MailConfig.Accounts.Any().ToString());
                                    Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Mail account: " + account.Protocol.ToString());
                                    // Holds the outcome for the current message. It is reassigned
                                    // for every message before being tested, so a value never
                                    // leaks from one message to the next.
                                    EmailAction emailaction = EmailAction.None;
                                    if (account.Protocol == MailConfig.EmailAccount.MailProtocol.imap)
                                    {
                                        // IncomingImap may return null. In that case the check
                                        // below moves on to the next account with only a debug
                                        // log, and nothing is recorded as an error.
                                        using (Rebex.Net.Imap imap = MailConfig.IncomingImap(account))
                                        {
                                            if (imap == null)
                                            {
                                                Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Imap mail was null");
                                                continue;
                                            }

                                            try
                                            {
                                                // Every configured inbox folder of the account is
                                                // read in turn over the same IMAP session. Each
                                                // folder is purged once all of its messages have
                                                // been handled.
                                                foreach (string folder in account.InboxFolders)
                                                {
                                                    Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Select Folder: " + folder);
                                                    imap.SelectFolder(folder);
                                                    // The search takes every message not yet flagged
                                                    // Deleted, read or unread. A message left behind
                                                    // after a failed fetch is therefore picked up again
                                                    // on the next pass.
                                                    var messages = imap.Search(Rebex.Net.ImapSearchParameter.HasFlagsNoneOf(Rebex.Net.ImapMessageFlags.Deleted));
                                                    Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "#Unseen messages: " + messages.Count);
                                                    foreach (Rebex.Net.ImapMessageInfo info in messages)
                                                    {

                                                        // The empty instance is replaced by the fetched
                                                        // message. If fetching throws, the message is logged
                                                        // and skipped, and because it is neither copied nor
                                                        // flagged deleted it stays in the folder.
                                                        var mail = new Rebex.Mail.MailMessage();

                                                        try
                                                        {
                                                            mail = imap.GetMailMessage(info.UniqueId);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            Logging.Logging.Info("Parsing of the email failed, continuing with next email. Exception: " + ex);
                                                            continue;
                                                        }


                                                        string outputMessage; 
                                                        // The returned EmailAction alone decides what
                                                        // happens to the message on the server below, and
                                                        // the out text is logged at Info level.
                                                        emailaction = ProcessMail(mail, account, conn, scanConfig, folderConnecter, dateTimeService, out outputMessage);
                                                        
                                                        Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, outputMessage);
                                                        
                                                        // Archive copies the message into every archive
                                                        // folder and then flags it deleted in the current
                                                        // folder, and the purge after the message loop
                                                        // removes it for good. Every other action, including
                                                        // None, goes to the trash branch.
                                                        if (emailaction == EmailAction.Archive)
                                                        {
                                                            Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "Archive message with subject: " + info.Subject);
                                                            foreach (string archiveFolder in account.ArchiveFolders)
                                                            {
                                                                imap_safe_copy_message(imap, info.UniqueId, archiveFolder);
                                                            }
                                                            imap_safe_delete_message(imap, info.UniqueId);
                                                        }
                                                        else
                                                        {
                                                            Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "Trash message with subject: " + info.Subject);
                                                            // Delete skips the copies, so the message is only
                                                            // flagged deleted and disappears on purge. Every
                                                            // other non-Archive action first leaves a copy in
                                                            // each trash folder. For example, an account with
                                                            // two trash folders and action None yields two
                                                            // copies plus the delete flag.
                                                            if (emailaction != EmailAction.Delete)
                                                            {
                                                                foreach (string trashFolder in account.TrashFolders)
                                                                {
                                                                    imap_safe_copy_message(imap, info.UniqueId, trashFolder);
                                                                }
                                                            }
                                                            imap_safe_delete_message(imap, info.UniqueId);
                                                        }
                                                        mail = null; // Clear mail
                                                    }

                                                    //Purge Safe
                                                    try
                                                    {
                                                        // Purge runs once per folder. If it fails, it is
                                                        // retried a single time after 10 seconds. A second
                                                        // failure falls to the account-level catch, which
                                                        // records a connection error and leaves the
                                                        // account's remaining folders for the next pass.
                                                        imap_safe_purge(imap);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        Thread.Sleep(10000);
                                                        imap_safe_purge(imap);
                                                    }
                                                    messages = null; // Clear message
                                                }
                                            }
                                            catch (Exception exc)
                                            {
                                                // Any failure inside the account's work, including a
                                                // failed copy, delete or purge retry, is stored as a
                                                // connection error on the account and logged. The
                                                // account's remaining folders or messages wait for
                                                // the next pass, and the loop moves on to the next
                                                // account.
                                                MailConfig.LogEmailError(account.AccountId,
                                                                         MailConfig.EmailAccount.EmailError.connectionError,
                                                                         true, conn);
                                                Logging.Logging.Info(exc, "Imap trying to access the mailbox");
                                            }
                                            finally
                                            {
                                                // Disconnect runs on success and on failure alike,
                                                // so the next account or pass starts with a fresh
                                                // session.
                                                imap.Disconnect();
                                                imap.Dispose();
                                            }
                                        }
                                    }
                                    else if (account.Protocol == MailConfig.EmailAccount.MailProtocol.ews)
                                    {
                                        // IncomingEws fills this holder with the inbox, archive
                                        // and trash folder ids used below.
                                        var outEwsFolders = new MailConfig.EwsFolderClass();

                                        using (Rebex.Net.Ews ewsmail = MailConfig.IncomingEws(account, outEwsFolders))
                                        {
                                            if (ewsmail == null)
                                            {
                                                Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Ews mail was null");
                                                continue;
                                            }

                                            try
                                            {
                                                // Only the first 200 inbox items are fetched per
                                                // pass, and each handled item is moved or deleted,
                                                // so a backlog drains over several passes. For
                                                // example, 450 items are handled as 200, 200 and
                                                // then 50.
                                                var inboxItems = ewsmail.GetMessageList(outEwsFolders.InboxId, Rebex.Net.EwsPageView.CreateIndexed(0, 200));
                                                
                                                foreach (Rebex.Net.EwsMessageInfo info in inboxItems)
                                                { 
                                                    var mail = new Rebex.Mail.MailMessage();
                                                
                                                    try
                                                    {
                                                        // A fetch failure is logged and the item skipped. It
                                                        // stays in the inbox and is tried again on a later
                                                        // pass.
                                                        mail = ewsmail.GetMailMessage(info.Id);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Logging.Logging.Info("Parsing of the email failed, continuing with next email. Exception: " + ex);
                                                        continue;
                                                    }

                                                   string outputMessage; 
                                                    emailaction = ProcessMail(mail, account, conn, scanConfig, folderConnecter, dateTimeService, out outputMessage);
                                                  
                                                   Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, outputMessage);
                                                   
                                                    // Archive moves the item to the archive folder. A
                                                    // failed move is retried once after 10 seconds, and
                                                    // a second failure ends this account's run through
                                                    // the outer catch.
                                                    if (emailaction == EmailAction.Archive)
                                                    {
                                                        Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "Archive message with subject: " + info.Subject);

                                                        try
                                                        {
                                                            ewsmail.MoveItem(info.Id, outEwsFolders.ArchiveId);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            Thread.Sleep(10000);
                                                            ewsmail.MoveItem(info.Id, outEwsFolders.ArchiveId);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "Trash message with subject: " + info.Subject);
                                                        // Delete removes the item directly, while every
                                                        // other non-Archive action moves it to the trash
                                                        // folder. The retry after 10 seconds repeats the
                                                        // same choice once.
                                                        try
                                                        {
                                                            if (emailaction == EmailAction.Delete)
                                                            {
                                                                ewsmail.DeleteItem(info.Id);                                                             
                                                            }
                                                            else
                                                            {
                                                                ewsmail.MoveItem(info.Id, outEwsFolders.TrashId);                                                              
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            Thread.Sleep(10000);
                                                            if (emailaction == EmailAction.Delete)
                                                            {
                                                                ewsmail.DeleteItem(info.Id);                                                               
                                                            }
                                                            else
                                                            {
                                                                ewsmail.MoveItem(info.Id, outEwsFolders.TrashId);                                                               
                                                            }
                                                        }
                                                    }

                                                    mail = null; // Clear mail
                                                }
                                            }
                                            catch (Exception exc)
                                            {
                                                MailConfig.LogEmailError(account.AccountId,
                                                                         MailConfig.EmailAccount.EmailError.connectionError,
                                                                         true, conn);
                                                Logging.Logging.Info(exc, "EWS trying to access the mailbox");
                                            }
                                            finally
                                            {
                                                // Closes the EWS session whether the item loop
                                                // finished or failed.
                                                ewsmail.Disconnect();
                                            }
                                        }
                                    }
                                    else if (account.Protocol == MailConfig.EmailAccount.MailProtocol.pop3)
                                    {
                                        using (Rebex.Net.Pop3 pop3 = MailConfig.IncomingPop(account))
                                        {
                                            if (pop3 == null)
                                            {
                                                Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Pop3 mail was null");
                                                continue;
                                            }

                                            try
                                            {
                                                // The list is requested with unique ids, but each
                                                // message is then fetched and deleted by its
                                                // sequence number. POP3 keeps sequence numbers fixed
                                                // within one session.
                                                var mailList = pop3.GetMessageList(Rebex.Net.Pop3ListFields.UniqueId);

                                                foreach (Rebex.Net.Pop3MessageInfo info in mailList)
                                                {
                                                    MailMessage mail = null;
                                                    
                                                    try
                                                    {
                                                        // A failed fetch is logged and skipped. The message
                                                        // stays on the server and is fetched again next
                                                        // pass.
                                                        mail = pop3.GetMailMessage(info.SequenceNumber);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Logging.Logging.Info("Parsing of the email failed, continuing with next email. Exception: " + ex);
                                                        continue;
                                                    }

                                                    string outputMessage;
                                                    emailaction = ProcessMail(mail, account, conn, scanConfig, folderConnecter, dateTimeService, out outputMessage);
                                                    
                                                    Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, outputMessage);
                                                    
                                                    try
                                                    {
                                                        // POP3 has no folders to move to, so only Archive
                                                        // and Delete remove the message. Any other action
                                                        // leaves it on the server, where it is read and
                                                        // processed again on the next pass.
                                                        if (emailaction == EmailAction.Archive ||
                                                            emailaction == EmailAction.Delete)
                                                        {
                                                            // A failing delete is only logged, unlike in the
                                                            // IMAP and EWS branches, and the loop goes on with
                                                            // the next message. POP3 applies deletion marks when
                                                            // the session ends normally.
                                                            pop3.Delete(info.SequenceNumber);
                                                            Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "Archive/Delete message with subject: " + mail.Subject);
                                                        }
                                                        
                                                    }
                                                    catch (Exception exception)
                                                    {
                                                        Logging.Logging.Info(exception, "Archiving/Deleting failed for message with subject: " + mail.Subject);
                                                    }
                                                    mail = null; // Clear mail
                                                }
                                            }
                                            catch (Exception exc)
                                            {
                                                MailConfig.LogEmailError(account.AccountId,
                                                                         MailConfig.EmailAccount.EmailError.connectionError,
                                                                         true, conn);
                                                Logging.Logging.Info(exc, "Pop3 trying to access the mailbox");
                                            }
                                            finally
                                            {
                                                pop3.Disconnect();
                                            }
                                        }
                                    }
                                }
                            }

                            Logging.Logging.LogSection(LogSection.Mail, LogLevel.Debug, "Polling thread: Sending Emails from mailhistory");
                            // After all accounts are read, queued outgoing mail from history is
                            // sent over the same connection, still only on the mail server.
                            MailSender.ProcessHistory(conn, scanConfig, folderConnecter, dateTimeService);
                            // The stored procedure runs only when the license allows more than one
                            // scan server and the servers cache holds at least one entry.
                            if (scanConfig.LicenseCache.License.GetScanServerLimit() > 1 &&
                                scanConfig.TsysAsServersCache.GetData().Any())
                            {
                                DB.Instance.ExecuteNonQuery(conn, "spts_RenewAPIScanStatus");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Logging.Info(e, "Polling thread: Receiving mail failed");
                    }

                    // Reached after the inner catch as well, so a failed pass still closes the
                    // connection before the finally disposes it.
                    DB.Instance.CloseConn(conn);
                }
                finally
                {
                    if (conn != null)
                        conn.Dispose();
                }

                // The reset right after the forced collection means the next collection is another
                // 100 mail passes away.
                if (forceGbCCount >= 100)
                {
                    memoryHelper.ForceGarbageCollector();
                    forceGbCCount = 0;
                }

                // The one-minute pause counts from the end of one pass to the start of the next,
                // so slow passes stretch the polling interval.
                Thread.Sleep(60000);
            }
        }

        /// <summary>
        /// Copies a message by unique id with at most two attempts. Only an ImapException with
        /// ProtocolError status is retried, after a 10 second wait. Other IMAP statuses and a
        /// second failure are rethrown wrapped, keeping the original status. Exceptions of other
        /// types are not caught here and reach the caller unchanged.
        /// </summary>
        private static void imap_safe_copy_message(Rebex.Net.Imap imap, string message, string folder) {
            //failsafe, max +1 try
            try {
                imap.CopyMessage(message, folder);
                return;
            } catch (Rebex.Net.ImapException iex) {
                if (iex.Status != Rebex.Net.ImapExceptionStatus.ProtocolError)
                    throw new Rebex.Net.ImapException("Could not copy Email", iex, iex.Status);
                
                System.Threading.Thread.Sleep(10000);
            }

            try {
                imap.CopyMessage(message, folder);
            } catch (Rebex.Net.ImapException iex) {
                throw new Rebex.Net.ImapException("Could not copy Email", iex, iex.Status);
            }
        }
        /// <summary>
        /// Flags a message deleted with up to three attempts, 10 seconds apart, again retrying only
        /// ProtocolError. For example, two protocol errors followed by success make the call take
        /// about 20 seconds. A third error, or any other status on any attempt, throws with the
        /// original exception as inner exception.
        /// </summary>
        private static void imap_safe_delete_message(Rebex.Net.Imap imap, string message) {
            //failsafe, max +2 tries
            for (int i = 0; i < 3; ++i) {
                try {
                    imap.DeleteMessage(message);
                } catch (Rebex.Net.ImapException iex) {
                    // i == 2 is the last of the three attempts, so the loop never ends on a
                    // failure without throwing.
                    if (i == 2 || iex.Status != Rebex.Net.ImapExceptionStatus.ProtocolError)
                        throw new Rebex.Net.ImapException("Could not move Email to trash", iex);
                    System.Threading.Thread.Sleep(10000);
                    continue;
                }

                // Reached only after a successful delete, and it ends the retry loop.
                break;
            }
        }

        /// <summary>
        /// Removes the messages flagged deleted in the selected folder. Failures are rethrown
        /// wrapped with their status, and the caller does any retry.
        /// </summary>
        private static void imap_safe_purge(Rebex.Net.Imap imap) {
            try
            {
                imap.Purge();
            }
            catch (Rebex.Net.ImapException iex)
            {
                throw new Rebex.Net.ImapException("Could not delete Email", iex, iex.Status);
            }
        }

        /// <summary>
        /// Reads the ticket number from a subject tag made of "[", MailConfig.TicketIdPrefix, an
        /// optional "#", digits and "]", matched case-insensitively. With a prefix of ABC, "Re:
        /// [abc#42] printer" and "[ABC42]" both give 42. A subject without the tag, or with digits
        /// too large for an int, gives 0, because TryParse fails on the empty or overflowing group.
        /// </summary>
        public static int GetTicketId(string subject)
        {
            int ticketid;
            // The prefix goes into the pattern without escaping, so regex characters in it act as
            // pattern syntax. Group 2 holds only the digits.
            if (!int.TryParse(Regex.Match(subject, @"(\[" + MailConfig.TicketIdPrefix + @")[#]?(\d+)(\])", RegexOptions.IgnoreCase).Groups[2].Value, out ticketid))
                ticketid = 0;
            return ticketid;
        }

        /// <summary>
        /// Cuts the note at the first place where text occurs and returns everything before it.
        /// With isRegex, text is a pattern searched in the lower-cased note; otherwise it is a
        /// case-insensitive plain search. For example, note "Thanks\r\n-- Sent from phone" with
        /// text "-- sent" gives "Thanks\r\n". Blank text, no match, or a match at position 0 return
        /// the note unchanged, so a note is never cut down to an empty string.
        /// </summary>
        public static string StripNote(string originalNote, bool isRegex, string text)
        {
            int loc = 0;
            if (!string.IsNullOrWhiteSpace(text))
            {
                if (isRegex)
                {
                    // The note is lower-cased before matching, so upper-case letters in the
                    // pattern cannot match. Singleline lets "." cross line breaks, so a pattern
                    // can run on through the rest of the note.
                    Match m = Regex.Match(originalNote.ToLowerInvariant(), text, RegexOptions.Singleline);
                    if (m.Success)
                        loc = m.Index;
                }
                else
                {
                    int idx = originalNote.IndexOf(text, StringComparison.OrdinalIgnoreCase);
                    if (idx > -1)
                        loc = idx;
                }
            }
            // loc stays 0 both when nothing matched and when the match is at the very start, so
            // those two cases are treated alike.
            if (loc > 0)
                return originalNote.Remove(loc);
            else
                return originalNote;
        }

        /// <summary>
        /// Inserts a note row, records a history entry for it, and points the ticket's lastmodified
        /// at that entry. It also updates userid_modified and, when a subject is given, the
        /// subject. Returns the new note id, or 0 if any step throws.
        /// </summary>
        public static int AddNoteToTicket(int userid, int ticketId, string subject, string note, string messageId, NoteType type, IDbConnection conn, bool stateWasChanged, bool isPiggyBacker, bool isSystem, DateTime? newTicketProcessDateTime, List<int> allUserIDs = null)
        {
            int noteId = 0;

            try
            {
                // With a process time supplied, the note is dated with it; otherwise the
                // database's own UTC time is used.
                if(newTicketProcessDateTime.HasValue){
                    DB.Instance.ExecuteInsert(conn,
                        "INSERT INTO nt_notes (ticketid, userid, messageid, note, type, datemodified) VALUES " +
                        "(@ticketid, @userid, @messageid, @note, @type, @datemodified)",
                        out noteId,
                        DB.Instance.NewDBParameter("ticketid", ticketId),
                        DB.Instance.NewDBParameter("userid", userid),
                        DB.Instance.NewDBParameter("messageid", messageId),
                        DB.Instance.NewDBParameter("note", note),
                        DB.Instance.NewDBParameter("type", type),
                        DB.Instance.NewDBParameter("datemodified", newTicketProcessDateTime.Value));
                }
                else {
                    DB.Instance.ExecuteInsert(conn,
                        "INSERT INTO nt_notes (ticketid, userid, messageid, note, type, datemodified) VALUES " +
                        "(@ticketid, @userid, @messageid, @note, @type, getutcdate())", out noteId,
                        DB.Instance.NewDBParameter("ticketid", ticketId),
                        DB.Instance.NewDBParameter("userid", userid),
                        DB.Instance.NewDBParameter("messageid", messageId),
                        DB.Instance.NewDBParameter("note", note),
                        DB.Instance.NewDBParameter("type", type));
                }
                // The stored date is read back, so in both branches above history gets exactly the
                // value saved on the note row.
                DateTime dateOfNote =Utils.FixDbNullDateTime(DB.Instance.ExecuteScalar(conn,
                    "SELECT datemodified FROM nt_notes WHERE noteid = @noteid", DB.Instance.NewDBParameter("noteid", noteId)));
                int historyId = 0;
                Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info,
                    "Note " + noteId + " created for ticket " + ticketId + ". Notetype = " + type);

                // Notes other than ticket creation need the ticket's current team, status, type,
                // priority and agent to build the history entry. The ticket row must exist;
                // otherwise Rows[0] throws and the method returns 0.
                if (type != NoteType.TicketCreation)

                {
                    using (DataTable ticketDetails = DB.Instance.ExecuteDataset(conn,
                        "SELECT TIC.teamid, TIC.statusid, TIC.tickettypeid, TIC.Priority, TIC.agentid " +
                        "FROM nt_tickets TIC WHERE TIC.ticketid = @ticketid",
                        DB.Instance.NewDBParameter("ticketid", ticketId)))
                    {
                        // Internal notes get an AddedInternalNote history entry. The system and
                        // non-system branches build the same Ticket snapshot and differ in the
                        // extra argument 1 passed for system notes.
                        if (type == NoteType.InternalNote )
                        {
                            if (isSystem)
                            {
                                Ticket ticket = new Ticket();
                                // Zero or NULL team falls back to DefaultTicketTypeTeam; type and
                                // priority likewise fall back to their MailConfig defaults below.
                                ticket.TeamId = (Utils.FixDbNullInt(ticketDetails.Rows[0]["teamid"]) != 0
                                                     ? Convert.ToInt32(ticketDetails.Rows[0]["teamid"])
                                                     : MailConfig.DefaultTicketTypeTeam);
                                ticket.TicketStateId = Utils.FixDbNullInt(ticketDetails.Rows[0]["statusid"]) != 0
                                                           ? (int)ticketDetails.Rows[0]["statusid"]
                                                           : Utils.FixDbNullInt(ticketDetails.Rows[0]["statusid"]);
                                ticket.TicketTypeId = Utils.FixDbNullInt(ticketDetails.Rows[0]["tickettypeid"]) != 0
                                                          ? (int)ticketDetails.Rows[0]["tickettypeid"]
                                                          : MailConfig.DefaultTicketType;
                                ticket.Priority = Utils.FixDbNullInt(ticketDetails.Rows[0]["Priority"]) != 0
                                                      ? (int)ticketDetails.Rows[0]["Priority"]
                                                      : MailConfig.DefaultPriority;
                                // The snapshot's agent stays unset when the ticket has no agent,
                                // because DBNull is never cast.
                                var ticketagent = ticketDetails.Rows[0]["agentid"];
                                if (ticketagent != DBNull.Value)
                                {
                                    ticket.AgentId = (int?)ticketagent;
                                }
                                historyId = HistoryController.InsertHistory(HistoryType.AddedInternalNote, ticketId, HistoryController.AddHistoryItemsToDictionary(ticket, null, noteId, dateOfNote, 1));
                            }
                            else
                            {
                                Ticket ticket = new Ticket();
                                ticket.TeamId = (Utils.FixDbNullInt(ticketDetails.Rows[0]["teamid"]) != 0
                                                    ? (int)ticketDetails.Rows[0]["teamid"]
                                                    : MailConfig.DefaultTicketTypeTeam);
                                ticket.TicketStateId = Utils.FixDbNullInt(ticketDetails.Rows[0]["statusid"]) != 0
                                                          ? (int)ticketDetails.Rows[0]["statusid"]
                                                          : Utils.FixDbNullInt(ticketDetails.Rows[0]["statusid"]);
                                ticket.TicketTypeId = Utils.FixDbNullInt(ticketDetails.Rows[0]["tickettypeid"]) != 0
                                                         ? (int)ticketDetails.Rows[0]["tickettypeid"]
                                                         : MailConfig.DefaultTicketType;
                                ticket.Priority = Utils.FixDbNullInt(ticketDetails.Rows[0]["Priority"]) != 0
                                                     ? (int)ticketDetails.Rows[0]["Priority"]
                                                     : MailConfig.DefaultPriority;
                                var ticketagent = ticketDetails.Rows[0]["agentid"];
                                if (ticketagent != DBNull.Value)
                                {
                                    ticket.AgentId = (int?)ticketagent;
                                }
                                historyId = HistoryController.InsertHistory(HistoryType.AddedInternalNote, ticketId, HistoryController.AddHistoryItemsToDictionary(ticket, null, noteId, dateOfNote));
                            }
                        }
                        else
                        {
                            // Client replies use ClientReplyTicketState when the ticket row has no
                            // status.
                            Ticket ticket = new Ticket();
                            ticket.TeamId = (Utils.FixDbNullInt(ticketDetails.Rows[0]["teamid"]) != 0
                                                    ? (int)ticketDetails.Rows[0]["teamid"]
                                                    : MailConfig.DefaultTicketTypeTeam);
                            ticket.TicketStateId = (Utils.FixDbNullInt(ticketDetails.Rows[0]["statusid"]) != 0
                                                          ? (int)ticketDetails.Rows[0]["statusid"]
                                                          : MailConfig.ClientReplyTicketState);
                            ticket.TicketTypeId = Utils.FixDbNullInt(ticketDetails.Rows[0]["tickettypeid"]) != 0
                                                         ? (int)ticketDetails.Rows[0]["tickettypeid"]
                                                         : MailConfig.DefaultTicketType;
                            ticket.Priority = Utils.FixDbNullInt(ticketDetails.Rows[0]["Priority"]) != 0
                                                     ? (int)ticketDetails.Rows[0]["Priority"]
                                                     : MailConfig.DefaultPriority;


                            var ticketagent = ticketDetails.Rows[0]["agentid"];
                            if (ticketagent != DBNull.Value)
                            {
                                ticket.AgentId = (int?)ticketagent;
                            }
                                // stateWasChanged selects ClientReplyReactivatedTicket instead of
                                // ClientReply as the history type.
                                historyId = HistoryController.InsertHistory(
                                stateWasChanged ? HistoryType.ClientReplyReactivatedTicket : HistoryType.ClientReply,
                                ticketId, HistoryController.AddHistoryItemsToDictionary(ticket, null, noteId, dateOfNote));
                        }
                    }
                }
                else
                {
                    // A TicketCreation note writes no history of its own. It stores the
                    // piggy-backer flag on the ticket, and the ticket's current lastmodified is
                    // read back as historyId instead.
                    DB.Instance.ExecuteNonQuery(conn,
                        "UPDATE nt_tickets SET IsPiggyBacker=@isPiggyBacker WHERE ticketid = @ticketid",
                        DB.Instance.NewDBParameter("noteid", noteId),
                        DB.Instance.NewDBParameter("isPiggyBacker", isPiggyBacker),
                        DB.Instance.NewDBParameter("hisType", HistoryType.TicketCreated),
                        DB.Instance.NewDBParameter("datemodified", dateOfNote),
                        DB.Instance.NewDBParameter("ticketid", ticketId));
                    // lastmodified on nt_tickets holds a history id. Reusing it means the update
                    // below writes the same value back while still setting userid_modified and the
                    // subject.
                    historyId = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn,
                        "SELECT lastmodified FROM nt_tickets WHERE ticketid=@ticketid",
                        DB.Instance.NewDBParameter("ticketid", ticketId)));
                }

                // A history id of 0 means no entry was recorded, and the ticket row is left
                // untouched apart from the note itself.
                if (historyId != 0)
                {
                    // A blank subject leaves the ticket's current subject in place instead of
                    // clearing it.
                    if (string.IsNullOrWhiteSpace(subject))
                    {
                        DB.Instance.ExecuteNonQuery(conn,
                            "UPDATE nt_tickets SET lastmodified=@newLastModified, userid_modified=@userid WHERE ticketid=@ticketid",
                            DB.Instance.NewDBParameter("newLastModified", historyId),
                            DB.Instance.NewDBParameter("userid", userid),
                            DB.Instance.NewDBParameter("ticketid", ticketId));
                    }
                    else
                    {
                        DB.Instance.ExecuteNonQuery(conn,
                            "UPDATE nt_tickets SET lastmodified=@newLastModified, userid_modified=@userid, subject=@subject WHERE ticketid=@ticketid",
                            DB.Instance.NewDBParameter("newLastModified", historyId),
                            DB.Instance.NewDBParameter("userid", userid),
                            DB.Instance.NewDBParameter("subject", subject),
                            DB.Instance.NewDBParameter("ticketid", ticketId));
                    }
                }
                else
                {
                    Logging.Logging.DBG("Failed to create History line for Note " + noteId);
                }

                return noteId;
            }
            catch (Exception exc)
            {
                Logging.Logging.Info(exc, "Mail Cannot Insert note to database.");
            }
            return 0;
        }

        /// <summary>
        /// Creates a ticket from an incoming message for the given sender. It fills a Ticket with
        /// defaults, lets special rules and auto-assignment change it, and inserts it with tempDate
        /// as the submission date. It then writes tasks, subscribers, history and the team, and
        /// returns the new ticket id.
        /// </summary>
        private static int CreateNewTicket(MailMessage mailMessage, MailConfig.EmailAccount account, int userid, IDbConnection conn,
                                           DateTime tempDate, ISqlRepository sqlRepository)
        {
            // A blank subject is replaced on the message object itself, so code that reads
            // mailMessage.Subject afterwards sees the replacement text too.
            if (string.IsNullOrWhiteSpace(mailMessage.Subject))
            {
                mailMessage.Subject = "No SUBJECT was included with this email";
            }

            // To and CC recipients are merged into one list, skipping blank addresses and ones
            // already added.
            var toaddresses = new MailAddressCollection();
            foreach (MailAddress address in mailMessage.To)
            {
                if (!toaddresses.Contains(address) && !string.IsNullOrWhiteSpace(address.Address))
                {
                    toaddresses.Add(address);
                }
            }

            foreach (MailAddress address in mailMessage.CC)
            {
                if (!toaddresses.Contains(address) && !string.IsNullOrWhiteSpace(address.Address))
                {
                    toaddresses.Add(address);
                }
            }

             // Before rules run, the ticket gets the fixed status and source values, no agent, and
             // the default team, type and priority. AliasEmail is null when there is no To
             // recipient or when the first one equals the account address ignoring case; any other
             // first To address is kept as the alias.
             var newTicket = new Ticket
                                {
                                    Body = mailMessage.HasBodyHtml
                                               ? mailMessage.BodyHtml
                                               : mailMessage.HasBodyText ? mailMessage.BodyText : string.Empty,
                                    Subject = mailMessage.Subject,
                                    ReplySubject= mailMessage.Subject,
                                    Priority = MailConfig.DefaultPriority,
                                    TicketStateId = 2,
                                    FromUserId = userid,
                                    AgentId = null,
                                    TeamId = MailConfig.DefaultTicketTypeTeam,
                                    TicketTypeId = MailConfig.DefaultTicketType,
                                    Source = 2,
                                    Flagged =false,
                                    AccountId = account.AccountId,
                                    ReplyAddress = mailMessage.ReplyTo.ToString(),
                                    ToAddresses = toaddresses,                                   
                                    ServiceChange = true,
                                    WebsiteChange = false,
                                    FlaggedDate = new DateTime(1900, 1, 1),
                                    TaskList = null,
                                    AliasEmail =
                                        mailMessage.To.Count == 0
                                            ? null
                                            : mailMessage.To.First().Address.ToLower() == account.Address.ToLower()
                                                  ? null
                                                  : mailMessage.To.First().Address
                                };
            int ticketId;
            // The sender's row is selected with the column names the User constructor reads. An
            // unknown user id leaves user null, and it is passed to the rules as null.
            using (DataTable dt = DB.Instance.ExecuteDataset(conn, "SELECT email1 AS useremail, FullName AS username, NULL AS ntname, NULL AS ntdomain, UserId AS id FROM nt_users WHERE UserId = @userid", DB.Instance.NewDBParameter("userid",userid)))
            {

                User user = null;

                try
                {
                    var ticketdetails = dt.Rows.Count > 0 ? dt.Rows[0] : null;
                    user = ticketdetails != null
                                   ? new User(ticketdetails)
                                   : null;
                }
                finally
                {
                    if (dt != null)
                        dt.Dispose();
                }

                // Holds one history dictionary per fired rule, keyed by rule id. Add throws if
                // SpecialRules contains the same rule id twice and both fire.
                Dictionary<int, Dictionary<HistoryItem, object>> rulesApplied = new Dictionary<int, Dictionary<HistoryItem, object>>();

                bool didDirectDestrube = false;

                // Rules run in MailConfig order. Each may change newTicket and record its changes
                // in histDict, and the first applied rule with StopDispatching ends the loop.
                // didDirectDestrube is passed by ref so any rule can set it, and it later decides
                // the SetPersonal history.
                foreach (MailConfig.SpecialRule rule in MailConfig.SpecialRules)
                {
                    var histDict = new Dictionary<HistoryItem, object>();
                    bool isRuleApplied = rule.Handle(newTicket, user, histDict, ref didDirectDestrube);
                    if (isRuleApplied)
                        rulesApplied.Add(rule.RuleId, histDict);

                    if (isRuleApplied && rule.StopDispatching)
                        break;
                }

                ticketId = 0;

            bool wasClaimed = false;
            // Auto-assignment runs only when no rule already set an agent. wasClaimed later adds
            // an AgentAssigned history entry.
            if (!newTicket.AgentId.HasValue)
            {
                //Only do autoclaim when agent is not yet assigned
                if (MailConfig.AutoAssignEnabled)
                    wasClaimed = MailConfig.AutoAssignTicket(newTicket, conn, sqlRepository);
            }

            string sendersIp = string.Empty;
            // The header-based IP lookup is optional. When it is off, an empty string is stored as
            // the ticket's IP address.
            if (MailConfig.ShouldGetMailIpAdress)
            {
                sendersIp = GetIp(mailMessage);
            }

                // teamid is not in this column list and is written by a separate update at the
                // end. SCOPE_IDENTITY returns the new ticket id through the out parameter.
                const string sql =
                    "INSERT INTO nt_tickets (Subject, Body, Priority, StatusId, fromUserId, AgentId, TicketTypeId, SourceId, Flagged, AccountId, ReplyAddress, ServiceChange, WebsiteChange, FlaggedDate, IsPersonal, DateSubmitted, IpAddress, AliasEmail)" +
                    "values(@subject, @body, @priority, @statusid, @fromuserid, @agentid, @tickettypeid, @sourceid, @flagged, @accountId,@replyAddress, @serviceChange, @websiteChange, @flaggedDate, @isPersonal, @dateadded, @ipAddress, @aliasEmail); select SCOPE_IDENTITY()";
                // Only the stored subject is unquoted. ReplySubject keeps the text as received.
                newTicket.Subject = MailConfig.UnquoteString(newTicket.Subject);
                DB.Instance.ExecuteInsert(conn, sql, out ticketId,
                                          DB.Instance.NewDBParameter("subject", newTicket.Subject),
                                          DB.Instance.NewDBParameter("body", newTicket.Body),
                                          DB.Instance.NewDBParameter("priority",
                                                                     newTicket.Priority),
                                          DB.Instance.NewDBParameter("statusid", newTicket.TicketStateId),
                                          DB.Instance.NewDBParameter("fromuserid", userid),
                                          DB.Instance.NewDBParameter("agentid", newTicket.AgentId),
                                          DB.Instance.NewDBParameter("tickettypeid", newTicket.TicketTypeId),
                                          DB.Instance.NewDBParameter("sourceid", newTicket.Source),
                                          DB.Instance.NewDBParameter("flagged", newTicket.Flagged),
                                          DB.Instance.NewDBParameter("accountId", newTicket.AccountId),
                                          DB.Instance.NewDBParameter("replyAddress", newTicket.ReplyAddress),
                                          DB.Instance.NewDBParameter("serviceChange", newTicket.ServiceChange),
                                          DB.Instance.NewDBParameter("websiteChange", newTicket.WebsiteChange),
                                          DB.Instance.NewDBParameter("flaggedDate", newTicket.FlaggedDate),
                                          DB.Instance.NewDBParameter("isPersonal", newTicket.IsPersonal),
                                          DB.Instance.NewDBParameter("dateadded", tempDate),
                                          DB.Instance.NewDBParameter("ipAddress", sendersIp),
                                          DB.Instance.NewDBParameter("aliasEmail", newTicket.AliasEmail));

                //Create tasklist after ticketid creation
                if (newTicket.TaskList != null)
                {
                    // Each task added by a rule becomes an event row whose title ends with the
                    // ticket id in brackets, e.g. "Call back[1234]" for ticket 1234.
                    foreach (Task t in newTicket.TaskList)
                    {
                        const string sqlFormat =
                            "INSERT INTO nt_tickets_events (Date, EndDate, Title, Description, TicketId, TypeId, AllDay, ShowToTeam) VALUES (@Date, @EndDate, @Title, @Description, @TicketId, @TypeId, @AllDay, @ShowToTeam)";
                        // The insert returns the event id, which links the agents and teams below to
                        // that event.
                        DB.Instance.ExecuteInsert(conn, sqlFormat, out int eventid, DB.Instance.NewDBParameter("TicketId", ticketId),
                                                    DB.Instance.NewDBParameter("Date",
                                                                               t.Date),
                                                    DB.Instance.NewDBParameter("EndDate", t.EndDate),
                                                    DB.Instance.NewDBParameter("Title", t.Title + "[" + ticketId.ToString() + "]"),
                                                    DB.Instance.NewDBParameter("Description", t.Description),
                                                    DB.Instance.NewDBParameter("Status", 0),
                                                    DB.Instance.NewDBParameter("TypeId", t.TypeId),
                                                    DB.Instance.NewDBParameter("AllDay", t.AllDay),
                                                    DB.Instance.NewDBParameter("ShowToTeam", t.ShowToTeam));
                        //Create helper tables after eventid creation
                        foreach (KeyValuePair<int, bool> agent in t.AgentDic)
                        {
                            //put in helper table.
                            DB.Instance.ExecuteNonQuery(conn, "INSERT INTO nt_agents_events (eventid, agentid, status) VALUES (@EventId, @AgentId, @Status)",
                                                    DB.Instance.NewDBParameter("EventId", eventid),
                                                    DB.Instance.NewDBParameter("AgentId", agent.Key),
                                                    DB.Instance.NewDBParameter("Status", agent.Value));
                        }

                        // Team links follow the same pattern as agent links: one row per team with
                        // its status flag.
                        foreach (KeyValuePair<int, bool> te in t.TeamDic)
                        {
                            //put in helper table.
                            DB.Instance.ExecuteNonQuery(conn, "INSERT INTO nt_teams_events (eventid, teamId, status) VALUES (@EventId, @TeamId, @Status)",
                                                    DB.Instance.NewDBParameter("EventId", eventid),
                                                    DB.Instance.NewDBParameter("TeamId", te.Key),
                                                    DB.Instance.NewDBParameter("Status", te.Value));
                        }
                    }
                }

                // Create subscibers after ticketid creation
                if (newTicket.SubscriberIdList != null)
                {
                    // Subscribers added by rules are linked only now, because the link rows need
                    // the ticket id.
                    foreach (int subscriberid in newTicket.SubscriberIdList)
                    {
                        DB.Instance.ExecuteNonQuery(conn, "insert into nt_ticket_users (ticketid, userid) values (@TicketId, @SubscriberId)",
                            DB.Instance.NewDBParameter("TicketId", ticketId),
                            DB.Instance.NewDBParameter("SubscriberId", subscriberid));
                    }
                }
                // The creation entry is written first. When auto-assignment claimed the ticket,
                // the AgentAssigned entry replaces hisId, so lastmodified points at the newer
                // entry.
                int hisId = 0;

                // add history item for creation
                hisId = HistoryController.InsertHistory(HistoryType.TicketMailReceived, ticketId, HistoryController.AddHistoryItemsToDictionary(newTicket), null, userid);

                // An agent set by a rule is not recorded here. Its AgentAssigned row comes from
                // the rule history instead.
                if (wasClaimed && newTicket.AgentId.HasValue)
                    hisId = HistoryController.InsertHistory(HistoryType.AgentAssigned, ticketId,
                                                    HistoryController.AddHistoryItemsToDictionary(newTicket, userid, null, null, null, true), null, -1);

                // add history for rules handled
                SaveFiredRulesHistory(rulesApplied, ticketId, didDirectDestrube, tempDate);

                // Rule history rows never feed lastmodified, which keeps the creation or
                // assignment entry.
                if (hisId != 0)
                    {
                        DB.Instance.ExecuteNonQuery(conn,
                            "UPDATE nt_tickets SET lastmodified=@lastModified WHERE ticketid=@ticketid",
                            DB.Instance.NewDBParameter("lastModified", hisId),
                            DB.Instance.NewDBParameter("ticketId", ticketId));
                    }
                // update ticket teamid
                if (newTicket.TeamId != default(int) && newTicket.TeamId != 0)
                {
                    DB.Instance.ExecuteNonQuery(conn,
                    "UPDATE nt_tickets SET teamid=@teamId WHERE ticketid=@ticketId",
                    DB.Instance.NewDBParameter("ticketId", ticketId),
                    DB.Instance.NewDBParameter("teamId", newTicket.TeamId));
                }
                return ticketId;
            }
        }

        /// <summary>
        /// Writes history rows for the changes each applied rule reported, each tagged with the
        /// rule id and dated tempDate. HistoryItem keys map to history types. Action values are
        /// string lists, written one row per entry, and Type values carry their own history type in
        /// a KeyValuePair. When personal is set, every applied rule also gets a SetPersonal row.
        /// </summary>
        private static void SaveFiredRulesHistory(Dictionary<int, Dictionary<HistoryItem, object>> rulesApplied, int ticketId, bool personal, DateTime tempDate)
        {
            foreach (var rule in rulesApplied)
            {
                foreach (var change in rule.Value)
                {
                    // Keys not mapped in the switch, such as Status, keep the default HistoryType.
                    var type = default(HistoryType);
                    var saveDict = new Dictionary<HistoryItem, object>();
                    switch (change.Key)
                    {
                        case HistoryItem.TicketTypeID:
                            type = HistoryType.TypeChanged;
                            break;
                        case HistoryItem.TeamID:
                            type = HistoryType.TeamChanged;
                            break;
                        case HistoryItem.TicketStateID:
                            type = HistoryType.StatusChanged;
                            break;
                        case HistoryItem.Priority:
                            type = HistoryType.PriorityChanged;
                            break;
                        // An agent change is stored under AgentID2 here and again under AgentID in
                        // the common branch below.
                        case HistoryItem.AgentID:
                            type = HistoryType.AgentAssigned;
                            saveDict.Add(HistoryItem.AgentID2, change.Value);
                            break;
                        case HistoryItem.Action:
                            type = HistoryType.TaskAdded;
                            break;
                        // Flagged and SubscriberAdded add extra fields. Other types arriving under
                        // the Type key get only the rule id, because the Type key itself is never
                        // copied in the common branch.
                        case HistoryItem.Type:
                            var kv = (KeyValuePair<HistoryType, int>)change.Value;
                            type = kv.Key;
                            if (type.Equals(HistoryType.Flagged))
                            {
                                saveDict.Add(HistoryItem.Action, 1);
                                saveDict.Add(change.Key, kv.Value);
                            }
                            if (type.Equals(HistoryType.SubscriberAdded))
                            {
                                saveDict.Add(HistoryItem.Type, 1);
                                saveDict.Add(HistoryItem.OldValue, kv.Value);
                            }
                            break;
                        case HistoryItem.Status:
                            break;
                    }

                    // Example: rule 5 reporting Action with two strings writes two TaskAdded rows,
                    // each holding one string and RuleID 5. The dictionary is cleared before each
                    // row.
                    if (change.Key  == HistoryItem.Action)
                    {
                        foreach (string actionstring in (List<string>)change.Value)
                        {
                            if (saveDict.Count > 0)
                                saveDict.Clear();
                            saveDict.Add(change.Key, actionstring);
                            saveDict.Add(HistoryItem.RuleID, rule.Key); //rulename (needed for display)
                            HistoryController.InsertHistory(type, ticketId, saveDict, tempDate, -1);
                        }
                    }
                    else
                    {
                        // Example: rule 5 reporting Priority 3 writes one PriorityChanged row
                        // containing Priority 3 and RuleID 5.
                        if ( change.Key != HistoryItem.Type)
                        {
                            saveDict.Add(change.Key, change.Value);
                        }
                        saveDict.Add(HistoryItem.RuleID, rule.Key);     
                        HistoryController.InsertHistory(type, ticketId, saveDict, tempDate, -1);

                    }
                }
                // This check sits outside the change loop, so a personal ticket gets one
                // SetPersonal row per applied rule, including a rule that reported no changes.
                if(personal)
                    HistoryController.InsertHistory(HistoryType.SetPersonal, ticketId, new Dictionary<HistoryItem, object> { { HistoryItem.RuleID, rule.Key } }, tempDate, -1);
            }
        }

        /// <summary>
        /// Looks for the sender's public IP in the headers. It first tries the bracketed value
        /// after the first "x-originating-ip" text, accepting it if it matches regexip2, is not
        /// reserved, parses and is not IPv6 link-local. Failing that, dotted four-number values
        /// found in the header text are tried from last to first, and the first that passes the
        /// reserved, parse and link-local checks is used. Returns an empty string when nothing
        /// qualifies or any step throws.
        /// </summary>
        private static string GetIp(MailMessage mailMessage)
        {
            try
            {
                var allHeaders = string.Empty;
                var receivedHeader = string.Empty;
                string ip = string.Empty;
                var allIps = new List<string>();
                
                const string regex = @"X-Originating-IP.+Received:";
                var regexip = new Regex(@"\b(?<ip>(?:\d{1,3}\.){3}\d{1,3})\b");
                var regexip2 = new Regex(@"\[?(((?=(?:(?:[0-9a-f]{1,4}:){7}[0-9a-f]{4}|(?:[0-9a-f]{1,4}:){6}(?::[0-9a-f]{1,4}|(?:(?:[\d]{1,3}\.){3}[\d]{1,3}))|(?:[0-9a-f]{1,4}:){5}((?::[0-9a-f]{1,4}){1,2}|:(?:(?:[\d]{1,3}\.){3}[\d]{1,3}))|(?:[0-9a-f]{1,4}:){4}((?::[0-9a-f]{1,4}){1,3}|:(?:(?:[\d]{1,3}\.){3}[\d]{1,3}))|(?:[0-9a-f]{1,4}:){3}((?::[0-9a-f]{1,4}){1,4}|:(?:(?:[\d]{1,3}\.){3}[\d]{1,3}))|(?:[0-9a-f]{1,4}:){2}((?::[0-9a-f]{1,4}){1,5}|:(?:(?:[\d]{1,3}\.){3}[\d]{1,3}))|(?:[0-9a-f]{1,4}:){1}((?::[0-9a-f]{1,4}){1,6}|:(?:(?:[\d]{1,3}\.){3}[\d]{1,3}))|(?::((?::[0-9a-f]{1,4}){1,7}|:)|::(?:[f]{4}:)?((25[0-5]|(2[0-4]|1[0-9]|[1-9])?[0-9])\\.){3}(25[0-5]|(2[0-4]|1[0-9]|[1-9])?[0-9])|(?:[0-9a-f]{1,4}:){4}:((25[0-5]|(2[0-4]|1[0-9]|[1-9])?[0-9])\\.){3}(25[0-5]|(2[0-4]|1[0-9]|[1-9])?[0-9]))(%.+)?\\s*(?![^[]*\\]))))?\\]?");

                var rg = new Regex(regex, RegexOptions.Singleline);

                // Headers are flattened into "Name with value Value" lines so that plain and regex
                // searches can run over all of them at once.
                foreach (MimeHeader header in mailMessage.Headers)
                {
                    if (string.IsNullOrWhiteSpace(allHeaders))
                    {
                        allHeaders = header.Name + " with value " + header.Value;
                    }
                    else
                    {
                        allHeaders = allHeaders + "\r\n" + header.Name + " with value " + header.Value;
                    }
                }

                int x_orginating_ip_pos = allHeaders.IndexOf("x-originating-ip", StringComparison.InvariantCultureIgnoreCase);
                if (x_orginating_ip_pos != -1)
                {
                    // Takes the text between the first "[" and the first "]" after the header
                    // name. When no "[" follows, IndexOf returns -1 and the range starts at 0, and
                    // the resulting text must still pass the checks below. When no "]" follows,
                    // the length is negative, Substring throws, and the catch returns an empty
                    // string.
                    ip = allHeaders.Substring(allHeaders.IndexOf("[", x_orginating_ip_pos, StringComparison.InvariantCultureIgnoreCase) + 1, allHeaders.IndexOf("]", x_orginating_ip_pos, StringComparison.InvariantCultureIgnoreCase) - allHeaders.IndexOf("[", x_orginating_ip_pos, StringComparison.InvariantCultureIgnoreCase) - 1);
                    // Brackets and parentheses are trimmed only for IpNotReserved. IsMatch and
                    // TryParse still see the value as extracted.
                    string trimmedIp = ip.Trim('(', '[', ')', ']');
                    IPAddress temp;
                    if (regexip2.IsMatch(ip) && IpTools.IpNotReserved(trimmedIp) && IPAddress.TryParse(ip, out temp) && !temp.IsIPv6LinkLocal)
                    {
                        receivedHeader = ip;
                        
                    }
                }

                // The fallback runs only when the X-Originating-IP value was missing or rejected.
                if (string.IsNullOrWhiteSpace(receivedHeader))
                {
                    // With Singleline and the greedy ".+", there is at most one match. It runs
                    // from the first "X-Originating-IP" in that exact case to the last "Received:"
                    // after it; without that header text, this loop adds nothing.
                    foreach (Match match in rg.Matches(allHeaders))
                    {
                        var searchmatches = regexip.Matches(match.Value);
                        // Both branches add the found values. The single-match branch walks
                        // backwards over at most one item, so allIps ends up in text order either
                        // way.
                        if (searchmatches.Count > 1)
                            foreach (Match sematch in searchmatches)
                                allIps.Add(sematch.Value);
                        else
                        {
                            for (int i = searchmatches.Count - 1; i >= 0; i--)
                                allIps.Add(searchmatches[i].ToString());
                        }
                    }
                    // Reversing makes the value nearest the end of the header text the first
                    // candidate.
                    var reverseIps = new List<string>();
                    for (int i = allIps.Count - 1; i >= 0; i--)
                    {
                        reverseIps.Add(allIps[i]);
                    }
                    foreach (var allIp in reverseIps)
                    {
                        string theip = allIp.Trim('(', '[', ')', ']');
                        IPAddress temp;
                        if (IpTools.IpNotReserved(theip) && IPAddress.TryParse(theip, out temp) && !temp.IsIPv6LinkLocal)
                        {
                            receivedHeader = theip;
                            break;
                        }
                    }
                }

                return receivedHeader;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Picks the address to notify for a bounce: the Return-Path address when it contains "@",
        /// otherwise the Sender when it does. The list holds at most one address, and a failure
        /// during the lookup is logged and yields an empty list.
        /// </summary>
        private static List<Rebex.Mime.Headers.MailAddress> ReadEmailAddressFromBounce(MailMessage msg)
        {

            var addresses = new List<Rebex.Mime.Headers.MailAddress>();
            try
            {
                
                var path = msg.Headers["Return-Path"]?.Value as Rebex.Mime.Headers.ReturnPath;
                if (path != null && path.Address.Contains("@"))
                {
                    addresses.Add(new Rebex.Mime.Headers.MailAddress(path.Address, path.User));
                }
                else if (msg.Sender != null && msg.Sender.Address.Contains("@"))
                {
                    addresses.Add(msg.Sender);
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, ex,
                                           "BH: There was a problem looking for the Undelivered message address");
            }
            return addresses;
        }

        /// <summary>
        /// Maps each address to a user id. System addresses and mailer-daemon senders are skipped,
        /// and known addresses resolve from users and then from clients. Unknown addresses get a
        /// new user, linked to a client whose domain ends the address when one exists. Any
        /// exception ends the whole loop, and the ids collected so far are returned.
        /// </summary>
        public static List<int> GetUserIDs(IEnumerable<Rebex.Mime.Headers.MailAddress> addresses, IDbConnection conn)
        {
            var userids = new List<int>();
            try
            {
                foreach (var address in addresses)
                {
                    string userEmail = address.Address.Trim();
                    string displayName = address.DisplayName.Trim();
                    // Lower-casing and removing whitespace, parentheses and angle brackets lets
                    // "Mailer Daemon" or "(MAILER DAEMON)" compare equal to "mailerdaemon". Both
                    // the address and the display name are checked.
                    if (!(string.IsNullOrWhiteSpace(userEmail)) && Regex.Replace(userEmail.ToLowerInvariant(), @"[\s\(\)\<\>]", string.Empty) != "mailerdaemon" && Regex.Replace(displayName.ToLowerInvariant(), @"[\s\(\)\<\>]", string.Empty) != "mailerdaemon")
                    {
                        // Three kinds of system addresses are refused. Alias entries flagged
                        // SystemEmailDomain and the accounts' incoming or outgoing addresses must
                        // match exactly, while managed mailbox addresses are compared ignoring
                        // case.
                        if (MailConfig.AccountsAliasEmail.Any(n => userEmail == n.Address && n.SystemEmailDomain))//system email
                        {
                            Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "You cannot use an email adress " + userEmail + @" that is used in domain mapping in tools, system emails");
                        }
                        else if (MailConfig.AccountsIncomingOutgoingEmail.Any(n => userEmail.Equals(n)))//system email
                        {
                            Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "You cannot use an email adress " + userEmail + @", it is an incoming or outgoing email address under tools, email accounts");
                        }
                        else if (MailConfig.AccountsEmail.Contains(userEmail.ToLowerInvariant(), StringComparer.InvariantCultureIgnoreCase))
                        {
                            Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "You cannot use an email adress " + userEmail + @", that's a managed email address (mailbox in defined in database)");
                        }
                        else
                        {
                            // An existing user's email1 or email2 wins. Only when none matches is
                            // nt_clients searched, and then the client's clientuserid is used as
                            // the id.
                            int uId = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn, "SELECT userid FROM nt_users WHERE (email1 = @email1 or email2 = @email1)", DB.Instance.NewDBParameter("email1", userEmail)));

                            if (uId == 0)
                            {
                                uId = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn, "SELECT clientuserid FROM nt_clients WHERE (email1 = @email1 or email2 = @email1)", DB.Instance.NewDBParameter("email1", userEmail)));
                            }

                            if (uId == 0)
                            { //newemail

                                // The LIKE holds when the address ends with the stored domain
                                // name, so a subdomain address ending in the same name matches
                                // too. TOP 1 takes a single row when several domains fit.
                                const string sql = "SELECT TOP 1 c.clientuserid as clientuserid, c.ClientName as ClientName, c.ticket2contact as ticket2contact FROM nt_clientdomains cd LEFT JOIN nt_clients c ON c.clientid = cd.clientid WHERE @domain LIKE '%' + cd.domainname";
                                using (DataTable dt = DB.Instance.ExecuteDataset(conn, sql, DB.Instance.NewDBParameter("domain", userEmail)))
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        // For a client-domain match, the new user's FullName is
                                        // the client's ClientName, falling back to the address
                                        // when it is blank. The user is linked to the client's
                                        // user id, with ticket2contact as ContactName.
                                        var individual = Utils.FixDbNull<string>(dt.Rows[0]["ClientName"]);
                                        var client = Utils.FixDbNull<string>(dt.Rows[0]["ticket2contact"]);
                                        var clientId = Utils.FixDbNull<string>(dt.Rows[0]["clientuserid"]);
                                        DB.Instance.ExecuteNonQuery(conn,
                                                                    "INSERT INTO nt_users (email1, FullName, ClientUserId, ContactName, created, UserState) values (@email1, @fullname, @clientuserid, @contactname, getutcdate(), @userState)",
                                                                    DB.Instance.NewDBParameter("email1", userEmail),
                                                                    DB.Instance.NewDBParameter("fullname", string.IsNullOrWhiteSpace(individual) ? userEmail : individual),
                                                                    DB.Instance.NewDBParameter("clientuserid", clientId),
                                                                    DB.Instance.NewDBParameter("contactname", client),
                                                                    DB.Instance.NewDBParameter("userState", MailConfig.DefaultLanguage));
                                    }
                                    else
                                    {
                                        // Without a client match, the display name becomes
                                        // FullName, or the address when the display name is blank.
                                        DB.Instance.ExecuteNonQuery(conn,
                                                                    "INSERT INTO nt_users (email1, FullName, created, UserState) values (@email1, @fullname, getutcdate(), @userState)",
                                                                    DB.Instance.NewDBParameter("email1", userEmail),
                                                                    DB.Instance.NewDBParameter("fullname", string.IsNullOrWhiteSpace(address.DisplayName) ? userEmail : address.DisplayName),
                                                                    DB.Instance.NewDBParameter("userState", MailConfig.DefaultLanguage));
                                    }
                                }

                                // The inserts do not return the new id, so it is read back by
                                // address.
                                uId = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn, "SELECT userid FROM nt_users WHERE (email1 = @email1 or email2 = @email1)", DB.Instance.NewDBParameter("email1", userEmail)));
                            }

                            // An id of 0 after all lookups means the insert or its read-back found
                            // nothing, and the address is left out of the result.
                            if (uId != 0)
                            {
                                userids.Add(uId);
                            }
                            else
                            {
                                Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info,
                                                           "Database error. No userid was found.");
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Logging.Info(exc, "Mail GetUserIds");
            }

            return userids;
        }


        /// <summary>
        /// Saves the message's calendar invitations, embedded resources and attachments for the
        /// ticket. When a custom folder with login and password is configured and the mail carries
        /// files, the attachments folder is connected first, and saving runs only if Connect
        /// returned 0 or ErrorSessionCredentialConflict. Without that folder setup, saving always
        /// runs.
        /// </summary>
        private static void GetAttachments(IDbConnection conn, IDateTimeService dateTimeService, MailMessage mail, int ticketId, MessageInfoWrapper info,
                                                  IScanConfig scanConfig, IFolderConnecter folderConnecter)
        {
            int ftpConnect = 0;

            // Connect is tried only when there are resources or attachments. A message with only a
            // calendar view skips it and saves directly.
            bool useFtp = MailConfig.UseCustomFolder && !string.IsNullOrWhiteSpace(MailConfig.FolderLogin) && !string.IsNullOrWhiteSpace(MyStrings.SecureStringToString(MailConfig.FolderPass)) &&
                          (mail.Resources.Count > 0 || mail.Attachments.Count > 0);

            if (useFtp)
                ftpConnect = folderConnecter.Connect(MailConfig.AttachmentsFolder, MailConfig.FolderLogin, MailConfig.FolderPass, scanConfig.ThisServer);

            if (ftpConnect == 0 || ftpConnect == ErrorSessionCredentialConflict)
            {
                foreach (var attachment in mail.AlternateViews)
                {
                    // text/calendar alternate views are stored under the fixed name "invite.ics"
                    // and never as filtered.
                    if (attachment.ContentType.MediaType == "text/calendar")
                        SaveAttachment(conn, dateTimeService, attachment, "invite.ics", ticketId, false);
                }
                foreach (LinkedResource resource in mail.Resources)
                {
                    Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info,
                                              "looking at embedded file: " + (!string.IsNullOrWhiteSpace(resource.FileName) ? resource.FileName : "no filename"));
                    // With footer filters configured, an embedded resource is saved only when its
                    // content id matches one of them, and resources matching none are not saved.
                    // Without footer filters, every resource is saved. In both cases, isFilter is
                    // whether an attachment filter matches the content id.
                    if (MailConfig.FooterAttachmentFilters.Any())
                    {
                        Logging.Logging.LogSection(LogSection.MailFooter, LogLevel.Info,
                            "UpdateAll feature is on, there are " + MailConfig.FooterAttachmentFilters.Count().ToString() +
                            " signature images inside DB table Mail_FooterAttachmentFilters.");
                        if (MailConfig.FooterAttachmentFilters.Any(n => n.CompareFilter(resource.ContentId.Id)))
                        {
                            Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "embedded attachment " + (!string.IsNullOrWhiteSpace(resource.FileName) ? resource.FileName : "no filename") + " contains needed filestring, so we don't save this to the DB: we'll not let this one through in email");
                            SaveAttachment(conn, dateTimeService, resource, resource.FileName, ticketId, MailConfig.AttachmentFilters.Any(n => n.CompareFilter(resource.ContentId.Id)));
                        }

                    }
                    else
                    {
                        Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "embedded attachment " + (!string.IsNullOrWhiteSpace(resource.FileName) ? resource.FileName : "no filename") + " is saved, no footer attachment filters are defined");
                        SaveAttachment(conn, dateTimeService, resource, resource.FileName, ticketId, MailConfig.AttachmentFilters.Any(n => n.CompareFilter(resource.ContentId.Id)));
                    }
                }

                foreach (Rebex.Mail.Attachment attachment in mail.Attachments)
                {
                    Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info,
                                              "looking at attached file: " + (!string.IsNullOrWhiteSpace(attachment.FileName) ? attachment.FileName : "no filename"));

                    // Attachments follow the same rules as resources but are matched by file name
                    // instead of content id.
                    if (MailConfig.FooterAttachmentFilters.Any())
                    {
                        Logging.Logging.LogSection(LogSection.MailFooter, LogLevel.Info,
                            "UpdateAll feature is on, there are " + MailConfig.FooterAttachmentFilters.Count().ToString() +
                            " signature images inside DB table Mail_FooterAttachmentFilters.");
                        if (MailConfig.FooterAttachmentFilters.Any(n => n.CompareFilter(attachment.FileName)))
                        {
                            Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "attachment " + (!string.IsNullOrWhiteSpace(attachment.FileName) ? attachment.FileName : "no filename") + " contains needed filestring, so we don't save this to the DB: we'll not let this one through in email");
                            SaveAttachment(conn, dateTimeService, attachment, attachment.FileName, ticketId, MailConfig.AttachmentFilters.Any(n => n.CompareFilter(attachment.FileName)));
                        }

                    }
                    else
                    {
                        Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info, "attachment " + (!string.IsNullOrWhiteSpace(attachment.FileName) ? attachment.FileName : "no filename") + " is saved, no footer attachment filters are defined");
                        SaveAttachment(conn, dateTimeService, attachment, attachment.FileName, ticketId, MailConfig.AttachmentFilters.Any(n => n.CompareFilter(attachment.FileName)));
                    }
                }

            }
            // The connection is released only when this method opened it with result 0. An
            // ErrorSessionCredentialConflict result is left alone, and any other code is logged
            // with its Windows error text, with nothing saved.
            if (useFtp && ftpConnect == 0)
            {
                folderConnecter.Dispose(MailConfig.AttachmentsFolder);
            }
            else if (ftpConnect != 0 && ftpConnect != ErrorSessionCredentialConflict)
                Logging.Logging.Info("Connection to \\\\" + MailConfig.FolderLogin + " failed with error " +
                               new Win32Exception(ftpConnect).Message);

        }

        /// <summary>
        /// Stores one item deduplicated by the SHA-1 of its content and links it to the ticket.
        /// Filtered items are replaced by empty content and renamed with ".attachment", so they all
        /// hash alike and share one stored file and one nt_attachments row. Errors are logged and
        /// the item is skipped.
        /// </summary>
        private static void SaveAttachment(IDbConnection conn, IDateTimeService dateTimeService, AttachmentBase attachment, string fileName, int ticketId, bool isFilter)
        {
             var path =string.Empty;
             try
                {
                    if (isFilter)
                    {
                        Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info,
                            "looking at Filter: " + (!string.IsNullOrWhiteSpace(fileName) ? fileName : "no filename"));
                        attachment = new Attachment(); //new empty filecontent
                        fileName = fileName + ".attachment"; // new file extension
                    }

                    var storedFileName = string.Empty;
                    var hash = string.Empty;

                    // The hash bytes become lower-case hex, two characters per byte. For example,
                    // bytes 0x0A and 0xFF give "0aff", and a full SHA-1 gives 40 characters.
                    using (var sha = new System.Security.Cryptography.SHA1CryptoServiceProvider())
                    {
                        using (Stream attstream = attachment.GetContentStream())
                        {
                            var hexDigest = new StringBuilder();
                            foreach (byte b in sha.ComputeHash(attstream))
                            {
                                hexDigest.Append(b.ToString("x2").ToLower());
                            }
                            hash = hexDigest.ToString();
                        }
                    }
                    // A stored file for this hash means identical content arrived before, and it
                    // is reused instead of being written again.
                    storedFileName =
                        Utils.FixDbNull<string>(DB.Instance.ExecuteScalar(conn,
                                                                        "SELECT storedfile FROM nt_attachments WHERE HASH = @hash",
                                                                        DB.Instance.NewDBParameter("hash", hash)));
                    // The folder path is joined to the file name by plain concatenation, so it has
                    // to end with a directory separator for files to land inside it.
                    path = MailConfig.AttachmentsFolder;
                    
                    Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info,
                                              "foldercheck: " + (!string.IsNullOrWhiteSpace(path) ? path : "datname"));
                    //Not in DB yet insert attachment stream and db field
                    if (string.IsNullOrWhiteSpace(storedFileName))
                    {
                        Directory.CreateDirectory(path);

                        // On the first check storedFileName is still empty, so File.Exists tests
                        // the folder path itself and reports false. A GUID name is then generated
                        // and the content saved, repeating until a file with that name exists.
                        while (!File.Exists(path + storedFileName))
                        {
                            storedFileName = Guid.NewGuid().ToString();
                            attachment.Save(path + storedFileName);
                        }

                        // New files get a row keyed by hash, and the attachment id is read back
                        // below by that hash.
                        DB.Instance.ExecuteNonQuery(conn, "INSERT INTO nt_attachments(DateModified, StoredFile, Hash) VALUES (@datetime, @storedfile, @hash)",
                            DB.Instance.NewDBParameter("datetime", dateTimeService.GetDatabaseDateTime()),
                            DB.Instance.NewDBParameter("storedfile", storedFileName), DB.Instance.NewDBParameter("hash", hash));

                    }
                    else if (!File.Exists(path + storedFileName))
                    {
                        // A known hash whose file is missing on disk is written again under the
                        // stored name.
                        Directory.CreateDirectory(path);
                        attachment.Save(path + storedFileName);
                    }
                    // attachid is looked up by hash, so every ticket carrying the same content
                    // links to the same row.
                    int filehash =
                        Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn,
                                                                           "SELECT attachid FROM nt_attachments WHERE hash = @hash",
                                                                           DB.Instance.NewDBParameter("hash", hash)));
                    // Embedded resources named by their content id, such as "logo.png@part1", are
                    // shown as "logo.png", with ".attachment" added again for filtered items.
                    if (fileName.Contains("@") && attachment.ContentId != null && fileName == attachment.ContentId.Id)
                    {
                        if (isFilter)
                        {
                            fileName = fileName.Split('@')[0] + ".attachment";
                        }
                        else
                        {
                            fileName = fileName.Split('@')[0];
                        }
                    }
                    Logging.Logging.LogSection(LogSection.Mail, LogLevel.Info,
                                              "attachment " + (!string.IsNullOrWhiteSpace(fileName) ? fileName : "no filename") + ": DB count check");
                    // One link row per saved item ties it to the ticket under its display file
                    // name.
                    DB.Instance.ExecuteNonQuery(conn,
                                                      "INSERT INTO nt_tickets_attachment(TicketID, AttachID, MIME, FileName) VALUES (@ticketid, @attachid, @contentid, @filename)",
                                                      DB.Instance.NewDBParameter("ticketid", ticketId),
                                                      DB.Instance.NewDBParameter("attachid", filehash),
                                                      DB.Instance.NewDBParameter("contentid", attachment.ContentId != null ? attachment.ContentId.Id : (object)DBNull.Value),
                                                      DB.Instance.NewDBParameter("mime", attachment.ContentType.MediaType),
                                                      DB.Instance.NewDBParameter("filename", fileName));
                
                }
                catch (Exception ex)
                {
                    Logging.Logging.Info("BH: Something's wrong with Saving Attachment: " + ex);
                    }
        }
       

        /// <summary>
        /// Collects user ids linked to an agent, directly and through agent groups. A user found
        /// both ways appears twice.
        /// </summary>
        private static List<int> GetAgentUserIds(int agentid, IDbConnection sqlConnection)
        {
            var userIds = new List<int>();

            using (DataTable directUsers = DB.Instance.ExecuteDataset(sqlConnection, "SELECT users.userid FROM nt_users users WHERE agentid = @agentid", DB.Instance.NewDBParameter("agentid", agentid)))
            {
                foreach (DataRow rw in directUsers.Rows)
                {

                    userIds.Add(Convert.ToInt32(rw["userid"]));
                }
            }

            using (DataTable groupUsers = DB.Instance.ExecuteDataset(sqlConnection, "SELECT users.userid FROM nt_users_agentgroups ag JOIN nt_users users ON users.usergroupid = ag.usergroupid WHERE agentid = @agentid", DB.Instance.NewDBParameter("agentid", agentid)))
            {
                foreach (DataRow rw in groupUsers.Rows)
                {
                    userIds.Add(Convert.ToInt32(rw["userid"]));
                }
            }

        return userIds;      
    }

        /// <summary>
        /// Replies to the senders of a message when a new client may not be added and AddNewClient
        /// is 2 or 3, then sends the queued mail right away. The Zen, Minimal and Grafic styles
        /// leave the reply body empty; other styles use CanNotAddClientText plus the footer.
        /// </summary>
        private static void CreateClientAccountWhenUnknownSend(IDbConnection conn, IDateTimeService dateTimeService, MessageInfoWrapper infoWrapper)
        {
            if (MailConfig.CanNotAddClient)
            {
                if (MailConfig.AddNewClient == 2 || MailConfig.AddNewClient == 3)
                {
                    var reply = new MailMessage();
                    switch (MailConfig.EmailStyle)
                    {
                        case EmailStyle.Zen:
                        case EmailStyle.Minimal:
                        case EmailStyle.Grafic:
                            break;
                        default:
                            reply.BodyHtml =
                                @"
<HTML xmlns='http://www.w3.org/TR/REC-html40'> 
<HEAD> 
<META http-equiv=Content-Type content=""text/html""; charset=utf-8""> 
<TITLE>Technician_autoclose</TITLE> 
<META content=""MSHTML 8.00.6001.23486"" name=GENERATOR> 
</HEAD>
<BODY><FONT face=""Calibri"" size=3><span style=""font-family:Calibri; font-size:12; color:#333333;"">
<BR>" +
                                MailConfig.CanNotAddClientText + @"
<BR>
</span>
</FONT>
<BR>" + (!string.IsNullOrWhiteSpace(MailConfig.EmailFooter) ? @"<br />" + MailConfig.EmailFooter : string.Empty);
                            // The three br spellings become line breaks before the other tags are
                            // stripped, so the text body keeps the line structure of the HTML.
                            reply.BodyText = Mailing.RemoveHtmlTags(MailConfig.CanNotAddClientText.Replace(@"<br />", "\r\n").Replace(@"<br/>", "\r\n").Replace(@"<br>", "\r\n")) +
                                                   (!string.IsNullOrWhiteSpace(MailConfig.EmailFooter) ? "\r\n" + MailConfig.EmailFooter : string.Empty);
                            break;
                    }

                    // Each sender of the mail gets a copy of the reply of its own, under the mail's
                    // one subject.
                    for (int i = 0; i < infoWrapper.Sender.Count(); i++)
                    {
                        // Senders with blank addresses are skipped, and nothing is queued when the
                        // default account has no address. Each reply is a clone, so headers and
                        // recipients do not pile up across senders.
                        if (!string.IsNullOrWhiteSpace(infoWrapper.Sender[i]) &&
                            !string.IsNullOrWhiteSpace(MailConfig.DefaultAccount.Address))
                        {
                            var senderReply = reply.Clone();
                            Mailing.AddAutoReplyMailHeaders(senderReply);
                            // Every reply reuses the first subject of the message.
                            senderReply.Subject = infoWrapper.Subject[0];                          
                            senderReply.To.Add(new Rebex.Mime.Headers.MailAddress(infoWrapper.Sender[i]));
                            senderReply.From.Add(new Rebex.Mime.Headers.MailAddress(MailConfig.DefaultAccount.Address, MailConfig.DefaultAccount.DisplayName));
                            
                            MailSender.PushMailItem(new MailSenderClass(MailConfig.DefaultAccount, senderReply, 0, 0, false, false, dateTimeService.GetDatabaseDateTime(), 0, null, MailConfig.DefaultAccount.ProtocolOutgoing));                            
                        }
                    }
                    // Sent immediately over EWS when the default account sends that way, otherwise
                    // through SendMail.
                    if (MailSender.GetMailItemCount() > 0)
                    {
                        if (MailConfig.DefaultAccount != null && MailConfig.DefaultAccount.ProtocolOutgoing == MailConfig.EmailAccount.OutgoingMailProtocol.ews )
                        {                           
                            MailSender.SendEwsMail(conn, dateTimeService); 
                        }
                        //Send any new emails from created tickets / internal logs and so on                      
                        else MailSender.SendMail(conn, dateTimeService);                        
                    }

                }
            }
        }
    }



}
