using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;
using PrineMex.BL.Mailing;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// Tickets (htblticket): the tickets found by LoadByField for this request (ReturnList),
    /// changes to them, and whether the current user may see or change a ticket.
    /// </summary>
    public static class TicketController
    {
        private const string ListKey = "LS.TicketController.ReturnList";

        /// <summary>
        /// The columns of the Ticket properties that LoadByField and BulkUpdate use.
        /// </summary>
        private static readonly Dictionary<string, string> Columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "TicketID", "ticketid" }, { "TicketTypeID", "tickettypeid" }, { "TicketStateID", "ticketstateid" }, { "PriorityID", "priority" },
            { "SourceID", "sourceid" }, { "FromUserID", "fromuserid" }, { "AgentID", "agentid" }
        };

        public static List<Ticket> ReturnList
        {
            get
            {
                HttpContext context = HttpContext.Current;
                var list = context == null ? null : context.Items[ListKey] as List<Ticket>;
                return list ?? new List<Ticket>();
            }
        }

        /// <summary>
        /// Finds the tickets whose field (a Ticket property name) has the value; they are then in
        /// ReturnList.
        /// </summary>
        public static void LoadByField(string field, int value)
        {
            string column;
            if (!Columns.TryGetValue(field, out column))
            {
                throw new ArgumentException("Tickets cannot be looked up by " + field, "field");
            }
            List<Ticket> tickets = ModelLoader.Load<Ticket>(DB.ExecuteDataset("SELECT * FROM htblticket WHERE " + column + " = @value", DB.NewDBParameter("@value", value)), "PriorityID=priority");
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Items[ListKey] = tickets;
            }
        }

        public static int Count()
        {
            return ReturnList.Count;
        }

        /// <summary>
        /// Writes the type, state, priority and source of the tickets back.
        /// </summary>
        public static void BulkUpdate(List<Ticket> tickets)
        {
            foreach (Ticket ticket in tickets)
            {
                DB.ExecuteNonQuery("UPDATE htblticket SET tickettypeid = @tickettypeid, ticketstateid = @ticketstateid, priority = @priority, sourceid = @sourceid WHERE ticketid = @ticketid",
                    DB.NewDBParameter("@tickettypeid", ticket.TicketTypeID), DB.NewDBParameter("@ticketstateid", ticket.TicketStateID), DB.NewDBParameter("@priority", ticket.PriorityID),
                    DB.NewDBParameter("@sourceid", ticket.SourceID), DB.NewDBParameter("@ticketid", ticket.TicketID));
            }
        }

        /// <summary>
        /// Records a change of the ticket by the current user in its history (Histories) with the ticket's state,
        /// type, priority, team and agent after it; the service's mail sender mails the ticket's people about the
        /// rows whose e-mail status (Status) is not yet set.
        /// </summary>
        public static void AddHistory(int ticketId, HistoryType type, int? noteId)
        {
            DB.ExecuteNonQuery(@"INSERT INTO Histories (TypeID, UserID, TicketID, NoteID, TicketStateID, TicketTypeID, Priority, TeamID, AgentID, Date)
                SELECT @type, @userid, ticketid, @noteid, ticketstateid, tickettypeid, priority, teamid, agentid, GETDATE() FROM htblticket WHERE ticketid = @ticketid",
                DB.NewDBParameter("@type", (int)type), DB.NewDBParameter("@userid", User.Current().UserId), DB.NewDBParameter("@noteid", (object)noteId ?? DBNull.Value),
                DB.NewDBParameter("@ticketid", ticketId));
        }

        /// <summary>The Histories columns a history row may carry besides the ticket's own.</summary>
        private static readonly string[] HistoryColumns = { "Status", "Action", "AssetID", "ScheduleID", "FieldID", "UserID2", "UserID3", "AgentID2", "Type", "NewValue", "OldValue" };

        /// <summary>
        /// A history row (AddHistory) that also names what changed, or its mail status: values of the columns Status, Action, AssetID, ScheduleID,
        /// FieldID, UserID2, UserID3, AgentID2, Type, NewValue and OldValue.
        /// </summary>
        public static void AddHistory(int ticketId, HistoryType type, int? noteId, IDictionary<string, object> values)
        {
            string[] columns = values.Keys.Where(HistoryColumns.Contains).ToArray();
            var parameters = new List<System.Data.IDbDataParameter>
            {
                DB.NewDBParameter("@type", (int)type), DB.NewDBParameter("@userid", User.Current().UserId), DB.NewDBParameter("@noteid", (object)noteId ?? DBNull.Value),
                DB.NewDBParameter("@ticketid", ticketId)
            };
            // The columns' parameters are named apart from @type: parameter names ignore case, and Type is a column.
            parameters.AddRange(columns.Select(c => DB.NewDBParameter("@c_" + c, values[c] ?? DBNull.Value)));
            DB.ExecuteNonQuery("INSERT INTO Histories (TypeID, UserID, TicketID, NoteID, TicketStateID, TicketTypeID, Priority, TeamID, AgentID, Date" + string.Concat(columns.Select(c => ", " + c))
                + ") SELECT @type, @userid, ticketid, @noteid, ticketstateid, tickettypeid, priority, teamid, agentid, GETDATE()" + string.Concat(columns.Select(c => ", @c_" + c))
                + " FROM htblticket WHERE ticketid = @ticketid", parameters.ToArray());
        }

        /// <summary>
        /// AddHistory with what the change was about in one more column of the row: AgentID2 (an agent assigned or
        /// subscribed), AssetID (an asset added) or NewValue (a flag, date or SLA name).
        /// </summary>
        public static void AddHistory(int ticketId, HistoryType type, string column, object value)
        {
            DB.ExecuteNonQuery(@"INSERT INTO Histories (TypeID, UserID, TicketID, TicketStateID, TicketTypeID, Priority, TeamID, AgentID, Date, " + column + @")
                SELECT @type, @userid, ticketid, ticketstateid, tickettypeid, priority, teamid, agentid, GETDATE(), @value FROM htblticket WHERE ticketid = @ticketid",
                DB.NewDBParameter("@type", (int)type), DB.NewDBParameter("@userid", User.Current().UserId), DB.NewDBParameter("@value", value ?? DBNull.Value),
                DB.NewDBParameter("@ticketid", ticketId));
        }

        /// <summary>
        /// Whether the current user may see the ticket: agents who may see all tickets, the
        /// ticket's agent, agents of one of the ticket's teams and agents subscribed to it; other
        /// users when they reported it or are linked to it.
        /// </summary>
        public static bool HasTicketAccess(int ticketId)
        {
            User user = User.Current();
            if (user.IsAgent())
            {
                if (user.IsInRole(Permission.AccessAllTickets) || user.IsBuiltInAdmin)
                {
                    return true;
                }
                object count = DB.ExecuteScalar(@"SELECT COUNT(*) FROM htblticket WHERE htblticket.ticketid = @ticketid AND (htblticket.agentid = @agentid
                    OR htblticket.ticketid IN (SELECT htblticketteam.ticketid FROM htblticketteam INNER JOIN htblagentteam ON htblticketteam.teamid = htblagentteam.teamid WHERE htblagentteam.agentid = @agentid)
                    OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentid))",
                    DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@agentid", user.AgentId));
                return count != null && count != DBNull.Value && Convert.ToInt32(count) > 0;
            }
            object own = DB.ExecuteScalar("SELECT COUNT(*) FROM htblticket WHERE ticketid = @ticketid AND (fromuserid = @userid OR ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userid))",
                DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@userid", user.UserId));
            return own != null && own != DBNull.Value && Convert.ToInt32(own) > 0;
        }

        /// <summary>
        /// Whether the current user may change the ticket: an agent with access to it who may
        /// edit tickets.
        /// </summary>
        public static bool HasEditRights(int ticketId)
        {
            User user = User.Current();
            return user.IsAgent() && (user.IsInRole(Permission.RolesEditAllTickets) || user.IsInRole(Permission.EditTickets)) && HasTicketAccess(ticketId);
        }
    }
}
