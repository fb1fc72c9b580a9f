/*
 * Turns ticket history rows flagged for e-mail into notification messages and sends them over SMTP
 * or EWS. ProcessHistory reads those rows and builds agent, user and team lookups once per call.
 * For each row it fills an EmailInfo, lets the two ProcessListOf methods attach recipient groups,
 * has SetMessage build each body, and queues each mail into the static MailList through
 * PushMailItem. SendMail or SendEwsMail then drain that queue in batches of up to ten per
 * connection, and SetRetries moves failed mails into NextStepRetry, which NextStepQueueProcessing
 * re-queues. Static fields and MailConfig.PersonalAccount carry state between calls, and
 * SetProcessed writes each row's final status.
 */
using Ralvorix.PowerShell;
using Ralvorix.Scanning;
using Config = PrineMex.BL.Mailing;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using Microsoft.Win32;
using Rebex.Mail;
using Rebex.Mime.Headers;
using Rebex.Net;
using RestSharp;
using SnmpSharpNet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Management;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace PrineMex.BL.Mailing
{
    /// <summary>
    /// A class to send mail related to ticket notifications.
    /// </summary>
    public class MailSender
    {
        /// <summary>
        /// Extension set that replaces the Smtp client's defaults once _useExtensions is on.
        /// SendMail applies it to every client it creates after that, and SetRetries applies it to
        /// the client in use at the moment the switch happens.
        /// </summary>
        private const SmtpExtensions LimitedSmtpExtensions = (SmtpExtensions)2031628;
        /// <summary>
        /// Process-wide switch that starts false and is turned on by SetRetries the first time an
        /// SMTP send fails with the message "Only Ipv4 is supported". Nothing in this class sets it
        /// back, so from then on every Smtp client created in SendMail gets LimitedSmtpExtensions.
        /// </summary>
        private static bool _useExtensions = false;
        /// <summary>
        /// Countdown that decides whether a ProcessHistory call also handles rows of type 3.
        /// Starting from 0, call one sees 0, sets it to 10 and runs with sendAll. Calls two to
        /// eleven see 10 down to 1 and only decrement. Call twelve sees 0 again, so those rows are
        /// picked up on every eleventh call.
        /// </summary>
        private static int _updateCounter = 0;
        /// <summary>
        /// Mails whose send failed and that wait for another attempt. AddTonNextStepRetry keeps at
        /// most one entry per ticket, and NextStepQueueProcessing rebuilds the list on each pass.
        /// It is read and written without queueLocker.
        /// </summary>
        private static readonly List<MailSenderClass> NextStepRetry = new List<MailSenderClass>();
        /// <summary>
        /// Outgoing queue of MailSenderClass items. PushMailItem appends, GetNextMail peeks at or
        /// removes an item, and GetMailItemCount counts; each of those takes queueLocker around its
        /// access.
        /// </summary>
        private static readonly List<MailSenderClass> MailList = new List<MailSenderClass>();
        /// <summary>
        /// Guards MailList only; NextStepRetry is not covered by it.
        /// </summary>
        private static readonly object queueLocker = new object();

        /// <summary>
        /// Processes the ticket history rows that have e-mails to send
        /// </summary>
        public static void ProcessHistory(IDbConnection conn, IScanConfig scanConfig, IFolderConnecter folderConnecter, IDateTimeService dateTimeService)
        {
            Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "Starting \"Process Historique\".");

            // With no default account configured, the call returns before _updateCounter changes.
            // No rows are marked, nothing is queued, and neither MailList nor NextStepRetry is
            // drained on this call.
            MailConfig.EmailAccount account = MailConfig.DefaultAccount;
            if (account == null)
                return;//halt the entire process is there are no available account
            Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "Going to use default account: " + account.DisplayName);

            bool sendAll;
            // sendAll is decided before the rows are read and applies to every row of this call;
            // see _updateCounter for the cycle.
            if (_updateCounter <= 0)
            {
                Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "Updating alias account, and prepare to retry failed mails.");
                _updateCounter = 10;
                sendAll = true;
            }
            else
            {
                Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "No retries.");
                _updateCounter--;
                sendAll = false;
            }

            try
            {
                // sendEmail doubles as the status passed to SetProcessed: true writes the resolved
                // status and false the error status. It is reset to true for each row further
                // down.
                var sendEmail = true;
                var allAgentList = new List<int>();
                var allAgentUserIdList = new List<int>();
                Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "Acquiring a list of tickets where the \"e-mail to send\" equals true");
                // The stored procedure receives both the resolved and the error status values.
                // Each returned row must carry every column read below, such as Hid, nid,
                // fs_Tickets, Pk_Agents, Pk_Teams, type, StoredAlias, Subject and
                // AdditionalTicketDetails. Otherwise the DataRow indexer throws and the outer
                // catch ends the whole call.
                using (DataTable mailData = DB.Instance.ExecuteDataset("usp_getTicketsToMail", DB.Instance.NewDBParameter("@resolvedStatus", Config.MailConfig.HistoryStatus.resolved), DB.Instance.NewDBParameter("@errorStatus", Config.MailConfig.HistoryStatus.error)))
                {
                    // The three lookups are built once from htblAgents and reused for every row of
                    // this call. GetVal turns a missing key into 0 for ids or null for team lists.
                    Dictionary<int, int> agentIdToUserId = new Dictionary<int, int>();
                    Dictionary<int, int> userIdToAgentId = new Dictionary<int, int>();
                    Dictionary<int, List<int>> agentIdToTeamIds = new Dictionary<int, List<int>>();

                    // With no rows the per-row work is skipped, but the send governor below still
                    // runs. Mails left in MailList or NextStepRetry from earlier calls are
                    // therefore still sent.
                    if (mailData.Rows.Count > 0)
                    {
                        // When no account may send, every fetched row is marked with sendEmail
                        // still true, which writes the resolved status. The call then returns
                        // without reaching the send governor, so anything already queued waits for
                        // a later call.
                        if (Config.MailConfig.Accounts.All(a => a.NoOutgoing))
                        {
                            foreach (DataRow row in mailData.Rows)
                            {
                                SetProcessed(conn, Utils.FixDbNullInt(row["Hid"]), Utils.FixDbNullInt(row["fs_Tickets"]), sendEmail);
                            }
                            Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "No available accounts with OutgoingMail active, aborting mail and history processing");
                            return; //halt the entire process is there are no available account
                        }

                        //Get all the Agents
                        using (var allAgents = DB.Instance.ExecuteDataset(conn, "select PK_Agents, fs_Users FROM htblAgents", Array.Empty<IDbDataParameter>()))
                        {
                            // One team query runs per agent row, so the cost of building the
                            // lookups grows with the number of agents on every call that has rows.
                            foreach (DataRow agent in allAgents.Rows)
                            {
                                int agentId = Utils.FixDbNullInt(agent["PK_Agents"]);
                                int userId = Utils.FixDbNullInt(agent["fs_Users"]);
                                // Rows where either id reads as 0 are left out of every list and
                                // lookup. As a result, 0 never appears in AllAgentList and never
                                // resolves through GetVal to a real id.
                                if (agentId == 0 || userId == 0) continue;

                                if (!allAgentList.Contains(agentId))
                                {
                                    allAgentList.Add(agentId);
                                }

                                if (!allAgentUserIdList.Contains(userId))
                                {
                                    allAgentUserIdList.Add(userId);
                                }

                                // With duplicate ids the first row wins in both dictionaries. For
                                // example, agents 7 and 9 sharing user 40 give userIdToAgentId[40]
                                // = 7.
                                if (!agentIdToUserId.ContainsKey(agentId))
                                {
                                    agentIdToUserId.Add(agentId, userId);
                                }

                                if (!userIdToAgentId.ContainsKey(userId))
                                {
                                    userIdToAgentId.Add(userId, agentId);
                                }

                                List<int> teamList = new List<int>();

                                // Team rows carrying TeamFooterDataItemId are excluded. The footer
                                // queries in SetMessage select exactly those rows, so footer
                                // entries are not counted as team memberships.
                                using (var agentTeams = DB.Instance.ExecuteDataset(conn, "select td.fk_team as TeamId from htblteams_data td where dataitemid != " + Config.MailConfig.TeamFooterDataItemId.ToString() + " and td.fk_agents = " + agentId.ToString(), Array.Empty<IDbDataParameter>()))
                                {
                                    foreach (DataRow team in agentTeams.Rows)
                                    {
                                        int teamId = Utils.FixDbNullInt(team["TeamId"]);
                                        // Team id 0 and repeated ids are dropped, so an agent
                                        // listed twice in one team yields that team once.
                                        if (teamId != 0 && !teamList.Contains(teamId)) teamList.Add(teamId);
                                    }
                                }

                                // Keyed by agent id, holding that agent's team ids.
                                if (teamList.Count > 0 && !agentIdToTeamIds.ContainsKey(agentId))
                                {
                                    // Agents with no team rows get no entry. For such an updater
                                    // GetVal returns null, and the row falls back to an empty team
                                    // list.
                                    agentIdToTeamIds.Add(agentId, teamList);
                                }
                            }
                        }

                        //Each iteration of this loop will handle an history row with e-mail to send
                        foreach (DataRow row in mailData.Rows)
                        {
                            EmailInfo emailInfo;
                            sendEmail = true;
                            Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "For each row in the list of tickets.");
                            // Rows of type 3 are handled only on sendAll calls. Skipped rows are
                            // not marked here, so whether they come back depends only on the
                            // stored procedure's filter.
                            if (Utils.FixDbNullInt(row["type"]) == 3 && sendAll == false)
                            {
                                Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "Retry is not scheduled, row is being Skipped");
                                continue;
                            }

                            // AllAgentList and AllAgentUserIdList are the same list objects for
                            // every row of the call. The other lists are new per row; they are
                            // filled by the queries below and by the two ProcessListOf methods.
                            emailInfo = new EmailInfo
                            {
                                MailClassLists = new List<MailClass>(),
                                AllClientsUserId = new List<int>(), //email CC field is included
                                AllCcClientsUserId = new List<int>(),
                                AllUpdaterUserId = new List<int>(),
                                AllRelatedAgentsAgentId = new List<int>(),
                                AllRelatedAgentsUserId = new List<int>(),
                                SkipUserIdList = new List<int>(),
                                UpdaterTeamList = new List<int>(),
                                AllAgentList = allAgentList,
                                AllAgentUserIdList = allAgentUserIdList,

                                HistId = Utils.FixDbNullInt(row["Hid"]),
                                NoteId = Utils.FixDbNullInt(row["nid"]),
                                TicketId = Utils.FixDbNullInt(row["fs_Tickets"]),
                                TicketAgentId = Utils.FixDbNullInt(row["Pk_Agents"]),
                                TicketTeamId = Utils.FixDbNullInt(row["Pk_Teams"]),
                                UpdaterUserId = Utils.FixDbNullInt(row["Fk_Users"]),
                                ClientUserId = Utils.FixDbNullInt(row["fs_Clients"]),
                                SubscribedAgentId = Utils.FixDbNullInt(row["fsubscribedorexecutedid"]),
                                Type = Utils.FixDbNull<HistoryType>(row["fk_tickethistorytype"]),
                                TicketTypeId = Utils.FixDbNullInt(row["fk_ticketstypes"]),
                                TicketStateId = Utils.FixDbNullInt(row["fk_ticketsstates"]),
                                TicketPriority = Utils.FixDbNullInt(row["ftpriority"]),
                                Unauthorised = Utils.FixDbNull<bool>(row["unauthorized"]),
                                Agentinitiated = Utils.FixDbNull<bool>(row["agentinitiated"]),
                                IsPersonal = Utils.FixDbNull<bool>(row["fpersonal"]),
                                DateChanged = Utils.FixDbNullDateTime(row["date_changed"]),
                            };

                            // AgentUserId and TicketAgentUserId hold the same lookup result. A
                            // ticket without an agent (id 0) gives 0 for both, because agent id 0
                            // never enters the lookup.
                            emailInfo.AgentUserId = GetVal(agentIdToUserId, emailInfo.TicketAgentId);
                            emailInfo.TicketAgentUserId = GetVal(agentIdToUserId, emailInfo.TicketAgentId);
                            emailInfo.SubscribedAgentUserId = GetVal(agentIdToUserId, emailInfo.SubscribedAgentId);
                            // UpdaterAgentId is 0 when the updating user is not an agent, and 0 is
                            // never in AllAgentList. Both ProcessListOf methods rely on
                            // AllAgentList.Contains(UpdaterAgentId) to tell agent updates from
                            // client updates.
                            emailInfo.UpdaterAgentId = GetVal(userIdToAgentId, emailInfo.UpdaterUserId);
                            emailInfo.ClientAgentId = GetVal(userIdToAgentId, emailInfo.ClientUserId);
                            emailInfo.UpdaterTeamList = GetVal(agentIdToTeamIds, emailInfo.UpdaterAgentId) ?? new List<int>();
                            // True only when the updater is an agent with a team row for the
                            // ticket's team. For example, an updater in teams 2 and 5 on a ticket
                            // of team 5 gives true.
                            emailInfo.UpdaterIsAgentInSameTeam = emailInfo.UpdaterTeamList.Contains(emailInfo.TicketTeamId);
                            // One scalar query runs per row; the language id is passed to
                            // Mailing.GetRc in SetMessage.
                            emailInfo.ClientLanguageId = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn, "SELECT SystemLanguageID FROM htblUsers WHERE PK_Users = @UserID", DB.Instance.NewDBParameter("@UserID", emailInfo.ClientUserId)));

                            using (DataTable clientList = DB.Instance.ExecuteDataset("usp_getTicketsRelationData", DB.Instance.NewDBParameter("@fs_Tickets", emailInfo.TicketId)))
                            {
                                foreach (DataRow client in clientList.Rows)
                                {
                                    // Clients from the relation data and from the CC data are kept
                                    // in separate lists. ProcessListOfClientUsers puts a user in
                                    // CC only when that user appears in AllCcClientsUserId.
                                    emailInfo.AllClientsUserId.Add(Utils.FixDbNullInt(client["fs_Clients"]));
                                }
                            }

                            using (DataTable ccClientList = DB.Instance.ExecuteDataset("usp_getTicketsCCData", DB.Instance.NewDBParameter("@fs_Tickets", emailInfo.TicketId)))
                            {
                                foreach (DataRow client in ccClientList.Rows)
                                {
                                    emailInfo.AllCcClientsUserId.Add(Utils.FixDbNullInt(client["fs_Clients"]));
                                }
                            }

                            // Collects every distinct user who wrote a history entry with an agent
                            // set on this ticket. SetMessage uses this list to pick personal
                            // footers.
                            using (DataTable updaterList = DB.Instance.ExecuteDataset(conn, "SELECT DISTINCT fk_Users FROM htblHistory WHERE fk_Tickets = @fs_Tickets AND fk_Agents IS NOT NULL", DB.Instance.NewDBParameter("@fs_Tickets", emailInfo.TicketId)))
                            {
                                foreach (DataRow updater in updaterList.Rows)
                                {
                                    emailInfo.AllUpdaterUserId.Add(Utils.FixDbNullInt(updater["fk_Users"]));
                                }
                            }

                            using (DataTable restAgentList = DB.Instance.ExecuteDataset("usp_getTicketsRelatedAgentsData", DB.Instance.NewDBParameter("@fs_Tickets", emailInfo.TicketId), DB.Instance.NewDBParameter("@systemsUserId", MailConfig.BuildInAdminAgentId)))
                            {
                                foreach (DataRow agent in restAgentList.Rows)
                                {
                                    emailInfo.AllRelatedAgentsAgentId.Add(Utils.FixDbNullInt(agent["Pk_Agents"]));
                                }
                            }

                            // Related agents are mapped to user ids through the lookup. An agent
                            // missing from the lookup adds a 0 entry.
                            foreach (var agent in emailInfo.AllRelatedAgentsAgentId)
                            {
                                emailInfo.AllRelatedAgentsUserId.Add(GetVal(agentIdToUserId, agent));
                            }

                            // AccountID picks the sending account below and also the account
                            // BuildHistory reads aliases from. AliasEmail is the alias stored on
                            // the ticket; it is used only when it is among that account's aliases.
                            emailInfo.AccountID = Utils.FixDbNullInt(row["fs_emailaccounts"]);
                            emailInfo.AliasEmail = Utils.FixDbNull<string>(row["StoredAlias"]);
                            emailInfo.Style = Config.MailConfig.EmailStyle;

                            //find right email account
                            MailConfig.EmailAccount myAccount = (Config.MailConfig.Accounts.FirstOrDefault(a => a.AccountId == emailInfo.AccountID && !a.NoOutgoing) ?? account).Clone();

                            // The row's own account is used only when it exists and may send;
                            // otherwise Clone() of the default account is used. NoOutgoing can
                            // therefore only be true here when the default account itself has it,
                            // and such rows are marked resolved. The alias step further down
                            // writes Address, DisplayName and UsernameOutgoing on this cloned
                            // object.
                            if (myAccount.NoOutgoing)
                            {
                                SetProcessed(conn, Utils.FixDbNullInt(row["Hid"]), Utils.FixDbNullInt(row["fs_Tickets"]), sendEmail);
                                Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "e-mail account " + myAccount.DisplayName + " has OutgoingMail deactivated, e-mail won't be sent");
                                continue; //account can't send outgoing, skip this row
                            }
                            else
                            {
                                try
                                {
                                    // Both methods run before either result is checked. Each
                                    // returns false only after it has added an internal note about
                                    // a recipient without an address.
                                    bool wasAgentProcessed = ProcessListOfStandardUsers(conn, emailInfo, scanConfig);
                                    bool wasClientsProcessed = ProcessListOfClientUsers(conn, emailInfo, scanConfig);
                                    bool noMailWasProcessed = true;
                                    // A false from either side drops every mail class built for
                                    // the row, including those from the other side. The row is
                                    // then marked with the error status.
                                    if (wasAgentProcessed && wasClientsProcessed)
                                    {
                                        if (emailInfo.MailClassLists.Count > 0)
                                        {
                                            foreach (MailClass mclass in emailInfo.MailClassLists)
                                            {
                                                var process = LogSection.MailReceiver | LogSection.LogicLayer;

                                                Logging.LogSection(process, LogLevel.any, "Email class id = " + MailConfig.TicketIdPrefix + "#" + emailInfo.TicketId.ToString());

                                                // With DisableNoteEmails on, classes whose reply
                                                // type has no active template are skipped. This also
                                                // covers classes added without a template check,
                                                // such as agent note mails, AgentUpdateSendToUser
                                                // and agent-initiated creation.
                                                if (MailConfig.DisableNoteEmails && !HasActiveTemplate(mclass.ReplyType, emailInfo, scanConfig))
                                                {
                                                    continue;
                                                }

                                                // A class that passes the template check counts as
                                                // processed even if it has no recipients. The
                                                // subject is AdditionalTicketDetails when non-blank,
                                                // else Subject. When MailReceiver.GetTicketId finds
                                                // no id in it, the prefix is added: prefix "T",
                                                // ticket 42 and subject "Printer" give "T#42:
                                                // Printer". Any 0x04 characters are then removed.
                                                noMailWasProcessed = false;
                                                //Ticket Number / fake subject
                                                string subject = row["AdditionalTicketDetails"] != null && !string.IsNullOrWhiteSpace(row["AdditionalTicketDetails"].ToString()) ? row["AdditionalTicketDetails"].ToString() : row["Subject"].ToString();

                                                //If subject is fake, prepend the ticket ID
                                                var setSubject = MailReceiver.GetTicketId(subject) == 0
                                                    ? MailConfig.TicketIdPrefix + "#" + emailInfo.TicketId.ToString() + ": " + subject
                                                    : subject;

                                                //if the subject contains an invalid char ^D, remove it
                                                mclass.Email.Subject = new string(setSubject.Where(c => c != '\x04').ToArray());

                                                // Only classes with at least one To or CC address
                                                // get a body and a queue entry.
                                                if (mclass.Email.To.Count + mclass.Email.CC.Count > 0)
                                                {
                                                    Logging.LogSection(process, LogLevel.any, "Calling SetMessage");
                                                    // SetMessage also sets the reply prefix and
                                                    // threading header. For personal tickets it sets
                                                    // MailConfig.PersonalAccount, which the sender
                                                    // selection below reads.
                                                    SetMessage(conn, mclass, emailInfo, scanConfig, folderConnecter);

                                                    Logging.LogSection(process, LogLevel.any, "Email will be sent as regular e-mail");

                                                    // By default the mail goes out under the account's
                                                    // own address and display name.
                                                    var alias = new MailAddress(myAccount.Address, myAccount.DisplayName);

                                                    // For personal tickets the display name comes from
                                                    // PersonalAccount. Its address is used only when it
                                                    // is one of the account's aliases, compared
                                                    // case-insensitively; otherwise the account address
                                                    // is kept with the personal display name.
                                                    if (emailInfo.IsPersonal && !string.IsNullOrWhiteSpace(Config.MailConfig.PersonalAccount.Address) && !string.IsNullOrWhiteSpace(Config.MailConfig.PersonalAccount.DisplayName))
                                                    {
                                                        alias = new MailAddress(
                                                            myAccount.Aliases.Any(a => a.Email.ToLowerInvariant() == Config.MailConfig.PersonalAccount.Address.ToLowerInvariant())
                                                            ? Config.MailConfig.PersonalAccount.Address : alias.Address,
                                                            Config.MailConfig.PersonalAccount.DisplayName);
                                                    }
                                                    else if (!string.IsNullOrEmpty(emailInfo.AliasEmail))
                                                    {
                                                        // Otherwise the ticket's stored alias replaces the
                                                        // sender only when the account lists it. An alias
                                                        // the account does not know leaves the account
                                                        // address in place.
                                                        if (myAccount.Aliases.Any(a => a.Email.ToLowerInvariant() == emailInfo.AliasEmail.ToLowerInvariant()))
                                                        {
                                                            var aliasEntry = myAccount.Aliases.First(a => a.Email.ToLowerInvariant() == emailInfo.AliasEmail.ToLowerInvariant());
                                                            if (aliasEntry != null)
                                                            {
                                                                alias = new MailAddress(aliasEntry.Email, aliasEntry.Displayname);
                                                            }
                                                        }
                                                    }
                                                    // EWS mails get no From here. SendEwsMail adds one
                                                    // from the account's Address at send time, and the
                                                    // next lines set that Address to the alias.
                                                    if (myAccount.ProtocolOutgoing != MailConfig.EmailAccount.OutgoingMailProtocol.ews)
                                                        mclass.Email.From.Add(alias);
                                                    // Writing the alias into UsernameOutgoing makes it
                                                    // the login name and part of the queue key that
                                                    // GetNextMail and PushMailItem match on. Mails of
                                                    // one account under different aliases therefore go
                                                    // out on separate connections. SendMail falls back
                                                    // to UsernameOutgoingReal when the alias login
                                                    // fails.
                                                    myAccount.Address = alias.Address;
                                                    myAccount.DisplayName = alias.DisplayName;
                                                    myAccount.UsernameOutgoing = alias.Address;

                                                    Logging.LogSection(process, LogLevel.any, "Delegating email into the Send Queue");
                                                    // UpdateTicket and UpdateHistory are true, so the
                                                    // row is marked resolved only after a successful
                                                    // send. The date is the database time of queueing,
                                                    // and the retry count starts at 0.
                                                    PushMailItem(new MailSenderClass(myAccount, mclass.Email, emailInfo.TicketId, emailInfo.HistId, true, true, dateTimeService.GetDatabaseDateTime(), 0, null, myAccount.ProtocolOutgoing));
                                                    
                                                }
                                                else
                                                {
                                                    Logging.LogSection(process, LogLevel.any, "No recipients for email at this stage, bypassing");
                                                    // The flag is reset for each row, so once any class
                                                    // has no recipients, this row is marked directly at
                                                    // the end of its processing.
                                                    sendEmail = false; //if all the recipients for All the mails are empty -> nothing to send at all
                                                }
                                            }
                                        }
                                        else
                                        {
                                            Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "No email Classes on this ticket");
                                        }
                                    }
                                    else
                                    {
                                        Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "No agent or client notificaitons over this ticket");
                                        sendEmail = false;
                                    }

                                    // PersonalAccount is static and was set by BuildHistory for
                                    // this row. Clearing it keeps the next row from reusing that
                                    // sender.
                                    MailConfig.PersonalAccount = new MailAddress(string.Empty);
                                    // Rows that queued at least one mail with sendEmail still true
                                    // are left unmarked here. The sender marks them after a
                                    // successful send, or SetRetries marks them after failures.
                                    if (!sendEmail || noMailWasProcessed)
                                        SetProcessed(conn, emailInfo.HistId, emailInfo.TicketId, sendEmail);
                                }
                                catch (Exception ex)
                                {
                                    // Any exception in the recipient or message steps marks the
                                    // row with the error status, and the loop moves on to the next
                                    // row.
                                    SetProcessed(conn, emailInfo.HistId, emailInfo.TicketId, false);
                                    Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, ex.Message + Environment.NewLine + ex.StackTrace);
                                }
                            }
                        }
                    }
                }
                Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.any, "Send Single Thread governor.");
                // Sending also runs when only NextStepRetry holds entries: GetNextMail then
                // returns null, the protocol test fails, and SendMail goes straight to
                // NextStepQueueProcessing. Only the first queued mail's protocol decides which
                // sender runs. Each sender stops at the first mail of the other protocol, so a
                // mixed queue is drained over several calls.
                if (GetMailItemCount() > 0 || NextStepRetry.Count > 0)
                {
                    //Commence to send all the mails on the list
                    if (GetNextMail(-1, string.Empty)?.Protocol == MailConfig.EmailAccount.OutgoingMailProtocol.ews)
                        SendEwsMail(conn, dateTimeService); // send a mail using ews
                    else
                        SendMail(conn, dateTimeService); // send a mail using smtp
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-row catch, such as a failed lookup query, end the call
                // after logging. Rows processed earlier in the call keep their marks, and queued
                // mails stay in MailList.
                Logging.Info(ex, "There was an error trying to Process the Historique table");
            }
        }

        /// <summary>
        /// Returns default(TValue) for a missing key: 0 for the id lookups and null for the team
        /// lists. For example, a client user 55 who is not an agent gives ClientAgentId 0.
        /// </summary>
        private static TValue GetVal<TValue>(Dictionary<int, TValue> dict, int key)
        {
            dict.TryGetValue(key, out var val);
            return val;
        }

        /// <summary>
        /// Collects the agents that have to be notified about the history row.
        /// </summary>
        private static bool ProcessListOfStandardUsers(IDbConnection conn, EmailInfo emailInfo, IScanConfig scanConfig)
        {
            HtblAgentOptionsCacheRow agentOptions;
            List<UserEmailInfo> allUsers = new List<UserEmailInfo>();

            // At most one agent MailClass is added per call, built on newMailMessageOut. The
            // history type picks the candidate agents and the option each one must have switched
            // on.
            MailMessage newMailMessageOut = new MailMessage();

            HistoryType myResponseType = emailInfo.Type;
            // History types without a case here add no agent mail and return true.
            switch (myResponseType)
            {
                case HistoryType.TicketCreated:
                    // Creation mail goes to the whole team only when the ticket has no agent; a
                    // TicketCreated row with an agent set adds no agent mail here.
                    if (emailInfo.TicketAgentId == 0) //Is a Ticket being Create w/o a default agent
                    {
                        if (HasActiveTemplate(ReplyType.CreationSendToTeam, emailInfo, scanConfig))
                        {
                            // Team technicians come from the stored procedure; each needs agent
                            // options with Emailoncreation on.
                            using(var us = DB.Instance.ExecuteDataset("usp_ticketsSelectTeamTechs", DB.Instance.NewDBParameter("@teamId", emailInfo.TicketTeamId), DB.Instance.NewDBParameter("@systemsUserId", MailConfig.BuildInAdminAgentId), DB.Instance.NewDBParameter("@disableEmailAutoSwitchOff", true)))
                            {
                                foreach (DataRow user in us.Rows)
                                {
                                    agentOptions = scanConfig.HtblAgentOptions.GetData(Utils.FixDbNullInt(user["fs_Users"]));
                                    if (agentOptions != null && agentOptions.Emailoncreation)
                                    {
                                        allUsers.Add(new UserEmailInfo(Utils.FixDbNullInt(user["fs_Users"]), agentOptions.Email, agentOptions.Name));
                                    }
                                    
                                }
                            }
                            // A false here means an internal note about a missing address was
                            // added; the caller then drops the whole row.
                            if (!SetRecipients(conn, allUsers, newMailMessageOut, emailInfo, UserType.Agent, ReplyType.CreationSendToTeam)) return false;
                        }
                    }
                    break;
                case HistoryType.AgentAssigned:
                case HistoryType.TicketCreatedAndAgentAssigned:
                case HistoryType.SubscriberAdded:
                    if (HasActiveTemplate(ReplyType.AgentAssignedSendToAgent, emailInfo, scanConfig))
                    {
                        // SubscriberAdded notifies the subscribed agent's user, while the other
                        // two types notify the ticket agent's user. A user id of 0 is passed to
                        // GetData unchanged.
                        int agentUserIdToNotify = emailInfo.Type == HistoryType.SubscriberAdded ? emailInfo.SubscribedAgentUserId : emailInfo.AgentUserId;
                        agentOptions = scanConfig.HtblAgentOptions.GetData(agentUserIdToNotify);
                        if (agentOptions != null && agentOptions.Emailonassigned)
                        {
                            allUsers.Add(new UserEmailInfo(agentUserIdToNotify, agentOptions.Email, agentOptions.Name));
                        }
                        if (!SetRecipients(conn, allUsers, newMailMessageOut, emailInfo, UserType.Agent, ReplyType.AgentAssignedSendToAgent)) return false;
                    }
                    break;
                case HistoryType.AddedPublicNote:
                case HistoryType.AddedInternalNote:
                case HistoryType.NoteAddedAndStateChanged:
                case HistoryType.InternalNoteAddedAndStateChanged:
                    // Note types check no template here; ProcessHistory filters on the template
                    // only when DisableNoteEmails is on. Each related agent is tested against one
                    // option, chosen by who made the update.
                    foreach (var user in emailInfo.AllRelatedAgentsUserId)
                    {
                        agentOptions = scanConfig.HtblAgentOptions.GetData(user);
                        if (agentOptions != null)
                        {
                            // When the updater is an agent in the ticket's team, the updater gets
                            // mail only with Emailonmyupdate and other agents with
                            // Emailonagentupdate. Otherwise Emailonclientupdate decides. For
                            // example, when agent 3 from another team adds a note, related agents
                            // need Emailonclientupdate.
                            if (emailInfo.AllAgentList.Contains(emailInfo.UpdaterAgentId) && emailInfo.UpdaterIsAgentInSameTeam)
                            {
                                if (emailInfo.UpdaterUserId == agentOptions.Userid)
                                {
                                    if (agentOptions.Emailonmyupdate)
                                    {
                                        allUsers.Add(new UserEmailInfo(agentOptions.Userid, agentOptions.Email, agentOptions.Name));
                                    }
                                }
                                else if (agentOptions.Emailonagentupdate)
                                {
                                    allUsers.Add(new UserEmailInfo(agentOptions.Userid, agentOptions.Email, agentOptions.Name));
                                }
                            }
                            else if (agentOptions.Emailonclientupdate)
                            {
                                allUsers.Add(new UserEmailInfo(agentOptions.Userid, agentOptions.Email, agentOptions.Name));
                            }
                        }
                    }
                    // The reply type checks only whether the updater is an agent, not the team. So
                    // in the other-team example the mail still uses the AgentUpdateSendToAgent
                    // template.
                    if (!SetRecipients(conn, allUsers, newMailMessageOut, emailInfo, UserType.Agent, emailInfo.AllAgentList.Contains(emailInfo.UpdaterAgentId) ? ReplyType.AgentUpdateSendToAgent : ReplyType.ClientUpdateSendToAgent)) return false;
                    break;
                case HistoryType.StatusChanged:
                    if (HasActiveTemplate(ReplyType.StateChangedSendToAgent, emailInfo, scanConfig))
                    {
                        foreach (var user in emailInfo.AllRelatedAgentsUserId)
                        {
                            agentOptions = scanConfig.HtblAgentOptions.GetData(user);
                            // Only related agents with Emailonstatechange are added.
                            if (agentOptions != null && agentOptions.Emailonstatechange)
                            {
                                allUsers.Add(new UserEmailInfo(agentOptions.Userid, agentOptions.Email, agentOptions.Name));
                            }
                        }
                        if (!SetRecipients(conn, allUsers, newMailMessageOut, emailInfo, UserType.Agent, ReplyType.StateChangedSendToAgent)) return false;
                    }
                    break;
                case HistoryType.TeamChanged:
                    // As with creation, team-change mail goes to the team only when no agent owns
                    // the ticket. Here the agents must also be Active.
                    if (emailInfo.TicketAgentId == 0)
                    {
                        if (HasActiveTemplate(ReplyType.TeamChanged, emailInfo, scanConfig))
                        {
                            using (DataTable users = DB.Instance.ExecuteDataset("usp_teamsSelectTeamTechs", DB.Instance.NewDBParameter("@teamId", emailInfo.TicketTeamId)))
                            {
                                foreach (DataRow user in users.Rows)
                                {
                                    agentOptions = scanConfig.HtblAgentOptions.GetData(Utils.FixDbNullInt(user["fs_Users"]));
                                    if (agentOptions != null && agentOptions.Active && agentOptions.Emailonteamchange)
                                    {
                                        allUsers.Add(new UserEmailInfo(Utils.FixDbNullInt(user["fs_Users"]), agentOptions.Email, agentOptions.Name));
                                    }
                                    
                                }
                            }
                            if (!SetRecipients(conn, allUsers, newMailMessageOut, emailInfo, UserType.Agent, ReplyType.TeamChanged)) return false;
                        }
                    }
                    break;
            }

            // Returns true also when a template is missing or nobody qualified; only SetRecipients
            // can make this method return false.
            return true;
        }

        /// <summary>
        /// Collects the clients that have to be notified about the history row.
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="emailInfo"></param>
        /// <returns>false when a client without e-mail address was reported on the ticket</returns>
        private static bool ProcessListOfClientUsers(IDbConnection conn, EmailInfo emailInfo, IScanConfig scanConfig)
        {
            // Unauthorised rows send nothing to clients but still return true, so agent mails for
            // the row go out.
            if (emailInfo.Unauthorised) return true;

            // valid gates the recipient query. replyType is fixed in the switch and shared by both
            // classes this method may add.
            bool valid = false;
            // clientMessage collects plain clients. agentMessage collects clients who are agents
            // in the ticket's team, so SetMessage can treat them as ClientIsAgent.
            MailMessage clientMessage = new MailMessage();
            MailMessage agentMessage = new MailMessage();

            ReplyType replyType = ReplyType.Undefined;
            switch (emailInfo.Type)
            {
                case HistoryType.TicketCreated:
                case HistoryType.TicketCreatedAndAgentAssigned:
                    replyType = ReplyType.Creation;
                    // An agent-initiated creation passes without a template.
                    if (emailInfo.Agentinitiated || HasActiveTemplate(ReplyType.Creation, emailInfo, scanConfig))
                    {
                        valid = true;
                    }
                    break;

                case HistoryType.AgentAssigned:
                    replyType = ReplyType.AgentAssignedSendToUser;
                    if (HasActiveTemplate(ReplyType.AgentAssignedSendToUser, emailInfo, scanConfig))
                    {
                        valid = true;
                    }
                    break;

                // InternalNoteAddedAndStateChanged gives clients only the state-change template.
                // AddedInternalNote has no case here, so it adds no client mail.
                case HistoryType.StatusChanged:
                case HistoryType.InternalNoteAddedAndStateChanged:
                    replyType = ReplyType.StateChangedSendToUser;
                    if (HasActiveTemplate(ReplyType.StateChangedSendToUser, emailInfo, scanConfig))
                    {
                        valid = true;
                    }
                    break;

                case HistoryType.AddedPublicNote:
                case HistoryType.NoteAddedAndStateChanged:
                    // A public note by an agent goes to clients without a template check. A note
                    // by anyone else needs the UserUpdateSendToUser template.
                    if (emailInfo.AllAgentList.Contains(emailInfo.UpdaterAgentId))
                    {
                        replyType = ReplyType.AgentUpdateSendToUser;
                        valid = true;
                    }
                    else
                    {
                        replyType = ReplyType.UserUpdateSendToUser;
                        if (HasActiveTemplate(ReplyType.UserUpdateSendToUser, emailInfo, scanConfig))
                        {
                            valid = true;
                        }
                    }
                    break;
            }

            if (valid)
            {
                // The array has one slot per id in both lists, duplicates included, because
                // GenerateConditionStatement writes one parameter per id it enumerates.
                object[] userIdParams = new object[emailInfo.AllClientsUserId.Count + emailInfo.AllCcClientsUserId.Count];
                String filter = GenerateConditionStatement(emailInfo.AllClientsUserId.Concat(emailInfo.AllCcClientsUserId), userIdParams);
                
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    // Users with the tested userflag bit set are left out. Each user comes back
                    // once, even when listed in both the To and CC sets.
                    using (DataTable clientUsersData = DB.Instance.ExecuteDataset("SELECT Email, DisplayName, PK_Users, SystemLanguageID FROM htblUsers WHERE PK_Users IN (" + filter + ") AND (userflag & 524288 != 524288)", userIdParams))
                    {
                        foreach (DataRow user in clientUsersData.Rows)
                        {
                            // SkipUserIdList already holds everyone added by
                            // ProcessListOfStandardUsers for this row. An agent notified there is
                            // therefore not mailed again as a client.
                            if (!emailInfo.SkipUserIdList.Contains(Utils.FixDbNullInt(user["PK_Users"])))
                            {
                                List<int> usersTeams = new List<int>();
                                string mail = string.Empty;
                                string displayName = string.Empty;

                                if (user["Email"] != null && user["Email"] != System.DBNull.Value && !string.IsNullOrWhiteSpace(user["Email"].ToString()))//If a client dosen't have a e-Mail, report it
                                    mail = user["Email"].ToString();
                                else
                                {
                                    // With ClientsAddEmail off, a client without an address is
                                    // skipped silently. With it on, an internal note is added and
                                    // the false ends the row, which ProcessHistory marks with the
                                    // error status.
                                    if (!MailConfig.ClientsAddEmail)
                                        continue;

                                    //Report that one of the clients specified have no mail
                                    String noEmailTicketNoteBuilder = string.Format(System.Globalization.CultureInfo.InvariantCulture, "[ANOTE][ITYPE]{0} has no configured eMail address. Please fix this![/ITYPE]", (user["DisplayName"]?.ToString()));
                                    MailReceiver.AddNoteToTicket(-1, emailInfo.TicketId, string.Empty, noEmailTicketNoteBuilder, string.Empty, NoteType.InternalNote, conn, false, false, true, null, null);
                                    return false;
                                }

                                if (user["DisplayName"] != null && user["DisplayName"] != System.DBNull.Value && !string.IsNullOrWhiteSpace(user["DisplayName"].ToString()))
                                    displayName = user["DisplayName"].ToString();
                                else
                                    displayName = mail;

                                // The address is lowercased and trimmed so the comparisons with
                                // the configured account addresses and aliases match.
                                mail = mail.ToLowerInvariant().Trim();

                                // agentId is 0 for a client who is not an agent, and 0 is never in
                                // AllAgentList, so such a client takes the plain client branch.
                                var agentId = Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn, "SELECT PK_Agents FROM htblAgents WHERE fs_Users = @fs_Users", DB.Instance.NewDBParameter("@fs_Users", user["PK_Users"]), DB.Instance.NewDBParameter("@systemsUserId", MailConfig.BuildInAdminAgentId)));

                                using (DataTable teams = DB.Instance.ExecuteDataset(conn, "SELECT fk_Teams FROM htblTeams_Data WHERE fk_Agents = @Fk_Agents AND dataitemid != " + MailConfig.TeamFooterDataItemId.ToString(), DB.Instance.NewDBParameter("@Fk_Agents", agentId)))
                                {
                                    foreach (DataRow team in teams.Rows)
                                    {
                                        usersTeams.Add(Utils.FixDbNullInt(team["fk_Teams"]));
                                    }
                                }

                                // A client counts as agent-side only with a team row for the
                                // ticket's team and an entry in AllAgentList.
                                if (usersTeams.Count > 0 && emailInfo.AllAgentList.Contains(agentId) && usersTeams.Contains(emailInfo.TicketTeamId))
                                {
                                    // Addresses belonging to a configured account or alias are not
                                    // added in either branch.
                                    if (MailConfig.AccountsAliasEmail.All(a => a.Email.ToLower() != mail) && !MailConfig.AccountsEmail.Contains(mail))
                                    {
                                        // The updater is excluded only on the agent side. A plain
                                        // client who wrote the note still receives the client
                                        // mail.
                                        if (user["PK_Users"].ToString() != emailInfo.UpdaterUserId.ToString())
                                        {
                                            // AllCcClientsUserId decides CC membership; a user
                                            // found in both lists lands in CC.
                                            if (!emailInfo.AllCcClientsUserId.Contains(Convert.ToInt32(user["PK_Users"])))
                                                agentMessage.To.Add(new MailAddress(mail, displayName));
                                            else
                                                agentMessage.CC.Add(new MailAddress(mail, displayName));

                                            // Only users actually added are recorded, so a skipped
                                            // updater or own-account address can still be
                                            // considered by later checks.
                                            emailInfo.SkipUserIdList.Add(Utils.FixDbNullInt(user["PK_Users"]));
                                        }
                                    }
                                }
                                else
                                {
                                    if (MailConfig.AccountsAliasEmail.All(a => a.Email.ToLower() != mail) && !MailConfig.AccountsEmail.Contains(mail))
                                    {
                                        if (!emailInfo.AllCcClientsUserId.Contains(Convert.ToInt32(user["PK_Users"])))
                                            clientMessage.To.Add(new MailAddress(mail, displayName));
                                        else
                                            clientMessage.CC.Add(new MailAddress(mail, displayName));

                                        emailInfo.SkipUserIdList.Add(Utils.FixDbNullInt(user["PK_Users"]));
                                    }
                                }
                            }
                        }
                    }

                    // An empty group adds no class, and both classes carry the same replyType.
                    if (clientMessage.To.Count + clientMessage.CC.Count > 0)
                        emailInfo.MailClassLists.Add(new MailClass(UserType.Client, replyType, clientMessage));

                    if (agentMessage.To.Count + agentMessage.CC.Count > 0)
                        emailInfo.MailClassLists.Add(new MailClass(UserType.ClientIsAgent, replyType, agentMessage));
                }
            }

            return true;
        }

        /// <summary>
        /// Generates a condition string on how a statement should be done
        /// </summary>
        /// <param name="ids">The IDs to filter on</param>
        /// <param name="parameters">Returns the object with all  the params</param>
        /// <returns></returns>
        static String GenerateConditionStatement(IEnumerable<int> ids, object[] parameters)
        {
            // Builds "@filter0, @filter1, ..." in enumeration order and writes the matching
            // parameter into each slot. For example, ids 5 and 7 give "@filter0, @filter1" with
            // @filter0 = 5 and @filter1 = 7. parameters needs at least as many slots as there are
            // ids; no ids give an empty string.
            int parameterIndex = 0;
            string filter = string.Empty;
            foreach (int item in ids)
            {
                parameters[parameterIndex] = DB.Instance.NewDBParameter("@filter" + parameterIndex.ToString(), item);
                if (!string.IsNullOrEmpty(filter))
                    filter += ", ";
                filter += "@filter" + parameterIndex.ToString();
                parameterIndex++;
            }

            return filter;
        }

        /// <summary>
        /// A template counts as active when its filtered text is non-blank. GetFilteredData
        /// receives emailInfo as well as the reply type, so the answer is per row.
        /// </summary>
        public static bool HasActiveTemplate(ReplyType replyType, EmailInfo emailInfo, IScanConfig scanConfig)
        {
            return !string.IsNullOrWhiteSpace(GetTemplate(replyType, emailInfo, scanConfig).Text);
        }

        public static FilteredTemplate GetTemplate(ReplyType replyType, EmailInfo emailInfo, IScanConfig scanConfig)
        {
            // The reply type's enum value is the template key.
            return scanConfig.HtblEmailTemplates.GetFilteredData((int)replyType, emailInfo);
        }

        /// <summary>
        /// Adds the supplied users as recipients of the message.
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="users"></param>
        /// <param name="message"></param>
        /// <param name="emailInfo"></param>
        /// <param name="UserType"></param>
        /// <returns>false when a user without e-mail address was reported on the ticket</returns>
        private static bool SetRecipients(IDbConnection conn, List<UserEmailInfo> users, MailMessage message, EmailInfo emailInfo, UserType UserType, ReplyType replyType)
        {
            // An empty user list adds nothing and returns true.
            if (users.Count > 0)
            {
                string mail = string.Empty;
                string displayName = string.Empty;
                foreach (var user in users)
                {
                                
                    // Users already addressed for this row are skipped, so one person gets one
                    // mail per row even when several groups would pick them.
                    if (emailInfo.SkipUserIdList.Contains(user.UserId))
                        continue;

                    // An empty address adds an internal note naming the user and returns false at
                    // once. Addresses already put on the message are then discarded, because no
                    // class is created.
                    if (!string.IsNullOrWhiteSpace(user.Address))//If a client dosen't have a e-Mail, report it
                        mail = user.Address.ToLowerInvariant().Trim();
                    else
                    {
                        //Report that one of the clients specified have no mail
                        var noEmailTicketNoteBuilder = $"[ANOTE][ITYPE]{user.Displayname} has no configured eMail address. Please fix this![/ITYPE]";
                        MailReceiver.AddNoteToTicket(-1, emailInfo.TicketId, string.Empty, noEmailTicketNoteBuilder, string.Empty, NoteType.InternalNote, conn, false, false, true, null, null);
                        return false;
                    }

                    if (string.IsNullOrWhiteSpace(user.Displayname))//Display name
                        displayName = mail;
                    else
                        displayName = user.Displayname;

                    // Own account addresses are not addressed but are still recorded in
                    // SkipUserIdList, so the client pass skips them too.
                    if (MailConfig.AccountsAliasEmail.All(a => a.Email.ToLower() != mail) && !MailConfig.AccountsEmail.Contains(mail))
                    {
                        message.To.Add(new MailAddress(mail, displayName));
                    }

                    emailInfo.SkipUserIdList.Add(user.UserId);
                }

                // Only To is checked, since this method never fills CC.
                if (message.To.Count > 0)
                    emailInfo.MailClassLists.Add(new MailClass(UserType, replyType, message));
            }
            return true;
        }

        /// <summary>
        /// Sets the body of the email.
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="email"></param>
        /// <param name="emailInfo"></param>
        private static void SetMessage(IDbConnection conn, MailClass email, EmailInfo emailInfo, IScanConfig scanConfig, IFolderConnecter folderConnecter)
        {
            // Fills the body, attachments, resources, subject placeholders and threading header of
            // one queued class. The template is looked up again for the class's own reply type.
            ReplyType replyType = email.ReplyType;
            List<Attachment> attached = new List<Attachment>();
            List<LinkedResource> Inline = new List<LinkedResource>();
            
            // Despite their names, the locals subject and message are the plain-text and HTML
            // bodies, not the mail subject; they end up in BodyText and BodyHtml.
            string subject = string.Empty, message = string.Empty;

            int staffAliasID = 0;//this will end up being the ID of the last user who changed the ticket

            string htmlDivider;
            string messageID = string.Empty, messageBody = string.Empty;
            bool conversationAlreadyStarted = false;
            bool historyAdded = false;
            FilteredTemplate template = GetTemplate(replyType, emailInfo, scanConfig);
            // Holds placeholder values for this ticket, recipient type and client language, or
            // English when the template forces it. They are applied to the body now and to the
            // mail subject at the end.
            ReplaceClass rc = Mailing.GetRc(scanConfig, emailInfo.TicketId, email.Id, emailInfo.ClientLanguageId, template.ForcedEnglish);
            
            // Without template text, nothing is replaced and no auto-reply headers are set; the
            // note history may still supply the body.
            bool send = !string.IsNullOrWhiteSpace(template.Text);
            bool addNotes = false;

            if (send)
            {
                Mailing.AddAutoReplyMailHeaders(email.Email);
                addNotes = template.AddNoteHistory;
                messageBody = Mailing.Replace(template.Text, rc);
                // Removes everything from <html> to </head>. Without RegexOptions.Singleline the
                // dot stops at line breaks, so a head spread over several lines stays, and the
                // greedy match runs to the last </head> on the same line.
                messageBody = Regex.Replace(messageBody, "<html>.*</head>", "", RegexOptions.IgnoreCase).Trim();
            }

            // These are the four note types; both internal-note types are among them.
            bool isTrueNotes = emailInfo.Type == HistoryType.AddedInternalNote
                                || emailInfo.Type == HistoryType.InternalNoteAddedAndStateChanged
                                || emailInfo.Type == HistoryType.AddedPublicNote
                                || emailInfo.Type == HistoryType.NoteAddedAndStateChanged;

            // Three cases are handled. A template with AddNoteHistory, or a note row without a
            // template while note mails are on, gets the full note history from the
            // [mailnoteidentify] procedure. An agent-initiated or note row otherwise gets the
            // [ncnotetemplate] history for its own note id. Anything else uses the template body
            // alone.
            if ((send && addNotes) || (!send && isTrueNotes && !MailConfig.DisableNoteEmails))
            {
                //History
                if (email.Id >= UserType.Agent)
                {
                    BuildHistory("[mailnoteidentify]", email.Id, emailInfo, messageBody, addNotes, scanConfig, out subject, out message, out messageID, out staffAliasID, out conversationAlreadyStarted, 0);
                }
                else
                {
                    BuildHistory("[mailnoteidentify]", email.Id, emailInfo, messageBody, addNotes, scanConfig, out subject, out message, out messageID, out staffAliasID, out conversationAlreadyStarted, 0);
                }
                // historyAdded later pulls in the public note attachments and the public template
                // attachments.
                historyAdded = true;
            }
            else if ((emailInfo.Agentinitiated || isTrueNotes) && !MailConfig.DisableNoteEmails)
            {
                BuildHistory("[ncnotetemplate]", email.Id, emailInfo, messageBody, false, scanConfig, out subject, out message, out messageID, out staffAliasID, out conversationAlreadyStarted, emailInfo.NoteId);
                historyAdded = true;
            }
            else
            {
                // Builds a template-only body: the plain and HTML versions of the replaced
                // template, each followed by two line breaks.
                subject = ToPlainText(messageBody).Trim() + "<br><br>";
                message = messageBody.Trim() + "<br><br>";
            }

            int responseStatus = 0; // 0 - Success, 1 - DirectoryNotFound, 1219 - Multiple connections to a server or shared resource by the same user..
            // The attachment folder is connected only when custom folder use is on and both login
            // and password are non-blank. Otherwise responseStatus stays 0 and attachments are
            // read without a connection.
            bool useCustomFolder = MailConfig.UseCustomFolder && !string.IsNullOrWhiteSpace(MailConfig.FolderLogin) && !string.IsNullOrWhiteSpace(MyStrings.SecureStringToString(MailConfig.FolderPass));
            try
            {
                if (useCustomFolder)
                {
                    responseStatus = folderConnecter.Connect(MailConfig.AttachmentsFolder, MailConfig.FolderLogin, MailConfig.FolderPass, scanConfig.ThisServer);
                }


                // Any other status skips every attachment and footer query, and the finally block
                // logs it.
                if (responseStatus == 0 || responseStatus == 1219)
                {
                    //Attachments
                    DataTable dt;
                    // addNotes selects attachments linked to the history row; otherwise the
                    // attachments linked to the row's note id are used.
                    if (addNotes)
                        dt = DB.Instance.ExecuteDataset(conn, "SELECT H.fk_ticketAttachments, T.type, T.data, T.extension FROM htblHistory_Attachments AS H INNER JOIN htblTicketAttachments AS T ON H.fk_ticketAttachments=T.PK_ticketAttachments AND H.fs_Tickets=T.fs_Tickets WHERE H.fk_History=@Hid AND H.fs_Tickets=@fsTickets", DB.Instance.NewDBParameter("@Hid", emailInfo.HistId), DB.Instance.NewDBParameter("@fsTickets", emailInfo.TicketId));
                    else
                        dt = DB.Instance.ExecuteDataset(conn, "SELECT D.fk_noteAttachment, T.type, T.data,  T.extension FROM htblTicketNotes_Attachments D INNER JOIN htblTicketAttachments T ON D.fk_noteAttachment=T.PK_ticketAttachments AND  D.fs_Tickets=T.fs_Tickets WHERE D.fk_ticketnote=@nid AND D.fs_Tickets=@fsTickets ", DB.Instance.NewDBParameter("@nid", emailInfo.NoteId), DB.Instance.NewDBParameter("@fsTickets", emailInfo.TicketId));
                
                    // AddAttachments receives both bodies and fills the Inline and attached lists.
                    // Those lists are added to the mail after the finally block.
                    Mailing.AddAttachments(emailInfo.TicketId, dt, subject, message, Inline, attached, true);
                    dt.Dispose();

                    if (historyAdded)
                    {
                        // Public note attachments are added only when a history was built.
                        using (var publicAttachments = DB.Instance.ExecuteDataset(conn, "usp_getAttachmentsByNoteIDPublic", DB.Instance.NewDBParameter("@nid", emailInfo.NoteId)))
                            Mailing.AddAttachments(emailInfo.TicketId, publicAttachments, subject, message, Inline, attached, false);
                    }

                    // Template attachments are selected by reply type. Agent ones come with any
                    // template, while public ones come only with a history.
                    if (!string.IsNullOrWhiteSpace(template.Text))
                    {
                        using (var agentAttachments = DB.Instance.ExecuteDataset(conn, "usp_getAttachmentsByReplyTypeTemplateAgent", DB.Instance.NewDBParameter("@replyType", (int)replyType)))
                            Mailing.AddAttachments(emailInfo.TicketId, agentAttachments, subject, message, Inline, attached, true);

                        if (historyAdded)
                        {
                            using (var publicAttachments = DB.Instance.ExecuteDataset(conn, "usp_getAttachmentsByReplyTypeTemplatePublic", DB.Instance.NewDBParameter("@replyType", (int)replyType)))
                                Mailing.AddAttachments(emailInfo.TicketId, publicAttachments, subject, message, Inline, attached, false);
                        }
                    }

                    dt = new DataTable();
                    // Internal-note rows get no footer rows.
                    if (emailInfo.Type != HistoryType.AddedInternalNote && emailInfo.Type != HistoryType.InternalNoteAddedAndStateChanged)
                    {
                        // For personal footers, each updater with a non-blank footer adds
                        // "fs_Agents=@paramN OR " under its loop index, and the ticket agent's
                        // user is appended under the final index. For example, updaters 11, 12 and
                        // 13 where only 12 has a footer give "fs_Agents=@param1 OR
                        // fs_Agents=@param3", with @param1 = 12 and @param3 = AgentUserId.
                        if (MailConfig.FooterType == MailConfig.FooterTypeEnum.Personal)
                        {
                            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                            String parameterStatement = String.Empty;
                            int i = 0;
                            for (; i < emailInfo.AllUpdaterUserId.Count; i++)
                            {
                                var user = scanConfig.HtblAgentOptions.GetData(emailInfo.AllUpdaterUserId.ElementAt(i));
                                if (user != null && !string.IsNullOrWhiteSpace(user.Footer))
                                {
                                    parameters.Add(DB.Instance.NewDBParameter("@param" + i, emailInfo.AllUpdaterUserId.ElementAt(i)));

                                    parameterStatement += "fs_Agents=@param" + i + " OR ";
                                }
                            }

                            parameterStatement += "fs_Agents=@param" + i;
                            parameters.Add(DB.Instance.NewDBParameter("@param" + i, emailInfo.AgentUserId));

                            dt = DB.Instance.ExecuteDataset(conn, "SELECT Footer FROM htblTeams_Data WHERE dataitemId=" + MailConfig.TeamFooterDataItemId.ToString() + " AND (" + parameterStatement + ")", parameters.ToArray());
                        }
                        else if (MailConfig.FooterType == MailConfig.FooterTypeEnum.GlobalPersonal && emailInfo.IsPersonal)
                        {
                            // GlobalPersonal footers on personal tickets use the same query as the
                            // Personal case. Non-personal GlobalPersonal tickets and every other
                            // footer type read the fixed global footer row directly.
                            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                            String parameterStatement = String.Empty;
                            int i = 0;
                            for (; i < emailInfo.AllUpdaterUserId.Count; i++)
                            {
                                var user = scanConfig.HtblAgentOptions.GetData(emailInfo.AllUpdaterUserId.ElementAt(i));
                                if (user != null && !string.IsNullOrWhiteSpace(user.Footer))
                                {
                                    parameters.Add(DB.Instance.NewDBParameter("@param" + i, emailInfo.AllUpdaterUserId.ElementAt(i)));

                                    parameterStatement += "fs_Agents=@param" + i + " OR ";
                                }
                            }

                            parameterStatement += "fs_Agents=@param" + i;
                            parameters.Add(DB.Instance.NewDBParameter("@param" + i, emailInfo.AgentUserId));

                            dt = DB.Instance.ExecuteDataset(conn, "SELECT Footer FROM htblTeams_Data WHERE dataitemId=" + MailConfig.TeamFooterDataItemId.ToString() + " AND (" + parameterStatement + ")", parameters.ToArray());

                            // When no personal footer row matches, the fixed global row is read
                            // instead.
                            if (dt.Rows.Count == 0)
                                dt = DB.Instance.ExecuteDataset(conn, "SELECT footer FROM htblTeams_Data WHERE dataitemid = 302 AND fs_agents = -101 AND fk_teams = 4", Array.Empty<IDbDataParameter>());
                        }
                        else
                        {
                            dt = DB.Instance.ExecuteDataset(conn, "SELECT footer FROM htblTeams_Data WHERE dataitemid = 302 AND fs_agents = -101 AND fk_teams = 4", Array.Empty<IDbDataParameter>());
                        }

                        // Footer rows also go through AddAttachments, like the attachment tables.
                        if (dt.Rows.Count > 0)
                        {
                            Mailing.AddAttachments(emailInfo.TicketId, dt, subject, message, Inline, attached, true);
                        }
                    }
                    dt.Dispose();
                }
            }
            finally
            {
                // Only a connection this method opened with status 0 is released, and 1219 leaves
                // the existing connection alone. Other codes are logged with the system message
                // Win32Exception gives for that code.
                if (useCustomFolder && responseStatus == 0)
                    folderConnecter.Dispose(MailConfig.AttachmentsFolder);
                else if (responseStatus != 0 && responseStatus != 1219)
                {
                    Logging.Info("Attachments connection could not be negotiated due to connection to disruption. User: " + MailConfig.FolderLogin + " Try-Catch message: " + (new Win32Exception(responseStatus).Message));
                }
            }

            // Attachments and inline resources are added even when the body below is not set.
            if (attached.Count > 0)
                email.Email.Attachments.AddRange(attached);

            if (Inline.Count > 0)
                email.Email.Resources.AddRange(Inline);

            // The body block runs only when both bodies are non-empty. For example, a BuildHistory
            // call in Zen, Minimal or Grafic style returns both empty, and then the body, dividers
            // and threading header are left unset.
            if (!string.IsNullOrWhiteSpace(subject) && !string.IsNullOrWhiteSpace(message))
            {
                // Placeholders in the mail subject are replaced with the same values as the body.
                email.Email.Subject = Mailing.Replace(email.Email.Subject, rc);

                subject = ToPlainText(subject);
                // htmlDivider and lowerDivider are the HTML and plain headers placed above the
                // body; lowerDivider starts from MailConfig.Divider alone.
                htmlDivider = "TOP LINK" + MailConfig.Divider + "BOTTOM LINK";

                string lowerDivider = MailConfig.Divider;
                // Agent-facing mails add the updater's alias name, starred for internal-note
                // types, and the main client's alias name under the divider. For example, alias
                // "Ann" on an internal note adds "<br>* Ann" to the HTML header.
                if (email.Id == UserType.Agent || email.Id == UserType.ClientIsAgent)
                {
                    using (DataTable alias = DB.Instance.ExecuteDataset("usp_getAliasIdByUserId", DB.Instance.NewDBParameter("@Fk_Users", emailInfo.UpdaterUserId)))
                    {
                        if (alias.Rows.Count > 0)
                        {
                            string aliasName = Utils.FixDbNull<string>(alias.Rows[0]["Displayname"]);
                            if (!string.IsNullOrWhiteSpace(aliasName))
                            {
                                htmlDivider = htmlDivider + "<br>" + (emailInfo.Type == HistoryType.AddedInternalNote || emailInfo.Type == HistoryType.InternalNoteAddedAndStateChanged ? "*" : string.Empty) + " " + aliasName;
                                lowerDivider = lowerDivider + "<p>" + (emailInfo.Type == HistoryType.AddedInternalNote || emailInfo.Type == HistoryType.InternalNoteAddedAndStateChanged ? "*" : string.Empty) + " " + aliasName;
                            }
                        }
                    }

                    // The client name is looked up for ClientUserId only, not for CC clients.
                    using (DataTable client = DB.Instance.ExecuteDataset("usp_getAliasIdByUserId", DB.Instance.NewDBParameter("@Fk_Users", emailInfo.ClientUserId)))
                    {
                        if (client.Rows.Count > 0)
                        {
                            string clientName = Utils.FixDbNull<string>(client.Rows[0]["Displayname"]);
                            if (!string.IsNullOrWhiteSpace(clientName))
                            {
                                htmlDivider = htmlDivider + "<br>" + clientName + "<br><br>";
                                lowerDivider = lowerDivider + "<p><br>" + clientName + "<br><br>";
                            }
                        }
                    }
                }

                // With interface links on, the HTML header gets a reply link and the plain header
                // gets the same URL as text; both carry the ticket id.
                if (MailConfig.ShowInterfaceLinks && !string.IsNullOrEmpty(MailConfig.InterfaceLinkHostName))
                {
                    htmlDivider = htmlDivider + "<p><a href='" + MailConfig.InterfaceLinkHostName + "/Ticket/ChangeClientAnswer?id=" + emailInfo.TicketId + "' style='color: #0d8856;'>(Reply)</a></p>";
                    lowerDivider = lowerDivider + "<br>" + MailConfig.InterfaceLinkHostName + "/Ticket/ChangeClientAnswer?id=" + emailInfo.TicketId + "<br><br>";
                }
                else
                {
                    htmlDivider = htmlDivider + "<br>";
                    lowerDivider = lowerDivider + "<p><br>";
                }

                // The header goes first, then the body; the appended empty strings change nothing.
                message = htmlDivider + message + "";
                subject = lowerDivider + subject + "";

                // The HTML body is wrapped in a fixed document with the sender meta tag, a
                // stylesheet link and inline style.
                email.Email.BodyHtml = "<html><head><meta name=\"sender\" content=\"EMBED\"><link href=\"modern.css\" rel=\"stylesheet\" type=\"text/css\"></head><style type=\"text/css\">font-family:Arial, Helvetica, sans-serif; font-size:13px; color:#333;</style><body>" + message + "</body></html>";
                email.Email.BodyText = subject;

                // "RE: " is added when a note row came from the ticket's client and the subject
                // does not already start with "RE:" in any letter case. For example, "T#42:
                // Printer" becomes "RE: T#42: Printer", while "re: x" is left as is.
                email.Email.Subject = (conversationAlreadyStarted && !email.Email.Subject.StartsWith("RE:", StringComparison.InvariantCultureIgnoreCase) ? "RE: " : string.Empty) + email.Email.Subject;
                // InReplyTo is set to the last non-blank message id among the note rows, so mail
                // clients can thread the notification under that message.
                if(!string.IsNullOrWhiteSpace(messageID))
                    email.Email.InReplyTo = new MessageIdCollection() { (MessageId)messageID };
            }
        }

        /// <summary>
        /// Builds the plain text and html history of the ticket notes that go along with the mail.
        /// </summary>
        private static void BuildHistory(string table, UserType type, EmailInfo emailInfo, string messageBody, bool addNotes, IScanConfig scanConfig, out string subject, out string message, out string messageID, out int staffAliasID, out bool conversationAlreadyStarted, int noteId)
        {
            // table names the stored procedure to run. @Hid is given the row's change time plus
            // one second rather than a history id, and @NoteType is fixed to InternalNote.
            using (DataTable notes = string.IsNullOrEmpty(table) ? new DataTable() : DB.Instance.ExecuteDataset(table
                , DB.Instance.NewDBParameter("@Hid", emailInfo.DateChanged.AddSeconds(1))
                , DB.Instance.NewDBParameter("@fsTickets", emailInfo.TicketId)
                , DB.Instance.NewDBParameter("@NoteType", NoteType.InternalNote)
                , DB.Instance.NewDBParameter("@nid", noteId)))
            {
                // All outputs start empty, so callers get defined values even when no rows come
                // back.
                subject = string.Empty;
                message = string.Empty;
                messageID = string.Empty;
                staffAliasID = 0;
                bool processFirst = true;
                int countProcessed = 0;
                conversationAlreadyStarted = false;

                // The account is found by AccountID regardless of NoOutgoing, with the default
                // account as fallback. Its display name, address and aliases shape each sender
                // line.
                MailConfig.EmailAccount mailAccount = Config.MailConfig.Accounts.FirstOrDefault(a => a.AccountId == emailInfo.AccountID) ?? Config.MailConfig.DefaultAccount;
                bool isInternalNote = emailInfo.Type == HistoryType.AddedInternalNote || emailInfo.Type == HistoryType.InternalNoteAddedAndStateChanged;

                // Each row's text is put in front of the text built so far. With rows A then B,
                // the result is B, a break, then A, so the last row returned ends up at the top.
                foreach (DataRow dr in notes.Rows)
                {
                    // conversationAlreadyStarted turns true once any row was written by the
                    // ticket's client; SetMessage then adds "RE: ".
                    if (emailInfo.ClientUserId == Utils.FixDbNullInt(dr["fk_Users"]))
                        conversationAlreadyStarted = true;

                    string mail = Utils.FixDbNull<string>(dr["Address"]);
                    string noteText = Utils.FixDbNull<string>(dr["note"]);
                    int rowNoteId = Utils.FixDbNullInt(dr["nid"]);
                    DateTime dateChanged = Utils.FixDbNullDateTime(dr["date_changed"]);
                    int ticketChangerId = Utils.FixDbNullInt(dr["fk_Users"]);
                    int staffAliasIdLocal = Utils.FixDbNullInt(dr["fk_Alias"]);
                    int isAdderAnAgent = Utils.FixDbNullInt(dr["fs_Emailtype"]);
                    string displayName = Utils.FixDbNull<string>(dr["Displayname"]);

                    string userName = mailAccount == null ? string.Empty : mailAccount.DisplayName;
                    string address = mailAccount == null ? string.Empty : mailAccount.Address;

                    // Personal tickets and rows without an alias use the row's display name. The
                    // row's address is used when it has no alias, or when that address is one of
                    // the account's aliases and the display name is set.
                    if (emailInfo.IsPersonal || staffAliasIdLocal == 0)
                    {
                        userName = displayName;
                        if (staffAliasIdLocal == 0 || (!string.IsNullOrWhiteSpace(displayName) && !string.IsNullOrEmpty(mail) && mailAccount.Aliases.Any(a => a.Email.ToLowerInvariant() == mail.ToLowerInvariant())))
                        {
                            address = mail;
                        }
                    }
                    else if (!string.IsNullOrEmpty(emailInfo.AliasEmail))
                    {
                        // Otherwise the stored alias replaces name and address only when the
                        // account lists it.
                        if (mailAccount.Aliases.Any(a => a.Email.ToLowerInvariant() == emailInfo.AliasEmail.ToLowerInvariant()))
                        {
                            var aliasEntry = mailAccount.Aliases.First(a => a.Email.ToLowerInvariant() == emailInfo.AliasEmail.ToLowerInvariant());
                            if (aliasEntry != null)
                            {
                                userName = aliasEntry.Displayname;
                                address = aliasEntry.Email;
                            }
                        }
                    }

                    bool processLast = false;
                    countProcessed++;
                    // processLast marks the final row; with a single row that row is both first
                    // and last.
                    if (countProcessed == notes.Rows.Count)
                        processLast = true;

                    // On personal tickets, the final row's address and name become
                    // MailConfig.PersonalAccount. ProcessHistory reads that for the sender and
                    // resets it after the row.
                    if (processLast && emailInfo.IsPersonal)
                    {
                        Config.MailConfig.PersonalAccount = new MailAddress(mail, Utils.FixDbNull<string>(dr["Displayname"]));
                    }

                    // Rows whose fs_Emailtype is 2 get a leading asterisk on their sender line.
                    string adderMark = isAdderAnAgent == 2 ? "*" : string.Empty;
                    string senderTop, senderBottom;
                    // The plain sender line keeps raw angle brackets, while the HTML one uses &lt;
                    // and &gt;. In the alias case, a sender whose alias id is not in AllAgentList
                    // is shown by the account display name alone.
                    if (type > UserType.Agent || emailInfo.IsPersonal || staffAliasIdLocal == 0)
                    {
                        senderTop = adderMark + userName + " <" + address + ">";
                        senderBottom = adderMark + userName + " &lt;" + address + "&gt;";
                    }
                    else
                    {
                        senderTop = adderMark + (!emailInfo.AllAgentList.Contains(staffAliasIdLocal) ? mailAccount.DisplayName : userName + " <" + address + ">");
                        senderBottom = adderMark + (!emailInfo.AllAgentList.Contains(staffAliasIdLocal) ? mailAccount.DisplayName : userName + " &lt;" + address + "&gt;");
                    }

                    // Only styles other than Zen, Minimal and Grafic produce text here; for those
                    // three, subject and message stay empty.
                    bool plainStyle = emailInfo.Style != EmailStyle.Zen && emailInfo.Style != EmailStyle.Minimal && emailInfo.Style != EmailStyle.Grafic;
                    string dateText = dateChanged.ToString("yyyy-MM-dd HH:mm");

                    // On the last row with a template, the template text comes first, then the
                    // sender line, the note and, for non-internal notes, the footer. Older rows
                    // follow after a break.
                    if (processLast && !string.IsNullOrWhiteSpace(messageBody))
                    {
                        if (plainStyle)
                        {
                            string templateText = ToPlainText(messageBody).Trim() + "<br><br>";
                            string notePlainText = ToPlainText(noteText).Trim();
                            subject = templateText + " " + senderTop + " - " + dateText + "<br><br>" + notePlainText
                                + (isInternalNote ? string.Empty : HTMLFooter(ticketChangerId, true, emailInfo, rowNoteId, scanConfig))
                                + "<br>" + (processFirst ? string.Empty : subject);

                            string noteHtml = TrimClosingTags(noteText);
                            message = "<div>" + messageBody.Trim() + "<p>" + senderBottom + " - " + dateText + "<br><br>" + noteHtml
                                + (isInternalNote ? string.Empty : HTMLFooter(ticketChangerId, false, emailInfo, rowNoteId, scanConfig))
                                + "</div>" + (processFirst ? string.Empty : "<br>" + message);
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(messageBody) || addNotes)
                    {
                        // Without a template, or with AddNoteHistory on rows before the last, each
                        // non-blank note is added. Rows before the last get a sender line; the
                        // last row gets none.
                        if (!string.IsNullOrWhiteSpace(noteText.Trim()) && plainStyle)
                        {
                            // A footer is added only for non-internal rows that have an alias id.
                            bool addFooter = !isInternalNote && staffAliasIdLocal != 0;
                            string header = string.Empty;
                            string templateText = string.Empty;

                            if (!processLast)
                                header = " " + senderTop + " - " + dateText + "<br><br>";
                            if (processLast && !string.IsNullOrWhiteSpace(messageBody))
                                templateText = ToPlainText(messageBody).Trim() + "<br><br>";

                            subject = header + templateText + ToPlainText(noteText).Trim()
                                + (addFooter ? HTMLFooter(ticketChangerId, true, emailInfo, rowNoteId, scanConfig) : string.Empty)
                                + "<br>" + (processFirst ? string.Empty : subject);

                            if (!processLast)
                                header = "<p>" + senderBottom + " - " + dateText + "<br><br>";
                            if (processLast && !string.IsNullOrWhiteSpace(messageBody))
                                templateText = messageBody + "<br><br>";

                            message = "<div>" + header + templateText + TrimClosingTags(noteText)
                                + (addFooter ? HTMLFooter(ticketChangerId, false, emailInfo, rowNoteId, scanConfig) : string.Empty)
                                + (processFirst ? string.Empty : "<br>") + "</div>" + message;
                        }
                    }

                    if (processFirst)
                    {
                        processFirst = false;
                    }
                    // staffAliasID ends as the last row's fk_Users.
                    staffAliasID = ticketChangerId;
                    // messageID keeps the last non-blank message id seen, so an empty value on a
                    // later row does not erase an earlier one.
                    var messageIDTemp = Utils.FixDbNull<string>(dr["messageid"]);
                    if (!string.IsNullOrWhiteSpace(messageIDTemp))
                        messageID = messageIDTemp;
                }
            }
        }

        private static string ToPlainText(string html)
        {
            // Closing </br>, </div> and </p> become <br> before Mailing.RemoveHtmlTags runs. For
            // example, "a</p>b" is passed on as "a<br>b".
            return Mailing.RemoveHtmlTags(html.Replace("</br>", "<br>").Replace("</div>", "<br>").Replace("</p>", "<br>"));
        }

        private static string TrimClosingTags(string text)
        {
            // Removes leading and then trailing runs of </p>, </br> and </div>, in that fixed
            // order, trimming whitespace as it goes; " </p></div>Hi</p> " gives "Hi". Each kind is
            // checked once, so "</div></p>Hi" keeps its "</p>". Text with nothing to remove is
            // returned untrimmed.
            while (text.Trim().StartsWith("</p>", StringComparison.InvariantCultureIgnoreCase))
                text = text.Trim().Substring(4, text.Trim().Length - 4);

            while (text.Trim().StartsWith("</br>", StringComparison.InvariantCultureIgnoreCase))
                text = text.Trim().Substring(5, text.Trim().Length - 5);

            while (text.Trim().StartsWith("</div>", StringComparison.InvariantCultureIgnoreCase))
                text = text.Trim().Substring(6, text.Trim().Length - 6);

            while (text.Trim().EndsWith("</p>", StringComparison.InvariantCultureIgnoreCase))
                text = text.Trim().Substring(0, text.Trim().Length - 4);

            while (text.Trim().EndsWith("</br>", StringComparison.InvariantCultureIgnoreCase))
                text = text.Trim().Substring(0, text.Trim().Length - 5);

            while (text.Trim().EndsWith("</div>", StringComparison.InvariantCultureIgnoreCase))
                text = text.Trim().Substring(0, text.Trim().Length - 6);

            return text;
        }

        /// <summary>
        /// AgentId receives the note row's user id and noteId the row's note id. The result is
        /// empty when the footer is blank, the opening condition fails or a replacement throws.
        /// </summary>
        private static string HTMLFooter(int AgentId, bool isTopreply, EmailInfo emailInfo, int noteId, IScanConfig scanConfig)
        {
            try
            {
                // The footer is built when the user is missing from either client list, or is a
                // related agent.
                if (!emailInfo.AllClientsUserId.Contains(AgentId) || !emailInfo.AllCcClientsUserId.Contains(AgentId) || emailInfo.AllRelatedAgentsUserId.Contains(AgentId))
                {
                    string footer = string.Empty;
                    var agentOptions = scanConfig.HtblAgentOptions.GetData(AgentId);
                    // Personal uses the user's own footer, or empty without options.
                    // GlobalPersonal on personal tickets uses that footer unless it is blank even
                    // after removing </p>, and then falls back to EmailFooter. Every other case
                    // uses EmailFooter.
                    if (MailConfig.FooterType == MailConfig.FooterTypeEnum.Personal)
                    {
                        footer = agentOptions == null ? string.Empty : agentOptions.Footer;
                    }
                    else if (MailConfig.FooterType == MailConfig.FooterTypeEnum.GlobalPersonal && emailInfo.IsPersonal)
                    {
                        if (agentOptions == null || string.IsNullOrWhiteSpace(agentOptions.Footer) || string.IsNullOrWhiteSpace(agentOptions.Footer.Replace("</p>", string.Empty).Trim()))
                        {
                            footer = MailConfig.EmailFooter;
                        }
                        else
                        {
                            footer = agentOptions.Footer;
                        }
                    }
                    else
                    {
                        footer = MailConfig.EmailFooter;
                    }

                    if (!string.IsNullOrWhiteSpace(footer))
                    {
                        //formatting

                        if (isTopreply)
                        {
                            // The plain variant turns closing tags into <br>, cuts leading and
                            // trailing <br>, replaces placeholders, removes tags and prefixes
                            // "</p>". For example, "<p>Bye</p>" becomes "<p>Bye" before tag
                            // removal.
                            footer = footer.Replace("</div>", "<br>").Replace("</p>", "<br>").Replace("</br>", "<br>");
                            while (footer.Trim().StartsWith("<br>", StringComparison.InvariantCultureIgnoreCase))
                                footer = footer.Trim().Substring(4, footer.Trim().Length - 4);

                            while (footer.Trim().EndsWith("<br>", StringComparison.InvariantCultureIgnoreCase))
                                footer = footer.Trim().Substring(0, footer.Trim().Length - 4);

                            return "</p>" + Mailing.RemoveHtmlTags(HTMLFooterReplace(footer, emailInfo.TicketId, noteId));
                        }
                        else
                        {
                            // The HTML variant strips the same closing tags as TrimClosingTags and
                            // prefixes "<br>".
                            while (footer.Trim().StartsWith("</p>", StringComparison.InvariantCultureIgnoreCase))
                                footer = footer.Trim().Substring(4, footer.Trim().Length - 4);

                            while (footer.Trim().StartsWith("</br>", StringComparison.InvariantCultureIgnoreCase))
                                footer = footer.Trim().Substring(5, footer.Trim().Length - 5);

                            while (footer.Trim().StartsWith("</div>", StringComparison.InvariantCultureIgnoreCase))
                                footer = footer.Trim().Substring(6, footer.Trim().Length - 6);

                            while (footer.Trim().EndsWith("</p>", StringComparison.InvariantCultureIgnoreCase))
                                footer = footer.Trim().Substring(0, footer.Trim().Length - 4);

                            while (footer.Trim().EndsWith("</br>", StringComparison.InvariantCultureIgnoreCase))
                                footer = footer.Trim().Substring(0, footer.Trim().Length - 5);

                            while (footer.Trim().EndsWith("</div>", StringComparison.InvariantCultureIgnoreCase))
                                footer = footer.Trim().Substring(0, footer.Trim().Length - 6);

                            // noteId is passed as HTMLFooterReplace's fkAgents argument, so
                            // [agentnumber] receives the note id.
                            return "<br>" + HTMLFooterReplace(footer, emailInfo.TicketId, noteId);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Logging.DBG(ex, "Failed replacing the footer placeholders - did you put them in the right format?");
            }

            return string.Empty;
        }

        private static string HTMLFooterReplace(string footer, int fsTickets, int fkAgents)
        {
            try
            {
                // This is plain substring replacement; "Ref [ticketnumber]" with ticket 42 becomes
                // "Ref 42". A null footer throws inside the try, and null is returned after
                // logging.
                footer = footer.Replace("[ticketnumber]", fsTickets.ToString());
                footer = footer.Replace("[agentnumber]", fkAgents.ToString());
            }
            catch(Exception ex)
            {
                string exStr = ex == null ? null : ex.ToString();
                Logging.DBG("    Failed replacing the footer placeholders - did you put them in the right format?" + exStr);
            }

            return footer;
        }

        /// <summary>
        /// Sends all the e-mail in the queue
        /// </summary>
        /// <param name="conn">the db connection</param>
        public static void SendMail(IDbConnection conn, IDateTimeService dateTimeService)
        {
            // Each outer pass connects and logs in for the mail at the head of the queue. The
            // inner loop then removes and sends the mails with the same account id and outgoing
            // username, at most ten per connection.
            if (GetMailItemCount() > 0)
            {
                //Create SMTP client
                Smtp smtp = new Smtp();
                string sAlternativeEmail;
                bool loopThru = true;
                string sNextEmail;
                int accid = -1;
                sNextEmail = string.Empty;
                sAlternativeEmail = string.Empty;

                // The Smtp client is reused across passes and replaced after each ten-mail batch.
                // The finally block disconnects and disposes whatever it holds at the end.
                try
                {
                    if(_useExtensions == true)
                        smtp.EnabledExtensions = LimitedSmtpExtensions;
                    // The loop stops at an empty queue, at a head mail that uses EWS, or when
                    // loopThru was cleared by a batch of fewer than ten mails.
                    while (loopThru && GetMailItemCount() > 0 && GetNextMail(-1, string.Empty).Protocol != MailConfig.EmailAccount.OutgoingMailProtocol.ews)
                    {
                        // A debug-level Rebex log is written when the wider level set is on, and
                        // an error-level log when only FlowCtrl is.
                        if(Logging.ShouldBeLogged(LogSection.Logic | LogSection.Network | LogSection.MailInternals, LogLevel.FlowCtrl | LogLevel.Info | LogLevel.Debug ))
                            smtp.LogWriter = new Rebex.FileLogWriter(AppDomain.CurrentDomain.BaseDirectory + @"Smtp.log", Rebex.LogLevel.Debug);
                        else if(Logging.ShouldBeLogged(LogSection.Logic | LogSection.Network | LogSection.MailInternals, LogLevel.FlowCtrl))
                            smtp.LogWriter = new Rebex.FileLogWriter(AppDomain.CurrentDomain.BaseDirectory + @"Smtp.log", Rebex.LogLevel.Error);

                        // The head mail is only peeked; its account id and outgoing username
                        // become the key for this batch.
                        var agent = GetNextMail(-1, string.Empty);
                    
                        accid = agent.Email.AccountId;
                        sNextEmail = agent.Email.UsernameOutgoing;
                        sAlternativeEmail = string.Empty;

                        try
                        {
                            // The client reconnects on every pass, with the SSL mode taken from
                            // the account's setting.
                            smtp.Connect(agent.Email.ServerOutgoing, agent.Email.ServerPortOutgoing, Mailing.GetSslMode(agent.Email.SslOutgoing));

                            //authenticate if it is required
                            if (agent.Email.AuthenticationOutgoing)
                            {
                                try
                                {
                                    // UsernameOutgoing holds the alias set in ProcessHistory. If
                                    // that login fails, the real username is tried and recorded in
                                    // sAlternativeEmail; a second failure falls into the catches
                                    // below.
                                    smtp.Login(agent.Email.UsernameOutgoing, agent.Email.PasswordOutgoing);
                                }
                                catch
                                {
                                    if (Logging.ShouldBeLogged(LogSection.Logic | LogSection.Network | LogSection.MailInternals, LogLevel.FlowCtrl))
                                        MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.outgoingAliasError, false, conn);

                                    sAlternativeEmail = agent.Email.UsernameOutgoingReal;
                                    smtp.Login(agent.Email.UsernameOutgoingReal, agent.Email.PasswordOutgoing);
                                }
                            }
                        }
                        catch (TlsException)
                        {
                            // Connection and login failures record an account error and return,
                            // which skips NextStepQueueProcessing for this call. The head mail
                            // stays queued for the next call, and the finally block still closes
                            // the client.
                            MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.outgoingsecurityError, false, conn);
                            return;
                        }
                        catch (SmtpException ex)
                        {
                            // Reply code 535 gets its own error value; other SMTP errors count as
                            // login errors.
                            if (ex.Response != null && ex.Response.Code == 535)
                            {
                                MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.outgoingUserPasswordSSLError, false, conn);
                                return;
                            }

                            MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.outgoingLoginError, false, conn);
                            return;
                        }
                        catch (Exception ex)
                        {
                            Logging.DBG(ex, "Generic fail");
                            MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.outgoingLoginError, false, conn);
                            return;
                        }
                        
                        try
                        {
                            if (GetMailItemCount() == 0)
                            {
                                loopThru = false;
                            }
                            else
                            {
                                int mailsInBatch = 0;
                                // Mails matching the key are drained in queue order. Each is
                                // removed before sending, so a failed mail is handed to SetRetries
                                // instead of staying in MailList.
                                while (GetNextMail(accid, sNextEmail) != null)
                                {
                                    mailsInBatch++;
                                    agent = DeleteNextMail(accid, sNextEmail);
                                    try
                                    {
                                        try
                                        {
                                            Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.FlowCtrl | LogLevel.Debug, "Sending mail Hid = " + agent.HistId.ToString());
                                            smtp.Send(agent.MailMessage);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.FlowCtrl | LogLevel.Debug, ex, "Error sending mail");

                                            // After a fallback login, the send is retried once
                                            // from a clone with From set to the real username.
                                            // Without a fallback, or when both names match
                                            // ignoring case, the error goes on to SetRetries.
                                            if (!string.IsNullOrEmpty(sAlternativeEmail) && !string.Equals(sNextEmail, sAlternativeEmail, StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                var alternativeMessage = agent.MailMessage.Clone();
                                                alternativeMessage.From = new MailAddressCollection(sAlternativeEmail);
                                                Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.FlowCtrl | LogLevel.Debug, "Sending mail, using alternative username. Hid = " + agent.HistId.ToString());
                                                smtp.Send(alternativeMessage);
                                            }
                                            else
                                            {
                                                Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.FlowCtrl | LogLevel.Debug, "Send mail, returning error. Hid = " + agent.HistId.ToString());
                                                throw;
                                            }
                                        }
                                        // A successful send clears the account's error state,
                                        // resets the ticket's fs_EmailType and marks the history
                                        // row resolved.
                                        MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.none, false, conn);
                                        if (agent.UpdateTicket)
                                        {
                                            DB.Instance.ExecuteNonQuery(conn, "UPDATE htblTickets SET fs_EmailType=@fs_EmailType WHERE PK_Tickets=@PK_Tickets", DB.Instance.NewDBParameter("@PK_Tickets", agent.TicketId), DB.Instance.NewDBParameter("@fs_EmailType", 0));
                                        }

                                        if (agent.UpdateHistory)
                                        {
                                            SetProcessed(conn, agent.HistId, agent.TicketId, true);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The Smtp client is passed so SetRetries can switch on
                                        // the limited extension set.
                                        SetRetries(conn, ex, agent, smtp, null);
                                    }

                                    // After the tenth mail, the connection is dropped and loopThru
                                    // is set so the outer loop reconnects for the rest. Twelve
                                    // mails with one key go out as ten and then two.
                                    if (mailsInBatch == 10)
                                    {
                                        loopThru = true;
                                        smtp.Disconnect();
                                        smtp.Dispose();

                                        // A fresh Smtp client, with the limited extension set
                                        // when that is on, replaces the disposed one so that
                                        // the finally block, which disconnects and disposes
                                        // whatever smtp holds, acts on a live object; the outer
                                        // while loop then reconnects for the next batch of up to
                                        // ten mails.
                                        smtp = new Smtp();
                                        if (_useExtensions == true)
                                            smtp.EnabledExtensions = LimitedSmtpExtensions;
                                        break;
                                    }
                                    // Any mail short of the tenth clears loopThru, so once the
                                    // inner loop runs dry the outer loop ends. Mails with other
                                    // keys still in the queue wait for a later call.
                                    loopThru = false;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // agent here is the last mail taken, or the peeked head if the error
                            // came first; its history row is marked with the error status.
                            if (agent.UpdateHistory)
                            {
                                SetProcessed(conn, agent.HistId, agent.TicketId, false);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Outer errors are only logged, and the finally block still closes the client.
                    Logging.Info(ex, "Mail list aborted, operating inside nextstep retry policy");
                }
                finally
                {
                    smtp.Disconnect();
                    smtp.Dispose();
                    // Short pause after the client is closed.
                    Thread.Sleep(50);
                }
            }
            // The retry list is processed on every call that does not return early, whether or not
            // anything was sent.
            NextStepQueueProcessing(conn, dateTimeService);
        }

        static void SetProcessed(IDbConnection conn, int hid, int ticket, bool status)
        {
            // true writes the resolved status and false the error status. In both cases the
            // ticket's emailretries goes back to 0.
            DB.Instance.ExecuteNonQuery(conn,"UPDATE htblHistory SET emailstatus=@emailstatus WHERE pk_history=@hid",DB.Instance.NewDBParameter("@emailstatus", status ? MailConfig.HistoryStatus.resolved : MailConfig.HistoryStatus.error),DB.Instance.NewDBParameter("@hid", hid));
            DB.Instance.ExecuteNonQuery(conn, "UPDATE htbltickets SET emailretries=0 WHERE pk_tickets=@fsTickets", DB.Instance.NewDBParameter("@fsTickets", ticket));
        }

        /// <summary>
        /// Sends all Ews mails in the queue
        /// </summary>
        /// <param name="conn">the db connection</param>
        /// <param name="dateTimeService"></param>
        public static void SendEwsMail(IDbConnection conn, IDateTimeService dateTimeService)
        {
            // Uses the same batching as SendMail for queues whose head uses EWS: connect and log
            // in for the head, then remove and send up to ten mails with the same account id and
            // outgoing username per connection.
            if (GetMailItemCount() > 0)
            {
                //Create EWS client
                Ews ews = new Ews();
                bool sendsSuccessful = true;
                string sAlternativeEmail = string.Empty;

                try
                {
                    while (sendsSuccessful && GetMailItemCount() > 0 && GetNextMail(-1, string.Empty).Protocol == MailConfig.EmailAccount.OutgoingMailProtocol.ews)
                    {
                        if (Logging.ShouldBeLogged(LogSection.Logic | LogSection.Network | LogSection.MailInternals, LogLevel.FlowCtrl | LogLevel.Info | LogLevel.Debug))
                            ews.LogWriter = new Rebex.FileLogWriter(AppDomain.CurrentDomain.BaseDirectory + @"Smtp.log", Rebex.LogLevel.Debug);
                        else if (Logging.ShouldBeLogged(LogSection.Logic | LogSection.Network | LogSection.MailInternals, LogLevel.FlowCtrl))
                            ews.LogWriter = new Rebex.FileLogWriter(AppDomain.CurrentDomain.BaseDirectory + @"Smtp.log", Rebex.LogLevel.Error);

                        var agent = GetNextMail(-1, string.Empty);

                        int accountId = agent.Email.AccountId;
                        // sAlternativeEmail holds UsernameOutgoing here and serves as the batch
                        // key, not as a fallback name.
                        sAlternativeEmail = agent.Email.UsernameOutgoing;

                        try
                        {
                            // Only the server address is passed to Connect; the account's port and
                            // SSL settings are not used on this path.
                            ews.Connect(agent.Email.ServerOutgoing);
                            if (agent.Email.AuthenticationOutgoing)
                            {
                                try
                                {
                                    // Logs in with the alias first, then with the account's real
                                    // username after logging the alias error.
                                    ews.Login(agent.Email.UsernameOutgoing, agent.Email.PasswordOutgoing);
                                }
                                catch
                                {
                                    if (Logging.ShouldBeLogged(LogSection.Logic | LogSection.Network | LogSection.MailInternals, LogLevel.FlowCtrl))
                                        MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.outgoingAliasError, false, conn);
                                    ews.Login(agent.Email.UsernameOutgoingReal, agent.Email.PasswordOutgoing);
                                }
                            }

                        }
                        catch (TlsException)
                        {
                            MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.outgoingsecurityError, false, conn);
                            return;
                        }
                        catch (Rebex.Net.SmtpException ex)
                        {
                            // Failure handling mirrors SendMail, including the 535 check, and
                            // returns before NextStepQueueProcessing.
                            if (ex.Response != null && ex.Response.Code == 535)
                            {
                                MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.outgoingUserPasswordSSLError, false, conn);
                                return;
                            }

                            MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.outgoingLoginError, false, conn);
                            return;
                        }
                        catch (Exception ex)
                        {
                            Logging.DBG(ex, "Generic fail");
                            MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.outgoingLoginError, false, conn);
                            return;
                        }
                        
                        try
                        {
                            if (GetMailItemCount() == 0)
                            {
                                sendsSuccessful = false;
                            }
                            else
                            {
                                int mailsInBatch = 0;
                                while (GetNextMail(accountId, sAlternativeEmail) != null)
                                {
                                    mailsInBatch++;
                                    agent = DeleteNextMail(accountId, sAlternativeEmail);
                                    try
                                    {
                                        try
                                        {
                                            // From is added to a clone at send time from the
                                            // account Address, which ProcessHistory set to the
                                            // alias.
                                            var email = agent.MailMessage.Clone();
                                            email.From.Add(new MailAddress(agent.Email.Address, agent.Email.DisplayName));
                                            Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.FlowCtrl | LogLevel.Debug, "Sending mail Hid = " + agent.HistId.ToString());
                                            ews.SendMessage(email);
                                        }
                                        catch (Exception ex)
                                        {
                                            // On failure the stored message is sent again without
                                            // the added From. A second failure goes to SetRetries
                                            // together with the Ews client.
                                            Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.FlowCtrl | LogLevel.Debug, ex, "Error sending");
                                            if (Logging.ShouldBeLogged(LogSection.Logic | LogSection.Network | LogSection.MailInternals, LogLevel.FlowCtrl))
                                                MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.outgoingAliasError, false, conn);
                                            Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.FlowCtrl | LogLevel.Debug, "Sending mail, using alternative username. Hid = " + agent.HistId.ToString());
                                            ews.SendMessage(agent.MailMessage);
                                        }
                                        // Success handling matches SendMail: it clears the account
                                        // error, resets fs_EmailType and marks the row resolved.
                                        MailConfig.LogEmailError(agent.Email.AccountId, MailConfig.EmailAccount.EmailError.none, false, conn);
                                        if (agent.UpdateTicket)
                                        {
                                            DB.Instance.ExecuteNonQuery(conn, "UPDATE htblTickets SET fs_EmailType=@fs_EmailType WHERE PK_Tickets=@PK_Tickets", DB.Instance.NewDBParameter("@PK_Tickets", agent.TicketId), DB.Instance.NewDBParameter("@fs_EmailType", 0));
                                        }
                                        if (agent.UpdateHistory)
                                        {
                                            SetProcessed(conn, agent.HistId, agent.TicketId, true);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        SetRetries(conn, ex, agent, null, ews);
                                    }
                                    //max 10 emails per connection, close connection and open a new one
                                    if (mailsInBatch == 10)
                                    {
                                        sendsSuccessful = true;
                                        ews.Disconnect();
                                        ews.Dispose();

                                        // A new Ews client replaces the disposed one, and the
                                        // outer loop connects it for the rest of the queue.
                                        ews = new Ews();
                                        break; //break out of the foreach loop
                                    }
                                    // As with loopThru in SendMail, a batch of fewer than ten
                                    // mails stops the outer loop after the pause below.
                                    sendsSuccessful = false;
                                }

                                // wait 50 ms before sending next email
                                Thread.Sleep(50);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The failure is logged, and the current mail's history row is marked
                            // with the error status.
                            Logging.DBG("Mail list aborted, operating inside nextstep retry policy!" + ex);
                            if (agent.UpdateHistory)
                            {
                                SetProcessed(conn, agent.HistId, agent.TicketId, false);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Info(ex, "Whilst communicating with Microsoft EWS this exception was thrown");
                }
                finally
                {
                    ews.Disconnect();
                    ews.Dispose();
                }
            }
            // Retry processing runs here just as in SendMail, unless a connection or login failure
            // returned early.
            NextStepQueueProcessing(conn, dateTimeService);
        }

        /// <summary>
        /// Processes the queue when we try to send mails and they fail.
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="dateTimeService"></param>
        static void NextStepQueueProcessing(IDbConnection conn, IDateTimeService dateTimeService)
        {
            // removeMail collects the entries to keep. The list is rebuilt from it after the loop,
            // because NextStepRetry cannot be changed while it is being enumerated.
            List<MailSenderClass> removeMail = new List<MailSenderClass>();

            foreach (var retryActive in NextStepRetry)
            {
                // An entry at exactly 3 retries marks its history row with the error status and is
                // dropped.
                if (retryActive.Retries == 3)
                {
                    SetProcessed(conn, retryActive.HistId, retryActive.TicketId, false);
                }
                else
                {
                    // Once its time has passed, an entry is pushed back to MailList with one more
                    // retry and a time five minutes ahead, and it leaves NextStepRetry. A mail
                    // queued at time T and failed once is re-queued on the first pass after T,
                    // carrying now plus five minutes.
                    if (dateTimeService.GetDatabaseDateTime() > retryActive.Date)
                    {
                        retryActive.Date = dateTimeService.GetDatabaseDateTime().AddMinutes(5);
                        retryActive.Retries++;
                        PushMailItem(new MailSenderClass(retryActive.Email, retryActive.MailMessage, retryActive.TicketId, retryActive.HistId, true, true, retryActive.Date, retryActive.Retries, null, retryActive.Email.ProtocolOutgoing));
                    }
                    else
                    {
                        // Entries not yet due are kept for a later pass.
                        removeMail.Add(retryActive);
                    }
                }
            }

            NextStepRetry.Clear();
            NextStepRetry.AddRange(removeMail);
        }

        static void SetRetries(IDbConnection conn, Exception ex, MailSenderClass agent, Smtp smtp, Ews ews)
        {
            // useOriginalOnTicket forces the ticket-state change, the note and the error mark even
            // before three retries.
            bool useOriginalOnTicket = false;
            // The IPv4 message is matched exactly, ignoring case. EWS failures with it wait in
            // NextStepRetry. The first SMTP one turns on the limited extension set for the current
            // and later clients and requeues the mail at once without counting a retry; later SMTP
            // ones wait in NextStepRetry.
            if (string.Equals(ex.Message, "Only Ipv4 is supported", StringComparison.InvariantCultureIgnoreCase))
            {
                if (smtp == null)
                {
                    if(agent.Retries <= 3)
                    {
                        agent.Error = ex.Message;
                        AddTonNextStepRetry(agent);
                    }
                }
                else if (_useExtensions == false)
                {
                    _useExtensions = true;

                    smtp.EnabledExtensions = LimitedSmtpExtensions;
                    PushMailItem(agent);
                }
                else
                {
                    if (agent.Retries <= 3)
                    {
                        agent.Error = ex.Message;
                        AddTonNextStepRetry(agent);
                    }
                }
            }
            else
            {
                // For SMTP failures on a ticket, a rejected-recipient failure gets a note listing
                // each rejected recipient's server message and no retry. Any other SMTP failure is
                // retried while Retries is at most 3.
                if ((ex is SmtpException || ex.InnerException is SmtpException) && agent != null && agent.TicketId != 0)
                {
                    //Main ERROR CASE
                    //This basically anticipates the whole putting a uncheckable e-mail inside a distribution group thing
                    if (ex.Message.Contains("MAIL RCPT command failed") && ((SmtpException)ex).GetRejectedRecipients() != null
                        && !string.IsNullOrWhiteSpace(string.Join(", ", ((SmtpException)ex).GetRejectedRecipients().Select((SmtpRejectedRecipient rejected) => rejected.Address))))
                    {
                        useOriginalOnTicket = true;
                        agent.Error = "Email send failed - hint: the following technicians are cancelling e-Mail sending attempts: " + string.Join(", ", ((SmtpException)ex).GetRejectedRecipients().Select((SmtpRejectedRecipient rejected) => rejected.Message));
                    }
                    else if (agent.Retries <= 3)
                    {
                        agent.Error = "Email send failed - hint: " + ex.Message;
                        AddTonNextStepRetry(agent);
                    }
                }
                else if (ews != null && agent != null && agent.TicketId != 0 && agent.Retries <= 3)
                {
                    // EWS failures on a ticket are retried, with the innermost message of up to
                    // two nested exceptions as the error text. An exception wrapping one that
                    // wraps "Access denied" records "Access denied".
                    agent.Error = ex.InnerException != null && ex.InnerException.InnerException != null ? ex.InnerException.InnerException.Message : ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                    AddTonNextStepRetry(agent);
                }
                else if (agent != null)
                {
                    // Remaining failures with a mail, such as EWS errors past three retries or
                    // SMTP errors without a ticket, get the generic note text and the error mark
                    // without a retry.
                    useOriginalOnTicket = true;
                    agent.Error = "e-mail could not be processed. Please contact support if the issue persists";
                    Logging.DBG("There was a problem when sending an Email with no available technicians to work on it. Error encountered: " + ex);
                }
                else
                {
                    Logging.Info("Sender is null and there was a communication issue while trying to send a mail. Error encountered: " + ex);
                }
            }

            // The non-short-circuit | binds tighter than &&, so this condition reads as: a mail
            // with a ticket whose Retries is at least 3, or that set useOriginalOnTicket.
            if (agent != null && agent.TicketId != 0 && agent.Retries >= 3 | useOriginalOnTicket)
            {
                // The ticket state is compared with Fk_Status from the first htblSystemSettings
                // row. When they differ, the state is set to MailConfig.ClientReplyTicketState.
                using (DataTable ticketData = DB.Instance.ExecuteDataset(conn, "SELECT fk_ticketsstates, emailretries from htbltickets where pk_tickets=@TicketID", DB.Instance.NewDBParameter("@TicketID", agent.TicketId)))
                {
                    DataRow originalTicketData = DB.Instance.ExecuteDataset(conn, "SELECT Fk_Status, ReplyTicketStatusID from htblSystemSettings", Array.Empty<IDbDataParameter>()).Rows[0];

                    foreach(DataRow row in ticketData.Rows)
                    {
                        if (row["fk_ticketsstates"].ToString() != Utils.FixDbNull<string>(originalTicketData["Fk_Status"]))
                        {
                            //Change the ticket status if it differs
                            DB.Instance.ExecuteNonQuery(conn, "UPDATE htblTickets SET fk_ticketsstates=@fk_ticketsstates WHERE PK_Tickets=@PK_Tickets", DB.Instance.NewDBParameter("@PK_Tickets", agent.TicketId), DB.Instance.NewDBParameter("@fk_ticketsstates", Config.MailConfig.ClientReplyTicketState));
                        }
                    }
                }
                
                // The error text becomes an internal note on the ticket.
                if (!string.IsNullOrWhiteSpace(agent.Error))
                    MailReceiver.AddNoteToTicket(-1, agent.TicketId, string.Empty, agent.Error, string.Empty, NoteType.InternalNote, conn, false, false, true, null, null);
            }

            // The history row is marked with the error status only for mails that track their row.
            if (agent != null && agent.UpdateHistory && (agent.Retries >= 3 || useOriginalOnTicket))
            {
                SetProcessed(conn, agent.HistId, agent.TicketId, false);
            }
        }

        static void AddTonNextStepRetry(MailSenderClass mail)
        {
            // Keeps one entry per ticket. A second failing mail for a ticket that already waits is
            // not added, and since it was already removed from MailList it is not sent again.
            if (NextStepRetry.All(m => m.TicketId != mail.TicketId))
            {
                NextStepRetry.Add(mail);
            }
        }

        static MailSenderClass DeleteNextMail(int accid, string email)
        {
            return GetNextMail(accid, email, true);
        }

        static MailSenderClass GetNextMail(int accid, string email)
        {
            return GetNextMail(accid, email, false);
        }

        /// <summary>
        /// accid -1 takes the head of the queue and ignores email; otherwise it takes the first
        /// mail with that account id and a case-insensitively equal UsernameOutgoing. The caller
        /// gets the item's Clone(), and delete removes the queued item. The emptiness check runs
        /// before the lock is taken.
        /// </summary>
        static MailSenderClass GetNextMail(int accid, string email, bool delete)
        {
            if (GetMailItemCount() == 0)
                return null;

            lock (queueLocker)
            {
                // FindIndex gives -1 when nothing matches, which returns null and ends the
                // sender's inner loop.
                int mailIndex = accid == -1 ? 0 : MailList.FindIndex((_) => _.Email.AccountId == accid && _.Email.UsernameOutgoing.ToLower() == email.ToLower());
                if (mailIndex > -1)
                {
                    MailSenderClass mail = MailList[mailIndex].Clone();
                    if (delete)
                    {
                        MailList.RemoveAt(mailIndex);
                    }
                    return mail;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Method to push a mail notification onto the queue
        /// </summary>
        /// <param name="email">the mail to notify</param>
        public static void PushMailItem(MailSenderClass email)
        {
            // A mail is dropped as a duplicate when a queued mail has the same account, the same
            // outgoing username ignoring case, the same subject, and a To address whose text
            // equals the new mail's whole To list joined by ";". With one recipient this is a
            // plain address match; To "a" and "b" join to "a;b", which matches no single address.
            // An exception during the check leaves the mail out and is only logged.
            lock (queueLocker)
            {
                try
                {
                    var inboxNames = string.Join(";", email.MailMessage.To.Select(_ => _.ToString()));

                    if (MailList.Any(o => o.Email.AccountId == email.Email.AccountId && o.Email.UsernameOutgoing.ToLower() == email.Email.UsernameOutgoing.ToLower() && o.MailMessage.To.Any(_ => _.ToString() == inboxNames) && o.MailMessage.Subject == email.MailMessage.Subject))
                    {
                        Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.FlowCtrl | LogLevel.Debug, "Hid = " + email.HistId.ToString() + "Already exists for User: " + inboxNames);
                        return;
                    }

                    MailList.Add(email);
                }
                catch (Exception)
                {
                    Logging.LogSection(LogSection.MailReceiver | LogSection.LogicLayer, LogLevel.FlowCtrl | LogLevel.Debug, "Exception on the Hid = " + email.HistId.ToString());
                }
            }
        }

        /// <summary>
        /// Method to get the amount of mails waiting in the queue
        /// </summary>
        /// <returns></returns>
        public static int GetMailItemCount()
        {
            // Counts under the same lock that PushMailItem and GetNextMail take.
            lock (queueLocker)
            {
                return MailList.Count;
            }
        }
    }
}
