using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.Scanning;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using Logging = PrineMex.Utilities.Logging;
using Rebex.Mail;
using Rebex.Mime.Headers;

namespace PrineMex.BL.Mailing
{
    public partial class MailReceiver
    {
        /// <summary>
        /// Turns one received mail into helpdesk work. A mail naming an existing ticket in its
        /// subject becomes a note on that ticket; any other mail becomes a new ticket with its body
        /// as the creation note. Returns Archive when the mail was taken in, Ignore when it was
        /// refused (blacklisted, unknown sender not allowed, unknown ticket id rejected, no usable
        /// sender) and None when processing failed.
        /// </summary>
        public static EmailAction ProcessMail(MailMessage mail, MailConfig.EmailAccount account, IDbConnection conn, IScanConfig scanConfig,
                                              IFolderConnecter folderConnecter, IDateTimeService dateTimeService, out string outputMessage)
        {
            try
            {
                MessageInfoWrapper info = MessageInfoWrapper.CreateWrapper(mail);

                if (MailConfig.BlacklistFilters.Any(n => n.IsMatch(info)))
                {
                    outputMessage = "Mail with subject " + mail.Subject + " matches a blacklist filter and is ignored";
                    return EmailAction.Ignore;
                }

                // A mail without a From address (an undelivered notice) is taken as sent by its
                // bounce address.
                List<MailAddress> senders = mail.From.Where(n => !string.IsNullOrWhiteSpace(n.Address)).ToList();
                if (!senders.Any())
                {
                    senders = ReadEmailAddressFromBounce(mail);
                }

                // The add-new-client setting only concerns senders that are no user or client yet.
                if (senders.Any(n => !IsKnownSender(n.Address, conn)) && MailConfig.CombinedEmailFilter.IsMatch(info))
                {
                    CreateClientAccountWhenUnknownSend(conn, dateTimeService, info);
                    outputMessage = "Sender of mail with subject " + mail.Subject + " may not be added as a new client, mail is ignored";
                    return EmailAction.Ignore;
                }

                List<int> userIds = GetUserIDs(senders, conn);
                if (!userIds.Any())
                {
                    outputMessage = "No user could be found or created for the sender of mail with subject " + mail.Subject + ", mail is ignored";
                    return EmailAction.Ignore;
                }
                int userId = userIds[0];

                string body = mail.HasBodyHtml ? mail.BodyHtml : mail.HasBodyText ? mail.BodyText : string.Empty;
                string messageId = mail.MessageId != null ? mail.MessageId.Id : string.Empty;
                bool isPiggyBacker = false;

                int ticketId = GetTicketId(mail.Subject ?? string.Empty);
                if (ticketId != 0)
                {
                    int requesterId = 0, agentId = 0, stateId = 0;
                    bool ticketFound;
                    using (DataTable ticket = DB.Instance.ExecuteDataset(conn, "SELECT fromUserId, agentid, statusid FROM nt_tickets WHERE ticketid = @ticketid",
                                                                         DB.Instance.NewDBParameter("ticketid", ticketId)))
                    {
                        ticketFound = ticket.Rows.Count > 0;
                        if (ticketFound)
                        {
                            requesterId = Utils.FixDbNullInt(ticket.Rows[0]["fromUserId"]);
                            agentId = Utils.FixDbNullInt(ticket.Rows[0]["agentid"]);
                            stateId = Utils.FixDbNullInt(ticket.Rows[0]["statusid"]);
                        }
                    }

                    if (!ticketFound && MailConfig.RejectUnknownId)
                    {
                        outputMessage = "Mail with subject " + mail.Subject + " names unknown ticket " + ticketId + " and is rejected";
                        return EmailAction.Ignore;
                    }

                    if (ticketFound)
                    {
                        // The ticket's own people are its requester and the users of its agent and
                        // of its subscribed agents. Anyone else piggybacks on the ticket and gets a
                        // new ticket of his own.
                        var ticketUserIds = new List<int> { requesterId };
                        var agentIds = new List<int> { agentId };
                        using (DataTable subscribers = DB.Instance.ExecuteDataset(conn, "SELECT userid FROM nt_ticket_users WHERE ticketid = @ticketid",
                                                                                  DB.Instance.NewDBParameter("ticketid", ticketId)))
                        {
                            agentIds.AddRange(subscribers.Rows.Cast<DataRow>().Select(n => Utils.FixDbNullInt(n["userid"])));
                        }
                        foreach (int id in agentIds.Where(n => n != 0))
                        {
                            ticketUserIds.AddRange(GetAgentUserIds(id, conn));
                        }

                        isPiggyBacker = !ticketUserIds.Contains(userId);
                        if (!isPiggyBacker)
                        {
                            // A reply puts the ticket in the client reply state when it is in any
                            // other state.
                            bool stateWasChanged = false;
                            if (MailConfig.ClientReplyTicketState != 0 && stateId != MailConfig.ClientReplyTicketState)
                            {
                                DB.Instance.ExecuteNonQuery(conn, "UPDATE nt_tickets SET statusid = @statusid WHERE ticketid = @ticketid",
                                                            DB.Instance.NewDBParameter("statusid", MailConfig.ClientReplyTicketState),
                                                            DB.Instance.NewDBParameter("ticketid", ticketId));
                                stateWasChanged = true;
                            }

                            // The quoted history below the divider the outgoing mails carry is cut off.
                            string note = StripNote(StripNote(body, false, MailConfig.Divider), true, MailConfig.DividerRegex);
                            int noteId = AddNoteToTicket(userId, ticketId, string.Empty, note, messageId, NoteType.ClientNote, conn,
                                                         stateWasChanged, false, false, null, userIds);
                            if (noteId == 0)
                            {
                                outputMessage = "Mail with subject " + mail.Subject + " could not be added to ticket " + ticketId;
                                return EmailAction.None;
                            }

                            if (MailConfig.AllowAttachments)
                                GetAttachments(conn, dateTimeService, mail, ticketId, info, scanConfig, folderConnecter);

                            outputMessage = "Mail with subject " + mail.Subject + " added as note " + noteId + " to ticket " + ticketId;
                            return EmailAction.Archive;
                        }
                    }
                }

                DateTime processDate = dateTimeService.GetDatabaseDateTime();
                int newTicketId = CreateNewTicket(mail, account, userId, conn, processDate, scanConfig.SqlRepository);
                if (newTicketId == 0)
                {
                    outputMessage = "No ticket could be created from mail with subject " + mail.Subject;
                    return EmailAction.None;
                }

                AddNoteToTicket(userId, newTicketId, string.Empty, body, messageId, NoteType.TicketCreation, conn, false, isPiggyBacker, false, processDate, userIds);

                if (MailConfig.AllowAttachments)
                    GetAttachments(conn, dateTimeService, mail, newTicketId, info, scanConfig, folderConnecter);

                outputMessage = "Ticket " + newTicketId + " created from mail with subject " + mail.Subject + (isPiggyBacker ? " (reply of another user to ticket " + ticketId + ")" : string.Empty);
                return EmailAction.Archive;
            }
            catch (Exception ex)
            {
                Logging.Logging.Info(ex, "Processing mail failed");
                outputMessage = "Processing mail with subject " + mail.Subject + " failed: " + ex.Message;
                return EmailAction.None;
            }
        }

        /// <summary>
        /// Whether the address already belongs to a helpdesk user or client contact.
        /// </summary>
        private static bool IsKnownSender(string address, IDbConnection conn)
        {
            string email = address.Trim();
            return Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn, "SELECT userid FROM nt_users WHERE (email1 = @email1 or email2 = @email1)", DB.Instance.NewDBParameter("email1", email))) != 0
                || Utils.FixDbNullInt(DB.Instance.ExecuteScalar(conn, "SELECT clientuserid FROM nt_clients WHERE (email1 = @email1 or email2 = @email1)", DB.Instance.NewDBParameter("email1", email))) != 0;
        }
    }
}
